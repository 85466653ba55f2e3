/*
 * Runs the splash loading screen. On entry it enables downloads from the server and builds the
 * loader prefab, then becomes the splash loader page's callback. Download completions decide what
 * follows: the main-menu equip step hands control back to the FSM's download check. The
 * store-and-icons step clears the loading page reference, hides loading, references the store
 * icons and moves to character customisation. A finished daily-bonus sync moves to the daily bonus
 * state.
 */
using UnityEngine;

public class CNGUISplashLoaderState : CNGUIPageState, INGUISplashLoadingStateCallBack {

	public CGameUIManager.EInLoadingPageType m_PageType;
    GameObject Loadingscreen;

	public CNGUISplashLoaderState() : base () {
	}

	public override void OnEnter() {
        base.OnEnter();

        LORROTEC.CLog.Warn("Loading State");
        DownloadManager.DownloadFromServer = true;
        CreatePrefab(ENGUIPHScreen.NGUIPHSplashLoader);
    }

	public override void OnExit() {
		base.OnExit();
		DestroyPrefab();
        // The download manager's loading page reference is dropped both here on exit and in the
        // store-and-icons completion.
        if(DownloadManager.m_LoadingPage != null) {
            DownloadManager.m_LoadingPage = null;
        }
	}

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state) {
        base.DownloadComplete(a_state);
        switch(a_state) {
            case CDownloadManager.EDownloadingStates.EquipItemForMainMenu:
            CGameFSM.GameFSM.CheckForDownloading();
                break;
            case CDownloadManager.EDownloadingStates.EquipItemForStoreAndAllIcons:
                if(DownloadManager.m_LoadingPage != null) {
                    DownloadManager.m_LoadingPage = null;
                }
                GameUIManager.HideLoadingPage();
                if( StoreManager != null ) {
                    StoreManager.ReferenceStoreIcon();
                }
                TransitionTo(CGameState.StateEvents.CharacterCustm);
                break;
        }
    }

    public void DailyBonusSynchingCompleted() {
        TransitionTo(CGameState.StateEvents.NGUIDailyBonus);
    }

    public override void AddAllPagesToUIManagerList() {
        base.AddAllPagesToUIManagerList();
        if(GameUIManager != null) {
            GameUIManager.ShowSplashLoadingPage();

            CSplashLoader SplashLoaderScreen = (CSplashLoader)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SplashLoader);
            SplashLoaderScreen.m_INGUISplashLoadingStateCallBack = this;
        }
    }
}
