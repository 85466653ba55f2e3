/*
 * Runs the store screen. Entering builds the store prefab, and once pages are registered it shows
 * the store panel and becomes the store page's callback. Back plays the back sound, hides the
 * store panel and the buy confirmation, then returns to the main menu.
 */
using UnityEngine;

public class CNGUIStoreState: CNGUIPageState, INGUIStoreStateCallBack {

	GameObject m_storeScreen;

	public CNGUIStoreState() : base () {
	}

	public override void OnEnter() {
        base.OnEnter();
		CreatePrefab(ENGUIPHScreen.NGUIPHStore);
	}

	public override void OnExit() {
        DestroyPrefab();
        base.OnExit();
	}

    public override void AddAllPagesToUIManagerList() {
        base.AddAllPagesToUIManagerList();
        if(GameUIManager != null) {
            GameUIManager.ShowStorePanelPage();

            CStorePage storeScreen = (CStorePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Store);
            storeScreen.m_INGUIStoreStateCallBack = this;
        }
    }

    public void OnBackButtonClick() {
        SoundManager.BackButtonSound();
        GameUIManager.HideStorePanelPage();
        GameUIManager.HideBuyConfirmationPage();
        GameUIManager.ReturnToMainMenu();
    }    
}
