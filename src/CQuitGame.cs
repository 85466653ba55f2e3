/*
 * Quit confirmation page. Start sets the button texts. Quit stops analytics, unloads downloaded
 * items, destroys the banner and reports a home-key press. Continue only hides the page.
 */
using UnityEngine;
using LORROTEC;

public class CQuitGame : CNguiPage 
{	
	CDownloadManager m_downloadmanager;
	
	public UILabel m_quit;
	public UILabel m_continue;
	
	// Use this for initialization
	void Start () 
	{
		m_quit.text = CButtonNames.m_quitgame_quit;
		m_continue.text = CButtonNames.m_quitgame_continue;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void OnQuitButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.StopFlurry();
		
		// The download manager is looked up at click time rather than cached beforehand.
		m_downloadmanager = CGameManager.GetInstance<CDownloadManager>();
		m_downloadmanager.UnloadAllItems();
		GameUIManager.DestroyBanner();
		IXVANIAFlurryAnalyticsManager.OnHomeKeyPressed();
		
		
	}
	
	public void OnContinueButtonClicked()
	{
		GameUIManager.HideQuitGamePage();	
	}
}
