/*
 * Bowler state that, on entry, moves the current bowler back to m_ResetBasePosition and loops the
 * first alert animation. When the animation handler is null, it does nothing beyond the base
 * entry.
 */
using UnityEngine;
using LORROTEC;

public class CBowlerIdle : CBowlerState
{
	public Vector3 m_ResetBasePosition = new Vector3 (0, 0, -50);

	public override void Init ()
	{
		base.Init ();
		// The FSM registers this state under this event.
		TransitionEvent = StateEvents.BowlerIdle;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();

		if(GetAnimationHandlerForCurrentBowler != null)
		{
			GetBowlerFSM.CurrentBowler.transform.position = m_ResetBasePosition;
			GetAnimationHandlerForCurrentBowler.PlayAnimation(CAnimationHandler.CharacterAnimation.BowlerAnimation_Alert_1, WrapMode.Loop, CAnimationHandler.AnimationTrasitionType.None);
		}
	}
}
