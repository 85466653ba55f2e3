/*
 * Shows the ad texture held on the game FSM and forwards ad clicks and skips to an optional
 * callback. OnStop clears both this page's texture reference and the FSM's field, so the FSM needs
 * a new texture before the page starts again.
 */
using UnityEngine;
using LORROTEC;

public class CRecommendationEgineAdPage : CNguiPage 
{
	public UITexture m_adTexture;
	public INGUIRecommendationEgineAdStateCallBack m_INGUIRecommendationEgineAdStateCallBack;
	
	protected override void OnStart ()
	{
		base.OnStart ();
		
		m_adTexture.mainTexture = CGameFSM.GameFSM.m_recommendationEngineAdUITexture;
		
	}
	
	public void OnAdClick()
	{
		if( m_INGUIRecommendationEgineAdStateCallBack != null )
		{
			m_INGUIRecommendationEgineAdStateCallBack.OnAdClick();
		}
	}
	
	public void OnSkipClicked()
	{
		if( m_INGUIRecommendationEgineAdStateCallBack != null )
		{
			m_INGUIRecommendationEgineAdStateCallBack.OnSkipClicked();
		}
	}

	protected override void OnStop ()
	{		
		base.OnStop ();
		
		// Drops the page's reference so the texture is no longer held from here.
		m_adTexture = null;
		
		CGameFSM.GameFSM.m_recommendationEngineAdUITexture = null;
		
		if( CGameFSM.GameFSM.m_recommendationEngineAdUITexture == null )
		{
			CLog.Warn( "m_recommendationEngineAdUITexture is null" );
		}
	}
}
