/// <summary>
/// Seven conditions that award experience, numbered 0 for WINXP through 6 for CHALLENEGEXP.
/// </summary>
public enum EXPCondition
{
	WINXP,
	LOSEXP,
	TIEXP,
	BONUSXP,
	SIXXP,
	FOURXP,
	CHALLENEGEXP
}
