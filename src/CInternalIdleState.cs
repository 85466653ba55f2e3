/// <summary>
/// Waiting for the next ball: the player sets the game in motion through the sling. When the auto
/// bowl setting is on, or the tutorial asks for auto bowling, the machine moves to AutoBowl.
/// </summary>
public class CInternalIdleState : CInternalGameState
{
	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);

		if (CGameData.s_AutoBowl || CGameData.TriggerTutorialAutoBowling)
		{
			TransitionTo(CInternalGameState.StateEvents.AutoBowl);
		}
	}
}
