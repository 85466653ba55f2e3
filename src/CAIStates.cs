using UnityEngine;
using System.Collections.Generic;

//This class is responsible for maintaining all types of the A.I. states
public class CAIStates : CSuperstarState
{

	/// <summary>
	/// Each value names one difficulty state and is passed to the FSM to pick the state to switch
	/// to.
	/// </summary>
	public enum StateEvents
	{
		VeryEasy,
		Easy,
		Medium,
		Hard,
		VeryHard,
		Tutorial		

	}
	
	//This is the transition event used to switch between states
	public StateEvents m_stateEvent;

	//This is the pointer towards the A.I. FSM
	public CAIFSM m_AIFSM;

	//This is the list of conditions to which tells when the difficulty needs to be changed
	public List<CAICondition> m_LstOfConditions;

	//Current parameter data, to be changed by A.I. on basis of states
	[HideInInspector]
	public CAIParameterDataStructure m_CurrentAIParametersData;
	
	public StateEvents TransitionEvent
	{
		get { return m_stateEvent;}
		protected set { m_stateEvent = value;}
	}
	
	//Called once to initialize the A.I.
	public void Init(CAIFSM a_fsm)
	{
		//Set the pointer to the A.I. fsm
		SetFSM(a_fsm);
		
		// The FSM is set before Init runs so that overrides of Init can already reach it.
		Init ();
	}
	
	public void SetFSM(CAIFSM a_fsm)
	{
		m_AIFSM = a_fsm;
	}
	
	public CAIFSM GetAIFSM
	{
		get { return m_AIFSM; }
	}
	
	//For sending the message when state enters
	public override void OnEnter()
	{
		base.OnEnter();
		
		// m_AIFSM must be set through Init or SetFSM before entering, or the log call throws.
		LORROTEC.CLog.Add("State OnEnter : " + m_stateEvent + " For FSM : " + m_AIFSM.ToString());
	}
	
	//For sending the message when state exits
	public override void OnExit()
	{
		base.OnExit();
		// Parameters are reset on every exit so the next state starts from fresh data rather than
		// the old state's values.
		GetAIFSM.ResetCurrentAIParameters();
		
		LORROTEC.CLog.Add("State OnExit : " + m_stateEvent + " For FSM : " + m_AIFSM.ToString());
	}
	
	//This function is responsible for transiting to the particular state provided in the argument
	public void TransitionTo(StateEvents a_stateEvent)
	{
		// Asserts the FSM is set before forwarding, since the call would otherwise fail on a null
		// reference.
		LORROTEC.CUtility.NullAssert(m_AIFSM, "null base fsm");
		m_AIFSM.TransitionTo(a_stateEvent);
	}
	
	public override void LateGameUpdate (float a_fDeltaTime)
	{
		
		base.LateGameUpdate (a_fDeltaTime);

		
	}
	
	public override void GameUpdate(float a_fDeltaTime)
	{
		
		base.GameUpdate(a_fDeltaTime);
		
	}
	
	//This function is responsible for going through all the conditions available in the condition list
	//and checks whether the transition condition is met by particular condition on the basis of current
	//statistical data of the game
	//If met, then the trasition will take place
	public void CheckForAnyFulfilledConditions()
	{
		// A state with no condition list never changes difficulty on its own.
		if(m_LstOfConditions != null)
		{
			foreach(CAICondition condition in m_LstOfConditions)
			{
				// List order is priority: the first satisfied condition wins and the loop stops,
				// so at most one transition happens per check.
				if(condition.CheckIfSatisfied(m_CurrentAIParametersData))
				{
					GetAIFSM.TransitionTo(condition.m_SwitchToState);
					break;
				}
			}
		}
	}


	public enum eRulesToUse
	{
		Normal,
		AtLeast1Trap,
		AtLeast1Target
	}
	
	/// <summary>
	/// The base level returns 0 for every value; subclasses supply their own tables.
	/// </summary>
	public virtual int GetPatternIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
	{
		return 0;
	}
	
	public virtual int GetBallIndex(int aValue,eRulesToUse aRule=eRulesToUse.Normal)
	{
		return 0;
	}
}
