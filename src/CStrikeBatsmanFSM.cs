using UnityEngine;
using LORROTEC;

/// <summary>
/// The user's striker: the batsman clone the menus show, driven by the main-menu state between
/// matches and by the shot state in a match. Its states reach it back through StrikeBatsmanFSM.
/// </summary>
public class CStrikeBatsmanFSM : CBatsmanFSM
{
	/// <summary>
	/// With no states listed, one child state is made for the main menu and one for the shot, the
	/// menu first so that Init enters it. Every striker state is then given this FSM.
	/// </summary>
	public override void Init()
	{
		if (m_lstBatsmanStates == null)
		{
			m_lstBatsmanStates = new System.Collections.Generic.List<CBatsmanState>();
		}

		if (m_lstBatsmanStates.Count == 0)
		{
			m_lstBatsmanStates.Add(CreateState<CBatsmanMainMenu>(CBatsmanState.StateEvents.BatsmanMainMenu));
			m_lstBatsmanStates.Add(CreateState<CBatsmanShot>(CBatsmanState.StateEvents.BatsmanShot));
		}

		foreach (CBatsmanState l_State in m_lstBatsmanStates)
		{
			CStrikeBatsmanState l_StrikeState = l_State as CStrikeBatsmanState;
			if (l_StrikeState != null)
			{
				l_StrikeState.StrikeBatsmanFSM = this;
			}
		}

		base.Init();
	}

	private STATE CreateState<STATE>(CBatsmanState.StateEvents a_stateEvent) where STATE : CBatsmanState
	{
		GameObject l_stateObject = new GameObject(a_stateEvent.ToString());
		l_stateObject.transform.parent = transform;
		STATE l_state = l_stateObject.AddComponent<STATE>();
		l_state.m_stateEvent = a_stateEvent;
		return l_state;
	}

	/// <summary>
	/// Called each time the main menu is shown and at gameplay init: the striker is the UI manager's
	/// batsman clone, and the machine starts again in the main-menu state.
	/// </summary>
	public void Initalize()
	{
		CGameUIManager l_UIManager = CGameManager.GetInstance<CGameUIManager>();
		if (l_UIManager != null && l_UIManager.BatsmanClone != null)
		{
			CurrentBatsman = l_UIManager.BatsmanClone.GetComponent<CBatsman>();
		}

		Init();

		if (CurrentState == null || CurrentState.TransitionEvent != CBatsmanState.StateEvents.BatsmanMainMenu)
		{
			ChangeState(CBatsmanState.StateEvents.BatsmanMainMenu);
		}
	}
}
