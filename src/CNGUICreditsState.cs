/*
 * Shows the credits screen. The prefab is built on entry and destroyed on exit, and this state
 * registers as the page's callback. Back hides the page and goes to the settings state. The device
 * back key first clears an error popup or an open additive page.
 */
using LORROTEC;
using UnityEngine;


public class CNGUICreditsState : CNGUIPageState, INGUICreditsStateCallBack
{
    public override void OnEnter()
    {
        base.OnEnter();
		
        CreatePrefab(ENGUIPHScreen.NGUIPHCredits);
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

            GameUIManager.ShowCreditsScreenPage();
            CCreditsPage l_CreditsPage = (CCreditsPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Credits);
            l_CreditsPage.m_INGUICreditsStateCallBack = this;
        }
    }

    public void OnBackButtonClicked()
    {
        SoundManager.BackButtonSound();
        GameUIManager.HideCreditsScreenPage();
        // Credits return to settings, not the main menu.
        TransitionTo(CGameState.StateEvents.NGUISettings);
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        // An error popup, then any open additive page, take priority over leaving the credits.
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
        }
        else
        {
            bool l_IsAdditiveSceneFound = CloseAdditiveScene();
            if (l_IsAdditiveSceneFound == false)
            {
                OnBackButtonClicked();
            }
        }
    }
}
