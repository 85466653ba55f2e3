/*
 * Drives the objective screen shown before a single-player match. Entering builds the screen
 * prefab, prepares the batsman clone's animation clips and fires the objective callback on the UI
 * manager. The page-list hook then shows the page and registers this state as its button handler.
 * Continue plays a sound, removes energy and opens the game. Quit and the device back key hide the
 * page, destroy the opponent model and return to the main menu.
 */
using UnityEngine;

public class CNGUISinglePlayerObjectiveState : CNGUIPageState, INGUISinglePlayerObjectiveStateCallBack {

    public CNGUISinglePlayerObjectiveState() : base () {
    }

    public override void OnEnter() {
        base.OnEnter();
        CreatePrefab(ENGUIPHScreen.NGUIPHSinglePlayerObjectiveScreen);
        GameUIManager.m_BatsmanClone.GetComponent<CBatsman>().AddAnimationClips();
        GameUIManager.ABCallBackSinglePlayerObjective();
    }

    public override void OnExit() {
        DestroyPrefab();
        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList() {
        base.AddAllPagesToUIManagerList();
        if(GameUIManager != null) {
            GameUIManager.ShowSinglePlayerObjectivePage();

            CSinglePlayerObjectivePage SinglePlayerObjectiveScreen = (CSinglePlayerObjectivePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SinglePlayerObjective);
            // Registers this state as the page's callback so the page can reach the continue and
            // quit handlers below.
            SinglePlayerObjectiveScreen.m_INGUISinglePlayerObjectiveStateCallBack = this;
        }
    }

    public void OnObjectiveContinueButtonClicked() {
        SoundManager.PlaySound(SoundType.game_initiate);
        SuperstarGameFSM.RemoveEnergy();
        GameUIManager.HideSinglePlayerObjectivePage();
        GameUIManager.OpenGame();
    }

    public void OnObjectiveQuitButtonClicked() {
        SoundManager.CloseCancelButtonSound();
        GameUIManager.HideSinglePlayerObjectivePage();
		GameUIManager.DestroyOpponenet3DModel();
        GameUIManager.ReturnToMainMenu();
    }

    public override void DeviceBackButtonPressed() {
        base.DeviceBackButtonPressed();
        // An open additive scene takes the back press first, and the back key acts as quit only
        // when no scene was closed.
        bool IsSceneClosed = CloseAdditiveScene();
        if (IsSceneClosed == true)
            return;
        OnObjectiveQuitButtonClicked();
    }
}
