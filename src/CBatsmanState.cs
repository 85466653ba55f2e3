using UnityEngine;

/// <summary>
/// Batsman FSM state to handle basic functions
/// </summary>
public class CBatsmanState : CSuperstarState
{
	/// <summary>
	/// Batsman animation type variable that the state uses to play animations for batsman
	/// </summary>
	public CAnimationHandler.CharacterAnimation m_eBatsmanAnimtion;

	/// <summary>
	/// StateEvent variable to to hold event id to handle state changing
	/// </summary>
	public StateEvents m_stateEvent;

	/// <summary>
	/// Instance of CBatsmanFSM to access functions and variables
	/// </summary>
	public CBatsmanFSM m_BatsmanFSM;

	/// <summary>
	/// Enumerates state events ids
	/// </summary>
	public enum StateEvents
	{
		None,
		BatsmanIdle,
		BatsmanAlert,
		BatsmanShot,
		BatsmanAnticipation,
		BatsmanMainMenu
	}

	/// <summary>
	/// Property to return state event
	/// </summary>
	public StateEvents TransitionEvent
	{
		get { return m_stateEvent; }
		protected set { m_stateEvent = value; }
	}

	/// <summary>
	/// Init function to intialise the Batsman state and set the fsm that uses it.
	/// </summary>
	/// <param name="a_fsm"></param>
	public void Init(CBatsmanFSM a_fsm)
	{
		// The FSM has to be set before Init, since the overriding Init methods can use it.
		SetFSM(a_fsm);
		Init();
	}

	/// <summary>
	/// Sets the batsman fsm 
	/// </summary>
	/// <param name="a_fsm"></param>
	public void SetFSM(CBatsmanFSM a_fsm)
	{
		m_BatsmanFSM = a_fsm;
	}

	/// <summary>
	/// Retuns the batman fsm
	/// </summary>
	/// <returns></returns>
	public CBatsmanFSM GetBatsmanFSM
	{
		get { return m_BatsmanFSM; }
	}
	
	/// <summary>
	/// Gets/Sets batsman of the current fsm
	/// </summary>
	public CBatsman GetCurrentBatsman
	{
		// Throws if the FSM has not been set through Init or SetFSM.
		get { return m_BatsmanFSM.CurrentBatsman; }
		set { m_BatsmanFSM.CurrentBatsman = value; }
	}
}
