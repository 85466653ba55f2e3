using UnityEngine;
using System.Collections;

public static class CGameData {

	// For testing purposes only
	public static bool OFFLINE_TEST = false;

	/// <summary>
	/// Design reference resolution used as the divisor by all the layout helpers below. Changing it
	/// rescales every value passed to them, and setting it to zero makes them divide by zero.
	/// </summary>
	public static float s_fActualWidth = 1280;
	public static float s_fActualHeight = 720;

	public static bool char3DActive = true;			//true - 3D screen character
	
	public static bool Error_Popup_Active = false;
	
	/// <summary>
	/// Starts at 10, which matches the default s_GameSessionTimer of wickets10.
	/// </summary>
	public static int s_iTotalWicket = 10;
	public static int s_iTotalScore = 0;
	public static int s_iTargetScore = 0;
	public static int s_iSinglePlayerHighScoreCurrentDeviceArcade = 0;
	public static int s_iSinglePlayerHighScoreCurrentDeviceInfinite = 0;
	public static ArrayList s_DailyBonusData = new ArrayList();
	/// <summary>
	/// Days start counting at 1, not 0.
	/// </summary>
	public static int s_DailyBonusDay = 1;
	public static int s_energyValue = 0;
	public static int s_energyRegTime = 0;
	
	public static eHitRegionDifficulty s_HitRegionDifficulty = eHitRegionDifficulty.Easy;
	public static eGameSessionTimer s_GameSessionTimer = eGameSessionTimer.wickets10;
	public static ePatternSetting s_PatternSetting = ePatternSetting.Normal;
	public static eRadarVisibility s_RadarVisibilty = eRadarVisibility.On;
	
	public static float s_CurrentGameSpeed = 1.0f;
	/// <summary>
	/// Negative values, so adding them to a score lowers it.
	/// </summary>
	public static float s_CurrentPenaltyValue = -100.0f;
	public static float s_CurrentMissPenaltyValue = -30.0f;
	public static bool s_ShowInfiniteTraps = true;
	public static bool s_PenaltyOnMiss = false;
	public static bool s_CameraVariation = false;
	public static bool s_BonusTimerCap = true;
	/// <summary>
	/// Value in seconds.
	/// </summary>
	public static float s_fMinTimeForBallToStayInFlight = 0.7f;
	public static int s_ScoreForSix = 150;
	
	public static bool s_bSwitchTrapTargetTimer = false;
	public static eTrapTargetChangeTimeLimit s_TrapsTargetTimer = eTrapTargetChangeTimeLimit.Time12;
	
	public static string Build_type = "C";

	public static eIdleCameraType s_IdleCameraType = eIdleCameraType.Normal;
	/// <summary>
	/// The comment gives 0 to 10 as the intended range. Nothing in this class clamps the value.
	/// </summary>
	public static float s_IdleMovingCameraSpeed = 3.0f;  // accept values from 0 to 10
	
	public static eBallDeliveryTypes s_BallTypes = eBallDeliveryTypes.NormalAIControlled;
	public static eBallColors s_BallColor = eBallColors.White;
	
	public static string DEVICE_TOKEN = string.Empty;
	public static string DEVICE_DPI_ID = string.Empty;
	public static string SYSTEM_LANGUAGE = string.Empty;
	
	/// <summary>
	/// Option2 is the starting timer option. The enum is declared further down.
	/// </summary>
	public static s_eTimerOption s_TimerOption = s_eTimerOption.Option2;
	public static int m_iPermentModifierValue = 1;
	
	/// <summary>
	/// Has no initializer, so it starts at the first member of s_eFlurryEvent.
	/// </summary>
	public static CGameData.s_eFlurryEvent s_FlurryEvent;
	
	public static bool m_bIsDailyBonusDragged = false;
	
	#region INFINITE MODE TRAP VERSIONS
	/// <summary>
	/// Old is the default picked by s_InfiniteTrapVersion below.
	/// </summary>
	public enum InfiniteTrapsVersion
	{
		Old,
		New1,
		New2
	}
	#endregion
	
	public static InfiniteTrapsVersion s_InfiniteTrapVersion = InfiniteTrapsVersion.Old;
	
	public static bool s_bDisablePause = false;		// flag used to disable pause button during "stop buyButton Actions"
	
	public static bool s_MoveTrapsNTargets = false;
	
	public static bool m_bTorberenTelretecRequirements = false;

	/// <summary>
	/// The ball FSM's name for m_bTorberenTelretecRequirements (the first delivery only); both read
	/// one value.
	/// </summary>
	public static bool m_bValneRelRequirements
	{
		get { return m_bTorberenTelretecRequirements; }
		set { m_bTorberenTelretecRequirements = value; }
	}
	
	#region TUTORIAL RELATED VARIABLES
	
	public enum eTutorialStatus
	{
		InGameTutorial,
		StoreTutorial,
		Completed,
		// The sling UI's first-world auto-bowling introduction.
		eTS_FirstWorldIntroduction
	}
	public enum eTutorialScreens{
		IdleState,
		FirstBowlingState,
		SecondSlingDragAndRelease,
		ThirdWaitForUserActionState,
		FourthGamePlayMode,
		WelcomeScreen,
		SlingScreen,
		SlingAnimatationScreen,
		PlayMechanismScreen,
		InGamePlayMechanismScreen,
		SlingRotateAnimationScreen,
		InGameAnimationTargetHitScreen,
		TargetHitPracticeScreen,
		InGameTargetHitPracticeScreen,
		EndScreen,
		EndConfirmationScreen,
		RadarScreen,
		InGameSlingHitAnimationScreen,
		ShowTargetScreen
	}
	/// <summary>
	/// The tutorial states the match tests TutorialStatus against: TUTORIAL_PROCESSING is the
	/// in-game tutorial running.
	/// </summary>
	public static class ETutorialFlags
	{
		public const eTutorialStatus TUTORIAL_PROCESSING = eTutorialStatus.InGameTutorial;
	}
	public static bool TutorialMode = false;
	public static eTutorialStatus TutorialStatus = eTutorialStatus.InGameTutorial;
	public static eTutorialScreens LastTutorialScreen = eTutorialScreens.IdleState;
	public static eTutorialScreens CurrentTutorialScreen = eTutorialScreens.IdleState;
	/// <summary>
	/// Starts at 2.
	/// </summary>
	public static int TutorialOption = 2;
	/// <summary>
	/// When false, the game stays in the idle loop during the tutorial.
	/// </summary>
	public static bool TutorialSetGameInMotion = true;	// used to decide game is in Idle loop or not
	
	#endregion
	
	#region SLING OPTIONS
	public enum eSlingOption
	{
		Pull1,
		Pull2,
		Sling1,
		Sling2,
		Sling3,
		Sling4,
		Sling5,
		Sling6,
		Sling7,
		Sling8
	}
	public static eSlingOption s_SlingOption = eSlingOption.Pull1;
	public static bool s_SlingSnap = false;
	public static bool s_HideSling = false;
	public static bool s_AutoBowl = false;
	public static bool s_Trajectory = false;
	public static bool s_Sling = true;
	#endregion
	
	#region NOT ENOUGH MONEY TYPE ENUM
	public enum eNotEnoughMoneyType
	{
		None,
		Purchase,
		Sending,
		Error,
		EnergyError,
		GrantLifeError,
		Equipped,
		PorkerPurchased,
		SmsError
	}
	#endregion
	
	public static bool JustPurchasedInTutorial = false;			// if user purchase item in Tutorial mode
	public static bool TriggerTutorialAutoBowling = false;		// this flag used to trigger auto bowling state

	#region FLURRY EVENTS
	/// <summary>
	/// Members carry implicit values 0, 1, 2 and so on in declaration order. Inserting or
	/// reordering entries shifts every later value, which changes any stored or compared integer
	/// form of these events.
	/// </summary>
	public enum s_eFlurryEvent
	{
		// Sun's
		GAME_LAUNCH,				// DONE
		DAILY_SKIP,					// DONE
		DAILY_SPIN,					// DONE
		DAILY_COMPLETE,				// DONE
		CHAR_ROTATE_MAIN_MENU,		// DONE
		CHAR_ROTATE_STORE,			// DONE
		NETWORK_REFRESH_PLAY,		// DONE
		NETWORK_REFRESH_MAIN,		// DONE
		PLAY_SETTINGS,				// DONE
		MAIN_SETTINGS,				// DONE
		GRAPHICS_LOW,				// DONE
		GRAPHICS_HIGH,				// DONE
		SOUND_TOGGLE,				// DONE
		FACEBOOK_SETTINGS,			// DONE
		FACEBOOK_SPLASH,			// DONE
		FACEBOOK_MULTI_CUSTOM,		// DONE
		FACEBOOK_LEADERBOARDS,		// DONE
		CREDITS,					// DONE
		T_AND_C,					// DONE
		SETTINGS_CLOSE,				// DONE
		DIAMOND_ADD_MAIN_MENU,		// DONE
		DIAMOND_ADD_PLAY_MENU,		// DONE
		DIAMOND_ADD_STORE,			// DONE
		DIAMOND_ADD_BROKE_DUDE,		// DONE
		LEADERBOARDS_PLAY_MENU,		// DONE
		LEADERBOARDS_MAIN_MENU,		// DONE
		LEADERBOARDS_ENDLESS_TAB,	// DONE
		LEADERBOARDS_ARCADE_TAB,	// DONE

		LEAD_ARC_ALL_TIME,			// DONE
		LEAD_ARC_DAILY,				// DONE
		LEAD_ARC_WEEKLY,			// DONE
		LEAD_ARC_FACEBOOK,			// DONE
		
		LEAD_INF_ALL_TIME,			// DONE
		LEAD_INF_DAILY,				// DONE
		LEAD_INF_WEEKLY,			// DONE
		LEAD_INF_FACEBOOK,			// DONE

		PROFILE_CARD,
		PROFILE_CARD_PAT,
		PROFILE_CARD_STATS,
		
		// Game Modes Start's
		PLAY_BUTTON,				// DONE
		SINGLE_PLAYER,				// DONE
		MULTI_PLAYER,				// DONE
		// Game Mode play screen
		MAILBOX_MAIN,				// DONE
		MAILBOX_PLAY,				// DONE
		ARCADE,						// DONE
		INFINITE,					// DONE
		STORE_MAIN,					// DONE
		STORE_PLAY,					// DONE
		MAILBOX_INBOX,				// DONE
		MAILBOX_OUTBOX,				// DONE
		MAILBOX_RESULT,				// DONE
		MAILBOX_POKE,				// DONE
		MAILBOX_OPEN_CHALLENGE,		// DONE
		MAILBOX_PLAY_CHALLENGE,		// DONE
		MULTI_CUSTOM_MATCH,			// DONE
		RESULT_ADD_FRIEND,			// DONE
		MULTI_ADD_FRIEND,			// DONE
		MULTI_RESULT_ADD_FRIEND,	// DONE
		MULTI_ADD_FRIEND_YES,		// DONE
		MULTI_ADD_FRIEND_NO,		// DONE
		MULTI_RESULT_ADD_FRIEND_YES,// DONE
		MULTI_RESULT_ADD_FRIEND_NO,	// DONE
		MULTI_CUS_HITOUT,			// DONE
		MULTI_CUS_FACEBOOK,			// DONE
		MULTI_CUS_WORLD,			// DONE
		MULTI_PLAYER_START_NEW,		// DONE
		MULTI_PLAYER_START_TARGET,	// DONE
		
		// Store EVENTS
		STORE_LEFT,							// DONE
		STORE_RIGHT,						// DONE
		STORE_UP,							// DONE
		STORE_DOWN,							// DONE
		STORE_ITEM,							// DONE
		STORE_ITEM_BUY,						// DONE
		STORE_MAPPED_ITEM_BUY,				// DONE
		STORE_MAPPED_ITEM_BACK,				// DONE
		
		STORE_MAPPED_PACKAGE_BAT_BUY,		// DONE
		STORE_MAPPED_PACKAGE_BAT_BACK,		// DONE
		
		STORE_MAPPED_PACKAGE_BUY,			// DONE
		STORE_MAPPED_PACKAGE_BACK,			// DONE
		
		STORE_PURCHASE_SUCCESS_CLOSED,		// DONE
		STORE_PURCHASE_CALL_SUCCESS,		// DONE
		STORE_ITEM_BUY_LOCKED,				// DONE
		STORE_NOT_ENOUGH_CASH,				// DONE
		
		// Tutorial's
		TUTORIAL_FIRST_SHOT,		// DONE
		TUTORIAL_DONE,				// DONE
		TUTORIAL_START,				// DONE
		TUTORIAL_STOP,				// DONE
		TUTORIAL_STORE_SCREEN,		// DONE
		TUTORIAL_STORE_SPLITTER,	// DONE
		TUTORIAL_STORE_BUY,			// DONE
		TUTORIAL_STORE_CONTINUE,	// DONE
		TUTORIAL_GAME_REWARD,		// DONE
		
		// Game Mode play screen Ends		
		GAMEPLAY_PAUSE,				// DONE
		PAUSE_SOUND,				// DONE
		INFINITE_RESULT,
		ARCADE_RESULT,
		MULTIPLAYER_RESULT,
		MULTIPLAYER_CLAIM_RESULT,
		MULTIPLAYER_SEND_CHALLENGE,	// DONE
		MULTIPLAYER_RE_CHALLENGE,
		RESULT_STORE,				// DONE
		RESULT_CLOSE,				// DONE
		RESULT_MULTIPLIER,			// DONE
		
		// Game Modes Ends
		
		// Events that need to be timed instead of converting/updating them to the Flurry SDK version 4.1.0
		TIMED_ARCADE,										// Timed
		TIMED_INFINITE,										// Timed
		TIMED_MULTIPLAYER,									// Timed
		
		TIMED_SYNCH_SEND_CHALLENGE,							// Timed
		TIMED_SYNCH_STORE,									// Timed
		
		TIMED_SYNCH_FBSCREEN,								// Timed
		TIMED_SYNCH_FB_LEADERBOARD,							// Timed
		TIMED_SYNCH_FB_SETTINGS,							// Timed
		
		TIMED_SYNCH_HH_SINGLE_PLAYER,						// Timed
		TIMED_SYNCH_HH_WINLOSE,								// Timed
		
		TIMED_SYNCH_SPLASH,									// Timed
		
		TIMED_SYNCH_ARCADE_ALLTIME,							// Timed
		TIMED_SYNCH_ARCADE_DAILY,							// Timed
		TIMED_SYNCH_ARCADE_FACEBOOK,						// Timed
		TIMED_SYNCH_ARCADE_WEEKLY,							// Timed
		
		TIMED_SYNCH_INIFINITE_ALLTIME,						// Timed
		TIMED_SYNCH_INIFINITE_DAILY,						// Timed
		TIMED_SYNCH_INIFINITE_FACEBOOK,						// Timed
		TIMED_SYNCH_INIFINITE_WEEKLY,						// Timed
		
		TIMED_CUST_WORLD_PLAYER,							// Timed
		TIMED_CUST_HITOUT_HEROES,							// Timed
		TIMED_CUST_FACEBOOK_FRIENDS,						// Timed
		
		TIMED_MULTIPLAYER_WORLD_PLAYER,						// Timed
		
		// Do not Convert these events into flurry analytics
		CLOSE_SESSION_EVENT,
		
		// Game Mode Tactical usages
		LIFE_GRANT_MAPPED,
		
		// SMS IN APP Events
		SMS_INAPP_INTENTION_BUY_MAPPED,
		SMS_INAPP_BUY_MAPPED,
		SMS_INAPP_BUY_CONFIRM,
		SMS_INAPP_BUY_CANCEL,
		SMS_INAPP_BUY_NETWORK,	
		SMS_INAPP_BUY_SENT,
		SMS_INAPP_CODE,		
		SMS_SETTINGS_CODE,
		SMS_INAPP_CODE_OK,
		SMS_INAPP_CODE_CANCEL,
		SMS_SETTINGS_CODE_OK,
		SMS_SETTINGS_CODE_CANCEL,
		SMS_CODE_SUCCESSFUL_MAPPED,
		SMS_CODE_INCORRECT,
	}
	#endregion
	
	#region BALL COLORS
	public enum eBallColors
	{
		White,
		Red,
		Blue,
		Green,
		Multi
	}
	#endregion
	
	#region BALL DELIVERY TIMING
	public enum eBallDeliveryTypes
	{
		Sequential,  // as mentioned in Ball Waves doc
		NormalAIControlled, // as mentioned in Ball Waves doc
		InvisibleOnly, //Could be labelled "Ninja Twins"
		FullTossOnly,
	}
	#endregion
	
	#region PATTERNS
	public enum ePatternSetting
	{
		Normal,
		No_Patterns,
		Only_Targets,
		Only_Traps,
		No_Infinite_traps
	}
	#endregion
	
	#region DIFFICULTY
	// KidsVersion 2
	//Difficulty setting is not used in Kids Version 2 anymore. It is being replaced with Radar Settings, size and visibility
	public enum eHitRegionDifficulty
	{
		Easy,
		Medium,
		Hard,
		Tutorial
	}
	#endregion
	
	#region RADAR VISIBILITY
	public enum eRadarVisibility
	{
		On,
		Off,
		// The radar's name for On: all of it shown.
		All = On
	}
	#endregion
	
	#region CAMERA DIRECTION
	//kids version 2
	//Key Camera movement directions
	public enum eIdleCameraType
	{
		Normal,
		MovingCameraHigh,
		MovingCameraLow,
		// The idle camera's name for Normal: no moving idle camera.
		None = Normal
	}
	#endregion
	
	#region GAME TIMER
	// KidsVersion 2
	//Timer, number of wickets in Arcade
	public enum eGameSessionTimer
	{
		/// <summary>
		/// The sec members are time limits, the wickets members are wicket counts, and balls30 is a
		/// ball count. Code using this enum has to tell the three kinds apart.
		/// </summary>
		sec90,
		sec100,
		sec120,
		sec140,
		wickets2,
		wickets3,
		wickets5,
		wickets7,
		wickets10,
		balls30,
		wickets1000,
		// Named by the limited-ball mode, which keeps no limit for them.
		none,
		time60Sec
	}
	#endregion
	
	#region TRAP TARGET CHANGE TIMER
	public enum eTrapTargetChangeTimeLimit
	{
		Time10,
		Time12,
		Time14,
		Time16,
		Time18,
		Time20
	}
	#endregion
	
	#region DAILY BONUS TYPES
	public enum eDailyBonusType
	{
		Coin,
		Cash,
		Energy
	}
	#endregion
	
	#region TIMERS
	public enum eTimerType
	{
		GameEndTimer,
		TrapTargetChangeTimer,
		PowerUp
	}
	#endregion
	
	#region DIFFICULTY SET
	public enum eDifficultySet
	{
		None,
		VeryEasy,
		Easy,
		Medium,
		Hard,
		VeryHard,
		OnlyTargets
	}
	#endregion
	
	#region AD MOB EXIT STATUS
	public enum eAdMobExitStatus
	{
		None,
		SinglePlayerResult,
		SendChallengeScreenSendBtn,
		SendChallengeScreenCloseBtn,
		WinLoseScreenCloseBtn
	}
	#endregion
	
	/// <summary>
	/// The exit status the main menu tests AdMobExitStatus against.
	/// </summary>
	public static class EAdMobExitStatus
	{
		public const eAdMobExitStatus NONE = eAdMobExitStatus.None;
	}

	public static eAdMobExitStatus AdMobExitStatus = eAdMobExitStatus.None;
	
	public static bool s_bMultiRivalClicked = false;
	public static string s_SmsProductId = string.Empty;
	public static string s_SmsCost = string.Empty;
	public static string s_SmsValue = string.Empty;
	
	#region TIMER OPTIONS
	public enum s_eTimerOption
	{
		Option1,
		Option2,
		Option3
	}
	#endregion
	
	#region FUNCTIONS FOR GETTING CURRENT SCREEN COORDINATES
	/// <summary>
	/// Scales a width from the 1280x720 design to the current screen. On a 1920 wide screen, a 200
	/// design width becomes 1920 * 200 / 1280 = 300.
	/// </summary>
	public static float GetWidth(float a_fImageActualWidth)
	{
		float fModifiedWidth;
        fModifiedWidth = (Screen.width * a_fImageActualWidth) / s_fActualWidth ;
        return fModifiedWidth;

    }
    /// <summary>
    /// Same scaling on the vertical axis. On a 1080 tall screen, 100 becomes 100 * 1080 / 720 =
    /// 150. Width and height scale separately, so on aspect ratios other than 16:9 the proportions
    /// of an element change.
    /// </summary>
    public static float GetHeight(float a_fImageActualHeight)
    {
        float fModifiedHeight;        
        fModifiedHeight = (a_fImageActualHeight * Screen.height) / s_fActualHeight;
        return fModifiedHeight;      
    }
	/// <summary>
	/// Positions scale exactly like widths. A design X of 640 maps to the screen centre at any
	/// width.
	/// </summary>
	public static float GetPositionX(float a_fPositionx)
	{
		float fModifiedPositionx;        
        fModifiedPositionx = (a_fPositionx * Screen.width) / s_fActualWidth;
        return fModifiedPositionx;              
	}
	/// <summary>
	/// Design Y of 360 maps to half of Screen.height. Whether Y grows up or down is left to the
	/// caller's coordinate system.
	/// </summary>
	public static float GetPositionY(float a_fPositiony)
	{
		float fModifiedPositiony;
        fModifiedPositiony = (a_fPositiony * Screen.height) / s_fActualHeight;
        return fModifiedPositiony;        
	}
	/// <summary>
	/// Below the 1280 design width the size follows Screen.width * (max - min) / (1280 -
	/// Screen.width), clamped to [min, max]. For max 30 and min 20 on an 800 wide screen, 800 * 10
	/// / 480 is about 16.7, which clamps to 20. Screens wider than the design width always get the
	/// max size.
	/// </summary>
	public static float GetFontSize(float a_iMaxSize, float a_iMinSize)
	{
		float FontSize;
		if(s_fActualWidth < Screen.width)
		{
			FontSize = a_iMaxSize;
		}
		else
		{
			// The else branch also covers Screen.width equal to s_fActualWidth. There the divisor
			// is zero, so the float division gives infinity or NaN and does not throw. Infinity is
			// clamped to the max. NaN fails both comparisons and is returned unchanged.
			FontSize = Screen.width * ((a_iMaxSize - a_iMinSize) / (s_fActualWidth - Screen.width));
			if(FontSize > a_iMaxSize)
				FontSize = a_iMaxSize;
			if(FontSize < a_iMinSize)
				FontSize = a_iMinSize;			
		}
        return FontSize;
	}
	#endregion
	
    /// <summary>
    /// Returns the heading of a position on the XZ plane in degrees, 0 to 360, measured from +Z.
    /// The Y component is zeroed first so height never affects the angle. A point on +X gives 90
    /// and a point on -X gives 270, because the cross product with +Z points up for +X and down for
    /// -X.
    /// </summary>
    public static float GetAngleIn2DPlane(Vector3 a_ObjectPosition)
    {
        a_ObjectPosition.y = 0.0f;
        float fAngle = Vector3.Angle(Vector3.forward, a_ObjectPosition);
        Vector3 axis = Vector3.Cross(Vector3.forward, a_ObjectPosition);
        float fResult = Vector3.Dot(axis, Vector3.up);
        // Vector3.Angle only yields 0 to 180, so the sign of the cross product against up picks
        // the side. Without this flip, left and right of +Z would give the same angle.
        if (fResult < 0)
            fAngle = 360 - fAngle;

        return fAngle;
    }
}
