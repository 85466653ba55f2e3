/// <summary>
/// Receives AI state changes as previous then current state, and the difficulty sets for deliveries
/// and traps.
/// </summary>
public interface IAIFSMListener
{
	void OnAIStateChanged(CAIStates a_prvState, CAIStates a_currentState);

	void SetDeliverySet(CGameData.eDifficultySet a_eDifficultySet);

	void SetTrapSet(CGameData.eDifficultySet a_eDifficultySet);
}
