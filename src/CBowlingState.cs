/*
 * Bowler state for the delivery. On entry it resets the bowler's rotation, sets the first general
 * clip's time to 2 seconds and plays it with the alert animation as the second argument. It then
 * places the bowler at a fixed start point and tells the FSM listener that the bowler takes the
 * ball. OncePlayedAnimation waits the given time in a coroutine before handling the finished clip.
 * Only the end of that general clip moves the FSM to BowlerIdle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LORROTEC;

public class CBowlingState : CBowlerState,LORROTEC.QuanoNiaCallBacks
{
	public override void Init ()
	{
		base.Init ();
		TransitionEvent = StateEvents.Bowling;
	}

	public override void OnEnter ()
	{
		base.OnEnter ();

		if(GetAnimationHandlerForCurrentBowler != null)
		{
			GetBowlerFSM.CurrentBowler.transform.rotation = new Quaternion(0, 0, 0, 0);
			GetAnimationHandlerForCurrentBowler.m_Animation [GetAnimationHandlerForCurrentBowler.GetAnimationName (CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1)].time = 2.0f;
			GetAnimationHandlerForCurrentBowler.PlayAnimation (CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1, CAnimationHandler.CharacterAnimation.BowlerAnimation_Alert_1);


			GetBowlerFSM.CurrentBowler.transform.position = new Vector3(0, 0, -26);

			#region Listening Gameplay
			// The listener is told about the ball only when an animation handler exists; the else
			// branch just logs.
			m_BowlerFSM.BowlerFSMListener.TakeBallInHand(m_BowlerFSM.CurrentBowler);
			#endregion

		}
		else
		{
            CLog.Warn("Animation Handle is NULL");
		}

	}

	public void OncePlayedAnimation (float a_time, CAnimationHandler.CharacterAnimation a_anim)
	{
		StartCoroutine (WaitAndCallback (a_time, a_anim));
	}

	/// <summary>
	/// Runs as a coroutine started by OncePlayedAnimation, so this component must be active for the
	/// wait to complete.
	/// </summary>
	public IEnumerator WaitAndCallback (float waitTime, CAnimationHandler.CharacterAnimation a_anim)
	{
		yield return new WaitForSeconds (waitTime);
		OncePlayedAnimationComplete (a_anim);
	}

	/// <summary>
	/// Only the general delivery animation leads anywhere: its end returns the bowler to idle, and
	/// every other clip is ignored.
	/// </summary>
	public void OncePlayedAnimationComplete (CAnimationHandler.CharacterAnimation a_anim)
	{
		switch(a_anim)
		{
		case CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1:
			m_BowlerFSM.ChangeState(StateEvents.BowlerIdle);
			break;
		default:
			break;
		}

	}
}
