/*
 * Shows the opponent before a multiplayer match. Entry resets m_opponentloaded, builds the prefab,
 * has the FSM check opponent store data and places the current batsman. Opponent equip data sets
 * the download state to Target and queues the opponent character. A Target completion in
 * multiplayer shows the opponent and enables the page buttons. Quitting works only after
 * OpponentLoaded; exit destroys the opponent model and, in multiplayer, unloads the default
 * opponent bundle.
 */
using UnityEngine;

public class CNGUITargetState : CNGUIPageState, INGUITargetStateCallBack {

	GameObject m_targetScreen;
    /// <summary>
    /// Gates quitting: reset on entry and set by OpponentLoaded, so until then both quit and the
    /// back key do nothing.
    /// </summary>
    public bool m_opponentloaded=false;

	public CNGUITargetState() : base () {
	}

	public override void OnEnter()
	{
		base.OnEnter();
        m_opponentloaded=false;
		CreatePrefab(ENGUIPHScreen.NGUIPHTarget);
        SuperstarGameFSM.CheckForOpponentStoreData();
        // Places the batsman for this screen with the given position, rotation and a uniform scale
        // of 0.45.
        GameUIManager.GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.527098f, 1f), new Quaternion(0f, 180f, 0f, 0f), new Vector3(0.45f, 0.45f, 0.45f));
	}

    public override void GetWorldPlayerStoreCallback(COpponentStoreData data) {
        base.GetWorldPlayerStoreCallback(data);
        LORROTEC.CLog.Add("Get World Player Store Callbacks");
        PostProcessingOpponentCharacter();
    }

    public override void OnLevelWasLoaded(int a_iLevel) {
        base.OnLevelWasLoaded(a_iLevel);
    }

    public override void checkForOpponentEquipItem(COpponentStoreData data) {
        base.checkForOpponentEquipItem(data);
        LORROTEC.CLog.Add(">>>>>>>>>>>>>>>>>>>>>>>>>> Inside TargetState :: checkForOpponentEquipItem" +data.m_OpponentID);
        // The download state is set to Target before the character is queued, which matches the
        // Target case that DownloadComplete handles.
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.Target;
        StoreManager.Store.setOppentCharacterToDownload(data);
	}

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state) {
        base.DownloadComplete(a_state);
        switch(a_state) {
            case CDownloadManager.EDownloadingStates.Target: {
                // Only in Multiplayer does the completion show the opponent and enable the
                // buttons; in other modes a Target completion does nothing here.
                if(CGameFSM.GameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.Multiplayer) {
                    GameUIManager.DownloadCompleteShowOpponentPlayer(a_state);
                    GameUIManager.enableTargetButtons();
                }

            }
                break;
        }
    }

	public override void OnExit() {
		GameUIManager.DestroyOpponenet3DModel();
		DestroyPrefab();
		base.OnExit();
        // After the base exit, only multiplayer unloads the default male opponent bundle, using
        // version 0 for both the path and the unload.
        if(CGameFSM.GameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.Multiplayer) {
            DownloadManager.Unload(DownloadManager.GetPathForAssetBundle(DownloadManager.DefaultOppentMale, 0), 0, true, true);
        }
	}

    public override void AddAllPagesToUIManagerList() {
        base.AddAllPagesToUIManagerList();
        if(GameUIManager != null) {
            GameUIManager.ShowTargetPage();

            CTargetPage trgtScreen = (CTargetPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Target);
            trgtScreen.m_INGUITargetStateCallBack = this;
        }
    }

    public void OnTargetContinueButtonClicked() {
        SoundManager.PlaySound(SoundType.game_initiate);
        GameUIManager.HideTargetPage();
        GameUIManager.OpenGame();
    }

    public void OnTargetQuitButtonClicked() {
        // The press is ignored until the opponent has loaded.
        if(m_opponentloaded) {
            SoundManager.CloseCancelButtonSound();
            GameUIManager.HideTargetPage();
            GameUIManager.DestroyOpponenet3DModel();
            GameUIManager.ReturnToMainMenu();
        }
    }


    public override void DeviceBackButtonPressed() {
        base.DeviceBackButtonPressed();
        // Back key order: an error popup is acknowledged first, then a closed additive scene or an
        // open tip screen swallows the press, and an open add-rivals page is hidden. Only
        // otherwise does the key act as quit.
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp)) {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        bool IsSceneClosed = CloseAdditiveScene();
        if(IsSceneClosed == true)
            return;

        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen))
            return;
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddRivals)) {
            GameUIManager.HideAddRivalsPage();
            return;
        }

        OnTargetQuitButtonClicked();
        
    }

    public void OpponentLoaded() {
        m_opponentloaded=true;       
    }

    public void PostProcessingOpponentCharacter() {
        // Also sets the Target download state, then fires the target callback on the UI manager;
        // the world-player store callback reaches this method.
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.Target;
        GameUIManager.ABCallBackTarget();
        LORROTEC.CLog.Add("Showing Opponent Character ....");
    }
}
