/*
 * Drives the screen that asks the player to connect a Facebook account. Entering builds the
 * screen's prefab. AddAllPagesToUIManagerList then shows the page and registers this state as its
 * callback, so the page's buttons reach OnConnectAccountClicked and OnBackButtonClicked.
 * Connecting logs an analytics event chosen from the Facebook manager's current category, starts a
 * Facebook login or init, hides the page and moves to the loading state with the FBScreenSync
 * loader. Leaving destroys the prefab before the base exit runs.
 */
using LORROTEC;
using UnityEngine;

public class CNGUIFacebookScreenState : CNGUIPageState, INGUIFacebookScreenStateCallBack
{
    public CNGUIFacebookScreenState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CreatePrefab(ENGUIPHScreen.NGUIPHFacebookScreen);
    }

    public override void OnExit()
    {
        DestroyPrefab();

        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {
            //Must Add in sequence wise
            GameUIManager.ShowFacebookScreenPage();
            // The cast assumes the active entry for FacebookScreen is a CFacebookScreenPage; it is
            // only found because the page was shown just before.
            CFacebookScreenPage temp = (CFacebookScreenPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.FacebookScreen);
            temp.m_INGUIFacebookScreenStateCallBack = this;
        }
    }

    public void OnConnectAccountClicked()
    {
        CLog.Add("Unload Call here");
        Resources.UnloadUnusedAssets();
        CLog.Warn("Clicked Connected");
        CLog.Add("OnConnectAccountClicked on fb login page...");
        // Only Friendlist, CustomMatch and Leaderboard log anything; any other category goes
        // straight to the login step. Within Friendlist, an event is logged only when the current
        // state is the settings or loading state.
        switch (SuperstarGameFSM.m_fbManager.CurrentFacebookCategory)
        {
            case CFBManager.EFacebookCategory.Friendlist:
            {
                if (SuperstarGameFSM.m_currentState.m_stateEvent == CGameState.StateEvents.NGUISettings)
                {
                    IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_FB_SETTINGS.ToString(), true);
                }
                else if (SuperstarGameFSM.m_currentState.m_stateEvent == CGameState.StateEvents.NGUILoading)
                {
                    CLog.Add("TIMED_SYNCH_FBSCREEN STARTED");
                    IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_FBSCREEN.ToString(), true);
                }
                break;
            }
            case CFBManager.EFacebookCategory.CustomMatch:
            {
                IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.FACEBOOK_MULTI_CUSTOM.ToString(), true);
                break;
            }
            case CFBManager.EFacebookCategory.Leaderboard:
            {
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_FB_LEADERBOARD.ToString(), true);
                break;
            }
        }
        // With an access token already stored in PlayerPrefs, FBInit is called instead of FBLogin.
        if (!PlayerPrefs.HasKey("FacebookAccessToken"))
        {
            SuperstarGameFSM.m_fbManager.FBLogin();
        }
        else
        {
            SuperstarGameFSM.m_fbManager.FBInit();
        }
        GameUIManager.HideFacebookScreenPage();
        // The loader type is set before the transition, so it is in place by the time the loading
        // state is entered.
        GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.FBScreenSync);
        SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUILoading);
    }

    public void OnBackButtonClicked()
    {
        SoundManager.BackButtonSound();
        GameUIManager.HideFacebookScreenPage();
        GameUIManager.ReturnToMainMenu();
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        // An open error popup takes the back press and is dismissed. Otherwise closing an additive
        // scene takes it, and if neither applies the press does nothing on this screen.
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        if (CloseAdditiveScene())
            return;
    }
}
