/*
 * Fills the result screen for a finished round: ShowResult picks which of three panels is visible,
 * and in create mode it writes the total score and both players' stats into labels. The send and
 * continue handlers pass the same shared total score to the game state machine, one to start a new
 * challenge and one to report a challenge result.
 */
using UnityEngine;

public class CResultPage : CNguiPage
{
    public UIPanel m_acceptModePanel;
    public UIPanel m_createModePanel;
    public UIPanel m_resultPanel;

    public UILabel m_youScoredLabel;

    public UILabel m_yourScoreLabel;
    public UILabel m_opponentScoreLabel;
    public UISprite m_resultSprite;

    //User
    public UILabel m_userNameLabel;
    public UILabel m_userLevelLabel;
    public UILabel m_userXPLabel;
    public UILabel m_userWinsLabel;

    //Opponent
    public UILabel m_opponentNameLabel;
    public UILabel m_opponentLevelLabel;
    public UILabel m_opponentXPLabel;
    public UILabel m_opponentWinsLabel;
	
	/// <summary>
	/// Create mode shows only the create panel with the score and player stats; any other call
	/// shows only the accept panel and leaves the labels untouched. The result panel is hidden in
	/// both cases.
	/// </summary>
	public void ShowResult(bool a_isCreateMode)
    {
        if (a_isCreateMode)
        {
            NGUITools.SetActive(m_acceptModePanel.gameObject, false);
            NGUITools.SetActive(m_resultPanel.gameObject, false);
            NGUITools.SetActive(m_createModePanel.gameObject, true);

            m_youScoredLabel.text = CGameData.s_iTotalScore.ToString();
            SetUserInfo();
            SetOpponentInfo();
        }
        else
        {
            NGUITools.SetActive(m_acceptModePanel.gameObject, true);
            NGUITools.SetActive(m_resultPanel.gameObject, false);
            NGUITools.SetActive(m_createModePanel.gameObject, false);
        }
        
    }

    public void SetUserInfo()
    {
        CUserData userData = CGameFSM.GameFSM.GetUserData();
        m_userNameLabel.text = userData.StrName;
        m_userLevelLabel.text = userData.Level.ToString();
        m_userXPLabel.text = userData.Xp.ToString();
        m_userWinsLabel.text = userData.Wins.ToString();
    }

    public void SetOpponentInfo()
    {
        COpponentData opponentData = CGameFSM.GameFSM.GetOpponentData();
        m_opponentNameLabel.text = opponentData.strName;
        // The opponent's level and wins are always shown as "0"; only the name and XP come from
        // the opponent data.
        m_opponentLevelLabel.text = "0";
        m_opponentXPLabel.text = opponentData.iXP.ToString();
        m_opponentWinsLabel.text = "0";
    }

    public void OnResultPageQuitClicked()
    {
    }

    //Create Mode
    public void OnResultPageSendChallengeClicked()
    {
        CGameFSM.GameFSM.StartNewChallenge(CGameData.s_iTotalScore, 0, 0, 0, 0, 0,0);
                
    }

    //Accept Mode
    public void OnResultPageContinueClicked()
    {
        CGameFSM.GameFSM.SetChallengeResult(CGameData.s_iTotalScore, 1,0, 0, 0, 0, 0);
    }

}
