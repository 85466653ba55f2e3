/*
 * Drives a settings screen built on NGUI. It reads global game state from CGameData, the sound
 * manager and PlayerPrefs into buttons, labels and popup lists, and writes the user's choices back
 * to the same places. OnStart must run first: it caches the game FSM and the sound manager that
 * later handlers use, then loads the play-test popups from CGameData. Button handlers either
 * toggle a value in place and redraw the matching widget, or forward the action to
 * m_INGUISettingsStateCallBack. Popup and checkbox handlers map the widget's display string to an
 * enum, number or flag, and several also store the raw string under a PlayerPrefs key.
 */
using UnityEngine;

using LORROTEC;
/// <summary>
/// Derives from CNguiPage and uses its GameUIManager for page-level actions such as hiding the
/// page, showing the error popup, changing the background sound and closing the panel.
/// </summary>
public class CSettingsPage : CNguiPage
{
	/// <summary>
	/// Receiver for actions this page does not handle itself, such as credits, terms, privacy,
	/// redeem and Facebook. Every forwarding handler checks it for null and then does nothing,
	/// except OnCloseSettingsPanel, which falls back to GameUIManager.
	/// </summary>
	public INGUISettingsStateCallBack m_INGUISettingsStateCallBack;
	
	public UIImageButton		m_BtnFbLogin;
	/// <summary>
	/// Turns taps on the Facebook button on or off. SetFBLogin re-enables it every time it runs,
	/// and enableFBButton disables it again when offline.
	/// </summary>
	public BoxCollider 			m_BtnFbLoginBoxCollider;
	public UILabel				m_LblFbLogin;
	
	public UIImageButton		m_BtnSound;
	public UILabel				m_LblSound;
	
	public UIImageButton		m_BtnQualityLow;
	public UIImageButton		m_BtnQualityMedium;
	public UIImageButton		m_BtnQualityHigh;
	
	public UILabel				m_LblQualityLow;
	public UILabel				m_LblQualityMedium;
	public UILabel				m_LblQualityHigh;
	
	public UIImageButton		m_BtnCredits;
	public UILabel				m_LblCredits;
	public UILabel				m_LblTutorialOnOff;
	public UILabel				m_LblTutorialOptions;
	
	/// <summary>
	/// Optional label. When assigned, OnStart fills it with SystemInfo.deviceModel.
	/// </summary>
	public UILabel m_modelno;
	
	// PLAY TEST CODE
	public UISprite m_soundoff;
	
	/// <summary>
	/// Member names are turned into sprite names with ToString, so each name must match a sprite in
	/// the atlas exactly, and renaming a member changes the sprite that gets looked up. For on/off
	/// toggles this page uses login_btn_normal for on and login_btn_down for off.
	/// </summary>
	public enum SpriteName
	{
		off_btn_down,
		on_btn_normal,
		login_btn_down,
		login_btn_normal,
		gr_setting_btn_down,
		gr_setting_btn_normal,
		login_btn_inactive,
		gr_setting_btn_inactive,
		loggedin_button_up,
		loggedin_button_down,
		sound_button_down,
		sound_button_normal
	};
	
    /// <summary>
    /// True when PlayerPrefs holds no FacebookAccessToken key. Only SetFBLogin sets it, and it is
    /// passed unchanged to the callback's OnFbButtonClicked.
    /// </summary>
    public bool					a_FBLogin = false;
    public UILabel              m_taptosignoutLabel;
	
	public GameObject			m_redeem;
	public UILabel				m_Lblredeem;
	/// <summary>
	/// Label text colours. GreenColor marks sound on and the Facebook button, RedColor marks sound
	/// off, and GreyColor marks the disabled Facebook button. Each component is a 0–255 value
	/// divided by 255.
	/// </summary>
	private Color RedColor = new Color((103.0f / 255.0f), (1.0f / 255.0f),(18.0f / 255.0f),1);
	private Color GreenColor = new Color((46.0f / 255.0f), (68.0f / 255.0f),(0.0f / 255.0f),1);	
	private Color GreyColor = new Color((49.0f / 255.0f), (47.0f / 255.0f),(47.0f / 255.0f),1);
	
	/// <summary>
	/// Cached from CGameFSM.GameFSM in OnStart. SetFBLogin, QHighButtonClicked,
	/// NetworkButtonClicked, OnLevelUpClicked and ResetEnergy dereference it, so OnStart must run
	/// before any of them.
	/// </summary>
	private CGameFSM m_currentGameFSM;		
	/// <summary>
	/// Fetched in OnStart when still null, and fetched again in SetDefaultBGnColor. SetSound and
	/// SoundButtonClicked use it without a null check.
	/// </summary>
	private CGameSoundManager soundMgr = null;
	
	public CNguiPage.ENguiPageType m_returnPage;
	
    public string FocusTest2 = "______________________";
	
	/// <summary>
	/// Sprites for the auto-bowl, sling and trajectory toggles. Each may be left unassigned; the
	/// matching click handler still flips its CGameData flag but draws nothing.
	/// </summary>
	public UISprite				m_AutoBowlButton;
	public UISprite				m_Sling;
	public UISprite				m_Trajectory;
	
	#region PLAYTEST RELATED STUFF
	//PLAYTEST RELATED STUFF
	public UIPopupList			HitBox;
	/// <summary>
	/// Play-test popups. Each is optional, and SetPlayTestValues fills only the ones that are
	/// assigned. Their item strings must match the case labels in the matching ...Changed handlers
	/// exactly.
	/// </summary>
	public UIPopupList			Timer;
	public UIPopupList			SlingSelection;
	public UIPopupList			SlingSnap;
	public UIPopupList			SlingHide;
	public UIPopupList			AutoBowl;
	public UIPopupList			Traps;
	public UIPopupList			Radar;	
	public UILabel				m_LabelSpeedValue;
	public UIPopupList			InfiniteTraps;
	public UIPopupList			MissPenalty;
	public UILabel				m_LabelPenaltyValue;	
	//PLAYTEST RELATED STUFF
	
	// EVERY NEW VARIABLE WITH ITS EXPLANATION GOES HERE!!
	public GameObject			m_GraphicsSettings ;		//ParentGameObject for the Graphics Settings
	public GameObject			m_GameSettings;				//ParentGameObject for the Game Settings
	public GameObject			m_FT1Settings;				//ParentGameObject for the FTSettings 
	public GameObject			m_FT2Settings;				//ParentGameObject for the FT2Settings 
	public UICheckbox			m_shotCameraCheckBox;		//Configures if we are going to have different Angles on the ball bowled besides the STR angle
	public UILabel				m_shotCameraLabel;			//Indicates if ball cam variations is on/off
	
	//Managed here on the fly and saved in the PlayerPrefs
	public UICheckbox			m_radarCheckBox;
	public UILabel				m_radarLabel;
	public UILabel				m_MovableTrapOnOffTxt;
	public UICheckbox			m_MovableCheckBox;		//Indicates if Traps can be moved while runing the game
	public UICheckbox			m_bonusTimeCapCheckBox;	//Indicates if Bonus TimeCap will be applied or not
	public UILabel				m_bonusTimeCapLabel;	//LAbel to know if you have or not BonusTimeCaps
	public UIPopupList			m_radarPopupList;		//Indicates which is the time specified to change Traps or Targets
	//////////////////////////////////////////////////////
	
	public UILabel				m_movingSpeedLabel;		//As long that Idle Camera Moving is on it can have different speeds, here is where you select them
	/// <summary>
	/// Private and not serialized, so it starts at zero on each instance. Only the moving-speed
	/// plus and minus handlers change it, and both also store it in PlayerPrefs.
	/// </summary>
	private float m_idleMovingSpeed;					//To Indicate the m_movingSpeedLabel
	#endregion
	
	public UIPopupList			m_ballPhysicsPopupList;		//"Light, Moderate, Heavy"
	public UIPopupList			m_gratificationPopupList;
	public UIPopupList			m_idleCameraPopupList;		//"Normal, Moving High, Moving Low"
	public UIPopupList			m_ballDeliveryTypePopupList;
	public UIPopupList			m_ballColorPopupList;		//"White, Red, Blue, Green, Multi"
	public UIPopupList			m_infiniteTrapsPopupList;	//"Old, New_1, New_2"
	public UIPopupList			m_stadiumTypePopupList;
	public UIPopupList 			m_radarTypePopupList;
	
	/// <summary>
	/// Validity is judged only by whether the FacebookAccessToken key exists, through SetFBLogin.
	/// </summary>
	public void CheckIfFBSessionValid()
	{
                    SetFBLogin();
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// Must be set before SetFBLogin or any handler that forwards to the FSM runs, since those
		// dereference it.
		m_currentGameFSM = CGameFSM.GameFSM;
		
		// The redeem object is active only when the FSM's payment type is SmsBilling; every other
		// payment type hides it.
		if(m_currentGameFSM.m_paymenttype == CGameFSM.PaymentType.SmsBilling)
		{
			NGUITools.SetActive(m_redeem,true);
		}
		else
		{
			NGUITools.SetActive(m_redeem,false);
		}
		
		// Copies the current CGameData play-test values into the popups. This also calls
		// ChangeGameSpeed(0) and ChangePenalty(0), which redraw their labels and store the current
		// values back into CGameData without changing them.
		SetPlayTestValues();
		Init_FocusTest2();
		if(m_modelno != null)
				m_modelno.text = SystemInfo.deviceModel;
		// The ON/OFF text is set here from m_PlaySound, but the button sprite and colour are left
		// to SetSound.
		if(soundMgr == null)
			soundMgr = LORROTEC.CGameManager.GetInstance<CGameSoundManager>();
		if(soundMgr.m_PlaySound)
			m_LblSound.text = "ON";
		else
			m_LblSound.text = "OFF";
		
		// Each toggle sprite shows login_btn_normal when its flag is on and login_btn_down when it
		// is off. The click handlers below repeat the same mapping, so change both places
		// together.
		if(m_AutoBowlButton != null)
		{
			if(CGameData.s_AutoBowl)
				m_AutoBowlButton.spriteName = CSettingsPage.SpriteName.login_btn_normal.ToString();
			else
				m_AutoBowlButton.spriteName = CSettingsPage.SpriteName.login_btn_down.ToString();
		}
		
		if(m_Sling != null)
		{
			if(CGameData.s_Sling)
				m_Sling.spriteName = CSettingsPage.SpriteName.login_btn_normal.ToString();
			else
				m_Sling.spriteName = CSettingsPage.SpriteName.login_btn_down.ToString();
		}
		
		if(m_Trajectory != null)
		{
			if(CGameData.s_Trajectory)
				m_Trajectory.spriteName = CSettingsPage.SpriteName.login_btn_normal.ToString();
			else
				m_Trajectory.spriteName = CSettingsPage.SpriteName.login_btn_down.ToString();
		}
	}	
		
	public void SetDefaultBGnColor()
	{
		// Refreshes the sound, Facebook, network and quality visuals, but only when the page has a
		// GameUIManager. SetSound also plays the menu click whenever sound is on.
		if(GameUIManager != null)
	        {
	            soundMgr = LORROTEC.CGameManager.GetInstance<CGameSoundManager>();
	            SetSound();
	            SetFBLogin();
	            SetNetworkState();			
				SetQualityStates();
	    	}
	}	
    
    private void SetTutorialOnOff()
    {
        // The label names the action a tap would take, not the current state: a Completed tutorial
        // shows TURN ON.
        if(CGameData.TutorialStatus == CGameData.eTutorialStatus.Completed)
        {
            m_LblTutorialOnOff.text = "TURN ON";
        }
        else
        {
            m_LblTutorialOnOff.text = "TURN OFF";
        }
    }
    
    private void SetTutorialOptions()
    {
        // Same pattern as the tutorial label. Option 1 shows SELECT TWO; any other value shows
        // SELECT ONE.
        if(CGameData.TutorialOption == 1)
        {
            m_LblTutorialOptions.text = "SELECT TWO";
        }
        else
        {
            m_LblTutorialOptions.text = "SELECT ONE";
        }
    }
	
	public void SetQualityStates()
	{ 
	}
	private void SetNetworkState()
	{
		
	}
	
    public void enableFBButton(bool a_isInternetAvailable)
    {
        	// Order matters here. SetFBLogin always re-enables the collider and paints the button
        	// green, so the offline branch must run after it to block taps and grey the button.
        	// When online, the button stays as SetFBLogin left it.
        	SetFBLogin();
        if(!a_isInternetAvailable)
        {
            m_BtnFbLoginBoxCollider.enabled = false;
			
			SetButtonBGSprite(m_BtnFbLogin,m_LblFbLogin,CSettingsPage.SpriteName.login_btn_inactive.ToString(),GreyColor);

        }
    }
	
	private void SetFBLogin()
	{
            m_BtnFbLoginBoxCollider.enabled = true;
        // a_FBLogin comes only from whether the token key exists. Both branches below use the
        // loggedin_button_up sprite and GreenColor and differ only in the button text and the tap
        // hint. The signed-in branch reads FBName from the FSM's user data.
        if (PlayerPrefs.HasKey("FacebookAccessToken") == false)
        {
			a_FBLogin = true;
		}
		else 
		{
			a_FBLogin = false;
		}
		
		if(a_FBLogin == true)
		{
			m_LblFbLogin.text = "LOGIN";
			SetButtonBGSprite(m_BtnFbLogin,m_LblFbLogin,CSettingsPage.SpriteName.loggedin_button_up.ToString(),GreenColor);
			m_taptosignoutLabel.text = " TAP TO SIGN IN";
			CLog.Add("SettingPage :: You are not login");
		}
		else
		{
			CUserData user = m_currentGameFSM.GetUserData();
			CLog.Add("SettingPage :: FBName: "+user.FBName);
			m_LblFbLogin.text = "LOGGED IN AS "+ user.FBName;
			SetButtonBGSprite(m_BtnFbLogin,m_LblFbLogin,CSettingsPage.SpriteName.loggedin_button_up.ToString(),GreenColor);
            m_taptosignoutLabel.text = "TAP TO SIGN OUT";
		}
	}
	
	private void SetSound()
	{
		// Sound on plays the menu click, hides the m_soundoff overlay and draws the green normal
		// sprite. Sound off shows the overlay and draws the red down sprite, with no click.
		if(soundMgr.m_PlaySound == true)
		{
			CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
			
			NGUITools.SetActive(m_soundoff.gameObject,false);
			
			SetButtonBGSprite(m_BtnSound,m_LblSound,CSettingsPage.SpriteName.login_btn_normal.ToString(),GreenColor);
		}
		else
		{

			NGUITools.SetActive(m_soundoff.gameObject,true);
			
			SetButtonBGSprite(m_BtnSound,m_LblSound,CSettingsPage.SpriteName.login_btn_down.ToString(),RedColor);
		}
		
	}
	private void SetButtonBGSprite(UIImageButton a_Btn,UILabel a_Txt,string a_SpriteName,Color a_Color)
	{
		// The normal, hover and pressed sprites all get the same name, so the button keeps one
		// look in every state. The target sprite is set directly as well.
		a_Txt.color = a_Color;
		a_Btn.target.spriteName = a_SpriteName;
		a_Btn.normalSprite = a_SpriteName;
		a_Btn.hoverSprite = a_SpriteName;
		a_Btn.pressedSprite = a_SpriteName;
	}
	
	public void SoundButtonClicked()
	{
		// The analytics event is logged before the toggle. Turning sound on plays the click right
		// after enabling, and SetSound then redraws the sprite and colour from the new state.
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SOUND_TOGGLE.ToString(),true,false);
		if(soundMgr.m_PlaySound == true)
		{
			soundMgr.m_PlaySound = false;
			m_LblSound.text = "OFF";
			
		}
		else
		{
			soundMgr.m_PlaySound = true;
			m_LblSound.text = "ON";
			
			CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		}
		SetSound();			
			
	}
	
	public void FbLoginButtonClicked()
	{
		// No sign-in is started here. The handler refreshes the button from the stored token and
		// then hides the page.
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		
		LORROTEC.CLog.Warn("FB Login Called");
		SetFBLogin();
		GameUIManager.HideSettingsPage();
	}
	
	public void QLowButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.GRAPHICS_LOW.ToString(),true,false);
		// Quality index 0 is low and 1 is medium. QualitySelected is stored before
		// CGameSettings.SetQuality is called, so that call sees the new value.
		GameUIManager.QualitySelected = 0;
		SetQualityStates();
		CGameSettings.SetQuality();
	}
	
	public void QMediumButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		
		GameUIManager.QualitySelected = 1;
		SetQualityStates();
		CGameSettings.SetQuality();
	}
	
	public void QHighButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		
		// High quality is not set here. The handler raises a GraphicsWarning error popup, then
		// deactivates the Settings page it finds in the active page list.
		m_currentGameFSM.m_errorType = CGameFSM.EErrorType.GraphicsWarning;
		GameUIManager.ShowErrorPopup(true);
		CSettingsPage lSettingsPage = (CSettingsPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);
		
		lSettingsPage.gameObject.active = false;
	}
	
	public void NetworkButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		
		LORROTEC.CLog.Warn("Network button Called");
		// Forwards straight to the FSM's NullifyAllCashCoins after the click sound; no
		// confirmation step runs on this page.
		m_currentGameFSM.NullifyAllCashCoins();
		
	}
	
	public void OnCreditsButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.CREDITS.ToString(),true,false);
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnCreditsButtonClicked();
		}
	}
	
    public void OnCloseSettingsPanel()
    {
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SETTINGS_CLOSE.ToString(),true,false);
        CLog.Add("apply game setting according to Level " + GameUIManager.QualitySelected);
		
		// Closes through the callback when one is set, otherwise through GameUIManager, so closing
		// never depends on a callback being assigned.
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnCloseSettingsPanel();
		}
		else
		{
			GameUIManager.OnCloseSettingsPanel();
		}
    }

	public void ActiveLowButtonClicked()
	{
		
	}
	
	public void ActiveMediumButtonClicked()
	{
		
	}
	
	public void ActiveHighButtonClicked()
	{
		
	}
	
	public void ShowGraphicsSettings(bool a_value)
	{
		if(m_GraphicsSettings != null)
			NGUITools.SetActive(m_GraphicsSettings.gameObject, a_value);
	}
	
	public void OnTutorialOnOffClicked()
	{
		// The label text holds the toggle state. TURN ON switches the tutorial to InGameTutorial
		// and shows TURN OFF. Any other text, including an unset label, marks it Completed and
		// shows TURN ON.
		if(m_LblTutorialOnOff.text == "TURN ON")
		{
			m_LblTutorialOnOff.text = "TURN OFF";
			CGameData.TutorialStatus = CGameData.eTutorialStatus.InGameTutorial;
		}
		else
		{
			CGameData.TutorialStatus = CGameData.eTutorialStatus.Completed;
			m_LblTutorialOnOff.text = "TURN ON";
		}
	}
	
	public void OnTutorialOptionsClicked()
	{
		// SELECT TWO sets option 2 and offers SELECT ONE. Anything else sets option 1 and offers
		// SELECT TWO, which matches SetTutorialOptions.
		if(m_LblTutorialOptions.text == "SELECT TWO")
		{
			CGameData.TutorialOption = 2;
			m_LblTutorialOptions.text = "SELECT ONE";
		}
		else
		{
			CGameData.TutorialOption = 1;
			m_LblTutorialOptions.text = "SELECT TWO";
		}
	}
	
	public void OnFbButtonClicked()
	{
		
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.FACEBOOK_SETTINGS.ToString(),true,false);
		// Passes a_FBLogin as it was when SetFBLogin last ran, so the receiver learns whether a
		// token was stored at that time, not at the moment of the tap.
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnFbButtonClicked(a_FBLogin);
		}
	}
	
	public void UserRegisteredCallBack()
	{
		// Same forwarding as OnFbButtonClicked, without the analytics event.
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnFbButtonClicked(a_FBLogin);
		}
	}
	
	public void OnSoundChangeClicked()
	{
		GameUIManager.ChangeBGSound();
	}
	
	
	public void OnAutoBowlClicked()
	{
		// Flips the flag first, then redraws from the new value. For example, s_AutoBowl true
		// becomes false and the sprite becomes login_btn_down.
		CGameData.s_AutoBowl = !CGameData.s_AutoBowl;
		
		if(m_AutoBowlButton != null)
		{
			if(CGameData.s_AutoBowl)
				m_AutoBowlButton.spriteName = CSettingsPage.SpriteName.login_btn_normal.ToString();
			else
				m_AutoBowlButton.spriteName = CSettingsPage.SpriteName.login_btn_down.ToString();
		}
	}	
	
	public void OnSlingClicked()
	{
		// Same flip-then-redraw pattern as auto bowl, applied to CGameData.s_Sling.
		CGameData.s_Sling = !CGameData.s_Sling;
		
		if(m_Sling != null)
		{
			if(CGameData.s_Sling)
				m_Sling.spriteName = CSettingsPage.SpriteName.login_btn_normal.ToString();
			else
				m_Sling.spriteName = CSettingsPage.SpriteName.login_btn_down.ToString();
		}
	}
	
	public void OnTrajectoryClicked()
	{
		// Same flip-then-redraw pattern, applied to CGameData.s_Trajectory.
		CGameData.s_Trajectory = !CGameData.s_Trajectory;
		
		if(m_Trajectory != null)
		{
			if(CGameData.s_Trajectory)
				m_Trajectory.spriteName = CSettingsPage.SpriteName.login_btn_normal.ToString();
			else
				m_Trajectory.spriteName = CSettingsPage.SpriteName.login_btn_down.ToString();
		}
	}
	
	public void OnLevelUpClicked()
	{
		m_currentGameFSM.LevelUpClicked();
	}	
    
    public void OnTCButtonClicked()
    {
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnTCButtonClicked();
		}
    }
    
    public void OnPrivacyButtonClicked()
    {
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnPrivacyButtonClicked();
		}
    }
	
	#region StadiumPlayTest Stuff
	/////////////////////////////////////////////////////// StadiumPlayTest Stuff//////////////////////////////////////////////////////////////////
	private void SetPlayTestValues()
	{
		
		// Each block maps a CGameData value to the display string its popup uses. These strings
		// must equal the cases in the matching ...Changed handler so a round trip keeps the same
		// value. An enum value with no case leaves the popup selection as it was.
		if(HitBox != null)
		{
			switch(CGameData.s_HitRegionDifficulty)
			{
			case CGameData.eHitRegionDifficulty.Easy:
				HitBox.selection = "Easy";
				break;
			case CGameData.eHitRegionDifficulty.Medium:
				HitBox.selection = "Medium";
				break;
			case CGameData.eHitRegionDifficulty.Hard:
				HitBox.selection = "Hard";
				break;
			}
		}
		if(Timer != null)
		{
			switch(CGameData.s_GameSessionTimer)
			{
			case CGameData.eGameSessionTimer.sec90:
				Timer.selection = "90 Sec";
				break;
			case CGameData.eGameSessionTimer.sec100:
				Timer.selection = "100 Sec";
				break;
			case CGameData.eGameSessionTimer.sec120:
				Timer.selection = "120 Sec";
				break;
			case CGameData.eGameSessionTimer.sec140:
				Timer.selection = "140 Sec";
				break;
			case CGameData.eGameSessionTimer.wickets2:
				Timer.selection = "2 Wickets";
				break;
			case CGameData.eGameSessionTimer.wickets3:
				Timer.selection = "3 Wickets";
				break;
			case CGameData.eGameSessionTimer.wickets5:
				Timer.selection = "5 Wickets";
				break;
			case CGameData.eGameSessionTimer.wickets7:
				Timer.selection = "7 Wickets";
				break;
			case CGameData.eGameSessionTimer.wickets10:
				Timer.selection = "10 Wickets";
				break;
			case CGameData.eGameSessionTimer.balls30:
				Timer.selection = "30 Balls";
				break;
			}
			
		}
		if(SlingSelection != null)
		{
			switch(CGameData.s_SlingOption)
			{
			case CGameData.eSlingOption.Pull1:
				SlingSelection.selection = "Pull 1";
				break;
			case CGameData.eSlingOption.Pull2:
				SlingSelection.selection = "Pull 2";
				break;
			case CGameData.eSlingOption.Sling1:
				SlingSelection.selection = "Sling 1";
				break;
			case CGameData.eSlingOption.Sling2:
				SlingSelection.selection = "Sling 2";
				break;
			case CGameData.eSlingOption.Sling3:
				SlingSelection.selection = "Sling 3";
				break;
			case CGameData.eSlingOption.Sling4:
				SlingSelection.selection = "Sling 4";
				break;
			case CGameData.eSlingOption.Sling5:
				SlingSelection.selection = "Sling 5";
				break;
			case CGameData.eSlingOption.Sling6:
				SlingSelection.selection = "Sling 6";
				break;
			case CGameData.eSlingOption.Sling7:
				SlingSelection.selection = "Sling 7";
				break;
			case CGameData.eSlingOption.Sling8:
				SlingSelection.selection = "Sling 8";
				break;
			}
		}
		if(SlingSnap != null)
		{
			if(CGameData.s_SlingSnap)
				SlingSnap.selection = "On";
			else
				SlingSnap.selection = "Off";
		}
		if(SlingHide != null)
		{
			if(CGameData.s_HideSling)
				SlingHide.selection = "On";
			else
				SlingHide.selection = "Off";
		}
		// The AutoBowl popup gets no selection here. AutoBowlChanged is called with the current
		// state and writes the same value back to CGameData.s_AutoBowl.
		if(AutoBowl != null)
		{
			if(CGameData.s_AutoBowl)
				AutoBowlChanged("On");
			else
				AutoBowlChanged("Off");
		}
		if(Traps != null)
		{
			switch(CGameData.s_PatternSetting)
			{
			case CGameData.ePatternSetting.Normal:
				Traps.selection = "Normal";
				break;
			case CGameData.ePatternSetting.No_Patterns:
				Traps.selection = "No Patterns";
				break;
			case CGameData.ePatternSetting.Only_Targets:
				Traps.selection = "Only Targets";
				break;
			case CGameData.ePatternSetting.Only_Traps:
				Traps.selection = "Only Traps";
				break;
			case CGameData.ePatternSetting.No_Infinite_traps:
				Traps.selection = "No Infinite traps";
				break;
			}
		}
		if(Radar != null)
		{
			switch(CGameData.s_RadarVisibilty)
			{
			case CGameData.eRadarVisibility.On:
				Radar.selection = "On";
				break;
			case CGameData.eRadarVisibility.Off:
				Radar.selection = "Off";
				break;
			}
		}
		
		// A zero step redraws the speed label from Time.timeScale and stores that value in
		// CGameData.s_CurrentGameSpeed without changing it.
		if(m_LabelSpeedValue != null)
		{
			
			ChangeGameSpeed(0);
		}
		if(InfiniteTraps != null)
		{
			if(CGameData.s_ShowInfiniteTraps)
				InfiniteTraps.selection = "On";
			else
				InfiniteTraps.selection = "Off";
		}
		if(MissPenalty != null)
		{
			if(CGameData.s_PenaltyOnMiss)
				MissPenalty.selection = "On";
			else
				MissPenalty.selection = "Off";
		}
		if(m_LabelPenaltyValue != null)
		{
			ChangePenalty(0);
		}
	}
	public void HitBoxDifficulty(string a_Selection)
	{
		// Unknown strings, null included, fall back to Easy and log that the default was taken.
		switch(a_Selection)
		{
		case "Easy":
			CGameData.s_HitRegionDifficulty = CGameData.eHitRegionDifficulty.Easy;
			break;
		case "Medium":
			CGameData.s_HitRegionDifficulty = CGameData.eHitRegionDifficulty.Medium;
			break;
		case "Hard":
			CGameData.s_HitRegionDifficulty = CGameData.eHitRegionDifficulty.Hard;
			CLog.Add("Hard Selected");
			break;
		default:
			CGameData.s_HitRegionDifficulty = CGameData.eHitRegionDifficulty.Easy;
			CLog.Add("Default Selected");
			break;
		}
	}
	public void TimerChanged(string a_Selection)
	{
		
		// Unknown strings fall back to the 5-wicket mode rather than to a timed mode.
		switch(a_Selection)
		{
		case "90 Sec":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.sec90;
			break;
		case "100 Sec":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.sec100;
			break;
		case "120 Sec":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.sec120;
			break;
		case "140 Sec":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.sec140;
			break;
		case "2 Wickets":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets2;
			break;
		case "3 Wickets":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets3;
			break;
		case "5 Wickets":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets5;
			break;
		case "7 Wickets":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets7;
			break;
		case "10 Wickets":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets10;
			break;
		case "30 Balls":
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.balls30;
			break;
		default:
			CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets5;
			CLog.Add("Default Selected");
			break;
		}
	}
	public void SlingChanged(string a_selection)
	{
		// No default case, so an unrecognised string leaves s_SlingOption unchanged.
		switch(a_selection)
		{
		case "Pull 1":
			CGameData.s_SlingOption = CGameData.eSlingOption.Pull1;
			break;
		case "Pull 2":
			CGameData.s_SlingOption = CGameData.eSlingOption.Pull2;
			break;
		case "Sling 1":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling1;
			break;
		case "Sling 2":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling2;
			break;
		case "Sling 3":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling3;
			break;
		case "Sling 4":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling4;
			break;
		case "Sling 5":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling5;
			break;
		case "Sling 6":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling6;
			break;
		case "Sling 7":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling7;
			break;
		case "Sling 8":
			CGameData.s_SlingOption = CGameData.eSlingOption.Sling8;
			break;
		}
	}
	
	public void SlingSnapChanged(string a_Selection)
	{
		// Anything other than "On", null included, turns snapping off.
		switch(a_Selection)
		{
		case "On":
			CGameData.s_SlingSnap = true;
			break;
		case "Off":
			CGameData.s_SlingSnap = false;
			break;
		default:
			CGameData.s_SlingSnap = false;
			break;
		}
	}
	public void SlingHideChanged(string a_Selection)
	{
		// Same rule as sling snap: only "On" hides the sling.
		switch(a_Selection)
		{
		case "On":
			CGameData.s_HideSling = true;
			break;
		case "Off":
			CGameData.s_HideSling = false;
			break;
		default:
			CGameData.s_HideSling = false;
			break;
		}
	}
	public void AutoBowlChanged(string a_Selection)
	{
		// Unlike the other On/Off handlers, an unknown string turns auto bowl on.
		switch(a_Selection)
		{
		case "On":
			CGameData.s_AutoBowl = true;
			break;
		case "Off":
			CGameData.s_AutoBowl = false;
			break;
		default:
			CGameData.s_AutoBowl = true;
			break;
		}
	}
	public void TrapsChanged(string a_Selection)
	{
		// Unknown strings fall back to the Normal pattern setting.
		switch(a_Selection)
		{
		case "Normal":
			CGameData.s_PatternSetting = CGameData.ePatternSetting.Normal;
			break;
		case "No Patterns":
			CGameData.s_PatternSetting = CGameData.ePatternSetting.No_Patterns;
			break;
		case "Only Targets":
			CGameData.s_PatternSetting = CGameData.ePatternSetting.Only_Targets;
			break;
		case "Only Traps":
			CGameData.s_PatternSetting = CGameData.ePatternSetting.Only_Traps;
			break;
		case "No Infinite traps":
			CGameData.s_PatternSetting = CGameData.ePatternSetting.No_Infinite_traps;
			break;
		default:
			CGameData.s_PatternSetting = CGameData.ePatternSetting.Normal;
			break;
		}
	}
	public void RadarChanged(string a_Selection)
	{
		// Unknown strings fall back to showing the radar.
		switch(a_Selection)
		{
		case "On":
			CGameData.s_RadarVisibilty = CGameData.eRadarVisibility.On;
			break;
		case "Off":
			CGameData.s_RadarVisibilty = CGameData.eRadarVisibility.Off;
			break;
		default:
			CGameData.s_RadarVisibilty = CGameData.eRadarVisibility.On;
			break;
		}
	}
	public void SpeedReducePressed()
	{
		// Each press changes Time.timeScale by 0.1, which is 10 points on the percentage label.
		ChangeGameSpeed(-0.1f);
	}
	public void SpeedAddPressed()
	{
		ChangeGameSpeed(0.1f);
	}
	
	private void ChangeGameSpeed(float aFloat)
	{
		// Starts from the live Time.timeScale, not from CGameData.s_CurrentGameSpeed, adds the
		// step and writes the result to both. For example, timeScale 1.0 plus 0.1 gives 1.1 and
		// the label shows 110%. No clamp is applied here, so each press keeps moving the value.
		float fltTmp = Time.timeScale;
		fltTmp += aFloat;
		m_LabelSpeedValue.text = (Mathf.RoundToInt(fltTmp * 100)).ToString() + "%";
		CGameData.s_CurrentGameSpeed = fltTmp;
		Time.timeScale = fltTmp;
	}
	
	public void InfiniteTrapsChanged(string a_Selection)
	{
		switch(a_Selection)
		{
		case "On":
			CGameData.s_ShowInfiniteTraps = true;
			break;		
		case "Off":
			CGameData.s_ShowInfiniteTraps = false;
			break;
		default:
			CGameData.s_ShowInfiniteTraps = false;
			break;
		}
	}
	public void MissChanged(string a_Selection)
	{
		switch(a_Selection)
		{
		case "On":
			CGameData.s_PenaltyOnMiss = true;
			break;		
		case "Off":
			CGameData.s_PenaltyOnMiss = false;
			break;
		default:
			CGameData.s_PenaltyOnMiss = false;
			break;
		}
	}
	public void PenaltyReducePressed()
	{
		// Each press changes the penalty by 25.
		ChangePenalty(-25);
	}
	public void PenaltyAddPressed()
	{
		ChangePenalty(25);
	}
	
	private void ChangePenalty(float aFloat)
	{
		// Starts from CGameData.s_CurrentPenaltyValue. For example, 100 plus 25 stores 125 and
		// shows 125. Only the label is rounded to a whole number; the stored float is not.
		float fltTmp = CGameData.s_CurrentPenaltyValue;
		fltTmp += aFloat;
		m_LabelPenaltyValue.text = (Mathf.RoundToInt(fltTmp)).ToString();
		CGameData.s_CurrentPenaltyValue = fltTmp;
	}
	////////////////////////////////////////////////////StadiumPlayTest Stuff///////////////////////////////////////////////////////////////////
	#endregion
	
	#region DMO SETTING PLAY TEST
	/////////////////////////////////////////////////////// DMO Settings Stuff//////////////////////////////////////////////////////////////////
	
	private void Init_FocusTest2()
	{
	}
	
	public void OnBallPhysicsSelectionChange(string value)
	{
		// The raw string is saved before it is read. Light, Moderate and Heavy set
		// s_fMinTimeForBallToStayInFlight to 0.9, 0.7 and 0.5; any other string gets 0.7, the same
		// as Moderate.
		PlayerPrefs.SetString("BallPhysicsSelection", value);
		
		switch(value) 
		{
		case "Light":
			CGameData.s_fMinTimeForBallToStayInFlight = 0.9f;
			break;
		case "Moderate":
			CGameData.s_fMinTimeForBallToStayInFlight = 0.7f;
			break;
		case "Heavy":
			CGameData.s_fMinTimeForBallToStayInFlight = 0.5f;
			break;
			  
		default:
			CGameData.s_fMinTimeForBallToStayInFlight = 0.7f;
			break;
		}//switch()
	}
	
	public void OnMovableTrapsCheckbox()
	{
		// Saves "On" and "Off" with capitals, while the radar, shot-camera and bonus checkboxes
		// save lowercase "on" and "off". Code that reads these keys must match each one's case.
		if(m_MovableCheckBox.isChecked)
		{
			m_MovableTrapOnOffTxt.text = "On";
			CGameData.s_MoveTrapsNTargets = true;
			PlayerPrefs.SetString("MovableTraps", "On");
		}
		else
		{
			m_MovableTrapOnOffTxt.text = "Off";
			CGameData.s_MoveTrapsNTargets = false;
			PlayerPrefs.SetString("MovableTraps", "Off");
		}
	}
	
	public void OnSlingTypeSelection(string value)
	{
		switch(value) 
		{
		case "Option_1":
			break;
		case "Option_2":	
			break;
		default:
			break;
		}
		
	}
	
	public void OnGratificationSelectionChange(string value)
	{
		// The string is saved before int.Parse runs. A non-numeric value is therefore still stored
		// even though the parse throws FormatException and s_ScoreForSix is left unchanged.
		PlayerPrefs.SetString("GratificationSelection", value);
		CGameData.s_ScoreForSix = int.Parse(value);
	}
	
	public void OnRadarTypeSelectionChange(string value)
	{
		// No default case. An unknown option is saved but leaves s_TimerOption unchanged.
		PlayerPrefs.SetString("RadarTypeSelection", value);
		switch(value) 
		{

		case "Option_1":
			CGameData.s_TimerOption = CGameData.s_eTimerOption.Option1;
			break;
		case "Option_2":
			CGameData.s_TimerOption = CGameData.s_eTimerOption.Option2;
			break;
		case "Option_3":
			CGameData.s_TimerOption = CGameData.s_eTimerOption.Option3;
			break;
		}
	}
	
	public void OnRadarSelectionChange(string value)
	{
		// The choice is always saved, but s_TrapsTargetTimer changes only while
		// s_bSwitchTrapTargetTimer is true, and OnRadarCheckBoxClicked sets that flag. Picks made
		// with the radar checkbox off are stored but not applied. Values other than 10 to 20 in
		// steps of 2 are ignored.
		PlayerPrefs.SetString("RadarSelection", value);
		
		if(CGameData.s_bSwitchTrapTargetTimer)
		{
			switch(value) 
			{
			case "10":
				CGameData.s_TrapsTargetTimer = CGameData.eTrapTargetChangeTimeLimit.Time10;
				break;
			case "12":
				CGameData.s_TrapsTargetTimer = CGameData.eTrapTargetChangeTimeLimit.Time12;
				break;
			case "14":
				CGameData.s_TrapsTargetTimer = CGameData.eTrapTargetChangeTimeLimit.Time14;
				break;
			case "16":
				CGameData.s_TrapsTargetTimer = CGameData.eTrapTargetChangeTimeLimit.Time16;
				break;
			case "18":
				CGameData.s_TrapsTargetTimer = CGameData.eTrapTargetChangeTimeLimit.Time18;
				break;
			case "20":
				CGameData.s_TrapsTargetTimer = CGameData.eTrapTargetChangeTimeLimit.Time20;
				break;
			}
		}
	}
	
	public void onCameraSelectionChange(string value)
	{
		LORROTEC.CLog.Add("value: " + value);

		// Unknown values are saved but leave s_IdleCameraType unchanged.
		PlayerPrefs.SetString("IdleCameraSelection", value);
		switch(value) 
		{
		case "Normal":
			CGameData.s_IdleCameraType = CGameData.eIdleCameraType.Normal;
			break;
		case "Moving High":
			CGameData.s_IdleCameraType = CGameData.eIdleCameraType.MovingCameraHigh;
			break;
		case "Moving Low":
			CGameData.s_IdleCameraType = CGameData.eIdleCameraType.MovingCameraLow;
			break;
		}//switch()
	}
	
	public void ResetEnergy()
	{
		CLog.Add("Reset Energy");
		m_currentGameFSM.ResetEnergy();
	}

	public void OnBallColorsSelectionChange(string value)
	{
		LORROTEC.CLog.Add("value: " + value);

		// Same save-then-map pattern with no default. The strings must match the popup items
		// exactly, case included.
		PlayerPrefs.SetString("BallColorSelection", value);
		switch(value) 
		{
		case "White":
			CGameData.s_BallColor = CGameData.eBallColors.White;
			break;
		case "Red":
			CGameData.s_BallColor = CGameData.eBallColors.Red;
			break;
		case "Blue":
			CGameData.s_BallColor = CGameData.eBallColors.Blue;
			break;
		case "Green":
			CGameData.s_BallColor = CGameData.eBallColors.Green;
			break;
		case "Multi":
			CGameData.s_BallColor = CGameData.eBallColors.Multi;
			break;
			
		}
	}
	
	public void OnBallDeliveryTypeSelectionChange(string value)
	{
		LORROTEC.CLog.Add("value: " + value);

		// Same save-then-map pattern. An unrecognised delivery type is stored but leaves
		// s_BallTypes as it was.
		PlayerPrefs.SetString("BallDeliveryTypeSelection", value);
		switch(value) 
		{

		case "Sequential":
				CGameData.s_BallTypes = CGameData.eBallDeliveryTypes.Sequential;
				break;	
		case "Normal AI Controlled":
			CGameData.s_BallTypes = CGameData.eBallDeliveryTypes.NormalAIControlled;
			break;
		case "Invisible Only":
			CGameData.s_BallTypes = CGameData.eBallDeliveryTypes.InvisibleOnly;
			break;
		case "Fulltoss Only":
			CGameData.s_BallTypes = CGameData.eBallDeliveryTypes.FullTossOnly;
			break;
		}
		
	}//OnBallDeliveryTypeSelectionChange
	
	public void OnInfiniteTrapsSelectionChange(string value)
	{
		LORROTEC.CLog.Add("value: " + value);

		// The items are "Old", "New_1" and "New_2"; any other string is saved but not applied.
		PlayerPrefs.SetString("InfiniteTrapsSelection", value);
		switch(value) 
		{

		case "Old":
			CGameData.s_InfiniteTrapVersion = CGameData.InfiniteTrapsVersion.Old;
			break;
		case "New_1":
			CGameData.s_InfiniteTrapVersion = CGameData.InfiniteTrapsVersion.New1;
			break;
		case "New_2":
			CGameData.s_InfiniteTrapVersion = CGameData.InfiniteTrapsVersion.New2;
			break;
		}
	}
	
	public void OnGameCheckBoxClicked()
	{
		// The three panel handlers together keep exactly one of the game, FT1 and FT2 panels
		// active at a time.
		NGUITools.SetActive(m_GameSettings,true);
		NGUITools.SetActive(m_FT1Settings,false);
		NGUITools.SetActive(m_FT2Settings,false);
	}
	
	public void OnFT1CheckBoxClicked()
	{
		NGUITools.SetActive(m_GameSettings,false);
		NGUITools.SetActive(m_FT1Settings,true);
		NGUITools.SetActive(m_FT2Settings,false);
	}
	
	public void OnFT2CheckBoxClicked()
	{
		NGUITools.SetActive(m_GameSettings,false);
		NGUITools.SetActive(m_FT1Settings,false);
		NGUITools.SetActive(m_FT2Settings,true);
	}
	
	public void OnRadarCheckBoxClicked()
	{
		// The flag, the label and the visibility of both radar popups follow the checkbox
		// together, and the state is saved as lowercase "on" or "off".
		if(m_radarCheckBox.isChecked)
		{
			CGameData.s_bSwitchTrapTargetTimer = true;
			m_radarLabel.text = "on";
			NGUITools.SetActive(m_radarPopupList.gameObject,true);
			NGUITools.SetActive(m_radarTypePopupList.gameObject,true);
			PlayerPrefs.SetString("RadarCheckBox", "on");
		}
		else
		{
			CGameData.s_bSwitchTrapTargetTimer = false;
			m_radarLabel.text = "off";
			NGUITools.SetActive(m_radarPopupList.gameObject,false);
			NGUITools.SetActive(m_radarTypePopupList.gameObject,false);
			PlayerPrefs.SetString("RadarCheckBox", "off");
		}
	}
	
	public void OnShotCameraCheckBoxClicked()
	{
		// Mirrors the checkbox into s_CameraVariation and into PlayerPrefs as lowercase "on" or
		// "off".
		if(m_shotCameraCheckBox.isChecked)
		{
			m_shotCameraLabel.text = "on";
			CGameData.s_CameraVariation = true;
			PlayerPrefs.SetString("ShotCameraCheckBox", "on");
		}
		else
		{
			m_shotCameraLabel.text = "off";
			CGameData.s_CameraVariation = false;
			PlayerPrefs.SetString("ShotCameraCheckBox", "off");
		}
	}
	
	public void OnBonusTimeCapCheckBoxClicked()
	{
		// Mirrors the checkbox into s_BonusTimerCap and into PlayerPrefs as lowercase "on" or
		// "off".
		if(m_bonusTimeCapCheckBox.isChecked)
		{
			m_bonusTimeCapLabel.text = "on";
			CGameData.s_BonusTimerCap = true;
			PlayerPrefs.SetString("BonusTimeCapCheckBox", "on");
		}
		else
		{
			m_bonusTimeCapLabel.text = "off";
			CGameData.s_BonusTimerCap = false;
			PlayerPrefs.SetString("BonusTimeCapCheckBox", "off");
		}
	}

	public void OnMovingSpeedPlusClicked()
	{
		// No upper bound. Each press adds 0.1, shows the float's default text form and stores the
		// value in CGameData and PlayerPrefs.
		m_idleMovingSpeed += 0.1f;
		m_movingSpeedLabel.text = m_idleMovingSpeed.ToString();
		CGameData.s_IdleMovingCameraSpeed = m_idleMovingSpeed;
		PlayerPrefs.SetFloat("IdleMovingSpeed", m_idleMovingSpeed);
	}
	
	public void OnMovingSpeedMinusClicked()
	{
		// Clamped at zero. If a step would go below zero the value becomes exactly 0; for example,
		// 0.05 becomes 0 rather than -0.05.
		if((m_idleMovingSpeed - 0.1f) < 0)
		{
			m_idleMovingSpeed = 0;
		}
		else
		{
			m_idleMovingSpeed -= 0.1f;
		}
		
		m_movingSpeedLabel.text = m_idleMovingSpeed.ToString();
		CGameData.s_IdleMovingCameraSpeed = m_idleMovingSpeed;
		PlayerPrefs.SetFloat("IdleMovingSpeed", m_idleMovingSpeed);
	}
	
	#endregion	
	//////////////////Settings Page Buttons////////////////////////////////////////////////
	public void OnTermsConditionsClicked()
	{
		// The click sound and the analytics event run even when no callback is set; only the
		// forward is skipped.
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.T_AND_C.ToString(),true,false);
		LORROTEC.CLog.Add("OnTermsConditionsClicked");
		if(m_INGUISettingsStateCallBack != null)
		{
			m_INGUISettingsStateCallBack.OnTermsConditionButtonClicked();
		}
	}
	
	public void OnRedeemClicked()
	{
		// Unlike the terms handler, the analytics event here is logged only when a callback is
		// set.
		if(m_INGUISettingsStateCallBack != null)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_SETTINGS_CODE.ToString(),true,false);
			m_INGUISettingsStateCallBack.OnRedeemClicked();
		}
	}
}
