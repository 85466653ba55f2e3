/*
 * Runs the main menu as one state of the game's state machine. On entry it builds the menu prefab,
 * clears per-visit network and challenge state, and moves the background music to the menu track.
 * On exit it removes the opponent model and the prefab. Once the UI manager has listed its pages,
 * the state registers itself as the menu page's callback, so the page's buttons call the handlers
 * here. Most handlers log an analytics event, cancel any pending request, hide the menu and move
 * the state machine on. The return-page type, set from outside, picks which analytics event is
 * logged and what the back button does.
 */
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;
public class CNGUIMainMenuState : CNGUIPageState, INGUIMainMenuStateCallBack
{
	/// <summary>
	/// Set through ReturnPageType. The analytics branches and OnBackButtonClicked read it:
	/// TutotialCompletion and ModeSelection each pick their own event, and for the back button
	/// GameTypeSelection is a third case; any other value logs nothing and does nothing on back.
	/// </summary>
	private CGameUIManager.EInMainMenuReturnPageType m_ReturnPageType;

	public static bool firsttime = true;

	/// <summary>
	/// Counts LateGameUpdate calls until the character reset fires; OnEnter sets it back to 0.
	/// </summary>
	private int m_iCounter;

	/// <summary>
	/// Once true, LateGameUpdate stops counting; only OnEnter clears it, so the reset runs once per
	/// visit.
	/// </summary>
	private bool m_bCharacterShown;

	private bool m_bPrefabCreation;

	private float m_fTimer;

	/// <summary>
	/// Cached by AddAllPagesToUIManagerList and used by OnSinglePlayButtonClicked, so it holds
	/// nothing useful before the pages are added.
	/// </summary>
	private CMainMenuPage page;

	public CGameUIManager.EInMainMenuReturnPageType ReturnPageType
	{
		get
		{
			return this.m_ReturnPageType;
		}
		set
		{
			this.m_ReturnPageType = value;
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public CNGUIMainMenuState()
	{
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void SetupWorld()
	{
		base.SetupWorld();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void SetupUI()
	{
		base.SetupUI();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void OnEnter()
	{
		base.OnEnter();
		// Clears any opponent model left from an earlier screen before the menu builds its own
		// scene.
		GameUIManager.DestroyOpponenet3DModel();
		CLog.Add ("MainMenuState: OnEnter...");
		// Cleared on every menu entry, so code that checks this flag sees it false after each
		// return to the menu.
		SuperstarGameFSM.m_fetchStoreOnlyOnce = false;
		// Both are reset here so the delayed character reset in LateGameUpdate happens again on
		// every visit, not just the first.
		m_iCounter = 0;
		m_bCharacterShown = false;

		CLog.Warn("Main Menu State");

		if ( SuperstarGameFSM != null )
		{
			// Drops leftover network calls and clears the challenge mode, so a challenge from an
			// earlier round does not carry into the menu.
			SuperstarGameFSM.DeleteAllUnWantedNetworkCalls();
			SuperstarGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.None;
		}
#region Creating Prefab

		CLog.Add("Prefab Creation at : " + Time.realtimeSinceStartup);

		// The menu prefab is built first and the batsman clips are added after it; the two
		// timestamps log how long this took.
		CreatePrefab(ENGUIPHScreen.NGUIPHMainMenu);
		// The batsman clone is optional, so clips are added only when it exists.
		if(GameUIManager.m_BatsmanClone != null)
			(GameUIManager.m_BatsmanClone).GetComponent<CBatsman>().AddAnimationClips();

		CLog.Add("Prefab Creation Complete at : " + Time.realtimeSinceStartup);

#endregion Creating Prefab

		SuperstarGameFSM.ResetFectchOpponentData();

		// Target volume for the crossfade: 1 with sound on, 0 with sound muted, so the track still
		// switches while muted.
		float volumePref = 1f;

		if (!SoundManager.m_PlaySound)
				volumePref = 0f;

		// If the menu music is already playing, there is no crossfade. From either in-game music
		// state, the current track fades to the main menu music with a duration argument of 2. Any
		// other state falls through with no crossfade.
		switch (SoundManager.m_BgSoundState)
		{
		case CGameSoundManager.eBgSoundState.Menu:
			break;
		case CGameSoundManager.eBgSoundState.Ingame_Intense:
			SoundManager.CrossfadeSounds(SoundType.ingame_music_intense, SoundType.main_menu_music, volumePref, 2f);
			break;
		case CGameSoundManager.eBgSoundState.Ingame_Normal:
			SoundManager.CrossfadeSounds(SoundType.ingame_music_normal, SoundType.main_menu_music, volumePref, 2f);
			break;
		}
		// Set after the switch for every case, so a later entry that starts from Menu skips the
		// crossfade.
		SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Menu;
		
		
		m_bPrefabCreation = false;
		m_fTimer = 0;
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void OnLevelWasLoaded( int a_iLevel )
	{
		base.OnLevelWasLoaded (a_iLevel);
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void OnExit()
	{
		// The model and prefab are destroyed before base.OnExit runs.
		GameUIManager.DestroyOpponenet3DModel();
		
		DestroyPrefab();
		
		base.OnExit();
	}
	
	/*--------------------------------------------------------------------------------------*/

	public override void GameUpdate( float a_fDeltaTime )
	{
		base.GameUpdate(a_fDeltaTime);
	}
	
/*--------------------------------------------------------------------------------------*/

	public override void LateGameUpdate( float a_fDeltaTime )
	{
		base.LateGameUpdate(a_fDeltaTime);
		
		// Fires on the fourth call after entry: the counter goes 1, 2, 3, 4, and 4 > 3 resets the
		// store character and sets the flag.
		if(!m_bCharacterShown)
		{
			m_iCounter += 1;
			
			if(m_iCounter > 3)
			{
				m_iCounter = 0;
				
				m_bCharacterShown = true;
				GameUIManager.ResetMainStoreCharacter();
			}
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void AddAllPagesToUIManagerList()
	{
		base.AddAllPagesToUIManagerList();
		
		if(GameUIManager != null)
		{
			// The page is shown before it is looked up in the active list; the lookup would find
			// nothing before that.
			GameUIManager.ShowMainMenuPage(true);
			page = (CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu );
			
			if(page != null)
			{
				// Registers this state so the page's button clicks come back to the handlers
				// below.
				page.INGUIMainMenuStateCallBack = this;
				// The ad page is shown only when the ad exit status is not NONE, the internet is
				// available and the platform is Android. Every other combination goes straight to
				// ShowMainMenuAfterTipOrAdvertisement.
				if (CGameData.AdMobExitStatus != CGameData.EAdMobExitStatus.NONE)
				{
					if(SuperstarGameFSM.NetworkManager.IsInternetAvailable)
					{
						if (CPlatform.GetAndroidPlatform())
						{
							GameUIManager.ShowAddMobPage();
						}
						else
						{
							ShowMainMenuAfterTipOrAdvertisement();
						}
					}
					else
					{
						ShowMainMenuAfterTipOrAdvertisement();
					}
				}
				else
				{
					ShowMainMenuAfterTipOrAdvertisement();
				}
			}
			else
				CLog.Warn("Main Menu page is NULL___________________ ");
		}
		else
			CLog.Warn("GameUIManager is null");
	}
	
	public void ShowMainMenuAfterTipOrAdvertisement()
	{
		// Looks the page up again instead of using the cached field. When the page is not active,
		// the page display and the A/B callback are skipped.
		CMainMenuPage l_page = ((CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu ));
		if(l_page != null)
		{
			l_page.OnShowMainMenu();
			GameUIManager.ABCallBackMainMenu();
		}
		// Runs whether or not the page was found, so the striker batsman state machine is always
		// initialised.
		SuperstarGameFSM.UserBatting.m_StrikerBatsmanFSM.Initalize();
	}
	
	/*--------------------------------------------------------------------------------------*/
	
	public override void ChangeBat(CCustmizeObject a_object)
	{

		// The base class handles the change first; then the store manager creates the chosen bat.
		base.ChangeBat(a_object);

		StoreManager.InstantiateBat(a_object);
	}

	/*--------------------------------------------------------------------------------------*/
	
	private int GetRandomOpponentIdIndex()
	{
		int l_iIndex = 0;
		
		l_iIndex = CGame.s_random.Next(5);
		
		if ( l_iIndex < 0 && l_iIndex > 5)
		{
			l_iIndex = 0;
		}
		
		return l_iIndex;
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnPlayButtonClicked()
	{
		// Only logs, cancels any pending request and plays a sound; no state transition happens
		// here.
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.PLAY_BUTTON.ToString(),true,false);
		SuperstarGameFSM.CancelAnyExistingRequest();
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnGameModeSelected()
	{
		SuperstarGameFSM.CancelAnyExistingRequest();
		SuperstarGameFSM.CurrentSelectedFriendType = CGameFSM.ECustomFriendstype.None;

		// Default target of 1 for every mode. Only the accept path below overwrites it.
		CGameData.s_iTargetScore = 1; // GameObjective.... 

		CMainMenuPage menuPage	=	(CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu );

		string uplabel = menuPage.m_inputLabel.label.text.ToString();
		// Label text that is empty or not a number leaves the code at 0, and this runs for every
		// mode, not just a typed opponent.
		int nCode = 0;
		int.TryParse(uplabel, out nCode);

		// The menu is hidden before the mode branches, so it stays hidden even when no branch
		// transitions.
		GameUIManager.HideMainMenuPage(false);

		if ( SuperstarGameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.SinglePlayer )
		{
			TransitionTo(CGameState.StateEvents.NGUISinglePlayerObjective);
		}
		else if ( SuperstarGameFSM.CurrentGameMode == CGameFSM.ECurrentGameMode.Multiplayer )
		{
			SuperstarGameFSM.m_currentChallengeMode	= CGameFSM.CurrentChallengeMode.Create;

			// A typed opponent becomes the opponent directly: a label of "42" gives ID 42, name
			// "42" and XP 0, then a new challenge goes to the objective screen.
			if(GameUIManager.InputYourOpponet)
			{
				SuperstarGameFSM.m_currentChallengeMode	= CGameFSM.CurrentChallengeMode.Create;
				
				COpponentData l_opponentData = new COpponentData();
				l_opponentData.iID		= nCode;
				l_opponentData.iXP		= 0;
				l_opponentData.strName	= string.Empty + nCode;
				l_opponentData.strFBName	= string.Empty;
				
				SuperstarGameFSM.SetOpponentData(l_opponentData);

				TransitionTo(CGameState.StateEvents.NGUIObjective);
			}
			else
			{
				// Without a typed opponent, the challenge log decides between accepting a pending
				// challenge and creating a new one.
				List<CChallengeLogData> l_challengeLogList = SuperstarGameFSM.GetChallengeLogList();
				
				int challengeCountFromGetLog = 0;

				if (l_challengeLogList != null)
				{
					for ( int i = 0; i < l_challengeLogList.Count; i++ )
					{
						CChallengeLogData l_record = l_challengeLogList[i];

						// Only the first pending record is taken; the loop breaks after it.
						if ( l_record.State == (int)CChallengesLog.EChallengeState.Pending )
						{
							challengeCountFromGetLog = challengeCountFromGetLog + 1;
							SuperstarGameFSM.m_currentChallengeMode	= CGameFSM.CurrentChallengeMode.Accept;
							SuperstarGameFSM.CurrentChallengeRecordIndex = i;
							
							// The target is one more than the opponent's score: an opponent target
							// of 120 gives a target of 121.
							CGameData.s_iTargetScore = l_record.iOppTarget + 1; // GameObjective....
							
							// The camera goes back to idle before the target screen opens.
							GameUIManager.ArcadeGameListener.m_CameraFSM.TransitionTo(CCameraState.StateEvents.Idle);
							
							// Opponent data is set only when the listener exists; the transition
							// to the target screen happens either way.
							if (GameUIManager.m_Listener != null )
							{
								GameUIManager.HideMainMenuPage(false);
								
								// Reads the same record again through the index just stored, so it
								// matches l_record.
								CChallengeLogData l_logData = SuperstarGameFSM.GetChallengeLogList()[SuperstarGameFSM.CurrentChallengeRecordIndex];
								
								COpponentData l_opponentData = new COpponentData();
								l_opponentData.iID		= l_logData.OpponentId;
								l_opponentData.iXP		= l_logData.OpponentXP;
								l_opponentData.strName	= l_logData.OpponentName;
								l_opponentData.strFBName	= string.Empty;
								
								SuperstarGameFSM.SetOpponentData(l_opponentData); 
							}
							TransitionTo(CGameState.StateEvents.NGUITarget);
							break;
						}
					}
				}

				// No pending record, or a null log, ends in creating a challenge and opening the
				// objective screen.
				if(challengeCountFromGetLog == 0)
				{
					SuperstarGameFSM.m_currentChallengeMode	= CGameFSM.CurrentChallengeMode.Create;
					TransitionTo(CGameState.StateEvents.NGUIObjective);
				}
			}
		}
		else
		{
			// Reached for any mode other than single player or multiplayer; nothing transitions
			// and the menu stays hidden.
			CLog.Warn("EnergyManager is null ...");
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnChallengeInboxButtonClicked()
	{
		
		// The event depends on the return page; any other return page type logs nothing.
		if(ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_MAIN.ToString(),true,false);
		}
		else if(ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_PLAY.ToString(),true,false);
		}
		
		SoundManager.PlaySound(SoundType.menu_mailbox_button);
		SuperstarGameFSM.CancelAnyExistingRequest();
		GameUIManager.ShowChallengesLog();
		// Sets the mailbox flag and clears the refresh flag before the log request;
		// OnRefreshButtonClicked sets them the opposite way.
		SuperstarGameFSM.m_isRefreshClicked = false;
		SuperstarGameFSM.m_isMailBoxClicked = true;
		SuperstarGameFSM.GetChallegeLog();
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_mailbox_button);
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnRefreshButtonClicked()
	{
		SoundManager.PlaySound(SoundType.menu_button_refresh);
		if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.NETWORK_REFRESH_PLAY.ToString(),true,false);
		}
		else if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.NETWORK_REFRESH_MAIN.ToString(),true,false);
		}
		SuperstarGameFSM.CancelAnyExistingRequest();
		SuperstarGameFSM.m_isMailBoxClicked = false;
		SuperstarGameFSM.m_isRefreshClicked = true;
		
		// A user ID of 0 takes the guest setup path instead of fetching the challenge log.
		if(SuperstarGameFSM.UserID == 0)
		{
			SuperstarGameFSM.SetGuestUser();
		}
		else
		{
			SuperstarGameFSM.GetChallegeLog();
		}
		CMainMenuPage l_page = (CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu );
		// Loading feedback starts on both paths. The cast result is used without a null check.
		l_page.startLoadingFeedback();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnSettingsButtonClicked()
	{
		SoundManager.PlayDefaultMenuButtonSound();
		
		// With no UI manager, only the button sound plays.
		if(GameUIManager != null)
		{
			if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
			{
				IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.PLAY_SETTINGS.ToString(),true,false);
			}
			else if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
			{
				IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAIN_SETTINGS.ToString(),true,false);
			}
			SuperstarGameFSM.CancelAnyExistingRequest();
			// Hides the menu and opens the settings panel before the state changes.
			GameUIManager.HideMainMenuPage(false);
			GameUIManager.ShowSettingsPanelFromMainMenu();	
			TransitionTo(CGameState.StateEvents.NGUISettings);
		}
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnLeaderboardButtonClicked()
	{
		if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.LEADERBOARDS_MAIN_MENU.ToString(),true,false);
		}
		else if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.LEADERBOARDS_PLAY_MENU.ToString(),true,false);
		}
		
		SoundManager.PlayDefaultMenuButtonSound();
		SuperstarGameFSM.CancelAnyExistingRequest();
		GameUIManager.HideMainMenuPage(false);
		TransitionTo(CGameState.StateEvents.NGUILeaderBoard);
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnAchievmentButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.PROFILE_CARD.ToString(),true,false);
		SoundManager.PlayDefaultMenuButtonSound();
		SuperstarGameFSM.CancelAnyExistingRequest();
		GameUIManager.HideMainMenuPage(false);
		TransitionTo(CGameState.StateEvents.NGUIProfileCard);
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnBackButtonClicked()
	{
		SoundManager.BackButtonSound();
		CMainMenuPage l_page = (CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu );
		if(l_page != null)
		{
			CLog.Add("page.cangoback " + l_page.cangoback); 
			// Nothing happens unless the page allows going back.
			if(l_page.cangoback)
			{
				
				if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
				{
					// On the tutorial-completion return type, back stops analytics, removes the
					// banner and runs the home-key handler instead of moving between menu pages.
					IXVANIAFlurryAnalyticsManager.StopFlurry();
	                GameUIManager.DestroyBanner();
					IXVANIAFlurryAnalyticsManager.OnHomeKeyPressed();
				}
				else if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
				{
					l_page.GotoMainMenu();
				}
				else if( m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.GameTypeSelection )
				{
					// The other icons are shown again before returning to mode selection.
					l_page.showOtherIcons();
					l_page.GotoModeSelection();
				}
			}
		}
		else
		{
			CLog.Warn("Main menu page on back button clicked");
		}

	}

	/*--------------------------------------------------------------------------------------*/
	
	public override void DeviceBackButtonPressed()
	{
		base.DeviceBackButtonPressed();

		// When a tagged error popup object exists, ErrorPopupOk is called but the method does not
		// return, so the checks below still run.
		GameObject[] s = GameObject.FindGameObjectsWithTag("ErrorPopupScreen");
		
		if(s.Length > 0)
		{
			SuperstarGameFSM.ErrorPopupOk();
		}

		
		// From here the checks run in a fixed order, and the first active page that matches
		// handles the key and returns.
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
		{
			CLog.Add("calling ErrorPopupOk.....");
			SuperstarGameFSM.ErrorPopupOk();
			return ;
		}
		
		{
			// When an additive scene was closed, the back key ends there.
			bool isCloseAdCalled = CloseAdditiveScene();
			if(isCloseAdCalled)
			{
				return;
			}
		}

		
		// The tip, ad and in-app loader pages take the back key with no action.
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen))
		{
			return;
		}
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddMob))
		{
			return;
		}
		
		CLog.Add("near InAppLoader");
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader))
		{
			return;
		}
		
		CLog.Add("near InAppPurchase");
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase))
		{
			// The purchase page, level-up page and quit page are each closed by their own action.
			GameUIManager.HideInAppPurchasePage();
			return;
		}
		
		CLog.Add("near GenericLevelUp");
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.GenericLevelUp))
		{
			GameUIManager.GenericLevelUpOkButtonClicked();
			return;
		}
		
		CLog.Add("near QuitGame");
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.QuitGame))
		{
			GameUIManager.HideQuitGamePage();
			return;
		}
		
		CLog.Add("near OnBackButtonClicked");
		// Reached only when no popup, scene or page above matched.
		OnBackButtonClicked();		//for clicking the back button on main menu
						
	}

	/*--------------------------------------------------------------------------------------*/
	
	internal override void TransitionScreenDestroyed()
	{
		base.TransitionScreenDestroyed();
	}

	/*--------------------------------------------------------------------------------------*/
	
	public void OnStoreButtonClicked()
	{
		if(ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_MAIN.ToString(),true,false);
		}
		else if(ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_PLAY.ToString(),true,false);
		}
		// During the store tutorial an extra tutorial event is logged on top of the return-page
		// event.
		if(CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_STORE_SCREEN.ToString(),true,false);
		SoundManager.PlayDefaultMenuButtonSound();
		SuperstarGameFSM.CancelAnyExistingRequest();
		GameUIManager.HideMainMenuPage(false);
		GameUIManager.ActivateCharacter(false);

		// The loading type is set before the transition so the loading state knows this is a store
		// sync; the download starts after the transition.
		GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.StoreSync);
		TransitionTo(CGameState.StateEvents.NGUILoading);
		GameUIManager.DownloadStoreItems();
	}

	/*---------- changed v1.4 -------------------------------------------------------------------------*/
	
	public void OnSinglePlayButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SINGLE_PLAYER.ToString(),true,false);
		// Relies on the page cached by AddAllPagesToUIManagerList.
		page.GotoGameModeSelection();
	}

	public void OnMultiPlayerButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_PLAYER.ToString(),true,false);
		SoundManager.PlayDefaultMenuButtonSound();
		SuperstarGameFSM.CancelAnyExistingRequest();
	
		// When online, the game switches to limited-ball multiplayer and runs the shared mode
		// logic; when offline, it goes back to game-mode selection.
		if (SuperstarGameFSM.NetworkManager.IsInternetAvailable)
		{
			SuperstarGameFSM.m_SwitchToGameState = CGameState.StateEvents.LimitedBall;

			SuperstarGameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.Multiplayer;

			OnGameModeSelected();
		}
		else
		{
			CMainMenuPage l_page = (CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu );
			l_page.GotoGameModeSelection();
		}
	}

	public void OnArcadeButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.ARCADE.ToString(),true,false);
		SoundManager.PlaySound(SoundType.game_initiate);
		// Arcade and infinite differ only in their event and the switch state: LimitedBall here,
		// Endless below. In both, the game opens before the mode is set to single player.
		SuperstarGameFSM.m_SwitchToGameState = CGameState.StateEvents.LimitedBall;
		GameUIManager.ActivateCharacter(false);
		GameUIManager.HideMainMenuPage(false);
		
		// for offline...
		GameUIManager.OpenGame();
		SuperstarGameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.SinglePlayer;
	}
	
	public void OnInfiniteButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.INFINITE.ToString(),true,false);
		SoundManager.PlaySound(SoundType.game_initiate);
		SuperstarGameFSM.m_SwitchToGameState = CGameState.StateEvents.Endless;
		GameUIManager.ActivateCharacter(false);
		GameUIManager.HideMainMenuPage(false);
		
		// for offline...
		GameUIManager.OpenGame();
		SuperstarGameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.SinglePlayer;
	}

	/*---------- changed v1.4 -------------------------------------------------------------------------*/
	
	public void OnAddCoinsButtonClicked()
	{
	}

	public void OnAddCashButtonClicked()
	{
		// The purchase page opens before the event is logged.
		GameUIManager.ShowInAppPurchasePage();
		
		if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.TutotialCompletion)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.DIAMOND_ADD_MAIN_MENU.ToString(),true,false);
		}
		else if(m_ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
		{
			IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.DIAMOND_ADD_PLAY_MENU.ToString(),true,false);
		}
		
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
		CLog.Add("Adding Cash");
	}

	public void StartLoadingFeedback ()
	{
		GameUIManager.ShowLoadingFeedbackPage();
	}
	
	public void StopLoadingFeedback () 
	{
	}
	
	public void ActivateNetworkOnOffMessage( string a_Desc)
	{
		// Passes the text to the network on/off page; the cast result is used without a null
		// check.
		CNetworkOnOffPage l_page = (CNetworkOnOffPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.NetworkOnOff );
		l_page.AssignDescriptionText(a_Desc);
	}
	
	public void OnObjectiveStartClicked()
	{
		GameUIManager.OnObjectiveStartClicked();
	}
	
	public void PlayButtonDefaultSound()
	{
		SoundManager.PlayDefaultMenuButtonSound();
	}
	
	public override void FillUpdatedCoinsCashData()
	{
		base.FillUpdatedCoinsCashData();
				
		CLog.Add("FillUpdatedCoinsCashData in main menu:");
		CMainMenuPage l_page = (CMainMenuPage)GameUIManager.GetNguiPageFromActiveListByType( CNguiPage.ENguiPageType.MainMenu );
		// After the base update, the menu page redraws its cash and coin values.
		l_page.ShowUpdatedCashCoinsValue();
	}

	public void OnCharacterClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.CHAR_ROTATE_MAIN_MENU.ToString(),true,false);
	}

	public void OnFbLikeButtonClicked()
	{
		CLog.Add("OnFbLikeButtonClicked");
		// Opens a fixed web page in the system browser.
		Application.OpenURL("http://www.studio.example/privacy");
	}

/*---------- changed v1.4 -------------------------------------------------------------------------*/
	
	enum ePageState
	{
		None,
		TipScreen,
		Normal
	}
}
