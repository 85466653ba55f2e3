/*
 * Shows a popup telling the player they lack enough money. Entering the state builds its prefab,
 * and exiting destroys it. Once pages are added, the popup is shown and gets this state as its
 * callback. Its close button only hides the page; it does not change state.
 */
using LORROTEC;
using UnityEngine;
public class CNGUINotEnoughMoneyState : CNGUIPageState, INGUINotEnoughMoneyStateCallBack
{
	private GameObject m_notenoughmoneyScreen;
	
	/*--------------------------------------------------------------------------------------*/
	
	public CNGUINotEnoughMoneyState()
	{
	}

	/*--------------------------------------------------------------------------------------*/

	public override void OnEnter()
	{
		base.OnEnter();

		// Creates the prefab that OnExit destroys.
		CreatePrefab (CNGUIPageState.ENGUIPHScreen.NGUIPHNotEnoughMoney);
	}
	
	/*--------------------------------------------------------------------------------------*/

	public override void OnExit()
	{
		DestroyPrefab();
		
		base.OnExit();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void AddAllPagesToUIManagerList()
	{
		base.AddAllPagesToUIManagerList();
		
		if(GameUIManager != null)
		{
			//Activate NotEnoughMoney page
			GameUIManager.ShowNotEnoughMoneyPage(false);		
			
			CNotEnoughMoneyPage l_page = (CNotEnoughMoneyPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.NotEnoughMoneyScreen );
			// Routes the page's close button to OnCloseButtonClicked.
			l_page.m_INGUINotEnoughMoneyStateCallBack = this;
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnCloseButtonClicked()
	{
		// Hides the popup without a transition, so the state machine stays in this state.
		GameUIManager.HideNotEnoughMoneyPage();
	}
}
