using UnityEngine;
using System.Collections.Generic;

using LORROTEC;

/// <summary>
/// Internal state machine of a match: Idle while the game waits for the player to set the ball in
/// motion, Busy while a delivery is in play, AutoBowl when the game sets itself in motion (the auto
/// bowl setting or the tutorial). It owns the sling that turns the player's drag into direction and
/// power, updates it every frame, and tells its listener (the game) about each transition.
/// </summary>
public class CInternalGameFSM : CFSM
{
	public CSling m_SlingObject;

	private IInternalGameFSMListener m_IInternalGameFSMListener = null;

	public IInternalGameFSMListener InternalGameFSMListener
	{
		set { m_IInternalGameFSMListener = value; }
		get { return m_IInternalGameFSMListener; }
	}

	public CInternalGameState m_initialAction = null;
	public CInternalGameState m_currentState = null;

	public Dictionary<CInternalGameState.StateEvents, CInternalGameState> m_lstInternalGameStates = null;
	public List<CInternalGameState> m_actions;

	#region FSM CONTROL
	/// <summary>
	/// Creates the sling, registers the listed states (or, with none listed, one child state for
	/// each of Idle, Busy and AutoBowl) and enters the initial state, else the first listed one.
	/// </summary>
	public override void Init()
	{
		base.Init();

		m_currentState = null;
		m_lstInternalGameStates = new Dictionary<CInternalGameState.StateEvents, CInternalGameState>();
		CLog.Add("FSM Internal Game Base Inited");

		if (m_SlingObject == null)
		{
			m_SlingObject = new CSling();
		}
		m_SlingObject.OnStart();

		if (m_actions == null)
		{
			m_actions = new List<CInternalGameState>();
		}

		if (m_actions.Count == 0)
		{
			m_actions.Add(CreateState<CInternalIdleState>(CInternalGameState.StateEvents.Idle));
			m_actions.Add(CreateState<CInternalBusyState>(CInternalGameState.StateEvents.Busy));
			m_actions.Add(CreateState<CInternalAutoBowlState>(CInternalGameState.StateEvents.AutoBowl));
		}

		for (int i = 0; i < m_actions.Count; i++)
		{
			if (m_actions[i] != null)
			{
				m_actions[i].Init(this, m_actions[i].TransitionEvent);
			}
		}

		if (m_initialAction != null)
		{
			this.TransitionTo(m_initialAction.TransitionEvent);
		}
		else if (m_actions.Count > 0)
		{
			this.TransitionTo(m_actions[0].TransitionEvent);
		}
	}

	private STATE CreateState<STATE>(CInternalGameState.StateEvents a_stateEvent) where STATE : CInternalGameState
	{
		GameObject l_stateObject = new GameObject(a_stateEvent.ToString());
		l_stateObject.transform.parent = transform;
		STATE l_state = l_stateObject.AddComponent<STATE>();
		l_state.m_stateEvent = a_stateEvent;
		return l_state;
	}

	/// <summary>
	/// Registering the same event twice throws.
	/// </summary>
	public void AddTransition(CInternalGameState a_state, CInternalGameState.StateEvents a_stateEvent)
	{
		CLog.Add("Internal Game FSM '" + this.ToString() + "' is adding state: " + a_stateEvent);
		a_state.m_stateEvent = a_stateEvent;
		m_lstInternalGameStates.Add(a_stateEvent, a_state);
	}

	/// <summary>
	/// An event with no registered state is ignored and the current state is kept. The current state
	/// is set before the new state's OnEnter, so a transition made from OnEnter wins; the listener
	/// hears of the change afterwards, with null as the previous state on the first transition.
	/// </summary>
	public void TransitionTo(CInternalGameState.StateEvents a_stateEvent)
	{
		CInternalGameState l_state;
		if (m_lstInternalGameStates == null || !m_lstInternalGameStates.TryGetValue(a_stateEvent, out l_state))
		{
			return;
		}

		CLog.Add("Internal Game FSM '" + this.ToString() + "' will transit to state: " + a_stateEvent + " from state: " + (m_currentState != null ? m_currentState.m_stateEvent.ToString() : "None"));

		CInternalGameState l_previousState = m_currentState;
		if (m_currentState != null)
		{
			m_currentState.OnExit();
		}

		m_currentState = l_state;
		m_currentState.OnEnter();

		if (InternalGameFSMListener != null)
		{
			InternalGameFSMListener.OnInternalStateChanged(l_previousState, l_state);
		}
	}

	public CInternalGameState CurrentState
	{
		get { return m_currentState; }
	}
	#endregion

	/// <summary>
	/// The sling is updated in every state, since the player keeps dragging while the ball comes.
	/// </summary>
	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);

		if (m_SlingObject != null)
		{
			m_SlingObject.OnUpdate(a_fDeltaTime);
		}

		if (m_currentState != null)
		{
			m_currentState.GameUpdate(a_fDeltaTime);
		}
	}
}
