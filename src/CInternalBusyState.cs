/// <summary>
/// A delivery is in play: entering it sends the bowler into his bowling run. The game returns the
/// machine to Idle once the ball is over.
/// </summary>
public class CInternalBusyState : CInternalGameState
{
	public override void OnEnter()
	{
		base.OnEnter();

		if (GetFSM().InternalGameFSMListener != null)
		{
			GetFSM().InternalGameFSMListener.ChangeBowlerState(CBowlerState.StateEvents.Bowling);
		}
	}
}
