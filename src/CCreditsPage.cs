/*
 * Credits page: the back button is forwarded to its callback if one is set. The TweenPosition on
 * m_gameobj pauses while a touch is held and resumes on release.
 */
using UnityEngine;
using LORROTEC;

public class CCreditsPage: CNguiPage
{
	public INGUICreditsStateCallBack m_INGUICreditsStateCallBack;
	
	public UIDraggablePanel 		dragPanel;
	public UIGrid 					RootGrid;
	
	public UIImageButton			m_up;
	public UIImageButton			m_down;

	public GameObject               m_gameobj;

	protected override void OnStart()
	{
		base.OnStart();
	}
	
	
	public void OnBackButtonClicked()
	{
		
		if(m_INGUICreditsStateCallBack != null)
			m_INGUICreditsStateCallBack.OnBackButtonClicked();
	}
	
	private void OnTouchReceived()
	{
		m_gameobj.GetComponent<TweenPosition>().enabled=false;
	}

	private void OnTouchReleased()
	{
		m_gameobj.GetComponent<TweenPosition>().enabled=true;
	}
	
	protected override void OnStop() 
	{	
		base.OnStop();
	}
}
