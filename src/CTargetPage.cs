/*
 * Pre-match target screen for multiplayer. OnStart stretches the background to the screen aspect,
 * labels the buttons, and shows a loader with all buttons hidden. enableButtons later fills in the
 * target score and both players' names and levels, swaps the loader for the buttons, and tells the
 * state callback that the opponent has loaded. Continue and Quit presses go to the same callback
 * when one is set.
 */
using LORROTEC;
using UnityEngine;

public class CTargetPage : CNguiPage
{
    public UILabel m_TargetText;
    public GameObject m_btns;
    public INGUITargetStateCallBack m_INGUITargetStateCallBack;
    public UILabel m_userLevel;
    public UILabel m_oppLevel;
    public UILabel m_username;
    public UILabel m_oppname;
    public UILabel m_quit;
    public UILabel m_start;
    public UISpriteAnimation m_loader;
    public UIImageButton m_continueButton;
    public UIImageButton m_backbutton;
    public UISprite m_background;

    protected override void OnStart()
    {
        base.OnStart();
        
        Vector3 l_sprite3 = m_background.transform.localScale;
        // This is the same widening as on the splash page: the x scale is the screen width times
        // the stage height, divided by the screen height.
        l_sprite3.x = Screen.width * GameUIManager.stageHeight / Screen.height;
        m_background.transform.localScale = l_sprite3;

        m_quit.text = CButtonNames.m_target_quit;
        m_start.text = CButtonNames.m_target_start;
        // Until enableButtons runs, only the loader is visible, so neither Continue nor Back can
        // be pressed.
        NGUITools.SetActiveSelf(m_loader.gameObject, true);
        NGUITools.SetActiveSelf(m_continueButton.gameObject, false);
        NGUITools.SetActiveSelf(m_backbutton.gameObject, false);
        NGUITools.SetActive(m_btns.gameObject, false);
    }

    public void ShowTarget()
    {
        CLog.Add("Inside ShowTarget");
    }


    public void OnContinueButtonClicked()
    {
        CLog.Add("OnTargetContinueButtonClicked");
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_PLAYER_START_TARGET.ToString(), true, false);
        if (m_INGUITargetStateCallBack != null)
        {
            m_INGUITargetStateCallBack.OnTargetContinueButtonClicked();
        }
    }

    public void OnQuitButtonClicked()
    {
        if (m_INGUITargetStateCallBack != null)
        {
            m_INGUITargetStateCallBack.OnTargetQuitButtonClicked();
        }
    }

    public void ActivateFloor(bool a_bool)
    {
    }

    public void hideloader() {
        NGUITools.SetActiveSelf(m_loader.gameObject, false);
    }

    public void enableButtons() {
        NGUITools.SetActive(m_btns.gameObject, true);
        // Scores of 1 or less use the singular: 1 gives "1 Point" and 0 gives "0 Point", while 5
        // gives "5 Points".
        if (CGameData.s_iTargetScore <= 1) {
            m_TargetText.text = CGameData.s_iTargetScore.ToString() + " Point";
        }
        else {
            m_TargetText.text = CGameData.s_iTargetScore.ToString() + " Points";
        }
        ActivateFloor(true);
        COpponentData l_OppData = CGameFSM.GameFSM.GetOpponentData();
        CUserData m_UserData = CGameFSM.GameFSM.GetUserData();
        m_userLevel.text = "" + CGameFSM.GameFSM.XPObject.GetCurrentLevel();
        m_username.text = m_UserData.StrName;
        // The opponent level shown is one more than the value GetUserLevelForXP returns for the
        // opponent's XP, so a result of 3 shows as 4.
        m_oppLevel.text = "" + (CGameFSM.GameFSM.XPObject.GetUserLevelForXP(l_OppData.iXP)+1);
        m_oppname.text = l_OppData.strName;
        hideloader();
        NGUITools.SetActiveSelf(m_continueButton.gameObject, true);
        NGUITools.SetActiveSelf(m_backbutton.gameObject, true);
        // The callback is notified only after the buttons are visible.
        if (m_INGUITargetStateCallBack != null) {
            m_INGUITargetStateCallBack.OpponentLoaded();
        }
    }
}
