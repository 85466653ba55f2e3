/*
 * Works as a pass-through state. Entering it hides the mode page and, with no user ID, sends the
 * player to guest login; otherwise it opens the splash loader and syncs offline data.
 * AddAllPagesToUIManagerList shows the mode page, clears the challenge mode and runs the same
 * routing again. Leaving the state reapplies the quality settings. The device back key only
 * dismisses an error popup or closes an additive scene.
 */
using LORROTEC;

using UnityEngine;
/*--------------------------------------------------------------------------------------*/

public class CNGUIModeState : CNGUIPageState, INGUIModeStateCallBack
{
#region c'tors

	/*--------------------------------------------------------------------------------------*/
	
	public CNGUIModeState()
	{
	}

#endregion c'tors

#region Public methods

	/*--------------------------------------------------------------------------------------*/
	
	public override void OnEnter()
	{
		base.OnEnter();
		
		CLog.Warn("Mode State");
		// Routes away at once instead of waiting for a mode choice.
		OnMultiPlayerClicked();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void OnExit()
	{
		base.OnExit();
		if(GameUIManager != null)
		{
#region setting the texture quality to config...
			// Runs on exit only when the UI manager exists.
			CGameSettings.SetQuality();
#endregion setting the texture quality to config...
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void AddAllPagesToUIManagerList()
	{
		base.AddAllPagesToUIManagerList();
		
		if(GameUIManager != null)
		{
			GameUIManager.ShowModePage();		
			
			// Any challenge mode left from before is cleared before routing.
			CGameFSM.GameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.None;
			OnMultiPlayerClicked();
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnSinglePlayerClick()
	{
		GameUIManager.StartSinglePlayerMode();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnMultiPlayerClicked()
	{
		if(GameUIManager != null)
		{
			GameUIManager.HideModePage();
			// The game mode is reset to None before either route.
			CGameFSM.GameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.None;
		}
		
		// A user ID of 0 means no account yet, so guest login comes first.
		if(CGameFSM.GameFSM.UserID == 0)
		{
			TransitionTo(CGameState.StateEvents.NGUIGuestLogin);
		}		
		else
		{
			// The loader type is set before the transition so the loading state shows the splash
			// loader; the offline sync starts after it.
			GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.SplashLoader);
			TransitionTo(CGameState.StateEvents.NGUILoading);
			
			SuperstarGameFSM.OfflineSyncData();
		}
	}
#endregion Public methods

#region Overriden virtual methods

	/*--------------------------------------------------------------------------------------*/
	
	public override void DeviceBackButtonPressed()
	{
		base.DeviceBackButtonPressed();
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
		{
			SuperstarGameFSM.ErrorPopupOk();
			return ;
		}
		
		// Any other back press does nothing in this state.
		bool isCloseAdCalled = CloseAdditiveScene();
		if(isCloseAdCalled)
		{
			return;
		}
	}

#endregion Overriden virtual methods
}
