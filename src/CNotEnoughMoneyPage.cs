/*
 * Popup shown when the player lacks funds. It has a waiting panel, an error panel and a cash
 * panel; the ActivateScreen variants choose which are visible and fill the texts. The buy button
 * starts hidden and appears only through ActivatePorker. Closing clears every panel and text, then
 * hands control to the callback or, if none is set, hides the page through the UI manager.
 */
using UnityEngine;
using LORROTEC;

public class CNotEnoughMoneyPage : CNguiPage 
{
	public INGUINotEnoughMoneyStateCallBack m_INGUINotEnoughMoneyStateCallBack;
	
	public UILabel m_ErrorMessageTitle;
	public UILabel m_ErrorMessageText;
	public UILabel m_WaitReponseText;
	
	public UIPanel m_WaitReponsePanel;
	public UIPanel m_ErrorMessagePanel;
	public GameObject m_CashPanel;
	
	public UIImageButton m_buyporker;

	
	protected override void OnStart ()
	{
		base.OnStart ();
		NGUITools.SetActive( m_buyporker.gameObject, false );
	}
	
	public void OnCloseButtonClicked()
	{
		CLog.Add( "OnCloseButtonClicked" );
		if( m_INGUINotEnoughMoneyStateCallBack != null )
		{
			// ClearScreen runs on both branches before control leaves, so the next time the page
			// is shown it starts with every panel hidden and empty.
			ClearScreen();
			m_INGUINotEnoughMoneyStateCallBack.OnCloseButtonClicked();
		}
		else 
		{
			ClearScreen();
			GameUIManager.HideNotEnoughMoneyPage();
		}
	}
	
	void ClearScreen()
	{
		
			// Clear the Wait response Panel
		NGUITools.SetActive( m_WaitReponsePanel.gameObject, false );
		m_WaitReponseText.text = string.Empty;
		
			// Clear the Error Message Panel
		NGUITools.SetActive( m_ErrorMessagePanel.gameObject, false );
		m_ErrorMessageTitle.text = string.Empty;
		m_ErrorMessageText.text = string.Empty;
		
		NGUITools.SetActive( m_CashPanel, false );
		NGUITools.SetActive( m_buyporker.gameObject, false );
	}
	
	public void ActivateScreen( string a_warningMsg )
	{
		// Waiting state: only the waiting panel is shown, with the given message, and the error
		// and cash panels are turned off.
		NGUITools.SetActive( m_WaitReponsePanel.gameObject, true );
		m_WaitReponseText.text = a_warningMsg;
		NGUITools.SetActive( m_ErrorMessagePanel.gameObject, false );
		NGUITools.SetActive( m_CashPanel, false );
	}
	
	public void ActivateScreen( string a_errMsgTitle, string a_errMsgText, bool a_align = false )
	{
		NGUITools.SetActive( m_WaitReponsePanel.gameObject, false );
		NGUITools.SetActive( m_ErrorMessagePanel.gameObject, true );
		m_ErrorMessageTitle.text = a_errMsgTitle;
		m_ErrorMessageText.text = a_errMsgText;
		
		NGUITools.SetActive( m_CashPanel, false );
		
		// This moves the message label to a fixed local position. Nothing here moves it back, so
		// later calls with a_align false keep the moved position.
		if (a_align)
			m_ErrorMessageText.transform.localPosition = new Vector3(0,33,-98);
	}
	
	/// <summary>
	/// Same as the title/text overload of ActivateScreen, except that the cash panel is left
	/// visible.
	/// </summary>
	public void ActivateScreenDiamonBall( string a_errMsgTitle, string a_errMsgText, string a_cash  )
	{
		NGUITools.SetActive( m_WaitReponsePanel.gameObject, false );
		NGUITools.SetActive( m_ErrorMessagePanel.gameObject, true );
		m_ErrorMessageTitle.text = a_errMsgTitle;
		m_ErrorMessageText.text = a_errMsgText;
		
		NGUITools.SetActive( m_CashPanel, true );
	}
	
	public void OnAddCashButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent( CGameData.s_eFlurryEvent.DIAMOND_ADD_BROKE_DUDE.ToString(), true, false);
		// This page is hidden before the in-app purchase page opens, so the two are not shown
		// together.
		GameUIManager.HideNotEnoughMoneyPage();
		GameUIManager.ShowInAppPurchasePage();
		CLog.Add( "Adding Cash" );
		
		CGameSoundManager.GetSoundManagerInstance().PlaySound( SoundType.menu_button_click );
	}
	
	public void ActivatePorker() 
	{
		NGUITools.SetActive( m_buyporker.gameObject, true );
	}
	
	public void PorkerBtnClicked() 
	{
		// Closing first clears the panels and runs the callback or hide. The store page is then
		// replaced by the store view for the item.
		OnCloseButtonClicked();
		GameUIManager.HideBuyStorePage();
		GameUIManager.ShowPorkerInStore();
	}
}
