/*
 * Shows the level-up page and registers this state as its callback. Both buttons hide the page
 * first. Re-challenge then calls the UI manager's ReChallenge, while OK returns to the main menu.
 */
using UnityEngine;

public class CNGUILevelUpState : CNGUIPageState, INGUILevelUpStateCallBack
{
    private GameObject m_levelupScreen;

    public CNGUILevelUpState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        CreatePrefab(ENGUIPHScreen.NGUIPHLevelUp);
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
            //Must Add in sequence wise
            GameUIManager.ShowLevelUpPage();
            // The cast relies on the page having just been shown, which puts it in the active
            // list.
            CLevelUpPage temp = (CLevelUpPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.LevelUpScreen);
            temp.m_INGUILevelUpStateCallBack = this;
        }
    }

    public void OnReChallengeButtonClicked()
    {
        GameUIManager.HideLevelUpPage();
        GameUIManager.ReChallenge();
    }

    public void OnOkButtonClicked()
    {
        GameUIManager.HideLevelUpPage();
        GameUIManager.ReturnToMainMenu();
    }
}
