/*
 * Base class for bowler states. It holds the owning CBowlerFSM and the event the state is
 * registered under, and it gives subclasses shortcuts to the current bowler and that bowler's
 * animation handler.
 */
using UnityEngine;
using LORROTEC;

public class CBowlerState : CState
{
	public enum StateEvents
	{
		None,
		BowlerIdle,
		Fielding,
		Bowling,
		BowlerReturn,
	};

	#region INTERNAL VARIABLES
	
	public CAnimationHandler.CharacterAnimation m_eBowlerAnimtion ;
	public StateEvents m_stateEvent;
	public CBowlerFSM m_BowlerFSM;
	#endregion
	
	#region GETTER AND SETTER
	public StateEvents TransitionEvent
	{
		get
		{
			return m_stateEvent;
		}
		protected set
		{
			m_stateEvent = value;
		}
	}

	/// <summary>
	/// SetFSM runs before Init so that an overriding Init can already reach the FSM.
	/// </summary>
	public void Init(CBowlerFSM a_fsm)
	{
		SetFSM(a_fsm);
		Init();
	}
	public void SetFSM(CBowlerFSM a_fsm)
	{
		m_BowlerFSM = a_fsm;
	}
	public CBowlerFSM GetBowlerFSM
	{
		get{return m_BowlerFSM;}
	}

	public CBowler GetCurrentBowler
	{
		get{return m_BowlerFSM.CurrentBowler;}
		set{m_BowlerFSM.CurrentBowler = value;}
	}

	/// <summary>
	/// When there is no current bowler, this logs a warning and returns null, so callers must check
	/// for null before playing animations.
	/// </summary>
	public CAnimationHandler GetAnimationHandlerForCurrentBowler
	{
		get
		{
			if(GetCurrentBowler != null)
				return GetBowlerFSM.CurrentBowler.m_AnimationHandler;

			CLog.Warn("Current Bowler is NULL");
			return null;
		}
	}
	#endregion
}
