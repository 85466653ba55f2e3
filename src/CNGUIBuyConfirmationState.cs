/*
 * Shows the buy confirmation screen. Entering builds its placeholder prefab and exiting destroys
 * it. When pages are added, the page is shown and this state registers as its callback. Confirming
 * hands the purchase to the UI manager and then hides the page the same way the close button does.
 */
using UnityEngine;
using LORROTEC;

public class CNGUIBuyConfirmationState : CNGUIPageState, INGUIBuyConfirmationCallBack
{
    GameObject m_buyconfirmationScreen;
    CGameSoundManager soundMgr;
    public override void OnEnter()
    {
        base.OnEnter();
        
        CreatePrefab(ENGUIPHScreen.NGUIPHBuyConfirmation);
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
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

            GameUIManager.ShowBuyConfirmationPage();
            // The cast assumes the page is in the active list right after ShowBuyConfirmationPage.
            CBuyConfirmationPage l_buyConfirmationPage = (CBuyConfirmationPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.BuyConfirmationScreen);
            l_buyConfirmationPage.m_INGUIBuyConfirmationCallBack = this;
        }
    }

    public void OnBuyConfirmationClicked()
    {
        GameUIManager.BuyConfirmationClicked();
        // The purchase is passed on first, then the page is hidden through the close path.
        OnCloseButtonClicked();
    }

    public void OnCloseButtonClicked()
    {
       
        GameUIManager.HideBuyConfirmationPage();
    }


    void ClearScreen()
    {
    }

    public void AssignTextToScreen(string a_TitleText, string a_DescText)
    {

    }
}
