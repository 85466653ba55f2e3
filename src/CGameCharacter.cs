/// <summary>
/// Base of the characters (batsman, bowler). Its FSM starts and updates it.
/// </summary>
public class CGameCharacter : CGameBehaviour
{
}
