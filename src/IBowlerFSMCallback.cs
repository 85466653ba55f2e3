/// <summary>
/// Bowler state changes, plus a request to put the ball in a given character's hand.
/// </summary>
public interface IBowlerFSMCallback
{
	void OnBowlerStateChanged(CBowlerState a_prvState, CBowlerState a_currentState);

	void TakeBallInHand(CCharacter a_character);
}
