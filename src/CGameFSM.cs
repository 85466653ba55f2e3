using System;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// The game's state machine, on the root object of the first scene. On its first update it creates
/// one child object per game state, named after the state's event, registers each under its event,
/// loads the saved profile and enters m_initialState (NGUISplash). Then it runs the current state
/// every frame (update, late update, GUI) and hands the device back key to it. It also holds the
/// player's objects and the settings the states share. The server side is in CGameFSM.Network.cs,
/// the store side in CGameFSM.Store.cs.
/// </summary>
public partial class CGameFSM : CFSM, INetworkHandler
{
	#region enums
	public enum ECurrentGameMode
	{
		None,
		SinglePlayer,
		Multiplayer,
		IntrimGameMode,
	}

	public enum CurrentChallengeMode
	{
		None,
		Create,
		Accept,
		Claim,
		Tutorial,
	}

	public enum ECustomFriendstype
	{
		None,
		HitOutFriends,
		WorldFriends,
		FbFriends,
	}

	public enum EErrorType
	{
		NetworkError,
		GameServerError,
		InternalServerError500,
		GraphicsWarning,
	}

	/// <summary>
	/// How diamond balls are bought: the store's in-app billing, or operator SMS billing.
	/// </summary>
	public enum PaymentType
	{
		InAppBilling,
		SmsBilling,
	}
	#endregion

	#region statics
	/// <summary>
	/// The game FSM of the scene, set in Awake.
	/// </summary>
	public static CGameFSM GameFSM;

	/// <summary>
	/// The same object as GameFSM.
	/// </summary>
	public static CGameFSM g_fsm
	{
		get { return GameFSM; }
	}

	/// <summary>
	/// The state class for each event; an event missing here has no state and a transition to it is
	/// ignored.
	/// </summary>
	private static readonly Dictionary<CGameState.StateEvents, Type> s_dictStateClasses = new Dictionary<CGameState.StateEvents, Type>()
	{
		{ CGameState.StateEvents.MainMenu, typeof(CMainMenuState) },
		{ CGameState.StateEvents.CharacterCustm, typeof(CCharacterCustmState) },
		{ CGameState.StateEvents.Arcade, typeof(CArcadeState) },
		{ CGameState.StateEvents.NGUIGameEnd, typeof(CNGUIGameEndState) },
		{ CGameState.StateEvents.Objective, typeof(CObjectiveState) },
		{ CGameState.StateEvents.NGUIBuyConfirmation, typeof(CNGUIBuyConfirmationState) },
		{ CGameState.StateEvents.NGUIChallengeLog, typeof(CNGUIChallengeInboxState) },
		{ CGameState.StateEvents.NGUIErrorPopup, typeof(CNGUIErrorPopupState) },
		{ CGameState.StateEvents.NGUIFriendList, typeof(CNGUIFriendSelectionState) },
		{ CGameState.StateEvents.NGUIGenericLevelUp, typeof(CNGUIGenericLevelUpPageState) },
		{ CGameState.StateEvents.NGUIGuestLogin, typeof(CNGUIGuestLoginState) },
		{ CGameState.StateEvents.NGUIInGameHud, typeof(CNGUIInGameHudState) },
		{ CGameState.StateEvents.NGUILeaderBoard, typeof(CNGUILeaderBoardState) },
		{ CGameState.StateEvents.NGUILevelUp, typeof(CNGUILevelUpState) },
		{ CGameState.StateEvents.NGUILoading, typeof(CNGUILoadingState) },
		{ CGameState.StateEvents.NGUIMainMenu, typeof(CNGUIMainMenuState) },
		{ CGameState.StateEvents.NGUIMode, typeof(CNGUIModeState) },
		{ CGameState.StateEvents.NGUINetworkOnOff, typeof(CNGUINetworkOnOffState) },
		{ CGameState.StateEvents.NGUINotEnoughMoney, typeof(CNGUINotEnoughMoneyState) },
		{ CGameState.StateEvents.NGUIObjective, typeof(CNGUIObjectiveState) },
		{ CGameState.StateEvents.NGUIPauseMenu, typeof(CNGUIPauseMenuState) },
		{ CGameState.StateEvents.NGUIScore, typeof(CNGUIScoreState) },
		{ CGameState.StateEvents.NGUISendChallenge, typeof(CNGUISendChallengeState) },
		{ CGameState.StateEvents.NGUISettings, typeof(CNGUISettingsState) },
		{ CGameState.StateEvents.NGUISinglePlayerResult, typeof(CNGUISinglePlayerResultState) },
		{ CGameState.StateEvents.NGUISplash, typeof(CNGUISplashState) },
		{ CGameState.StateEvents.NGUIStore, typeof(CNGUIStoreState) },
		{ CGameState.StateEvents.NGUITarget, typeof(CNGUITargetState) },
		{ CGameState.StateEvents.NGUIWinLoose, typeof(CNGUIWinLoseState) },
		{ CGameState.StateEvents.NGUIDailyBonus, typeof(CNGUIDailyBonusState) },
		{ CGameState.StateEvents.NGUIRecommendionEngineAd, typeof(CNGUIRecommendationEgineAdState) },
		{ CGameState.StateEvents.NGUILoadout, typeof(CNGUILoadoutState) },
		{ CGameState.StateEvents.NGUIProfileCard, typeof(CNGUIProfileCardState) },
		{ CGameState.StateEvents.Endless, typeof(CEndlessMode) },
		{ CGameState.StateEvents.LimitedBall, typeof(CLimitedBallMode) },
		{ CGameState.StateEvents.NGUISinglePlayerObjective, typeof(CNGUISinglePlayerObjectiveState) },
		{ CGameState.StateEvents.NGUICredits, typeof(CNGUICreditsState) },
		{ CGameState.StateEvents.NGUIFacebookScreen, typeof(CNGUIFacebookScreenState) },
		{ CGameState.StateEvents.NGUISplashLoaderState, typeof(CNGUISplashLoaderState) },
	};

	public static GameObject InstantiateGameObject(GameObject a_prefab)
	{
		return (GameObject)Instantiate(a_prefab);
	}
	#endregion

	#region FSM core
	/// <summary>
	/// The state entered first.
	/// </summary>
	public CGameState.StateEvents m_initialState = CGameState.StateEvents.NGUISplash;

	/// <summary>
	/// The scene's camera FSM, given to every match state.
	/// </summary>
	public CCameraFSM m_CameraFSM;

	public CGameState m_currentState = null;

	private Dictionary<CGameState.StateEvents, CGameState> m_lstGameStates = null;

	/// <summary>
	/// The state the last transition asked for, entered at the start of the next update.
	/// </summary>
	private CGameState m_nextState = null;

	public CGameState CurrentState
	{
		get { return m_currentState; }
	}

	/// <summary>
	/// The match mode the menu chose (LimitedBall or Endless); the tip screen's Arcade means it.
	/// </summary>
	public CGameState.StateEvents m_SwitchToGameState = CGameState.StateEvents.LimitedBall;

	public CGameState.StateEvents m_GameModeLastStarted = CGameState.StateEvents.None;

	public CNGUITipScreenPageHandler.ETipScreenType m_TipScreenType = CNGUITipScreenPageHandler.ETipScreenType.MainMenu;

	public ECurrentGameMode m_eCurrentGameMode = ECurrentGameMode.None;

	public ECurrentGameMode CurrentGameMode
	{
		get { return m_eCurrentGameMode; }
		set { m_eCurrentGameMode = value; }
	}

	public CurrentChallengeMode m_currentChallengeMode = CurrentChallengeMode.None;

	public int CurrentChallengeRecordIndex { get; set; }

	public ECustomFriendstype CurrentSelectedFriendType { get; set; }

	/// <summary>
	/// While set, the current state gets no updates.
	/// </summary>
	public bool PauseGame { get; set; }

	/// <summary>
	/// Setting: the tutorial is marked completed at start.
	/// </summary>
	public bool SkipTutorial = false;

	/// <summary>
	/// Guest login clears it.
	/// </summary>
	public bool m_returningFromApplicationFocus = false;
	#endregion

	#region Objects and data
	/// <summary>
	/// The player's batting. Never null: with none assigned, the one below this object is taken, or
	/// one is added.
	/// </summary>
	public CUserBatting m_UserBatting;

	public CUserBatting UserBatting
	{
		get
		{
			if (m_UserBatting == null)
			{
				m_UserBatting = GetComponentInChildren<CUserBatting>();
			}
			if (m_UserBatting == null)
			{
				m_UserBatting = gameObject.AddComponent<CUserBatting>();
			}
			return m_UserBatting;
		}
	}

	/// <summary>
	/// XP and level; its table is inspector data. Started in Start.
	/// </summary>
	public CExperiencePoints XPObject = new CExperiencePoints();

	private CNetworkManager m_NetworkManager;

	public CNetworkManager NetworkManager
	{
		get
		{
			if (m_NetworkManager == null)
			{
				m_NetworkManager = CGameManager.GetInstance<CNetworkManager>();
			}
			return m_NetworkManager;
		}
	}

	/// <summary>
	/// The player's server id; 0 until the server registered this device.
	/// </summary>
	public int UserID
	{
		get { return NetworkManager.UserID; }
	}

	public int MatchID
	{
		get { return NetworkManager.MatchID; }
	}

	public CUserData GetUserData()
	{
		return NetworkManager.UserData;
	}

	public CShotInput m_ShotInput;
	public CFBManager m_fbManager = new CFBManager();
	public COfflineData m_offlineData;

	public GameObject m_BowlerPerfab;
	public GameObject m_BatsmanPerfab;
	public GameObject m_BatsmanPerfabForOpponent;

	/// <summary>
	/// Filled by the scene's animation vault.
	/// </summary>
	public List<CGameAnimation> m_BatsmanAnimations = new List<CGameAnimation>();
	public List<CGameAnimation> m_BowlerAnimations = new List<CGameAnimation>();

	public Texture2D m_recommendationEngineAdUITexture;
	public string m_recommendationEngineAdRedirectURL = string.Empty;

	public string m_VersionName = string.Empty;
	public bool LiveURL = false;

	public bool m_isEnergySystemOn = false;
	public bool lastinternetState = false;
	public bool m_WaitingForInternet = false;
	public bool m_rivalset = false;

	/// <summary>
	/// How long after a challenge (hours and minutes) its sender may poke the opponent.
	/// </summary>
	public int m_pokeHour = 12;
	public int m_pokeMin = 0;

	/// <summary>
	/// Test setting: the offline guest profile gets these amounts instead of the file's.
	/// </summary>
	public bool m_adjustCoinsNCash = false;
	public int m_cashToTweak = 0;
	public int m_coinsToTweak = 0;

	public int m_CashForBuyingMultiplier = 5;

	/// <summary>
	/// Coins and XP per point of score: multiplayer and single player.
	/// </summary>
	public float m_MPCoinsScoreModifier = 0.1f;
	public float m_MPXPScoreMultipler = 1f;
	public float m_SPCoinMultipler = 0.1f;
	public float m_XPScoreMultipler = 0.1f;

	/// <summary>
	/// Matches started since the game started.
	/// </summary>
	public int m_PlayerPlayCount = 0;

	public EErrorType m_errorType = EErrorType.NetworkError;
	public PaymentType m_paymenttype = PaymentType.InAppBilling;

	public bool m_fetchStoreOnlyOnce = false;
	public bool m_isGetCashCall = false;
	public bool m_isMailBoxClicked = false;
	public bool m_isRefreshClicked = false;
	public bool m_FriendsFacebookNameDisplay = false;
	public bool m_UserFacebookNameDisplay = false;
	public bool m_callBackToFacebookLoginSettingPage = false;
	public bool m_callBackToFacebookLoginLeaderBoardPage = false;
	public bool m_callBackToFacebookLoginCustomMatchPage = false;
	public bool m_callBackToGetWorld = false;
	#endregion

	#region Unity messages
	/// <summary>
	/// Registers the FSM before any manager starts or the animation vault wakes.
	/// </summary>
	void Awake()
	{
		GameFSM = this;
	}

	void Start()
	{
		XPObject.Start();
	}

	/// <summary>
	/// Unity runs every Start of the scene before the first Update, so the states are built and the
	/// first one entered here, once every manager has started.
	/// </summary>
	void Update()
	{
		if (m_lstGameStates == null)
		{
			Init();
		}

		if (m_nextState != null)
		{
			EnterNextState();
		}

		GameUpdate(Time.deltaTime);

		if (Input.GetKeyDown(KeyCode.Escape) && m_currentState != null)
		{
			m_currentState.DeviceBackButtonPressed();
		}
	}

	void LateUpdate()
	{
		LateGameUpdate(Time.deltaTime);
	}

	void OnGUI()
	{
		if (m_currentState != null)
		{
			m_currentState.GameOnGUI();
		}
	}
	#endregion

	#region FSM CONTROL
	/// <summary>
	/// Registers the states below this object and creates the missing ones, each on a child named
	/// after its event; every match state gets the camera FSM. Then makes the saved profile the
	/// player's (LoadSavedProfile) and enters m_initialState.
	/// </summary>
	public override void Init()
	{
		base.Init();

		m_currentState = null;
		m_lstGameStates = new Dictionary<CGameState.StateEvents, CGameState>();
		CLog.Add("FSM Game Base Inited");

		foreach (CGameState l_state in GetComponentsInChildren<CGameState>(true))
		{
			InitState(l_state, l_state.TransitionEvent);
		}

		foreach (KeyValuePair<CGameState.StateEvents, Type> l_stateClass in s_dictStateClasses)
		{
			if (!m_lstGameStates.ContainsKey(l_stateClass.Key))
			{
				GameObject l_stateObject = new GameObject(l_stateClass.Key.ToString());
				l_stateObject.transform.parent = transform;
				InitState((CGameState)l_stateObject.AddComponent(l_stateClass.Value), l_stateClass.Key);
			}
		}

		LoadSavedProfile();
		TransitionTo(m_initialState);
	}

	private void InitState(CGameState a_state, CGameState.StateEvents a_stateEvent)
	{
		CMatchState l_matchState = a_state as CMatchState;
		if (l_matchState != null && l_matchState.m_CameraFSM == null)
		{
			l_matchState.m_CameraFSM = m_CameraFSM;
		}
		a_state.Init(this, a_stateEvent);
	}

	/// <summary>
	/// Registering the same event twice throws.
	/// </summary>
	public void AddTransition(CGameState a_state, CGameState.StateEvents a_stateEvent)
	{
		CLog.Add("Game FSM '" + this.ToString() + "' is adding state: " + a_stateEvent);
		a_state.m_stateEvent = a_stateEvent;
		m_lstGameStates.Add(a_stateEvent, a_state);
	}

	/// <summary>
	/// An event with no registered state is ignored and the current state is kept. The state is
	/// entered at the start of the next update, not from inside the page or object loop that asked
	/// for it; of several asked for before then, the last one is entered. The current state is set
	/// before the new state's OnEnter.
	/// </summary>
	public void TransitionTo(CGameState.StateEvents a_stateEvent)
	{
		CGameState l_state;
		if (m_lstGameStates == null || !m_lstGameStates.TryGetValue(a_stateEvent, out l_state))
		{
			CLog.Warn("Game FSM has no state for: " + a_stateEvent);
			return;
		}

		CLog.Add("Game FSM '" + this.ToString() + "' will transit to state: " + a_stateEvent + " from state: " + (m_currentState != null ? m_currentState.m_stateEvent.ToString() : "None"));
		m_nextState = l_state;
	}

	private void EnterNextState()
	{
		if (m_currentState != null)
		{
			m_currentState.OnExit();
		}

		m_currentState = m_nextState;
		m_nextState = null;
		m_currentState.OnEnter();
	}

	/// <summary>
	/// Null when no state of that event is registered or it is not a STATE_TYPE.
	/// </summary>
	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CGameState.StateEvents a_transitionEvent) where STATE_TYPE : CGameState
	{
		CGameState l_state = null;
		if (m_lstGameStates != null && m_lstGameStates.TryGetValue(a_transitionEvent, out l_state))
		{
			return l_state as STATE_TYPE;
		}
		return null;
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);

		if (m_currentState != null && !PauseGame)
		{
			m_currentState.GameUpdate(a_fDeltaTime);
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);

		if (m_currentState != null && !PauseGame)
		{
			m_currentState.LateGameUpdate(a_fDeltaTime);
		}
	}
	#endregion

	#region Flow
	/// <summary>
	/// The match of the mode the menu chose (m_SwitchToGameState), also before it is entered.
	/// </summary>
	public CGame GetCurrentGameMode()
	{
		return GetStateByTransitionEvent<CGame>(m_SwitchToGameState);
	}

	/// <summary>
	/// The tip screen has covered the screen: the level is loaded and its state entered. Arcade
	/// stands for the chosen match mode; entering a match counts as a play.
	/// </summary>
	public void fadeinCompleteCallback(string a_strLevelName, CGameState.StateEvents a_stateEvent)
	{
		if (a_stateEvent == CGameState.StateEvents.Arcade)
		{
			a_stateEvent = m_SwitchToGameState;
		}

		if (GetStateByTransitionEvent<CGame>(a_stateEvent) != null)
		{
			m_PlayerPlayCount++;
		}

		Application.LoadLevel(a_strLevelName);
		TransitionTo(a_stateEvent);
	}

	/// <summary>
	/// The tip screen has faded out: it is removed, after which the state is told
	/// (TransitionScreenDestroyed).
	/// </summary>
	public void fadeoutCompleteCallBack()
	{
		CGameUIManager l_uiManager = CGameManager.GetInstance<CGameUIManager>();
		if (l_uiManager != null)
		{
			l_uiManager.HideTipScreen();
		}
	}

	public void TransitionScreenDestroyed()
	{
		if (m_currentState != null)
		{
			m_currentState.TransitionScreenDestroyed();
		}
	}

	/// <summary>
	/// The match is over: the result screen of the game mode is shown.
	/// </summary>
	public void AddGameEndPage()
	{
		CGameManager.GetInstance<CGameUIManager>().AddGameEndPage();
	}

	/// <summary>
	/// As the UI manager's ReturnToMainMenu: pages still shown from before (the loading page, a
	/// match's HUD) go first.
	/// </summary>
	public void RedirectToMainMenu()
	{
		DeleteAllPagesBeforeReturningToMainMenu();
		TransitionTo(CGameState.StateEvents.NGUIMainMenu);
	}

	/// <summary>
	/// Every page still shown goes before the main menu builds its own.
	/// </summary>
	public void DeleteAllPagesBeforeReturningToMainMenu()
	{
		CGameUIManager l_uiManager = CGameManager.GetInstance<CGameUIManager>();
		if (l_uiManager != null)
		{
			l_uiManager.HideAllActiveNguiPages();
		}
	}

	/// <summary>
	/// Shows the player's data on the main menu page: pending challenges, XP, level, energy, coins,
	/// cash (diamond balls) and name.
	/// </summary>
	public void PopulateMainMenuData()
	{
		CGameUIManager l_uiManager = CGameManager.GetInstance<CGameUIManager>();
		CMainMenuPage l_page = l_uiManager != null ? (CMainMenuPage)l_uiManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.MainMenu) : null;
		CUserData l_userData = GetUserData();
		if (l_page == null || l_userData == null)
		{
			return;
		}

		l_page.FillData(CountPendingChallenges().ToString(), l_userData.Xp.ToString(), XPObject.GetCurrentLevel().ToString(), l_userData.Energy.ToString(),
			l_userData.Coins.ToString(), l_userData.Cash.ToString(), l_userData.StrName);
	}
	#endregion
}
