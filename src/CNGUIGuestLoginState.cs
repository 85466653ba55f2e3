/*
 * Signs the player in as a guest without waiting for input. OnGuestLoginButtonClicked hides the
 * guest page and selects the splash loader. It then transitions to the loading state, clears the
 * FSM's returning-from-focus flag and calls SetGuestUser. It is called from OnEnter and again from
 * AddAllPagesToUIManagerList when a UI manager exists. Back presses only dismiss an error popup or
 * close an additive scene.
 */
using LORROTEC;

public class CNGUIGuestLoginState : CNGUIPageState, INGUIGuestLoginStateCallBack
{
    public CNGUIGuestLoginState()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        OnGuestLoginButtonClicked();
    }

    public override void OnExit()
    {
        RemoveState();
        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();
        if (GameUIManager != null)
        {
            //Must Add in sequence wise
            OnGuestLoginButtonClicked();
        }
    }

    public void OnGuestLoginButtonClicked()
    {
        RemoveState();

        GameUIManager.HideGuestLoginPage();
        GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.SplashLoader);
        TransitionTo(CGameState.StateEvents.NGUILoading);
        SuperstarGameFSM.m_returningFromApplicationFocus = false;
        CLog.Add("2....************************************************************   SetGuestUser");
        SuperstarGameFSM.SetGuestUser();
    }

    public void RemoveState()
    {
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        if (CloseAdditiveScene())
            return;
    }
}
