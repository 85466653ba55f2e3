/*
 * Base class for camera states. Each state holds its owning CCameraFSM, the event it is registered
 * under and an optional parent. Enter and exit log the event. TransitionTo and RevertBackToParent
 * go through the FSM, so the FSM must be set by SetFSM or Init first.
 */
using LORROTEC;
using UnityEngine;

public class CCameraState : CSuperstarState
{
	public enum StateEvents
	{
		Idle,
		FreeCamera,
		FollowCamera,
		BatHitCamera,
		LookAtCamera,
		StoreCamera,
		RightFirstCamera,
		RightSecondCamera,
		LeftFirstCamera,
		LeftSecondCamera,
		CenterCamera,
		ShotPauseRotateCamera,

		TrapsNTargetLookAtCamera,

		ShotPauseCustomizedCamera,
		IdleMovingCamera,

		StadiumSwitchCamera,
		TargetLookAtAndBackToNormalCamera,

	};
	
	#region INTERNAL VARIABLES
	
	private CCameraFSM m_fsm = null;
	
	
	[HideInInspector]
	public CCameraState m_parentState;
	public StateEvents m_stateEvent;
	#endregion
	
	/// <summary>
	/// The parent argument is not stored; assign ParentState separately.
	/// </summary>
	public CCameraState(ref CCameraFSM a_fsm, CState a_ParentState)
	{
		SetFSM(a_fsm);
	}
	
	public CCameraState(ref CCameraFSM a_fsm)
	{
		SetFSM(a_fsm);
	}
	
	public CCameraState()
	{
	
	}
	
	/// <summary>
	/// Every constructor and Init path goes through this, so the NullAssert check covers them all.
	/// </summary>
	public void SetFSM(CCameraFSM a_fsm)
	{
		CUtility.NullAssert(a_fsm, "Null FSM");
		m_fsm = a_fsm;
	}
	
	public CCameraFSM GetFSM()
	{
		return m_fsm;
	}
	
	public override void OnEnter ()
	{
		base.OnEnter ();
		
		CLog.Add( "State OnEnter : " + m_stateEvent + " For FSM : " + m_fsm.ToString());
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
		
		CLog.Add( "State OnExit : " + m_stateEvent + " For FSM : " + m_fsm.ToString() );
	}
	
	public void TransitionTo (CCameraState.StateEvents a_stateEvent)
	{
		CUtility.NullAssert (m_fsm, "null base fsm");
		
		m_fsm.TransitionTo (a_stateEvent);
	}
	
	public bool HasParent ()
	{
		return m_parentState != null;
	}
	
	public void Init (CCameraFSM a_fsm)
	{
		this.SetFSM (a_fsm);
		Init ();
	}
	/// <summary>
	/// Registers the state under a_event through AddTransition, which also overwrites m_stateEvent.
	/// Registering the same event twice throws.
	/// </summary>
	public void  Init (CCameraFSM a_fsm, CCameraState.StateEvents a_event)
	{
		Init (a_fsm);
		a_fsm.AddTransition (this, a_event);
	}
	
	/// <summary>
	/// With no parent, no transition is made and null is returned after the NullAssert call.
	/// </summary>
	public CCameraState RevertBackToParent ()
	{
		CUtility.NullAssert (m_parentState, "null parent to revert for state: " + this.name);
		
		if (m_parentState != null)
		{
			// The parent is entered by its event, so it must be registered in the FSM.
			m_fsm.TransitionTo (m_parentState.m_stateEvent);
		}
		
		return m_parentState;
	}
	
	#region GETTER AND SETTER
	public CCameraState ParentState {
		get {
			return m_parentState;
		}
		set {
			m_parentState = value;
		}
	}
	
	public StateEvents TransitionEvent
	{
		get{ return m_stateEvent;}
		protected set{ m_stateEvent = value;}
	}
	#endregion

}
