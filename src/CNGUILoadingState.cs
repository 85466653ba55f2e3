/*
 * Loading screen state around server downloads and sync steps. m_PageType is read on entry to
 * start an analytics timed event and on exit to end one through the same switch, so it must not
 * change while the state is active or the wrong event is ended. Entry also turns
 * DownloadManager.DownloadFromServer on and builds the loading prefab. Setup shows the loader and
 * registers this state with the loading page and with the download manager's loading page when one
 * exists. DownloadComplete moves on according to what finished.
 */
using LORROTEC;
using UnityEngine;

public class CNGUILoadingState : CNGUIPageState, INGUILoadingStateCallBack
{
    private GameObject Loadingscreen;

    public CGameUIManager.EInLoadingPageType m_PageType;

    public CNGUILoadingState()
    {
    }

    public override void OnEnter()
    {
        // The timed event starts before base.OnEnter, so the measured time includes the base entry
        // work and the prefab creation.
        StartFlurryTimedEvent();
        base.OnEnter();
        CLog.Warn("Loading State");
        DownloadManager.DownloadFromServer = true;
        CreatePrefab(ENGUIPHScreen.NGUIPHLoading);
    }

    private void StartFlurryTimedEvent()
    {
        // The three Facebook sync types start no event, and neither does any type not listed.
        switch (m_PageType)
        {
            case CGameUIManager.EInLoadingPageType.SendChallengeSync:
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_SEND_CHALLENGE.ToString(), true);
                break;
            case CGameUIManager.EInLoadingPageType.StoreSync:
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_STORE.ToString(), true);
                break;
            case CGameUIManager.EInLoadingPageType.FBScreenSync:
                break;
            case CGameUIManager.EInLoadingPageType.FBLeaderboardSync:
                break;
            case CGameUIManager.EInLoadingPageType.FBSettingScreenSync:
                break;
            case CGameUIManager.EInLoadingPageType.HHSinglePlayerSync:
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_HH_SINGLE_PLAYER.ToString(), true);
                break;
            case CGameUIManager.EInLoadingPageType.HHWinLoseSync:
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_HH_WINLOSE.ToString(), true);
                break;
            case CGameUIManager.EInLoadingPageType.SplashLoader:
                IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_SPLASH.ToString(), true);
                break;

        }
    }

    /// <summary>
    /// Mirrors StartFlurryTimedEvent case for case, so an event started there is ended here as long
    /// as m_PageType is unchanged.
    /// </summary>
    private void EndFlurryTimedEvent()
    {
        switch (m_PageType)
        {
            case CGameUIManager.EInLoadingPageType.SendChallengeSync:
                IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_SEND_CHALLENGE.ToString());
                break;
            case CGameUIManager.EInLoadingPageType.StoreSync:
                IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_STORE.ToString());
                break;
            case CGameUIManager.EInLoadingPageType.FBScreenSync:
                break;
            case CGameUIManager.EInLoadingPageType.FBLeaderboardSync:
                break;
            case CGameUIManager.EInLoadingPageType.FBSettingScreenSync:
                break;
            case CGameUIManager.EInLoadingPageType.HHSinglePlayerSync:
                IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_HH_SINGLE_PLAYER.ToString());
                break;
            case CGameUIManager.EInLoadingPageType.HHWinLoseSync:
                IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_HH_WINLOSE.ToString());
                break;
            case CGameUIManager.EInLoadingPageType.SplashLoader:
                IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_SPLASH.ToString());
                break;

        }
    }

    public override void OnExit()
    {
        // The timed event is ended before the base exit and the prefab destruction.
        EndFlurryTimedEvent();
        base.OnExit();

        DestroyPrefab();

        if (DownloadManager.m_LoadingPage != null)
        {
            DownloadManager.m_LoadingPage = null;
        }
    }

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state)
    {
        base.DownloadComplete(a_state);

        // EquipItemForMainMenu hands back to the game FSM's download check.
        // EquipItemForStoreAndAllIcons clears the loading page reference, hides the page,
        // refreshes store icons if a store manager exists and opens character customisation. Other
        // states get only the base handling.
        switch (a_state)
        {
            case CDownloadManager.EDownloadingStates.EquipItemForMainMenu:
                CGameFSM.GameFSM.CheckForDownloading();
                break;
            case CDownloadManager.EDownloadingStates.EquipItemForStoreAndAllIcons:
                if (DownloadManager.m_LoadingPage != null)
                {
                    DownloadManager.m_LoadingPage = null;
                }
                GameUIManager.HideLoadingPage();
                if (StoreManager != null)
                {
                    StoreManager.ReferenceStoreIcon();
                }

                TransitionTo(CGameState.StateEvents.CharacterCustm);
                break;
        }
    }

    public void DailyBonusSynchingCompleted()
    {
        TransitionTo(CGameState.StateEvents.NGUIDailyBonus);
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {
            //Must Add in sequence wise
            GameUIManager.ShowLoadingPage();
            CLoadingPage temp = (CLoadingPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Loading);
            temp.m_INGUILoadingStateCallBack = this;
            temp.ShowLoader();

            // When the download manager holds a loading page, that page also gets this state as
            // its callback.
            if (DownloadManager.m_LoadingPage != null)
            {
                DownloadManager.m_LoadingPage.m_INGUILoadingStateCallBack = this;
            }
        }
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
    }
}
