/*
 * Drives a bowler through states taken from an inspector list, each keyed by its TransitionEvent
 * in a dictionary. Init builds that dictionary and enters m_InitialState or the first listed
 * state. ChangeState and TransitionTo look a state up by event, call OnExit on the old state and
 * OnEnter on the new one, then notify the listener. GameUpdate ticks the current state and the
 * spawned bowler together, and SpawnBowler creates that bowler and links it to the listener.
 * OnStart wires the states back to this FSM, runs Init, then switches to BowlerIdle.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CBowlerFSM : CCharacterFSM
{


	public CBowlerState m_InitialState;
	public CBowlerState m_CurrentState;
	public Dictionary<CBowlerState.StateEvents, CBowlerState> m_DicBowlerStates;
	public List<CBowlerState> m_lstBowlerStates;
	public CBowler m_currentBowler;
	private IBowlerFSMCallback m_IBowlerFSMListener;
	
	public CBowler CurrentBowler
	{
		get
		{
			return m_currentBowler;
		}
		
		set
		{
			m_currentBowler = value;
		}
	}
	
	public IBowlerFSMCallback BowlerFSMListener
	{
		get
		{
			return m_IBowlerFSMListener;
		}
		
		set
		{
			m_IBowlerFSMListener = value;
		}
	}
	
	
	
	/// <summary>
	/// A fresh dictionary is built on each call, so calling Init again does not duplicate keys;
	/// null list entries are skipped.
	/// </summary>
	public override void Init()
	{
		base.Init();		
			
		m_CurrentState = null;
		m_DicBowlerStates = new Dictionary<CBowlerState.StateEvents, CBowlerState>();

		CLog.Add("FSM Bowler Base Inited");
		
		if(m_lstBowlerStates == null)
		{
			m_lstBowlerStates = new List<CBowlerState>();
			
		}
		
		if(m_lstBowlerStates != null)
		{
			if(m_lstBowlerStates.Count > 0)
			{
				for (int i = 0; i < m_lstBowlerStates.Count; i++) 
				{
					if (m_lstBowlerStates[i] != null) 
					{
						m_lstBowlerStates[i].Init(this);
						AddTransition (m_lstBowlerStates[i],m_lstBowlerStates[i].TransitionEvent);
					}
				}
			}
		}

		if (m_InitialState) 
		{
			TransitionTo (m_InitialState.TransitionEvent);
		}
		else if (m_lstBowlerStates != null) 
		{
			if (m_lstBowlerStates.Count > 0) 
			{
					TransitionTo (m_lstBowlerStates[0].TransitionEvent);
			}
		}
	}
	
	//FRAMEWORK STUFF
	public void AddTransition(CBowlerState a_state, CBowlerState.StateEvents a_stateEvent)
	{
		// Dictionary.Add throws ArgumentException if two states share an event, so each listed
		// state needs a distinct TransitionEvent.
		CLog.Add("Bowler FSM '" + this.ToString() + "' is adding state: " + a_stateEvent );
		
		a_state.m_stateEvent = a_stateEvent;
		m_DicBowlerStates.Add(a_stateEvent, a_state);
	}
	
	/// <summary>
	/// Searches the dictionary entry by entry; an event with no registered state leaves the current
	/// state unchanged.
	/// </summary>
	public void TransitionTo(CBowlerState.StateEvents a_stateEvent)
	{
		foreach( KeyValuePair<CBowlerState.StateEvents, CBowlerState> state in m_DicBowlerStates)
		{			
			//Check the with event can make transition
			if( state.Key == a_stateEvent)
			{
				CBowlerState toState = state.Value;
				
				CLog.Add("Bowler FSM '" + this.ToString() 
					+ "' will transit to state: " + toState.m_stateEvent 
					+ " from state: " + ((m_CurrentState != null) ? m_CurrentState.m_stateEvent.ToString() : "None"));
				
				//transit to the next State from current on
				TransitionTo(toState);
				
				//Exit Loop from this previous state
				break;
			}
		}	
	}
	
	/// <summary>
	/// The listener receives the previous state, which is null on the first transition, and the new
	/// one.
	/// </summary>
	private void TransitionTo(CBowlerState a_state )
	{
		CBowlerState lBowlerState = null ;
		if( m_CurrentState != null)
		{
			 lBowlerState = m_CurrentState;
			
			//fire the exit enter of the current state
			m_CurrentState.OnExit();
		}
		else
		{
			CLog.Add ("current Stateis NULL");
		}
		
		//set the current state to the next state
		m_CurrentState = a_state;
		
		// fire the on enter of this next 'CURRENT' state
		m_CurrentState.OnEnter();
		
		if (BowlerFSMListener != null) 
		{
			BowlerFSMListener.OnBowlerStateChanged(lBowlerState,a_state);
		}
	}
	
	public CBowlerState GetCurrentState()
	{
		return m_CurrentState;
	}
	
	public CBowlerState CurrentState
	{
		get
		{
			return m_CurrentState;
		}
	}
	
	public STATE GetCurrentState<STATE>() where STATE : CBowlerState
	{
		return (STATE)m_CurrentState;
	}
	
	/// <summary>
	/// Returns null when no state is registered for the event; a state of another type makes the
	/// cast throw InvalidCastException.
	/// </summary>
	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CBowlerState.StateEvents a_transitionEvent) where STATE_TYPE : CBowlerState 
	{
		CBowlerState lBowlerState = null;
		if ( m_DicBowlerStates.TryGetValue(a_transitionEvent, out lBowlerState))
		{
			return (STATE_TYPE)lBowlerState;
		}
		return (STATE_TYPE)null;
		
	}
	
	#region Framework Property Functions
	public List<CBowlerState> ListOFActions
	{
		get
		{
			
			 if(m_lstBowlerStates == null)
			{
				m_lstBowlerStates = new List<CBowlerState>();
				
			}
			return m_lstBowlerStates;
		}
		
		
		set
		{
			m_lstBowlerStates = value;
			
		}
	}
	
	/// <summary>
	/// Reads from the current state, so a transition must have happened first.
	/// </summary>
	public CBowlerState.StateEvents TransitionEvent
	{
		get
		{
			return CurrentState.TransitionEvent;
		}
	}
	#endregion
	
	
	#region CLIENT SIDE FUNCTION Overidables
	
	public virtual void ChangeState(CBowlerState.StateEvents a_state)
	{
		TransitionTo(a_state);
	}
	#endregion
	
	#region Bowler State Updates
	/// <summary>
	/// Ticks nothing until both a current state and a spawned bowler exist; the state updates
	/// before the bowler.
	/// </summary>
	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (m_CurrentState != null) 
		{
			
			if (m_currentBowler != null) 
			{
				m_CurrentState.GameUpdate(a_fDeltaTime);
				m_currentBowler.GameUpdate(a_fDeltaTime);	
			}
			
		}
		else
		{
			CLog.Add ("No current State! for Bowler FSM '");
		}
		
		
	}

	#endregion
	
	#region GameLevels creation and methods
	
	/// <summary>
	/// The world position is set before parenting, and Unity's parent setter keeps world position,
	/// so the bowler stays at world z = -30; local scale then becomes 1.2.
	/// </summary>
	public void SpawnBowler()
	{
		GameObject lGameBowler = CGameFSM.InstantiateGameObject(CGameFSM.GameFSM.m_BowlerPerfab);
		
		lGameBowler.gameObject.transform.position 	= new Vector3(0, 0, -30.0f);
		lGameBowler.gameObject.transform.rotation 	= Quaternion.identity;
		lGameBowler.gameObject.transform.parent 	= transform;
		lGameBowler.gameObject.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
		if (lGameBowler.GetComponent<CBowler>() != null) 
		{
			CurrentBowler = lGameBowler.GetComponent<CBowler>();
			CurrentBowler.m_AnimationHandler.m_Character=CurrentBowler;
			CurrentBowler.m_AnimationHandler.m_Animation=lGameBowler.GetComponent<Animation>();
			CurrentBowler.DoStart();
			
		}

		
		// The FSM listener must also implement IBowlerCallback or this cast throws; a null
		// listener passes through as null.
		CurrentBowler.BowlerListener = (IBowlerCallback)m_IBowlerFSMListener;
	
	}
	
	/// <summary>
	/// Each state gets m_BowlerFSM before Init enters the first state; BowlerIdle is then entered
	/// even if Init has already entered another state.
	/// </summary>
	public void OnStart()
	{
	
		foreach (CBowlerState lState in m_lstBowlerStates)
		{
			if (lState != null) 
			{
				lState.m_BowlerFSM = this;
			}
		}
		Init();
		ChangeState(CBowlerState.StateEvents.BowlerIdle);
	}
	#endregion GameLevels creation and methods
}
