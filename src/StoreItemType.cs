/// <summary>
/// Item tags sent with store requests; tag 0 asks for the items of every category.
/// </summary>
public enum StoreItemType
{
	ALL = 0,
}
