/*
 * Forwards the single-player and multiplayer button clicks to an optional callback and does
 * nothing when none is assigned. It also pins the page's local z on every update.
 */
using UnityEngine;
using LORROTEC;

public class CModeSelectionPage : CNguiPage 
{	
	public INGUIModeStateCallBack m_INGUIModeStateCallBack;
	
	public void OnSinglePlayerClicked()
	{
		if( m_INGUIModeStateCallBack != null )
		{
			m_INGUIModeStateCallBack.OnSinglePlayerClick();
		}
	}
	
	public void OnMultiPlayerClicked()
	{
		if( m_INGUIModeStateCallBack != null )
		{
			m_INGUIModeStateCallBack.OnMultiPlayerClicked();
		}
	}
	
	protected override void OnGameUpdate( float a_fDeltaTime )
	{
		base.OnGameUpdate( a_fDeltaTime );
		
		// adjust the position of the page to prevent the cut of buttons.
		Vector3 pos = this.transform.localPosition;
		// This runs on every OnGameUpdate, so any other change to z is overwritten, while x and y
		// keep their values.
		pos.z = -1;
		this.transform.localPosition = pos;
	}
}
