/// <summary>
/// The game sets itself in motion without a sling drag (auto bowl setting, tutorial); the game then
/// moves the machine on as it does for a player's drag.
/// </summary>
public class CInternalAutoBowlState : CInternalGameState
{
	public override void OnEnter()
	{
		base.OnEnter();

		if (GetFSM().InternalGameFSMListener != null)
		{
			GetFSM().InternalGameFSMListener.SetGameIntoMotionAutomatically();
		}
	}
}
