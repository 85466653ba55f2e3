/// <summary>
/// Two combo kinds, numbered by declaration order: Six is 0 and Target is 1.
/// </summary>
public enum CComboType
{
	Six,
	Target
}
