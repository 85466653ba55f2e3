using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// State machine for batsman states, keyed by each state's transition event, in the same shape as
/// the bowler FSM. It also knows where the bat meets the ball (the hit-frame depth) and which shot
/// animation belongs to a delivery's box and the chosen shot direction.
/// </summary>
public class CBatsmanFSM : CCharacterFSM
{
	public CBatsmanState m_InitialState;
	public CBatsmanState m_CurrentState;
	public Dictionary<CBatsmanState.StateEvents, CBatsmanState> m_DicBatsmanStates;
	public List<CBatsmanState> m_lstBatsmanStates;
	public CBatsman m_currentBatsman;

	/// <summary>
	/// Z the ball has reached when the shot animation is at its hit frame.
	/// </summary>
	public float m_fHitFrameZDepth = 0.0f;

	/// <summary>
	/// Which shot clip plays for a delivery box and a side of the field.
	/// </summary>
	public List<CShotAnimationBoxRelation> m_lstShotAnimationBoxRelation;

	private IBatsmanFSMListener m_IBatsmanFSMListener;

	public CBatsman CurrentBatsman
	{
		get { return m_currentBatsman; }
		set { m_currentBatsman = value; }
	}

	public IBatsmanFSMListener BatsmanFSMListener
	{
		get { return m_IBatsmanFSMListener; }
		set { m_IBatsmanFSMListener = value; }
	}

	/// <summary>
	/// Registers the listed states afresh and enters the initial state, else the first listed one.
	/// </summary>
	public override void Init()
	{
		base.Init();

		m_CurrentState = null;
		m_DicBatsmanStates = new Dictionary<CBatsmanState.StateEvents, CBatsmanState>();

		CLog.Add("FSM Batsman Base Inited");

		if (m_lstBatsmanStates == null)
		{
			m_lstBatsmanStates = new List<CBatsmanState>();
		}

		for (int i = 0; i < m_lstBatsmanStates.Count; i++)
		{
			if (m_lstBatsmanStates[i] != null)
			{
				m_lstBatsmanStates[i].Init(this);
				AddTransition(m_lstBatsmanStates[i], m_lstBatsmanStates[i].TransitionEvent);
			}
		}

		if (m_InitialState != null)
		{
			TransitionTo(m_InitialState.TransitionEvent);
		}
		else if (m_lstBatsmanStates.Count > 0)
		{
			TransitionTo(m_lstBatsmanStates[0].TransitionEvent);
		}
	}

	/// <summary>
	/// Registering the same event twice throws.
	/// </summary>
	public void AddTransition(CBatsmanState a_state, CBatsmanState.StateEvents a_stateEvent)
	{
		CLog.Add("Batsman FSM '" + this.ToString() + "' is adding state: " + a_stateEvent);

		a_state.m_stateEvent = a_stateEvent;
		m_DicBatsmanStates.Add(a_stateEvent, a_state);
	}

	/// <summary>
	/// An event with no registered state is ignored and the current state is kept; the current
	/// state itself is left and entered again.
	/// </summary>
	public void TransitionTo(CBatsmanState.StateEvents a_stateEvent)
	{
		CBatsmanState l_State;
		if (m_DicBatsmanStates == null || !m_DicBatsmanStates.TryGetValue(a_stateEvent, out l_State))
		{
			return;
		}

		CLog.Add("Batsman FSM '" + this.ToString() + "' will transit to state: " + a_stateEvent
			+ " from state: " + (m_CurrentState != null ? m_CurrentState.m_stateEvent.ToString() : "None"));

		CBatsmanState l_PreviousState = m_CurrentState;
		if (m_CurrentState != null)
		{
			m_CurrentState.OnExit();
		}

		m_CurrentState = l_State;
		m_CurrentState.OnEnter();

		if (BatsmanFSMListener != null)
		{
			BatsmanFSMListener.OnBatsmanStateChanged(l_PreviousState, l_State);
		}
	}

	public CBatsmanState CurrentState
	{
		get { return m_CurrentState; }
	}

	public virtual void ChangeState(CBatsmanState.StateEvents a_state)
	{
		TransitionTo(a_state);
	}

	/// <summary>
	/// States and the batsman advance only while a batsman exists.
	/// </summary>
	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);

		if (m_CurrentState != null && m_currentBatsman != null)
		{
			m_CurrentState.GameUpdate(a_fDeltaTime);
			m_currentBatsman.GameUpdate(a_fDeltaTime);
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);

		if (m_CurrentState != null && m_currentBatsman != null)
		{
			m_CurrentState.LateGameUpdate(a_fDeltaTime);
			m_currentBatsman.LateGameUpdate(a_fDeltaTime);
		}
	}

	public float GetHitFrameZDepth()
	{
		return m_fHitFrameZDepth;
	}

	/// <summary>
	/// The first relation for the current delivery's box that allows the direction; None when the
	/// table has none (no shot clip is then found and nothing plays).
	/// </summary>
	public CAnimationHandler.CharacterAnimation GetShotAnimation(CBatsmanShot.eShotDirection a_eShotDirection)
	{
		int l_iBoxID = 0;
		if (BatsmanFSMListener != null)
		{
			l_iBoxID = BatsmanFSMListener.GetBoxIDFromDelivery();
		}

		if (m_lstShotAnimationBoxRelation != null)
		{
			foreach (CShotAnimationBoxRelation l_Relation in m_lstShotAnimationBoxRelation)
			{
				if (l_Relation.m_BoxID != l_iBoxID)
					continue;

				if ((a_eShotDirection == CBatsmanShot.eShotDirection.OffSide && l_Relation.m_OffSide) ||
				    (a_eShotDirection == CBatsmanShot.eShotDirection.Straight && l_Relation.m_Straight) ||
				    (a_eShotDirection == CBatsmanShot.eShotDirection.LegSide && l_Relation.m_LegSide))
				{
					return l_Relation.m_Animation;
				}
			}
		}

		CLog.Warn("No shot animation for box " + l_iBoxID + " and direction " + a_eShotDirection);
		return CAnimationHandler.CharacterAnimation.None;
	}
}
