/*
 * Asks whether to add the current opponent as a friend. Start fills the labels from CButtonNames
 * and the opponent name from CGameFSM. Each button logs an analytics event and then hides the page
 * through GameUIManager.
 */
using UnityEngine;

public class CAddRivals : CNguiPage
{
	public UILabel m_no;
	public UILabel m_yes;
	public UILabel m_msg;

	void Start()
	{
		m_no.text = CButtonNames.m_addrivals_no;
		m_yes.text = CButtonNames.m_addrivals_yes;

		string RivalName = CGameFSM.GameFSM.GetOpponentData().strName;

		m_msg.text = "ADD " + RivalName + " TO \n FRIEND LIST?";
	}
	void Update()
	{
	   


	}

	public void OnYesBtnClick()
	{

        // s_bMultiRivalClicked picks which event is logged and is cleared here. The next prompt
        // logs the MULTI_RESULT_ event unless something sets the flag again.
        if (CGameData.s_bMultiRivalClicked)
        {
            CGameData.s_bMultiRivalClicked = false;
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_ADD_FRIEND_YES.ToString(), true, false);
        }
        else
        {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_RESULT_ADD_FRIEND_YES.ToString(), true, false);
        }

		// Only the yes path calls SetRivalList(0), and it does so before the page is hidden.
		CGameFSM.GameFSM.SetRivalList(0);
		GameUIManager.HideAddRivalsPage();		
	}

	public void OnNoBtnClick()
	{

        if (CGameData.s_bMultiRivalClicked)
        {
            CGameData.s_bMultiRivalClicked = false;
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_ADD_FRIEND_NO.ToString(), true, false);
        }
        else
        {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_RESULT_ADD_FRIEND_NO.ToString(), true, false);
        }

		GameUIManager.HideAddRivalsPage();		
	}
}
