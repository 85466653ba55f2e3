/*
 * Drives the challenge inbox page. The prefab is built on entry and destroyed on exit, and the
 * page is shown with this state registered as its callback. Each tab button plays a sound, logs an
 * analytics event and switches the log view. Back hides the inbox and returns to the main menu.
 * The device back key first clears an error popup, then an open additive page, and only then
 * leaves.
 */
using UnityEngine;
using LORROTEC;

public class CNGUIChallengeInboxState : CNGUIPageState, INGUIChallengeInboxStateCallBack
{
    GameObject m_challengeinboxScreen;
    public override void OnEnter()
    {
        base.OnEnter();
        
        CreatePrefab(ENGUIPHScreen.NGUIPHChallengeInbox);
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

            GameUIManager.ShowChallengeInbox();
            CChallengeInboxPage l_challengeInbox = (CChallengeInboxPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChallengeLog);
            l_challengeInbox.m_INGUIChallengeInboxStateCallBack = this;
        }
    }

    public void DisplayChallenges()
    {
        CChallengeInboxPage l_challengeInbox = (CChallengeInboxPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChallengeLog);
        // Registers again before listing, so callbacks still reach this state if DisplayChallenges
        // runs before AddAllPagesToUIManagerList.
        l_challengeInbox.m_INGUIChallengeInboxStateCallBack = this;
        l_challengeInbox.ShowChallenges(1);
    }

    public void OnIncomingChallengesClick()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_INBOX.ToString(), true, false);        
        GameUIManager.ShowIncomingChallengesLog();
    }
    public void OnSentChallengesClick()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_OUTBOX.ToString(), true, false);
        GameUIManager.ShowSentChallengesLog();
    }
    public void OnResultChallengesClick()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_RESULT.ToString(), true, false);
        GameUIManager.ShowResultChallengesLog();
    }
    public void OnBackButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().BackButtonSound();
        GameUIManager.HideChallengeInbox();
        // The inbox is hidden before returning, so it does not stay in the active page list.
        GameUIManager.ReturnToMainMenu();
    }

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();

        // Each press handles one layer. An error popup comes first, then one additive page closed
        // through CloseAdditiveScene, and only when neither is open does it leave the inbox.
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
