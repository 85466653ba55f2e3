/// <summary>
/// Internal game state changes, bowler state requests, resetting the internal state machine, and
/// starting play automatically.
/// </summary>
public interface IInternalGameFSMListener
{
	void OnInternalStateChanged(CInternalGameState a_prvState, CInternalGameState a_currentState);

	void ChangeBowlerState(CBowlerState.StateEvents a_state);

	void ResetInternalFSM();

	void SetGameIntoMotionAutomatically();
}
