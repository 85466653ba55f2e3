/// <summary>
/// Notified when a store object type is selected.
/// </summary>
public interface IStoreItemCallBacks
{
	void OnStoreItemSelected(CCustmizeObject.EStoreObjectType a_Type);
}
