/*
 * Runs a finite state machine of AI states, each keyed by its transition event, and keeps the
 * running match statistics that those states and their conditions test. Init sets up each
 * configured action and registers it under its TransitionEvent, then enters the initial action or
 * the first listed one. Every state change exits the old state, enters the new one and tells the
 * listener. Each frame GameUpdate forwards to the active state and adds to the elapsed time, and
 * LateGameUpdate hands the statistics object to that state before its late update.
 * AddCurrentBallParameters accumulates per-ball results and asks the current state to check its
 * conditions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;


public class CAIFSM : CFSM
{
	IAIFSMListener m_IAIFSMListener;
	public CAIStates m_initialAction;
	public CAIStates m_currentState;
    public CAIStates m_previousState;
    /// <summary>
    /// Filled by AddTransition through Dictionary.Add, so registering two states with the same
    /// event throws ArgumentException.
    /// </summary>
    public Dictionary<CAIStates.StateEvents, CAIStates> m_lstAIStates;
    public List<CAIStates> m_actions;
    /// <summary>
    /// One shared instance: SetCurrentAIParameterValues assigns this reference, so a state reads
    /// the live totals rather than a snapshot.
    /// </summary>
    public CAIParameterDataStructure m_Parameters = new CAIParameterDataStructure();
    
    public CAIFSM()
		: base()
	{
	}
	
	public IAIFSMListener AIFSMListener
	{
		get
		{
			return this.m_IAIFSMListener;
		}
		set 
		{
			this.m_IAIFSMListener = value;
		}
	}

	public override void Init()
	{
		base.Init();
		// Clearing the current state and rebuilding the dictionary lets Init run again, but the
		// old state gets no OnExit call.
		m_currentState = null;
        m_lstAIStates = new Dictionary<CAIStates.StateEvents, CAIStates>();
        CLog.Add("FSM AI Base Inited");
		if(m_actions == null)
		{
			m_actions = new List<CAIStates>();
		}
		///Init Actions
		if(m_actions != null && m_actions.Count > 0)
		{
			// Null entries are skipped, so they get neither Init nor a registration.
			for( int iAction=0; iAction < m_actions.Count; ++iAction )
		    {
		    	if(m_actions[iAction] != null)
		    	{
			    	// Init Action
					m_actions[iAction].Init( this );
		            // Init Transition
		            AddTransition( m_actions[iAction], m_actions[iAction].TransitionEvent );
		    	}
		    }
		}
		// The initial action is entered through its event, so it only takes effect if a registered
		// state has that event; otherwise the current state stays null.
		if(m_initialAction != null)
		{
			TransitionTo( m_initialAction.TransitionEvent );
		}
		else if(m_actions != null && m_actions.Count > 0)
		{
			TransitionTo( m_actions[0].TransitionEvent );
		}
	}
	public void AddTransition( CAIStates a_state, CAIStates.StateEvents a_stateEvent)
    {
        CLog.Add("AI FSM '" + this.ToString() + "' is adding state: " + a_stateEvent);
		a_state.m_stateEvent = a_stateEvent;
        a_state.m_AIFSM = this;
        m_lstAIStates.Add(a_stateEvent, a_state);
    }
    /// <summary>
    /// Takes the first entry whose key matches; an event with no registered state is ignored and
    /// the current state is kept.
    /// </summary>
    public void TransitionTo( CAIStates.StateEvents a_stateEvent )
    {
        // Transition to the given state
        foreach (KeyValuePair<CAIStates.StateEvents, CAIStates> entry in m_lstAIStates)
        {
            if (entry.Key == a_stateEvent)
            {
                CAIStates aStateV = entry.Value;
                TransitionTo( aStateV );
                return;
            }
        }
    }
	/// <summary>
	/// The old state is recorded as previous and exited before the new one is entered, so OnExit
	/// always runs ahead of OnEnter; on the first transition the listener gets null as the old
	/// state.
	/// </summary>
	private void TransitionTo( CAIStates a_state )
    {
		CAIStates aLastState = null;

		// leaving the current State
        if(m_currentState != null)
        {
			aLastState = m_currentState;
			m_previousState = aLastState;
            m_currentState.OnExit ();
		}
        else 
        {
            CLog.Add("current State is NULL");
        }
		// entering the new State
		m_currentState = a_state;
        m_currentState.OnEnter ();
		
		if( this.AIFSMListener != null)
		{
			this.AIFSMListener.OnAIStateChanged( aLastState, a_state );
		}
    }
	public CAIStates CurrentState
	{
		get
		{
			return m_currentState;
		}
	}

	/// <summary>
	/// A direct cast: a null current state gives null, and a state of another type throws
	/// InvalidCastException.
	/// </summary>
	public STATE GetCurrentState<STATE>()
		where STATE : CAIStates
	{
		return (STATE)m_currentState;
	}
	
	/// <summary>
	/// Returns null when no state is registered for the event; a registered state of the wrong type
	/// throws on the cast.
	/// </summary>
	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CAIStates.StateEvents a_transitionEvent)
		where STATE_TYPE : CAIStates
	{
		CAIStates aState = null;
		if( m_lstAIStates.TryGetValue( a_transitionEvent, out aState) )
		{
			return (STATE_TYPE)aState;
		}
		return null;
	}
	/// <summary>
	/// Created on first read, so callers get a list even before Init.
	/// </summary>
	public List<CAIStates> ListOFActions
	{
		get
		{
			if(m_actions == null)
			{
				m_actions = new List<CAIStates>();
			}
			return m_actions;
		}
		set
		{
            m_actions = value;
		}
	}
    /// <summary>
    /// Expects a current state to be set.
    /// </summary>
    public CAIStates.StateEvents TransitionEvent
    {
        get
		{
            return CurrentState.TransitionEvent;
		}
    }
    public virtual void ChangeState( CAIStates.StateEvents a_state )
    {
        TransitionTo(a_state);
    }

    /// <summary>
    /// Time accumulates only while a state is active.
    /// </summary>
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            m_currentState.GameUpdate(a_fDeltaTime);
            m_Parameters.m_TimePassed += a_fDeltaTime;
        }
        else
            CLog.Add("No current State! for AI FSM");
    }
    /// <summary>
    /// The shared statistics are assigned to the state just before its late update, so the state
    /// sees them even after a transition.
    /// </summary>
    public override void LateGameUpdate(float a_fDeltaTime)
    {
        base.LateGameUpdate(a_fDeltaTime);
        if (m_currentState != null)
        {
            SetCurrentAIParameterValues();
            m_currentState.LateGameUpdate(a_fDeltaTime);
        }
    }
    void SetCurrentAIParameterValues()
    {
        m_currentState.m_CurrentAIParametersData = m_Parameters;
    }
    /// <summary>
    /// Loop count is left untouched here, and level goes back to 1 rather than 0.
    /// </summary>
    public void ResetCurrentAIParameters()
    {
        m_Parameters.m_Score = 0;
        m_Parameters.m_BallCount = 0;
        m_Parameters.m_TimingHitCount = 0;
        m_Parameters.m_6sCount = 0;
        m_Parameters.m_DotsCount = 0;
        m_Parameters.m_WicketsCount = 0;
        m_Parameters.m_TargetCount = 0;
        m_Parameters.m_Level = 1;
        m_Parameters.m_TimePassed = 0f;
    }
    /// <summary>
    /// Counts are added, but level is replaced: a score of 10 with a_Score 4 becomes 14, while
    /// a_Lvl 3 sets level to 3 whatever it was. The current state's conditions are then checked
    /// against the updated totals.
    /// </summary>
    public void AddCurrentBallParameters(int a_Score, int a_BallCount, int a_TimingCount, int a_6sCount, int a_DotsCount, int a_WicketsCount, int a_TargetCount, int a_Lvl)
    {
        m_Parameters.m_Score += a_Score;
        m_Parameters.m_BallCount += a_BallCount;
        m_Parameters.m_TimingHitCount += a_TimingCount;
        m_Parameters.m_6sCount += a_6sCount;
        m_Parameters.m_DotsCount += a_DotsCount;
        m_Parameters.m_WicketsCount += a_WicketsCount;
        m_Parameters.m_TargetCount += a_TargetCount;
        m_Parameters.m_Level = a_Lvl;
        CurrentState.CheckForAnyFulfilledConditions();
    }
    /// <summary>
    /// The only place the loop count changes.
    /// </summary>
    public void IncreaseLoopCount()
    {
        m_Parameters.m_LoopCount++;
    }
    /// <summary>
    /// Gives 0 when no state is active.
    /// </summary>
    public int GetNextTrapPatternIndex(int aValue, CAIStates.eRulesToUse aRule)
    {
        if (m_currentState != null)
            return m_currentState.GetPatternIndex(aValue, aRule);
        return 0;
    }
    public int GetNextBallIndex(int aValue, CAIStates.eRulesToUse aRule)
    {
        if (m_currentState != null)
            return m_currentState.GetBallIndex(aValue, aRule);
        return 0;
    }
}

/// <summary>
/// Running totals shared between the state machine and its states.
/// </summary>
[System.Serializable]
public class CAIParameterDataStructure
{
    public int m_LoopCount = 0;
    public int m_Score = 0;
    public int m_BallCount = 0;
    public int m_TimingHitCount = 0;
    public int m_6sCount = 0;
    public int m_DotsCount = 0;
    public int m_WicketsCount = 0;
    public int m_TargetCount = 0;
    public float m_TimePassed = 0;
    public int m_Level = 1;
}
[System.Serializable]
public class CAIParameters
{
    public enum eAIValueType
    {
        None,
        Score,
        Ball,
        Timing,
        Sixs,
        Dots,
        Wickets,
        Target,
        Level,
        TimePassed

    }
    public enum eAICheckCondition
    {
            None,
            GreaterThan,
            LessThan
    }
    public eAIValueType m_Type;
    public eAICheckCondition m_Condition;
    public float m_CheckValue;

    /// <summary>
    /// Integer totals are widened to float for the comparison; None or any unmatched type returns
    /// false.
    /// </summary>
    public bool CheckIfSatisfied(CAIParameterDataStructure a_CurrentAIParameters)
    {
        switch (m_Type)
        {
            case eAIValueType.Score:
                return CheckValue(a_CurrentAIParameters.m_Score);
            case eAIValueType.Ball:
                return CheckValue(a_CurrentAIParameters.m_BallCount);
            case eAIValueType.Timing:
                return CheckValue(a_CurrentAIParameters.m_TimingHitCount);

            case eAIValueType.Sixs:
                return CheckValue(a_CurrentAIParameters.m_6sCount);

            case eAIValueType.Dots:
                return CheckValue(a_CurrentAIParameters.m_DotsCount);
            case eAIValueType.Wickets:
                return CheckValue(a_CurrentAIParameters.m_WicketsCount);
            case eAIValueType.Target:
                return CheckValue(a_CurrentAIParameters.m_TargetCount);
            case eAIValueType.Level:
                return CheckValue(a_CurrentAIParameters.m_Level);
            case eAIValueType.TimePassed:
                return CheckValue(a_CurrentAIParameters.m_TimePassed);
        }
        return false;
    }

    /// <summary>
    /// Both comparisons are inclusive: with GreaterThan and a check value of 6, a value of 6
    /// passes. None passes any value.
    /// </summary>
    bool CheckValue(float a_value)
    {
        switch (m_Condition)
        {
            case eAICheckCondition.GreaterThan:
                if (a_value >= m_CheckValue)
                    return true;
                else
                    return false;
            case eAICheckCondition.LessThan:
                if (a_value <= m_CheckValue)
                    return true;
                else
                    return false;
        }
        return true;
    }
}
[System.Serializable]
public class CAICondition
{
    public CAIStates.StateEvents m_SwitchToState;
    public List<CAIParameters> m_LstOfParametersToCheck;

    /// <summary>
    /// Every listed parameter must pass; a null or empty list counts as satisfied.
    /// </summary>
    public bool CheckIfSatisfied(CAIParameterDataStructure a_CurrentAIParameters)
    {
        if (m_LstOfParametersToCheck != null)
        {
            foreach (CAIParameters aPair in m_LstOfParametersToCheck)
            {
                if (!aPair.CheckIfSatisfied(a_CurrentAIParameters))
                    return false;
            }
            return true;
        }
        return true;
    }
}
