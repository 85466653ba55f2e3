/*
 * Profile card that fills itself once in OnStart from the FSM's user data and the store manager's
 * equipped-item values: name, level, XP progress, wins, win ratio, stat numbers and three bars.
 * The stats view is hidden in Awake, and the PAT and Stats buttons switch between it and the
 * power/accuracy/timing view. The back button goes to an optional callback. WaitForImage is a
 * coroutine that waits on a WWW download and passes the texture to the FSM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CProfileCard : CNguiPage 
{
	public UISprite m_userPicSprite;
	public UILabel m_playerNameLabel;
	public UILabel m_levelValueLabel;
	public UILabel m_xpValueLabel;
	public UILabel m_winsValueLabel;
	
	public UILabel m_powerValueLabel;
	public UILabel m_timingValueLabel;
	public UILabel m_accuracyValueLabel;
	public UILabel m_worldrankValueLabel;
	public UILabel m_winratioValueLabel;
	
	public UISprite m_powerBar;
	public UISprite m_accuracyBar;
	public UISprite m_timingBar;
	
	/// <summary>
	/// Bar scale for a stat of 100. For example, a stat of 50 gives 189.
	/// </summary>
	public float m_barXValue = 378;
	
	
	
	public GameObject m_powerAccuracyTiming;
	public GameObject m_stats;
	
	public INGUIProfileCardStateCallBack m_INGUIProfileCardStateCallBack;
	
	private void Awake()
	{
		if( m_stats != null )
		{
			// The stats view starts hidden; OnPATClicked is what shows it.
			NGUITools.SetActive( m_stats, false );
		}
	}
	
	protected override void OnStart ()
	{
		base.OnStart ();
		
		ShowProfileCardInfo();
	}
	
	private void ShowProfileCardInfo()
	{
		CUserData userData = CGameFSM.GameFSM.GetUserData();
		CStoreManager storeMgr = CGameManager.GetInstance<CStoreManager>();
		
		
		m_playerNameLabel.text = userData.StrName;
		m_levelValueLabel.text = CGameFSM.GameFSM.XPObject.GetCurrentLevel().ToString();
		// The progress fraction is multiplied by 100 and truncated. For example, 0.456 becomes
		// "45" and 0.999 becomes "99".
		string percentage = ((int)(CGameFSM.GameFSM.XPObject.GetCurrentLvlProgreesionPercentage() * 100)).ToString();
		if( percentage == "100" )
		{
			// A player can never be 100% (unless in max level)
			percentage = "99";
		}
		
		m_xpValueLabel.text = percentage;
		m_winsValueLabel.text = userData.Wins.ToString();
		// Win ratio is wins / (wins + losses + draws) * 100, rounded up. For example, 7-2-1 gives
		// 70 and 1 win in 3 games gives 33.3, shown as 34. With no games played the ratio stays 0,
		// avoiding division by zero.
		int totalGames = userData.Wins + userData.Losses + userData.Draws;
		float wins_percetage = 0;
		if( totalGames != 0 )
		{
			wins_percetage = ( (float)userData.Wins /(float)totalGames ) * 100;
		}
		int winPercentageToDisP = Mathf.CeilToInt( wins_percetage );
		if( winPercentageToDisP > 100 )
		{
			winPercentageToDisP = 100;
		}
		m_winratioValueLabel.text = winPercentageToDisP.ToString();
		
		if( storeMgr != null )
		{
			storeMgr.GetValueOfAllEquippedItems();	// let's workaround...
			
			m_powerValueLabel.text = storeMgr.EquippedItemPowerValue.ToString();
			m_timingValueLabel.text = storeMgr.EquippedItemTimingValue.ToString();
			m_accuracyValueLabel.text = storeMgr.EquippedItemAccurcyValue.ToString();
			CLog.Warn("m_powerValueLabel.text : " + m_powerValueLabel.text);
			CLog.Warn("m_timingValueLabel.text : " + m_timingValueLabel.text);
			CLog.Warn("m_accuracyValueLabel.text : " + m_accuracyValueLabel.text);
		}
		else
		{
			// Without a store manager the numbers show "TBA", and the bars below fall back to
			// their minimum width.
			m_powerValueLabel.text = "TBA";
			m_timingValueLabel.text = "TBA";
			m_accuracyValueLabel.text = "TBA";
		}
		
		// Bar width is value / 100 * m_barXValue. For example, power 40 gives 0.4 * 378 = 151.2.
		// The 100f forces float division, and a missing store manager gives 0.
		float xvalue = storeMgr != null ? ( storeMgr.EquippedItemPowerValue/100f ) *  m_barXValue : 0;
			
		// Zero or negative widths become 0.01, so the scale never reaches 0. Values above 100 are
		// not capped, so the bar can grow past m_barXValue.
		if( xvalue <= 0 )
		{
			xvalue = 0.01f;
		}
		
		m_powerBar.transform.localScale = new Vector3( 
													xvalue,
													m_powerBar.transform.localScale.y,
													m_powerBar.transform.localScale.z
													);
			
		float xvalue_accuracy = storeMgr != null ? ( storeMgr.EquippedItemAccurcyValue/100f ) *  m_barXValue : 0;
			
		if( xvalue_accuracy <= 0 )
		{
			xvalue_accuracy = 0.01f;
		}
		
		m_accuracyBar.transform.localScale = new Vector3( 
													xvalue_accuracy,
													m_accuracyBar.transform.localScale.y,
													m_accuracyBar.transform.localScale.z
													);
			
		float xvalue_timing = storeMgr != null ? ( storeMgr.EquippedItemTimingValue/100f ) *  m_barXValue : 0;
			
		if( xvalue_timing <= 0 )
		{
			xvalue_timing = 0.01f;
		}
		
		m_timingBar.transform.localScale = new Vector3( 
													xvalue_timing,
													m_timingBar.transform.localScale.y,
													m_timingBar.transform.localScale.z
													);
	}
	
	public void ChangeProfilePic()
	{
		CUserData userData = CGameFSM.GameFSM.GetUserData();
		// Replaces the main texture on the sprite's material with the user's picture.
		m_userPicSprite.material.mainTexture = userData.UserPic;
	}
	
	public void OnBackButtonClicked()
	{
		if( m_INGUIProfileCardStateCallBack != null )
		{
			CLog.Warn( "calling OnBackButtonClicked..." );
			m_INGUIProfileCardStateCallBack.OnBackButtonClicked();
		}
		else
		{
			CLog.Warn( "m_INGUIProfileCardStateCallBack is null" );
		}
	}
	
	public void OnPhotoClicked()
	{
		
	}
	
	public void OnPATClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent( CGameData.s_eFlurryEvent.PROFILE_CARD_PAT.ToString(), true, false);
		// This button shows the stats view and hides the power/accuracy/timing view;
		// OnStatsClicked does the reverse.
		NGUITools.SetActive( m_stats, true );
		NGUITools.SetActive( m_powerAccuracyTiming, false );
	}
	
	public void OnStatsClicked()
	{
		
		IXVANIAFlurryAnalyticsManager.LogEvent( CGameData.s_eFlurryEvent.PROFILE_CARD_STATS.ToString(), true, false);
		NGUITools.SetActive( m_powerAccuracyTiming, true );
		NGUITools.SetActive( m_stats, false );
	}
	
	IEnumerator WaitForImage(WWW a_www)
	{
		while( true )
		{
			// isDone is checked once per frame via WaitForEndOfFrame. On success the texture goes
			// to the FSM, and on error the error is logged. Both paths dispose the WWW and end the
			// coroutine.
			if( a_www.isDone )
			{
				if( a_www.error == null )
				{
					CGameFSM.GameFSM.GetProfilePictureCallBack( a_www.texture );
				}
				else
				{
					CLog.Warn("Error: " + a_www.error);
				}
				a_www.Dispose();
				a_www = null;
				yield break;
			}
			else
			{
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	protected override void OnStop ()
	{

		base.OnStop ();
	}
}
