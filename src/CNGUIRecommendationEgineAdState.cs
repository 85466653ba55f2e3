/*
 * Shows the recommendation ad screen. Entering creates its page handler prefab, and
 * AddAllPagesToUIManagerList shows the ad page and registers this state as its callback. Clicking
 * the ad opens the redirect address held by the game FSM. Skipping, by button or device back,
 * hides the page and moves to the NGUIMode state.
 */
using UnityEngine;
using LORROTEC;



public class CNGUIRecommendationEgineAdState : CNGUIPageState, INGUIRecommendationEgineAdStateCallBack
{

    GameObject m_RecommendationEnginead;
    public CNGUIRecommendationEgineAdState() { }

    public override void OnEnter()
    {
        base.OnEnter();
        CreatePrefab(ENGUIPHScreen.NGUIPHRecommendationEngineAd);
    }


    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if ((m_GameUIManager != null))
        {
            m_GameUIManager.ShowRecommendationEgineAdPage();
            CRecommendationEgineAdPage m_RecommendationEgineAdPage = (CRecommendationEgineAdPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.RecommendationEngineAd);
            m_RecommendationEgineAdPage.m_INGUIRecommendationEgineAdStateCallBack = this;
        }

    }

    public void OnAdClick()
    {
        Application.OpenURL(CGameFSM.GameFSM.m_recommendationEngineAdRedirectURL);
    }

    public void OnSkipClicked()
    {

        // With no UI manager neither the hide nor the transition happens, so the state stays on
        // the ad.
        if ((m_GameUIManager != null))
        {
            m_GameUIManager.HideRecommendationEgineAdPage();
            TransitionTo(CGameState.StateEvents.NGUIMode);
        }

    }

    public override void OnExit()
    {
        DestroyPrefab();
        base.OnExit();
    }

    public override void DeviceBackButtonPressed()
    {
        // Error popup first, then additive scene; otherwise back acts as skip.
        base.DeviceBackButtonPressed();
        CNguiPage errorPopUpRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp);
        if (errorPopUpRef != null)
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        bool isAdditiveSceneClose = CloseAdditiveScene();
        if (isAdditiveSceneClose == true)
            return;

        OnSkipClicked();
    }

}
