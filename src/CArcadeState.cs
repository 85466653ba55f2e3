/*
 * Runs one gameplay session as a game state. On entry it starts the in-game music and ambience.
 * SetupWorld instantiates a scene prefab and starts the CGameplayInstantiator component on it,
 * with this state as its listener. The instantiator is updated every frame, but the inherited game
 * logic runs only once the inherited m_bGameplayInit flag is set. When the instantiator reports
 * completion through GameplayInstantiationComplete, OnGameplayInit parents the camera, hooks ball
 * slow-motion callbacks and starts analytics, and then SetupUI runs. The state also serves the
 * HUD, score and settings pages, and on exit resets time scale, reparents the camera and destroys
 * the prefabs.
 */
using LORROTEC;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The callback interfaces are implemented by the methods below. The pages and the ball FSM are
/// given this instance during AddAllPagesToUIManagerList and OnGameplayInit.
/// </summary>
public class CArcadeState : CGame, IPowerUpSlowDownCallBack, INGUIInGameHudStateCallBack, INGUIScoreStateCallBack, INGUISettingsStateCallBack, IGameplayInstantiatorListener
{
    /// <summary>
    /// Stored in m_CurrentActivePage, which starts as None. DeviceBackButtonPressed only acts on
    /// pause, life-grant and HUD pages while the value is Normal, which TransitionScreenDestroyed
    /// sets.
    /// </summary>
    private enum ePageShown
    {
        None,
        TipScreen,
        Normal
    }
    
    private List<AssetBundleCreateRequest> m_listOfAssetBundleCreateRequest;
    
    private List<GameObject> m_listOfActiveGameObjects;
    public static GameObject m_fadeoutday;
    private CTutorialTip tip;
    private float m_TimerForAmbience = 0f;
    private ePageShown m_CurrentActivePage;
    /// <summary>
    /// Reset to false by CreatePrefab and set to true only by GameplayInstantiationComplete.
    /// OnGameplayInit does nothing while it is false.
    /// </summary>
    private bool m_bGameplayInstantiated;
    private GameObject m_Prefab;
    private GameObject m_SoundPrefab;
    private CGameplayInstantiator m_GameplayInstantiator;
    /// <summary>
    /// Makes the normal-to-intense music crossfade happen at most once per session; OnEnter clears
    /// it.
    /// </summary>
    private bool m_bSwitchedToIntense;

    public override void OnEnter()
    {
        base.OnEnter();
        
        // Kept so DestroyPrefab can destroy this sound object when the state exits.
        m_SoundPrefab = (GameObject)MonoBehaviour.Instantiate(Resources.Load("SuperStarScene/SoundForGameplay"));
        
        SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Ingame_Normal;
        
        // When sound is switched off the crossfade still runs, but with a target volume of 0, so
        // the music state stays consistent if sound is turned back on.
        float _Volume = 1f;
        
        if (!SoundManager.m_PlaySound)
        {
            _Volume = 0f;
        }
        
        SoundManager.CrossfadeSounds(SoundType.main_menu_music, SoundType.ingame_music_normal, _Volume, 2f);
        
        SoundManager.m_CurrentAmbient = SoundType.ambience_1;
        
        SoundManager.PlaySound(SoundManager.m_CurrentAmbient);
        
        //Reset all variables        
        SuperstarGameFSM.ResetAllSetGuestCallBackVariables();
        m_bSwitchedToIntense = false;
    }

    public override void OnExit()
    {
        base.OnExit();
        
        SoundManager.SetVolume(SoundType.main_menu_music, 1f);
        SoundManager.StopSound(SoundManager.m_CurrentAmbient);
        
        m_StrikerBatsmanFSM.ChangeState(CBatsmanState.StateEvents.BatsmanIdle);
        
        CNguiPage _Score_Page =
        GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score);
        if (_Score_Page != null)
        {
            (_Score_Page as CScorePage).DisableScoreElements();
        }
        
        GameUIManager.HidePauseMenuPage();
        GameUIManager.HideInGameHudPage();
        GameUIManager.RemoveAllInGameReferences();
        
        // Ball and bowler FSMs are null-checked here, while the batsman FSM above is used
        // directly.
        if (m_BallFSM != null)
        {
            m_BallFSM.TransitionTo(CBallState.StateEvents.Idle);
            m_BallFSM.RemoveInvalidBall();
            m_BallFSM.CurrentBall = null;
        }
        
        if (m_BowlerFSM != null)
        {
            m_BowlerFSM.CurrentBowler = null;
        }
        
        // Coroutines and tweens are stopped before the speed reset. Otherwise a running slow-down
        // tween could call onUpdateSlowDown and write Time.timeScale again after it is set back to
        // 1.
        StopAllCoroutines();
        iTween.Stop(gameObject);
        
        m_fSpeedSlowDownTo = 1.0f;
        CGameData.s_CurrentGameSpeed = 1.0f;
        Time.timeScale = 1.0f;
        // Runs last, and still needs m_CameraFSM, because it reparents the camera before the
        // prefab hierarchy is destroyed.
        DestroyPrefab();
    }
    
    public override void SetupWorld()
    {
        base.SetupWorld();
        // The prefab must exist before its instantiator can be started. If the component is
        // missing, m_GameplayInstantiator is null and the start is skipped.
        CreatePrefab();
        if(m_GameplayInstantiator != null)
        {
            m_GameplayInstantiator.DoStart();
            m_GameplayInstantiator.m_Listener = this;
        }
    }
    
    /// <summary>
    /// The instantiator is updated on every frame, even before gameplay is initialised, so it can
    /// finish its work. The inherited update is held back until m_bGameplayInit is true.
    /// </summary>
    public override void GameUpdate(float a_fDeltaTime)
    {
        if(m_GameplayInstantiator != null)
        {
            m_GameplayInstantiator.GameUpdate(a_fDeltaTime);
        }
        
        if (!m_bGameplayInit)
        {
            return;
        }
        
        base.GameUpdate(a_fDeltaTime);
    }
    
    public override void LateGameUpdate(float a_fDeltaTime)
    {
        if(m_GameplayInstantiator != null)
        {
            m_GameplayInstantiator.LateGameUpdate(a_fDeltaTime);
        }
        
        if (!m_bGameplayInit)
        {
            return;
        }
        base.LateGameUpdate(a_fDeltaTime);
    }
    
    /// <summary>
    /// Any call made before the instantiator has finished returns here. The real initialisation
    /// happens when GameplayInstantiationComplete sets the flag and calls this method again.
    /// </summary>
    public override void OnGameplayInit()
    {
        if (!m_bGameplayInstantiated)
        {
            return;
        }
        
        if (m_CameraFSM != null)
        {
            m_CameraFSM.TransitionTo(CCameraState.StateEvents.Idle);
        }
        
        base.OnGameplayInit();
        // Moves the camera under the object tagged CameraBone.
        // SafelyRemoveAllReferencesBeforeDeletion undoes this before the prefab is destroyed.
        m_CameraFSM.m_UCamera.transform.parent = GetCameraBoneObject();
        
        // Only quality level 2 adds stadium extras. Levels 0 and 1, and any other value, add
        // nothing.
        switch (GameUIManager.QualitySelected)
        {
        case 0:
            break;
        case 1:
            //Nothing
            break;
        case 2:
            //Adding extra stuff at stadium
            GameUIManager.AddStadiumExtras();
            break;

        }
        // From here the ball can call SlowDownWorld and ResetWorldToNormalSpeed on this state.
        m_BallFSM.m_IPowerUpSlowDownCallBack = this;
        
        StartFlurryTimedEvent();
        
        if (m_StrikerBatsmanFSM.CurrentBatsman != null)
        {
            m_StrikerBatsmanFSM.CurrentBatsman.AddAnimationClips();
            m_StrikerBatsmanFSM.TransitionTo(CBatsmanState.StateEvents.BatsmanIdle);
        } 
    }
    
    /// <summary>
    /// In single player, LimitedBall logs the arcade timed event and Endless logs the infinite one,
    /// while any other target state logs nothing. Multiplayer always logs its own event.
    /// </summary>
    private void StartFlurryTimedEvent()
    {
        switch (SuperstarGameFSM.m_eCurrentGameMode)
        {
        case CGameFSM.ECurrentGameMode.SinglePlayer:
            if (SuperstarGameFSM.m_SwitchToGameState == CGameState.StateEvents.LimitedBall)
            {
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_ARCADE.ToString(), true);
            }
            else if (SuperstarGameFSM.m_SwitchToGameState == CGameState.StateEvents.Endless)
            {
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_INFINITE.ToString(), true);
            }
            break;
        case CGameFSM.ECurrentGameMode.Multiplayer:
            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_MULTIPLAYER.ToString(), true);
            break;
        }        
    }

    /// <summary>
    /// Skipped until gameplay is initialised. GameplayInstantiationComplete calls it again
    /// afterwards.
    /// </summary>
    public override void SetupUI()
    {
         if (!m_bGameplayInit)
        {
            return;
        }
        base.SetupUI();
        
    }
    
    /// <summary>
    /// FindGameObjectWithTag returns null when no object carries the CameraBone tag, and reading
    /// transform would then throw.
    /// </summary>
    public Transform GetCameraBoneObject()
    {
        return GameObject.FindGameObjectWithTag("CameraBone").transform;
    }

    public override void OnBatsmanStateChanged(CBatsmanState a_prvState, CBatsmanState a_currentState)
    {
        base.OnBatsmanStateChanged(a_prvState, a_currentState);
    }

    /// <summary>
    /// The score page is shown just long enough to be found in the active list and given this
    /// callback, then hidden again until it is needed.
    /// </summary>
    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        
        GameUIManager.ShowInGameHudPage();
        CInGameHudPage _IngameHudPage = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InGameHud) as CInGameHudPage;
        _IngameHudPage.m_INGUIInGameHudStateCallBack = this;
        
        GameUIManager.ShowScorePage();
        CScorePage _ScorePage = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score) as CScorePage;
        _ScorePage.m_INGUIScoreStateCallBack = this;
        GameUIManager.HideScorePage();
    }

    #region Callbacks
    //All callbacks are defined here. 

    #region PauseMenu Callbacks

    public void OnQuitGameButtonClicked()
    {
    }

    public void OnResumeButtonClicked()
    {
    }
    #endregion
    #region InGameHud Callbacks
    public void OnPauseButtonClicked()
    {
    }
    #endregion
    #region ScorePage Callbacks
    /// <summary>
    /// Settings opened from the pause menu close back to it; the match stays paused.
    /// </summary>
    public void OnCloseSettingsPanel()
    {
        SoundManager.CloseCancelButtonSound();
        GameUIManager.HideSettingsPage();
        GameUIManager.ShowPauseMenuPage();
    }
    public void OnFacebookButtonClicked()
    {
    }
    #endregion

    #region ScorePage Callbacks
    public int GetTotalScore()
    {
        return m_TotalScore;
    }
    public int GetTarget()
    {
        return m_TargetScore;
    }

    public void SetTarget(int a_targetScore)
    {
        m_TargetScore	= a_targetScore;
    }

    public string GetHitRegion()
    {
        return m_strHitRegion;
    }
    public string GetCurrentValue()
    {
        return CurrentValue();
    }

    public bool SessionTimerSet()
    {

        return GetSessionTimerSet();

    }

    #endregion
    #region InGameHud Callbacks
    /// <summary>
    /// During a tutorial the tutorial end page opens instead of the pause menu. Unlike the
    /// back-button path, this path does not set Time.timeScale to 0.
    /// </summary>
    public void PauseButtonPressed()
    {
        SoundManager.BackButtonSound();
        
        if (CGameData.TutorialStatus == CGameData.ETutorialFlags.TUTORIAL_PROCESSING)
        {
            GameUIManager.ShowTutorialEndPage();
            return;
        }
        
        GameUIManager.ShowPauseMenuPage();
    }

    public int GetPower()
    {
        // The sling power factor is scaled to a percentage and truncated, so 0.756 becomes 75.
        return (int)((m_fPowerFactorFromSling) * 100);
    }
    public int GetCoinMultiplier()
    {
        return m_iCoinMultiplierTriggered;
    }
    public int GetCoinsCollectedInSession()
    {
        return m_CoinsAdditionalEarnedInSession;
    }

    #endregion

    #region Callbacksfrom ball
    /// <summary>
    /// Only acts when slow motion is enabled. It tweens from 1 to m_fSpeedSlowDownTo over 0.1 s,
    /// and each step goes through onUpdateSlowDown into Time.timeScale.
    /// </summary>
    public void SlowDownWorld()
    {
        if (m_bSlowMotion)
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 1f, "to", m_fSpeedSlowDownTo, "time", 0.1f, "easetype", iTween.EaseType.linear,
                                                "onupdate", "onUpdateSlowDown"));
            SoundManager.PlaySound(SoundType.ball_slow_down);
        }
    }

    /// <summary>
    /// Called by iTween through the "onupdate" name string, so renaming this method breaks both
    /// tweens.
    /// </summary>
    void onUpdateSlowDown(float a_value)
    {
        Time.timeScale = a_value;
    }

    public void ResetWorldToNormalSpeed()
    {
        if (m_bSlowMotion)
        {
            // Starts from the current time scale rather than from m_fSpeedSlowDownTo, so a
            // slow-down that was interrupted part-way still eases back to 1.
            iTween.ValueTo(this.gameObject, iTween.Hash("from", Time.timeScale, "to", 1f, "time", 0.1f, "easetype", iTween.EaseType.linear,
                                                "onupdate", "onUpdateSlowDown"));
            SoundManager.PlaySound(SoundType.ball_speed_up);
        }
    }
    public void OnFbButtonClicked(bool a_isLogin)
    {
    }


    #endregion

    #region Settings Page Callbacks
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
   
    #endregion

    public void UpdateValuesOnInGameHud(int aScore, int aCoins)
    {
        if (GameUIManager.m_InGameHudPage != null)
        {
            GameUIManager.m_InGameHudPage.UpdateValuesOnInGameHud(aScore, aCoins);
        }
    }
    #endregion

    #region Back Button Callbacks
    /// <summary>
    /// Checks run in priority order and the first match handles the press. The order is error
    /// popup, additive scene, tip screen, in-app loader, in-app purchase, and tutorial, and only
    /// then the page-specific handling.
    /// </summary>
    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();
        
        // Page references are used as conditions, so each check is true when a page of that type
        // is in the active list.
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }
        
        //Closing Scene 
        bool _SceneClosed = CloseAdditiveScene();
        if (_SceneClosed == true)
        {
            return;
        }
        
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen))
        {
           return;
        }
        
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader))
        {
            return;
        }
        
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase))
        {
            GameUIManager.HideInAppPurchasePage();
            return;
        }

        if (CGameData.TutorialStatus == CGameData.ETutorialFlags.TUTORIAL_PROCESSING &&
           SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Tutorial)
        {
            return;
        }
        
        switch(m_CurrentActivePage)
        {
            case ePageShown.TipScreen:
                break;
            case ePageShown.Normal:
                if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.LifeGrantChance))
                {
                    GameUIManager.LifeGrantPageClosed();
                    return;
                }
                
                if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.PauseMenu))
                {
                    SoundManager.PlayDefaultMenuButtonSound();
                    // Resumes at the speed saved when pausing. A saved value below 0.1, such as 0
                    // from pausing while already frozen, is replaced by 1 so the game does not
                    // stay stopped. A pause during 0.3 slow motion resumes at 0.3.
                    if (CGameData.s_CurrentGameSpeed < 0.1f)
                    {
                        CGameData.s_CurrentGameSpeed = 1f;
                    }
                    Time.timeScale = CGameData.s_CurrentGameSpeed;
                    GameUIManager.HidePauseMenuPage();
                    return;
                }
                if (CGameData.s_bDisablePause)
                {
                    return;
                }
                if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score))
                {
                    return;
                }
                
                if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InGameHud))
                {
                    SoundManager.BackButtonSound();
                    // The current time scale is saved before freezing, so the resume branch above
                    // can restore slow motion.
                    CGameData.s_CurrentGameSpeed = Time.timeScale;
                    Time.timeScale = 0f;
                    GameUIManager.ShowPauseMenuPage();
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Once the transition screen is gone, the back button gets its Normal page handling.
    /// </summary>
    internal override void TransitionScreenDestroyed()
    {
        base.TransitionScreenDestroyed();
        m_CurrentActivePage = ePageShown.Normal;
    }

    /// <summary>
    /// Sets m_bGameplayInstantiated to false first, so OnGameplayInit is blocked until the new
    /// instantiator reports completion.
    /// </summary>
    public void CreatePrefab()
    {
        m_bGameplayInstantiated = false;
        m_Prefab = (GameObject)Instantiate(Resources.Load("SuperStarScene/MainInstantiator/SuperStarScene"));
        if(m_Prefab == null)
        {
            CLog.Add("SuperStarScene prefab is null");
        }
        m_GameplayInstantiator = m_Prefab.GetComponent<CGameplayInstantiator>();
        if(m_GameplayInstantiator == null)
        {
            CLog.Add("Instantiating Gameplay script not attached");
        }
    }
    /// <summary>
    /// The camera is reparented before DoStop and Destroy. Destroying the prefab also destroys its
    /// children, which would otherwise include the camera under CameraBone.
    /// </summary>
    public void DestroyPrefab()
    {
        if(m_GameplayInstantiator != null)
        {
            SafelyRemoveAllReferencesBeforeDeletion();
            m_GameplayInstantiator.DoStop();
            m_GameplayInstantiator = null;
        }
        
        if(m_Prefab != null)
        {
            Destroy(m_Prefab);
            m_Prefab = null;
        }
        if (m_SoundPrefab != null)
        {
            Destroy(m_SoundPrefab);
            m_SoundPrefab = null;
        }
    }
    private void SafelyRemoveAllReferencesBeforeDeletion()
    {
        m_CameraFSM.m_UCamera.transform.parent = SuperstarGameFSM.transform;
    }
    
	/// <summary>
	/// Called by the instantiator through its listener. The flag is set before OnGameplayInit so
	/// that its guard passes.
	/// </summary>
	public void GameplayInstantiationComplete()
    {
        m_bGameplayInstantiated = true;
        OnGameplayInit();
        SetupUI();
    }
    
    /// <summary>
    /// Opens the terms page in the external browser.
    /// </summary>
    public void OnTCButtonClicked()
    {
           
        Application.OpenURL("http://studio.example/tnc/");
    }
    public void OnPrivacyButtonClicked()
    {
        Application.OpenURL("http://studio.example/privacy-mobile/");
    }
    
    /// <summary>
    /// Crossfades once from normal to intense music over 2 s, at volume 0 when sound is off. Later
    /// calls in the same session do nothing.
    /// </summary>
    public void SwitchToIntenseMusic()
    {
        if (!m_bSwitchedToIntense)
        {
            m_bSwitchedToIntense = true;
            
            float _Volume = 1f;
            
            if (!SoundManager.m_PlaySound)
            {
                _Volume = 0f;
            }
            SoundManager.CrossfadeSounds(SoundType.ingame_music_normal, SoundType.ingame_music_intense, _Volume, 2f);
            SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Ingame_Intense;
        } 
    }
   
    public void OnRedeemClicked()
    {
        GameUIManager.ShowSmsRedeem();
    }
    /// <summary>
    /// These explicit interface members forward to the inherited methods of the same name.
    /// </summary>
    void INGUIInGameHudStateCallBack.UpdateTrapsTargetTimerRadar ()
    {
        UpdateTrapsTargetTimerRadar();
    }
    string INGUIInGameHudStateCallBack.StringToShow ()
    {
        return StringToShow();
    }
}
