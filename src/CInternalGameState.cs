/*
 * A state for the internal game FSM that holds its FSM, an optional parent state and the event it
 * answers to. Init binds the FSM. The overload that takes an event also registers the state in the
 * FSM's transitions. TransitionTo and RevertBackToParent pass requests back to that FSM. OnEnter
 * and OnExit only log the state's event and FSM.
 */
using UnityEngine;

public class CInternalGameState : CState
{
	public enum StateEvents
	{
		None, Idle, Busy, AutoBowl
	}

	private CInternalGameFSM m_fsm;
	[HideInInspector]
	public CInternalGameState m_parentState;

	public CInternalGameState.StateEvents m_stateEvent;

	public CInternalGameState(ref CInternalGameFSM a_fsm, CState a_ParentState)
	{
		SetFSM(a_fsm);
	}
	public CInternalGameState(ref CInternalGameFSM a_fsm)
	{
		SetFSM(a_fsm);
	}
    public CInternalGameState()
    {

    }

	public void SetFSM(CInternalGameFSM a_fsm)
	{
		LORROTEC.CUtility.NullAssert(a_fsm, "Null FSM");

		m_fsm = a_fsm;
	}
	public CInternalGameFSM GetFSM()
	{
		return m_fsm;
	}
	public override void OnEnter()
	{
		base.OnEnter();
		// m_fsm must be set before the state is entered, because ToString is called on it here.
		LORROTEC.CLog.Add("State OnEnter : " + m_stateEvent + " For FSM : " + m_fsm.ToString());
	}
	public override void OnExit()
	{
		base.OnExit();
		LORROTEC.CLog.Add("State OnExit : " + m_stateEvent + " For FSM : " + m_fsm.ToString());
	}
	public void TransitionTo(CInternalGameState.StateEvents a_stateEvent)
	{
		LORROTEC.CUtility.NullAssert(m_fsm, "null base fsm");
		m_fsm.TransitionTo(a_stateEvent);
	}

	public bool HasParent()
	{
		return m_parentState != null;
	}
	public void Init(CInternalGameFSM a_fsm)
	{
		SetFSM(a_fsm);
		// The base Init runs only after the FSM is bound.
		Init();
	}
	public void Init(CInternalGameFSM a_fsm, CInternalGameState.StateEvents a_event)
	{
		Init(a_fsm);
		// Registers this state under a_event, so later TransitionTo calls with that event reach
		// it.
		a_fsm.AddTransition(this, a_event);
	}
	public CInternalGameState RevertBackToParent()
	{
		LORROTEC.CUtility.NullAssert(m_parentState, "null parent to revert for state: " + name);

		if (m_parentState != null)
		{
			// Moves the FSM to whichever state is registered under the parent's event. With no
			// parent nothing moves and null is returned.
			m_fsm.TransitionTo(m_parentState.m_stateEvent);
		}
		return m_parentState;
	}

	public CInternalGameState ParentState
	{
		get { return m_parentState; }
		set { m_parentState = value; }
	}
	public CInternalGameState.StateEvents TransitionEvent
	{
		get { return m_stateEvent; }
		protected set { m_stateEvent = value; }
	}
}
