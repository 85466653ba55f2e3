/*
 * Runs the settings screen. Entering creates its page handler prefab. AddAllPagesToUIManagerList
 * then shows the page, registers this state as its callback, hides graphics options during Endless
 * or LimitedBall play and starts an internet check. IsInternetAvailableCallBack stores the result
 * and enables or disables the Facebook button, and the logout path reuses the stored value.
 * Facebook login and logout, credits, terms, redeem and closing are handled here, and closing
 * applies stadium extras according to the selected quality.
 */
using UnityEngine;
using LORROTEC;


public class CNGUISettingsState : CNGUIPageState, INGUISettingsStateCallBack
{
    GameObject m_settingsScreen;

	/// <summary>
	/// Last result from IsInternetAvailableCallBack; false until the first callback arrives.
	/// </summary>
	bool m_isInternetAvailable;
    public CNGUISettingsState()
    {

    }
    public override void OnEnter()
    {
        base.OnEnter();
        CreatePrefab(CNGUIPageState.ENGUIPHScreen.NGUIPHSettings);
    }

    public override void OnExit()
    {
        DestroyPrefab();
        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();

        if ((GameUIManager != null))
        {
            GameUIManager.ShowSettingsPage();
            CSettingsPage m_CSettingsPageRef = (CSettingsPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);
            m_CSettingsPageRef.m_INGUISettingsStateCallBack = this;
            CLog.Warn("QualitySelected : " + GameUIManager.QualitySelected);
            // The graphics options depend on the transition event of the FSM's current state.
            if (CGameFSM.GameFSM.m_currentState.TransitionEvent == CGameState.StateEvents.Endless || CGameFSM.GameFSM.m_currentState.TransitionEvent == CGameState.StateEvents.LimitedBall)
            {
                m_CSettingsPageRef.ShowGraphicsSettings(false);
            }
            else
            {
                m_CSettingsPageRef.ShowGraphicsSettings(true);
            }
			CheckInternetAvailability();
        }

    }

    public void OnFbButtonClicked(bool a_isLogin)
    {
		CLog.Add("a_isLogin : " + SuperstarGameFSM.UserID + " ::: " + a_isLogin);
        // A user ID of 0 first sets up a guest user, flagging the FSM to come back to the Facebook
        // login from the settings page.
        if (SuperstarGameFSM.UserID == 0)
        {
			CLog.Add("calling guestuser");
			SuperstarGameFSM.m_callBackToFacebookLoginSettingPage = true;
			SuperstarGameFSM.SetGuestUser();
        }
        else
        {
			CLog.Add("inside OnFbButtonClicked....." + a_isLogin);
            if (a_isLogin)
            {
				CLog.Add("a_isLogin : " + a_isLogin);
                // With the stored preference key present, login goes straight to the profile
                // category: FBLogin when no Facebook access token is stored, FBInit when one is,
                // then the loading state in FBSettingScreenSync mode. Without the key, the
                // Facebook screen state opens on its login category.
                if (PlayerPrefs.HasKey("20DiamondBallsDileKa"))
                {
					CLog.Add("20DiamondBallsDileKa");
                    SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Profile);
					if(!PlayerPrefs.HasKey("FacebookAccessToken"))
					{
						CLog.Add("FacebookAccessToken FBLogin");
						SuperstarGameFSM.m_fbManager.FBLogin();
					}else
					{
						CLog.Add("FacebookAccessToken FBInit");
						SuperstarGameFSM.m_fbManager.FBInit();
					}
                    GameUIManager.HideSettingsPage();
                    GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.FBSettingScreenSync);
                    SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUILoading);
                }
                else
                {
					CLog.Add("Showing fb login screen ");
                    SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Login);
                    GameUIManager.HideSettingsPage();
 
                    TransitionTo(CGameState.StateEvents.NGUIFacebookScreen);
                }
            }
            else
            {
				CLog.Add("Showing m_AdditiveLoadingPageType");
                // Logout shows the in-app loader in Facebook mode, then re-enables the button from
                // the last known internet availability.
                GameUIManager.m_AdditiveLoadingPageType = CGameUIManager.EAdditiveLoadingPageType.Fb;
                GameUIManager.ShowInAppLoaderPage();
                SuperstarGameFSM.m_fbManager.FBLogout();
                CSettingsPage m_CSettingsPageRef = (CSettingsPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);
                if (m_CSettingsPageRef != null)
                {
                    m_CSettingsPageRef.enableFBButton(m_isInternetAvailable);
                }
            }
        }
    }

    public void OnCreditsButtonClicked()
    {
        GameUIManager.HideSettingsPage();
        TransitionTo(CGameState.StateEvents.NGUICredits);
    }

    public void OnTermsConditionButtonClicked()
    {
        GameUIManager.HideSettingsPage();
        TransitionTo(CGameState.StateEvents.NGUITermsConditionState);
    }

    public void OnCloseSettingsPanel()
    {
        // Quality 0 or 1 removes stadium extras, 2 adds them, and any other value leaves them as
        // they are.
        switch (GameUIManager.QualitySelected)
        {
            case 0:
            case 1:
                GameUIManager.RemoveStadiumExtras();
                break;
            case 2:
                GameUIManager.AddStadiumExtras();
                break;
        }
        SoundManager.CloseCancelButtonSound();
        GameUIManager.OnCloseSettingsPanel();
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();
        CNguiPage errorPopUpRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp);
        if (errorPopUpRef != null)
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        bool isAdditiveSceneClose = CloseAdditiveScene();
        if (isAdditiveSceneClose == true)
            return;

        // An open in-app loader, as shown during Facebook logout, swallows the press.
        CNguiPage m_UIInAppLoaderRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader);
        if (m_UIInAppLoaderRef != null)
        {
            return;
        }

        // With no popup, additive scene or loader open, back closes the panel like the close
        // button.
        OnCloseSettingsPanel();
    }

	public override void CheckInternetAvailability()
	{
		base.CheckInternetAvailability();	
	}
	
	public override void IsInternetAvailableCallBack(bool a_isInternetAvailable)
	{
		// Stores the result for later logout handling and updates the Facebook button if the
		// settings page is active.
		base.IsInternetAvailableCallBack(a_isInternetAvailable);
		m_isInternetAvailable = a_isInternetAvailable;
		CSettingsPage m_CSettingsPageRef = (CSettingsPage) GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);
        if (m_CSettingsPageRef != null)
        {
            m_CSettingsPageRef.enableFBButton(a_isInternetAvailable);
        }
	}

    public void OnTCButtonClicked()
    {
        // The terms and privacy handlers open fixed web pages through Application.OpenURL.
        Application.OpenURL("http://studio.example/legal");
    }

    public void OnPrivacyButtonClicked()
    {
        Application.OpenURL("http://studio.example/privacy");
    }
	
	public void OnRedeemClicked()
	{
		// Redeem is forwarded to whatever state the game FSM currently has.
		SuperstarGameFSM.m_currentState.OnRedeem ();
	}
}
