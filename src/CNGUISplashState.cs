/*
 * Shows the splash screen and chooses where the game goes next. Entry unloads downloaded items,
 * builds the splash prefab, applies the sound and arrow settings, initialises the camera FSM,
 * starts menu music and asks for a push token on Android. GameUpdate adds up time and removes the
 * splash once at least 3 seconds have passed and DefaultItemDownloaded is true. Removal goes to
 * the loading state to fetch the recommendation ad unless the skip flag is set, and otherwise goes
 * to mode selection.
 */
using UnityEngine;

public class CNGUISplashState : CNGUIPageState, ISplashPageCallBack {

	GameObject m_splashScreen;
	/// <summary>
	/// Accumulates Time.deltaTime rather than the a_fDeltaTime argument, and is reset to zero when
	/// the splash is removed.
	/// </summary>
	float m_fTime = 0.0f;
	/// <summary>
	/// Cleared once the splash is removed, so RemoveSplashPage runs only once per entry.
	/// </summary>
	bool m_showPage = false;

    public bool DefaultItemDownloaded = false;

    public string m_PrefabName = "NGUIPageHandler";

	public CNGUISplashState() : base () {
	}

	public override void OnEnter() {
		base.OnEnter();

        if(DownloadManager != null) {
            DownloadManager.UnloadAllItems();
        }
		CreatePrefab(ENGUIPHScreen.NGUIPHSplashScreen);
        GameUIManager.CheckSoundSettings();
        GameUIManager.CheckCharacterArrowSetting();

        m_showPage = true;
        if(m_CameraFSM != null) {
            m_CameraFSM.Init();
        }

        // The flag is already true on entry, so the 3-second timer decides alone; level loads and
        // download completions also set it.
        DefaultItemDownloaded = true;
       
        SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Menu;
        SoundManager.PlaySound(SoundType.main_menu_music);
        
        InitializeDeviceTokenForPushNotification();
	}

    public override void OnLevelWasLoaded(int a_iLevel) {
        base.OnLevelWasLoaded(a_iLevel);
        DefaultItemDownloaded = true;
    }

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state) {
        base.DownloadComplete(a_state);
        DefaultItemDownloaded = true;
    }

    public override void GameUpdate(float a_fDeltaTime) {
        base.GameUpdate(a_fDeltaTime);
        if(m_showPage == true) {
            m_fTime = m_fTime + Time.deltaTime;
            if(m_fTime >= 3.0f && DefaultItemDownloaded == true) {
                m_fTime = 0.0f ;
                m_showPage = false;
                RemoveSplashPage();
            }
        }
    }

	public override void OnExit() {
		DestroyPrefab();
		base.OnExit();
	}

    private void InitializeDeviceTokenForPushNotification() {
        if(LORROTEC.CPlatform.GetAndroidPlatform()) {
	        CPushNotificationManager.GetDeviceToken();
        }
    }

    public override void AddAllPagesToUIManagerList() {
        base.AddAllPagesToUIManagerList();
        if(GameUIManager != null) {
            GameUIManager.ShowSplashPage();
        }
    }

    public void RemoveSplashPage() {
        if(GameUIManager != null) {
            GameUIManager.HideSplashPage();
        }
        
        if(GameUIManager.RecommendationEngineAd_Skip == false) {
            CGameFSM.GameFSM.GetRecommendationEngineAd();
            // The loading type is set to SplashLoader before entering NGUILoading, after the ad
            // request has started.
            GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.SplashLoader);
            TransitionTo(CGameState.StateEvents.NGUILoading);
        }
        else {
            TransitionTo(CGameState.StateEvents.NGUIMode);
        }
    }

    public override void DeviceBackButtonPressed() {
        base.DeviceBackButtonPressed();
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp)){
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }
        bool IsSceneClosed = CloseAdditiveScene();
        if(IsSceneClosed == true)
            return;
    }
}
