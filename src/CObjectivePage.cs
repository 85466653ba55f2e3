/*
 * Pre-match objective screen for the user against an opponent. OnStart stretches the background to
 * the screen's aspect ratio, sets the button texts, hides the button group and the add-rival
 * button, and writes the ball-count objective in multiplayer. enableButtons reveals the buttons
 * and the opponent panel, fills levels and names from the game FSM, decides the add-rival button,
 * hides the loader and finally signals OpponentLoaded. The other buttons forward to an optional
 * callback, and OnStop destroys the opponent 3D model through the UI manager.
 */
using LORROTEC;
using UnityEngine;

public class CObjectivePage : CNguiPage 
{
	public GameObject m_btns;
	public UILabel m_ObjectiveText;
	public UILabel m_userLevel;
	public UILabel m_oppLevel;
	public UISprite m_vs;
    public UISprite m_opponentPanel;
	public UILabel m_username;
	public UILabel m_oppname;
	
	public INGUIObjectiveStateCallBack m_INGUIObjectiveStateCallBack;
	public UILabel m_quit;
	public UILabel m_start;
	
	public UIImageButton m_custombtn;	
	public UIImageButton m_addrival;
	public UIImageButton m_startbutton;
	public UIImageButton m_backbutton;
 
	public UISprite m_redborder;
	public UISprite m_bluebg;
	public UISprite m_loader;
    public UISprite m_background;
	
	/// <summary>
	/// This value is only used in the multiplayer objective text, which reads "SCORE MAXIMUM RUNS
	/// IN 30 BALLS".
	/// </summary>
	int m_MaxBallsForSession = 30;
	
	protected override void OnStart ()
	{
		base.OnStart ();
        Vector3 s = m_background.transform.localScale;
        // Width is Screen.width * stageHeight / Screen.height. For example, a 1920x1080 screen
        // with a stage height of 640 gives about 1137.
        s.x = Screen.width*GameUIManager.stageHeight/Screen.height;
        m_background.transform.localScale = s;
		m_quit.text = CButtonNames.m_objective_quit;
		m_start.text = CButtonNames.m_objective_start;
		
		NGUITools.SetActive( m_addrival.gameObject, false );
		
		// HACK: Hardcoded Text 
		if( CGameFSM.GameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.Multiplayer )
		{
			m_ObjectiveText.text = "SCORE MAXIMUM RUNS IN " + m_MaxBallsForSession + " BALLS";
		}
		
		// The button group stays hidden until enableButtons shows it.
		NGUITools.SetActive( m_btns.gameObject, false );
	}
	
	public void HideAddrivalButton()
	{
		NGUITools.SetActive( m_addrival.gameObject, false );
	}
	
	public void OnContinueButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent( CGameData.s_eFlurryEvent.MULTI_PLAYER_START_NEW.ToString(),true, false);
		CLog.Add( "OnObjectiveContinueButtonClicked" );
		if( m_INGUIObjectiveStateCallBack != null )
		{
			m_INGUIObjectiveStateCallBack.OnObjectiveContinueButtonClicked();
		}
	}
	
	public void OnQuitButtonClicked()
	{
		if( m_INGUIObjectiveStateCallBack != null )
		{
			// To Reset p1 p2 in the fsm
			m_INGUIObjectiveStateCallBack.OnObjectiveQuitButtonClicked();
		}
	}
	
	public void ActivateFloor( bool a_bool )
	{	
    }
	
	protected override void OnStop ()
	{
		base.OnStop ();
		GameUIManager.DestroyOpponenet3DModel();
	}
	
	public void RemoveScreens()
	{
	}
	
	public void OnAddRivalClicked()
	{		
		if( m_INGUIObjectiveStateCallBack != null )
		{
			m_INGUIObjectiveStateCallBack.OnAddRivalClicked();
		} 
		// The rival flag is read after the callback, so the button is disabled only if m_rivalset
		// is true by then. Setting enabled to false turns off the button component; its GameObject
		// stays visible.
		CLog.Warn( CGameFSM.g_fsm.m_rivalset.ToString() );
		if (CGameFSM.g_fsm.m_rivalset )
		{
			m_addrival.enabled = false;
		}
	}	
	
	
	public void OnCustomMatchButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent( CGameData.s_eFlurryEvent.MULTI_CUSTOM_MATCH.ToString(),true, false );
		
		if( m_INGUIObjectiveStateCallBack != null )
		{
			m_INGUIObjectiveStateCallBack.OnCustomMatchButtonClicked();
		}
	}
	
	public void HideLoader()
	{
		NGUITools.SetActive(m_loader.gameObject, false);
		// Disabling the component as well keeps it off even if the loader object is activated
		// again later.
		m_loader.GetComponent<UISpriteAnimation>().enabled = false; // changed this as it will save some memory
	}
	public void enableButtons()
	{

		NGUITools.SetActive( m_btns.gameObject, true );
        NGUITools.SetActive(m_opponentPanel.gameObject, true);
		NGUITools.SetActive( m_oppLevel.gameObject, true );
		NGUITools.SetActive( m_oppname.gameObject, true );
		NGUITools.SetActive( m_custombtn.gameObject, true );
		NGUITools.SetActive( m_startbutton.gameObject, true );
		NGUITools.SetActive( m_backbutton.gameObject, true );
			
		COpponentData oppData = CGameFSM.GameFSM.GetOpponentData();
		CUserData userData = CGameFSM.GameFSM.GetUserData();
		
		m_userLevel.text = CGameFSM.GameFSM.XPObject.GetCurrentLevel().ToString();
		// The opponent level is derived from raw XP plus one. For example, if GetUserLevelForXP
		// returns 4, the label shows 5. The user level comes from GetCurrentLevel instead.
		m_oppLevel.text = "" + ( CGameFSM.GameFSM.XPObject.GetUserLevelForXP(oppData.iXP) + 1 );
		
		// The FB name is used only when it is non-empty and the display flag is on; otherwise
		// StrName is shown.
		if( userData.FBName.Length > 0 && CGameFSM.GameFSM.m_UserFacebookNameDisplay )
		{
			m_username.text = userData.FBName;
		}
		else
		{
			m_username.text = userData.StrName;
		}
		
		// The opponent's FB name is shown only when the display flag is on, FB friends are
		// selected, and strFBName is non-null and non-empty. Every other case shows strName.
		if( CGameFSM.GameFSM.m_FriendsFacebookNameDisplay && CGameFSM.GameFSM.CurrentSelectedFriendType == CGameFSM.ECustomFriendstype.FbFriends )
		{
			if( oppData.strFBName != null && oppData.strFBName.Length > 0 )
			{
				m_oppname.text = oppData.strFBName;
			}
			else
			{
				m_oppname.text = oppData.strName;
			}
		}
		else
		{
			m_oppname.text = oppData.strName;
		}
		
		CLog.Add( "CurrentSelectedFriendType: " + CGameFSM.GameFSM.CurrentSelectedFriendType + ", name: " + oppData.strName + ", fbname: " + oppData.strFBName );
			//checking if opponent in rival list or not and set button add rival ac/deac
		bool show_add_buton = CGameFSM.GameFSM.checkForValidRival(oppData);
		CLog.Add( "a_showAddFriend : " + show_add_buton );
		
		// The if/else below sets this button again, so the final visibility is: valid rival and
		// not an FB friend.
		NGUITools.SetActive( m_addrival.gameObject, show_add_buton );
		ActivateFloor(true);
		HideLoader();
		
		if( CGameFSM.GameFSM.CurrentSelectedFriendType != CGameFSM.ECustomFriendstype.FbFriends
			&& CGameFSM.GameFSM.checkForValidRival(oppData)  )
		{
			CLog.Add( "Show Rival Btn"  );
			NGUITools.SetActive( m_addrival.gameObject, true );
		}
		else
		{
			CLog.Add( "Hide Rival Btn"  );
			NGUITools.SetActive( m_addrival.gameObject, false );
		}
		
		// OpponentLoaded is sent last, after every label and button has been set.
		if( m_INGUIObjectiveStateCallBack != null )
		{
			m_INGUIObjectiveStateCallBack.OpponentLoaded();
		}
	}
}
