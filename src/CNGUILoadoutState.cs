/*
 * Pre-match loadout screen. Setup shows the loadout page and registers this state as its callback.
 * The three power-up buttons call TogglePowerUp on the user's batting object with their own
 * power-up. Continue hides the page and opens the game. Quit hides the objective page, removes the
 * opponent's 3D model and returns to the main menu.
 */
using UnityEngine;

public class CNGUILoadoutState : CNGUIPageState, INGUILoadoutStateCallBack
{
    private GameObject m_loadoutScreen;

    public CNGUILoadoutState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();

        CreatePrefab(ENGUIPHScreen.NGUIPHLoadout);
    }

    /// <summary>
    /// Only forwards to the base; no loadout-specific work happens on level load.
    /// </summary>
    public override void OnLevelWasLoaded(int a_iLevel)
    {
        base.OnLevelWasLoaded(a_iLevel);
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
            GameUIManager.ShowLoadoutPage();
            CLoadoutPage temp = (CLoadoutPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Loadout);
            temp.m_INGUILoadoutStateCallBack = this;
        }
    }

    public void OnObjectiveQuitButtonClicked()
    {
        GameUIManager.HideObjectivePage();
        GameUIManager.DestroyOpponenet3DModel();
        GameUIManager.ReturnToMainMenu();
    }

    public void OnLast20SecButtonClicked()
    {
        SuperstarGameFSM.UserBatting.TogglePowerUp(CBatting.eBattingPowerUp.Last20Sec);
    }

    public void OnPowerAddButtonClicked()
    {
        SuperstarGameFSM.UserBatting.TogglePowerUp(CBatting.eBattingPowerUp.PowerAdd);
    }

    public void OnAccuracyAddButtonClicked()
    {
        SuperstarGameFSM.UserBatting.TogglePowerUp(CBatting.eBattingPowerUp.AccuracyAdd);
    }

    public void OnContinueButtonClicked()
    {
        GameUIManager.HideLoadoutPage();
        GameUIManager.OpenGame();
    }
}
