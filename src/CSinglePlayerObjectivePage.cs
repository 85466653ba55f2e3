/*
 * Objective screen shown before a single-player round. OnStart labels the two buttons from
 * CButtonNames, and ShowObjective fills in the fixed objective text and the player's level and
 * name. The Continue and Quit presses are passed to an optional state callback and do nothing when
 * none is assigned.
 */
using LORROTEC;
using UnityEngine;

public class CSinglePlayerObjectivePage : CNguiPage {
    public UILabel m_ObjectiveText;

    public UILabel m_userLevel;
    public UILabel m_username;

    public INGUISinglePlayerObjectiveStateCallBack m_INGUISinglePlayerObjectiveStateCallBack;

    public UILabel m_quit;
    public UILabel m_start;

    protected override void OnStart() {
        base.OnStart();
        m_quit.text = CButtonNames.m_singleplayerobjective_quit;
        m_start.text = CButtonNames.m_singleplayerobjective_start;
    }

    public void ShowObjective() {
        m_ObjectiveText.text = "SCORE MAXIMUM \n BEFORE TIMER \n RUNS OUT.";
        ActivateFloor(false);
        CUserData l_userData = CGameFSM.GameFSM.GetUserData();
        
        // The level comes from the XP object rather than from CUserData, and the empty-string
        // prefix turns the number into label text.
        m_userLevel.text =  ""+CGameFSM.GameFSM.XPObject.GetCurrentLevel();
        m_username.text = l_userData.StrName;
    }


    public void OnContinueButtonClicked() {
        CLog.Add("OnSinglePlayerObjectiveContinueButtonClicked");
        if (m_INGUISinglePlayerObjectiveStateCallBack != null) {
            m_INGUISinglePlayerObjectiveStateCallBack.OnObjectiveContinueButtonClicked();
        }
    }

    public void OnQuitButtonClicked() {
        if (m_INGUISinglePlayerObjectiveStateCallBack != null) {
            m_INGUISinglePlayerObjectiveStateCallBack.OnObjectiveQuitButtonClicked();
        }
    }

    public void ActivateFloor(bool a_bool) {
    }

    public void RemoveScreens() {
    }
}
