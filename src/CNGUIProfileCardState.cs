/*
 * Runs the profile card screen. Entering instantiates its page handler prefab,
 * AddAllPagesToUIManagerList shows the card and registers this state as its callback, and exiting
 * destroys the prefab. Leaving goes through OnBackButtonClicked, reached from the page or from the
 * device back button.
 */
using UnityEngine;
using LORROTEC;

public class CNGUIProfileCardState : CNGUIPageState, INGUIProfileCardStateCallBack
{

    GameObject m_profilecardScreen;

	public CNGUIProfileCardState()
    {

    }

    public override void OnEnter()
    {
        base.OnEnter();
        CreatePrefab(CNGUIPageState.ENGUIPHScreen.NGUIPHProfileCard);
    }

    public override void OnExit()
    {
        DestroyPrefab();
        base.OnExit();
    }

    public override void OnLevelWasLoaded(int a_iLevel)
    {
        base.OnLevelWasLoaded(a_iLevel);
    }


    public void OnPhotoClicked()
    {

    }

    public void OnPATClicked()
    {

    }

    public void OnStatsClicked()
    {

    }

    public void OnBackButtonClicked()
    {
        // Plays the back sound before hiding the card and returning to the main menu.
        SoundManager.BackButtonSound();
        GameUIManager.HideProfileCard();         
		LORROTEC.CLog.Add("back to main menu");
        GameUIManager.ReturnToMainMenu();

    }



   public override void AddAllPagesToUIManagerList()
    {
       base.AddAllPagesToUIManagerList();
       if ((GameUIManager != null))
       {
           GameUIManager.ShowProfileCard();
           // The active ProfileCard page is cast to CProfileCard and given this state as callback,
           // so the card's button presses call into this state.
           CProfileCard m_CProfileCardPageRef = (CProfileCard)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ProfileCard);
           m_CProfileCardPageRef.m_INGUIProfileCardStateCallBack = this;
       }
    }

    public override void DeviceBackButtonPressed()
    {
        // Error popups are acknowledged first and an open additive scene is closed next; only if
        // neither applies does the press act as the back button.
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

        OnBackButtonClicked();
    }
}
