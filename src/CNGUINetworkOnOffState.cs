/*
 * Asks the player whether to continue with the network on or off. Entering the state builds the
 * prefab and exiting destroys it. Once pages are added, the page gets this state as its callback,
 * and the A/B callback fires only in single-player mode. Yes moves to the interim game mode and
 * then to guest login or loading; No returns to the main menu.
 */
using LORROTEC;
using UnityEngine;
public class CNGUINetworkOnOffState : CNGUIPageState, INGUINetworkOnOffStateCallBack
{
	private GameObject m_networkonoffScreen;
	
	/*--------------------------------------------------------------------------------------*/
	
	public CNGUINetworkOnOffState()
	{
	}

	/*--------------------------------------------------------------------------------------*/

	public override void OnEnter()
	{
		base.OnEnter();
		// Creates the network on/off screen prefab that OnExit destroys.
		CreatePrefab (CNGUIPageState.ENGUIPHScreen.NGUIPHNetworkOnOff);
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
			//Activate NetworkOnOff page
			GameUIManager.ShowNetworkOnOffPage();		
			
			CNetworkOnOffPage l_page = (CNetworkOnOffPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.NetworkOnOff );
			// Routes the page's Yes and No buttons back to this state.
			l_page.m_INGUINetworkOnOffStateCallBack = this;
			if ( CGameFSM.GameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.SinglePlayer )
			{
				// Called only when the current mode is single player.
				GameUIManager.ABCallBackNetworkOnOff();
			}
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnYesButtonClicked()
	{
		SoundManager.PlayDefaultSecondaryMenuButtonSound();
		GameUIManager.HideNetworkOnOffPage();

		if(GameUIManager != null)
		{
			// Sets the interim mode before routing, so the next state sees it.
			CGameFSM.GameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.IntrimGameMode;
		}
		
		// With a user ID of 0 the player goes to guest login; otherwise offline data syncs and the
		// splash loader opens.
		if(CGameFSM.GameFSM.UserID == 0)
		{
			TransitionTo(CGameState.StateEvents.NGUIGuestLogin);
		}		
		else
		{
			CGameFSM.GameFSM.OfflineSyncData();
			
			GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.SplashLoader);
			
			TransitionTo(CGameState.StateEvents.NGUILoading);
		}
	}
	
	/*--------------------------------------------------------------------------------------*/
	
	public void OnNoButtonClicked()
	{
		SoundManager.PlayDefaultSecondaryMenuButtonSound();
		GameUIManager.HideNetworkOnOffPage();
		// The page is hidden before returning to the main menu.
		GameUIManager.ReturnToMainMenu();
	}
}
