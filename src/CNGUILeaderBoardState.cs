/*
 * Runs the leaderboard screen, which keeps a mode (Arcade or Endless) and a sub mode (all time,
 * daily, weekly, Facebook). On page setup the sub mode is reset to AllTime and this state
 * registers as the page's callback. Then, for a user ID of 0, a guest sign-in starts; otherwise
 * the page's "ARCADE MODE" selection runs. Mode and sub-mode handlers update the fields and call
 * GetLeaderBoard, which logs an analytics event for the pair and requests the data from the game
 * FSM. The Facebook sub mode goes through an internet check first, and its callback picks guest
 * sign-in, Facebook login or init, or the Facebook screen state.
 */
using LORROTEC;
using UnityEngine;

public class CNGUILeaderBoardState : CNGUIPageState, INGUILeaderBoardStateCallBack
{
    private GameObject m_leaderboardScreen;

    /// <summary>
    /// Set by the tab handlers; OnInfiniteModeSelected is the one that sets Endless.
    /// </summary>
    public enum ELeaderboardMode
    {
        Arcade = 0,
        Endless = 1
    }

    /// <summary>
    /// Facebook is set only by OnFacebookFriendsButtonClicked, before the internet check.
    /// </summary>
    public enum ELeaderboardSubMode
    {
        AllTime = 0,
        Daily = 1,
        Weekly = 2,
        Facebook = 3
    }
    
    /// <summary>
    /// Both fields go straight to SuperstarGameFSM.GetLeaderBoard; on a new instance the mode is
    /// Arcade (0) until a tab handler changes it.
    /// </summary>
    public ELeaderboardMode m_currentLeaderboardMode;
    public ELeaderboardSubMode m_currentLeaderboardSubMode;

    public CNGUILeaderBoardState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CreatePrefab(ENGUIPHScreen.NGUIPHLeaderBoard);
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
            // Each time the page is added it opens on all-time scores, whatever sub mode was
            // active before.
            m_currentLeaderboardSubMode = ELeaderboardSubMode.AllTime;
            //Must Add in sequence wise
            GameUIManager.ShowLeaderBoardPage();
            CLeaderBoardPage temp = (CLeaderBoardPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.LeaderBoard);
            temp.m_INGUILeaderBoardStateCallBack = this;

            // With no user ID, no leaderboard request is made here; m_callBackToGetWorld is set
            // and SetGuestUser is called instead.
            if (SuperstarGameFSM.UserID == 0)
            {
                SuperstarGameFSM.m_callBackToGetWorld = true;
                SuperstarGameFSM.SetGuestUser();
            }
            else
            {
                // The label goes to the page's own selection handler; this method sends no
                // leaderboard request itself.
                temp.OnSelectionChange("ARCADE MODE");                
            }
        }
    }

    public void OnBackButtonClicked()
    {
        SoundManager.BackButtonSound();
        SuperstarGameFSM.CancelRquest();
        GameUIManager.HideLeaderBoard();
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        if (CloseAdditiveScene())
            return;
        // When neither an error popup nor an additive scene takes the press, it acts as the
        // on-screen back button.
        OnBackButtonClicked();
    }

    public void OnDailyButtonClicked()
    {
        SoundManager.PlayDefaultSecondaryMenuButtonSound();
        m_currentLeaderboardSubMode = ELeaderboardSubMode.Daily;
        GetLeaderBoard();
    }

    public void OnWeeklyButtonClicked()
    {
        SoundManager.PlayDefaultSecondaryMenuButtonSound();
        m_currentLeaderboardSubMode = ELeaderboardSubMode.Weekly;
        GetLeaderBoard();
    }

    public void OnFacebookFriendsButtonClicked()
    {
        SoundManager.PlayDefaultSecondaryMenuButtonSound();
        m_currentLeaderboardSubMode = ELeaderboardSubMode.Facebook;
        // Only the sub mode is stored here; GetLeaderBoard is not called, and
        // IsInternetAvailableCallBack decides what happens next.
        CheckInternetAvailability();
    }

    public void OnAllButtonClicked()
    {
        SoundManager.PlayDefaultSecondaryMenuButtonSound();
        m_currentLeaderboardSubMode = ELeaderboardSubMode.AllTime;
        GetLeaderBoard();
    }

    /// <summary>
    /// The event name comes from the mode and sub-mode pair, eight combinations in all; for example
    /// Endless with Weekly logs LEAD_INF_WEEKLY. The event is logged before the request, and the
    /// request uses the same two fields.
    /// </summary>
    public void GetLeaderBoard()
    {
        string strFlurryEvent = string.Empty;
        switch (m_currentLeaderboardMode)
        {
            case ELeaderboardMode.Arcade:
                switch (m_currentLeaderboardSubMode)
                {
                    case ELeaderboardSubMode.AllTime:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_ARC_ALL_TIME.ToString();
                        break;
                    case ELeaderboardSubMode.Daily:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_ARC_DAILY.ToString();
                        break;
                    case ELeaderboardSubMode.Facebook:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_ARC_FACEBOOK.ToString();
                        break;
                    case ELeaderboardSubMode.Weekly:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_ARC_WEEKLY.ToString();
                        break;
                }
                break;
            case ELeaderboardMode.Endless:
                switch (m_currentLeaderboardSubMode)
                {
                    case ELeaderboardSubMode.AllTime:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_INF_ALL_TIME.ToString();
                        break;
                    case ELeaderboardSubMode.Daily:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_INF_DAILY.ToString();
                        break;
                    case ELeaderboardSubMode.Facebook:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_INF_FACEBOOK.ToString();
                        break;
                    case ELeaderboardSubMode.Weekly:
                        strFlurryEvent = CGameData.s_eFlurryEvent.LEAD_INF_WEEKLY.ToString();
                        break;
                }
                break;
        }

        IXVANIAFlurryAnalyticsManager.LogEvent(strFlurryEvent, true);

        CLog.Warn("m_currentLeaderboardMode: " + m_currentLeaderboardMode + ", m_currentLeaderboardSubMode: " + m_currentLeaderboardSubMode);
        SuperstarGameFSM.GetLeaderBoard(m_currentLeaderboardMode, m_currentLeaderboardSubMode);
    }

    public void OnArcadeModeSelected()
    {
        CLog.Add("currentMode: ArcadeMode");
        m_currentLeaderboardMode = ELeaderboardMode.Arcade;
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.LEADERBOARDS_ARCADE_TAB.ToString(), true);
        GetLeaderBoard();
    }

    public void OnInfiniteModeSelected()
    {
        CLog.Add("currentMode: InfiniteMode");
        m_currentLeaderboardMode = ELeaderboardMode.Endless;
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.LEADERBOARDS_ENDLESS_TAB.ToString(), true);
        GetLeaderBoard();
    }

    public void OnConnectAccountClicked()
    {
        CLog.Add("Clicked Connected");
    }

    /// <summary>
    /// Same Facebook routing as the connected, signed-in branch of IsInternetAvailableCallBack,
    /// without the internet or user ID check and without the analytics event.
    /// </summary>
    public void OpenFbScreen()
    {
        if (PlayerPrefs.HasKey("20DiamondBallsDileKa"))
        {
            SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Leaderboard);
            if (!PlayerPrefs.HasKey("FacebookAccessToken"))
            {
                SuperstarGameFSM.m_fbManager.FBLogin();
            }
            else
            {
                SuperstarGameFSM.m_fbManager.FBInit();
            }
        }
        else
        {
            SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.FbLandingScreen);
            TransitionTo(CGameState.StateEvents.NGUIFacebookScreen);
            GameUIManager.HideLeaderBoardPage();
        }
    }

    public override void IsInternetAvailableCallBack(bool a_isInternetAvailable)
    {
        base.IsInternetAvailableCallBack(a_isInternetAvailable);

        // The internet result is checked before the user ID, so an offline player with UserID 0
        // gets the error popup rather than a guest sign-in.
        if (a_isInternetAvailable)
        {
            if (SuperstarGameFSM.UserID == 0)
            {
                SuperstarGameFSM.m_callBackToFacebookLoginLeaderBoardPage = true;
                SuperstarGameFSM.SetGuestUser();
            }
            else
            {
                if (PlayerPrefs.HasKey("20DiamondBallsDileKa"))
                {
                    SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Leaderboard);
                    if (!PlayerPrefs.HasKey("FacebookAccessToken"))
                    {
                        // The analytics event is logged only on the FBLogin path, not when FBInit
                        // runs.
                        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.FACEBOOK_LEADERBOARDS.ToString(), true);
                        SuperstarGameFSM.m_fbManager.FBLogin();
                    }
                    else
                    {
                        SuperstarGameFSM.m_fbManager.FBInit();
                    }
                }
                else
                {
                    SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.FbLandingScreen);
                    TransitionTo(CGameState.StateEvents.NGUIFacebookScreen);
                    GameUIManager.HideLeaderBoardPage();
                }
            }
        }
        else
        {
            SuperstarGameFSM.ShowErrorPopup(true);
        }
    }

    public ELeaderboardSubMode CurrentSubModeType()
    {
        return m_currentLeaderboardSubMode;
    }
}
