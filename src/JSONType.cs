/// <summary>
/// Seven JSON value kinds, numbered from NULL as 0 through BOOLEAN as 6.
/// </summary>
public enum JSONType
{
	NULL,
	OBJECT,
	ARRAY,
	STRING,
	INTEGER,
	FLOAT,
	BOOLEAN
}
