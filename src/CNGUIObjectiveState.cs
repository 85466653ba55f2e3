/*
 * Drives the objective screen shown before a match. Entering builds the page handler prefab, asks
 * the game FSM for opponent store data, places the current batsman model and marks downloads as
 * ObjectiveItem. Opponent data comes back through GetWorldPlayerStoreCallback and
 * checkForOpponentEquipItem, which queues the opponent's character download. DownloadComplete for
 * ObjectiveItem then shows the opponent and enables the matchmaking buttons.
 * AddAllPagesToUIManagerList registers this state as the objective page's callback, so the page's
 * buttons land in the click handlers here. m_opponentloaded, set through OpponentLoaded, gates
 * quitting and so also the device back button's fallback.
 */
using UnityEngine;
using LORROTEC;

public class CNGUIObjectiveState : CNGUIPageState, INGUIObjectiveStateCallBack
{

    GameObject m_objectiveScreen;
    /// <summary>
    /// False from OnEnter until OpponentLoaded is called; while false, OnObjectiveQuitButtonClicked
    /// does nothing.
    /// </summary>
    public bool m_opponentloaded;

    public CNGUIObjectiveState()
    {

    }

    public override void OnEnter()
    {
        base.OnEnter();
        // Reset on every entry so a flag left from an earlier visit cannot enable quitting before
        // this visit's opponent has loaded.
        m_opponentloaded = false;

        CreatePrefab(CNGUIPageState.ENGUIPHScreen.NGUIPHObjective);
        SuperstarGameFSM.CheckForOpponentStoreData();
        GameUIManager.GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.527098f, 1f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
        // Marks the download state as ObjectiveItem, the only value DownloadComplete here reacts
        // to.
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.ObjectiveItem;
    }

    public override void GetWorldPlayerStoreCallback(COpponentStoreData data)
    {
        base.GetWorldPlayerStoreCallback(data);
		CLog.Add("Get World Player Store Callbacks");
        SuperstarGameFSM.ShowOpponentPlayer();
    }

    public override void OnLevelWasLoaded(int a_iLevel)
    {
        base.OnLevelWasLoaded(a_iLevel);
    }

    public override void checkForOpponentEquipItem(COpponentStoreData data)
    {
        base.checkForOpponentEquipItem(data);
        CLog.Add(">>>>>>>>>>>>>>>>>>>>>>>>>> Inside ObjectiveState :: checkForOpponentEquipItem" + data.m_OpponentID);
        // Set again right before the opponent's character download is queued, so it is
        // ObjectiveItem when that download starts even if it changed since OnEnter.
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.ObjectiveItem;
        StoreManager.Store.setOppentCharacterToDownload(data);
    }

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state)
    {
		CLog.Add(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>DOWNLOADCOMPLETE CALLED HERE : " + a_state);
        base.DownloadComplete(a_state);
        // Any other state gets only the base handling.
        switch (a_state)
        {
            case CDownloadManager.EDownloadingStates.ObjectiveItem:
				LORROTEC.CLog.Add("INSIDESWITCH CASE>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> ");
                GameUIManager.DownloadCompleteShowOpponentPlayer(a_state);
               GameUIManager.enableMatchmakingButtons();
                break;
        }
    }

    public override void OnExit()
    {
        // Clears the flag OnAddRivalClicked sets, so it does not carry into the next screen.
        CGameData.s_bMultiRivalClicked = false;
        GameUIManager.DestroyOpponenet3DModel();
        DestroyPrefab();
        base.OnExit();

        // Only multiplayer sessions unload the default opponent bundle, using version 0 for both
        // the path lookup and the unload.
        if ((CGameFSM.GameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.Multiplayer))
        {
            DownloadManager.Unload(DownloadManager.GetPathForAssetBundle(DownloadManager.DefaultOppentMale, 0), 0, true, true);
        }


    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();

        if ((GameUIManager != null))
        {
            GameUIManager.ShowObjectivePage();
            // The active Objective page is cast to CObjectivePage; registering this state as its
            // callback routes the page's buttons to the handlers below.
            CObjectivePage m_CObjectivePageRef = (CObjectivePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Objective);
            m_CObjectivePageRef.m_INGUIObjectiveStateCallBack = this;
        }
    }

    public void OnObjectiveContinueButtonClicked()
    {
        SoundManager.PlaySound(SoundType.game_initiate);

        // Energy is spent before the page is hidden and the game opened.
        SuperstarGameFSM.RemoveEnergy();
        GameUIManager.HideObjectivePage();
        GameUIManager.ActivateCharacter(false);
        GameUIManager.OpenGame();
    }

    public void OnObjectiveQuitButtonClicked()
    {
        // Before the opponent has loaded, quitting is ignored, including when it comes through the
        // device back button.
        if (m_opponentloaded)
        {
            SoundManager.CloseCancelButtonSound();
            GameUIManager.HideObjectivePage();
            GameUIManager.DestroyOpponenet3DModel();
            GameUIManager.ReturnToMainMenu();
        }
    }

    public void OnCustomMatchButtonClicked()
    {
        CLog.Add("OnCustomMatchButtonClicked");
        GameUIManager.DestroyOpponenet3DModel();
        TransitionTo(CGameState.StateEvents.NGUIFriendList);
        GameUIManager.HideObjectivePage();
    }

    public void OnAddRivalClicked()
    {
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_ADD_FRIEND.ToString(), true, false);
        // Stays true until OnExit clears it.
        CGameData.s_bMultiRivalClicked = true;
        CLog.Add("OnAddRivalClicked");
        GameUIManager.ShowAddRivalsPage();
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        // Back-button handling runs in priority order: an open error popup is acknowledged, an
        // open additive scene is closed, a tip screen swallows the press, an add-rivals page is
        // hidden, and only with none of these does it try to quit.
        CNguiPage errorPopUpRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp);
        if (errorPopUpRef != null)
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        bool isAdditiveSceneClose = CloseAdditiveScene();
        if (isAdditiveSceneClose == true)
            return;

        CNguiPage TipsScreenPopUpRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen);
        if (TipsScreenPopUpRef != null)
            return;

        CNguiPage m_AddRivalPageRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddRivals);
        if (m_AddRivalPageRef != null)
        {
            GameUIManager.HideAddRivalsPage();
            return;
        }

        OnObjectiveQuitButtonClicked();
    }


    public void OpponentLoaded()
    {
        // Called once the opponent is ready; from then on OnObjectiveQuitButtonClicked acts.
        m_opponentloaded = true;
    }
}
