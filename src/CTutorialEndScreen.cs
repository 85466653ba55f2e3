/*
 * Shows the end-of-tutorial page. On Continue it either finishes the store tutorial, or grants a
 * fixed reward and returns to the main menu. CGameData.JustPurchasedInTutorial picks the branch
 * both in OnStart, which shows or hides the reward panels and sets the message, and in
 * OnContinueBtnClicked. The Continue button appears only two seconds after start.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;
public class CTutorialEndScreen : CNguiPage
{
	public UILabel m_DiamondBallLbl;
	public UILabel m_CoinLbl;
	public UILabel m_DescriptionText;
	
	public GameObject m_CashPanel;
	public GameObject m_CoinPanel;
	
    public UIImageButton m_ContinueBtn;
    
    /// <summary>
    /// Fixed reward shown on the labels and passed to UpdateProfileData: 3200 coins and 100
    /// diamonds.
    /// </summary>
    private int m_CoinsCount = 3200;
    private int m_DiamondCount = 100;
    
    private string m_strDescriptionTxt = "Here is a reward for " + "\n" + "completing the tutorial";
    
    protected override void OnStart()
    {
        base.OnStart();
        // WaitForSeconds runs on scaled time, so a time scale of 0 left over from gameplay would
        // keep the Continue button hidden.
        Time.timeScale = 1.0f;
        
        m_CoinLbl.text = m_CoinsCount.ToString();
        m_DiamondBallLbl.text = m_DiamondCount.ToString();
		bool  b_Activate = false;
		if(CGameData.JustPurchasedInTutorial)
		{
			b_Activate = false;
			m_strDescriptionTxt= "Congratulations!" + "\n" + " You have completed" + "\n" + " Store Tutorial.";
		}
		else{
			b_Activate = true;
			m_strDescriptionTxt = "Here is a reward for " + "\n" + "completing the tutorial";
		}
		m_DescriptionText.text = m_strDescriptionTxt;
		
		NGUITools.SetActive(m_CashPanel.gameObject,b_Activate);			
		NGUITools.SetActive(m_CoinPanel.gameObject,b_Activate);
		
        NGUITools.SetActive(m_ContinueBtn.gameObject,false);
        StartCoroutine(DisplayContinueBtn());
    }
    
    IEnumerator DisplayContinueBtn()
    {
        yield return new WaitForSeconds(2f);
        NGUITools.SetActive(m_ContinueBtn.gameObject, true);
    }
    
    public void OnContinueBtnClicked()
    {
        CLog.Add("TutorialEnd :: OnContinueBtnClicked");
        if(GameUIManager != null)
        {
            GameUIManager.HideTutorialEndPage();
            
			if(CGameData.JustPurchasedInTutorial)
			{
                // Nothing is added to the profile in this branch, which matches the reward panels
                // hidden in OnStart.
                CGameData.TutorialStatus = CGameData.eTutorialStatus.Completed;
                GameUIManager.SetTutorialLocalValues();
                    
			}
			else{
				CLog.Add("TutorialEnd :: Coins: " + m_CoinsCount + ", Cash: " + m_DiamondCount);
				IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_GAME_REWARD.ToString(),true,false);
	            Time.timeScale = 1.0f;
				CGameFSM.GameFSM.UpdateProfileData(m_CoinsCount,m_DiamondCount,0,0,false);
	            GameUIManager.EndGameTutorial(); // For BG sound
	            GameUIManager.EndGameToMainMenu();
			}
		}
    }
}
