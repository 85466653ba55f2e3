// J3, J4, J5, J31 and J36 to J40 of the jobs: the pages as the start builds them (their handler
// prefabs and additive scenes from Data/Pages.txt), pressed through their button methods, reaching
// their states.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the game's NGUI pages with the messages their buttons send, on a game of its
/// own under its own save folder name. The using block disposes it, which unhooks the log handler
/// and resets the target score static.
/// </summary>
public class PagesTests
{
	/// <summary>
	/// Builds a game and runs it to the main menu with its opening animation over, so menu buttons
	/// can be pressed at once. With a_bTutorialDone false the player is new (TutorialStatus 0), and
	/// Play then behaves differently. The caller owns the returned game and disposes it.
	/// </summary>
	private static CPagesTestGame AtMainMenu(string a_strName, bool a_bTutorialDone = true)
	{
		CPagesTestGame l_game = new CPagesTestGame(a_strName, a_bTutorialDone);
		l_game.ToMainMenu();
		return l_game;
	}

	/// <summary>
	/// Play, then Arcade: the tip screen, then the arcade match with its HUD.
	/// </summary>
	private static void StartArcade(CPagesTestGame a_game)
	{
		// Play and the mode button both go to the MainMenu page with no frame between them. The
		// mode choice is answered by the same page.
		a_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
		a_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnArcadeButtonClicked");
		// A settle of 0 lets the HUD wait start as soon as the state changes. The tip screen is
		// still fading out at that point, which is why the next wait is needed.
		a_game.RunTo(CGameState.StateEvents.LimitedBall, 5f, 0f);
		// Callers press the HUD or read its parts next, so this waits until the HUD is shown and
		// the tip screen is gone, for up to 10 s.
		a_game.RunUntil(() => a_game.Shown(CNguiPage.ENguiPageType.InGameHud) && !a_game.Shown(CNguiPage.ENguiPageType.TipScreen), "HUD without tip screen", 10f);
	}

	[Fact]
	public void J3_AHandlersTemplatesAreShownAndHiddenByTypeAndGoWithTheirState()
	{
		using (CPagesTestGame l_game = AtMainMenu("j3-pages"))
		{
			CGameUIManager l_ui = l_game.UI;
			// Kept so that, after the state change, the clone can be checked against null. Unity's
			// == treats a destroyed object as null.
			CMainMenuPage l_menu = l_game.Page<CMainMenuPage>(CNguiPage.ENguiPageType.MainMenu);
			// A clone of the handler's template, named after its type, under the pages' root,
			// joined to its state.
			Assert.Equal("MainMenu", l_menu.name);
			// Shown pages are parented directly under the manager's root object.
			Assert.Same(l_ui.m_RootOfAllPage.transform, l_menu.transform.parent);
			// The shown page is a clone, so it is not in m_lstNguiPages. The next assert finds the
			// template of the same type there instead.
			Assert.DoesNotContain(l_menu, l_ui.m_lstNguiPages);
			Assert.Contains(l_ui.m_lstNguiPages, a_page => a_page.m_NguiPageType == CNguiPage.ENguiPageType.MainMenu);
			// Reference equality: the page's callback field holds the FSM's current state object
			// itself.
			Assert.Same(l_game.FSM.CurrentState, l_menu.INGUIMainMenuStateCallBack);

			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnSettingsButtonClicked");
			// The state change is only checked after one frame has run.
			l_game.Game.Step();

			Assert.Equal(CGameState.StateEvents.NGUISettings, l_game.State);
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.MainMenu));
			// True only if the clone was destroyed, not merely hidden, because of Unity's == on
			// destroyed objects.
			Assert.True(l_menu == null);
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.Settings));
			// The main menu's handler went with its state, and its templates with it.
			Assert.DoesNotContain(l_ui.m_lstNguiPages, a_page => a_page.m_NguiPageType == CNguiPage.ENguiPageType.MainMenu);
			// The Settings template took its place, so the template list follows the current
			// state.
			Assert.Contains(l_ui.m_lstNguiPages, a_page => a_page.m_NguiPageType == CNguiPage.ENguiPageType.Settings);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J3_AnAdditiveOverlayIsListedAndTheBackKeyClosesIt()
	{
		using (CPagesTestGame l_game = AtMainMenu("j3-overlay"))
		{
			// The overlay is opened by calling the manager directly, and one frame is run before
			// checking.
			l_game.UI.ShowQuitGame();
			l_game.Game.Step();

			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.QuitGame));
			// m_lstAdditivePages holds one tag name per open overlay. Exactly one QuitGame entry
			// means it was opened once.
			Assert.Equal(new[] { CGameUIManager.AdditiveTagName.QuitGame }, l_game.UI.m_lstAdditivePages.ToArray());
			// The overlay's objects carry the QuitGame tag. A single one shows that no second copy
			// was loaded.
			Assert.Single(GameObject.FindGameObjectsWithTag("QuitGame"));

			// Escape is held for one frame and released for the next.
			l_game.BackKey();

			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.QuitGame));
			Assert.Empty(l_game.UI.m_lstAdditivePages);
			Assert.Empty(GameObject.FindGameObjectsWithTag("QuitGame"));
			// The overlay's own templates went with its scene.
			Assert.DoesNotContain(l_game.UI.m_lstNguiPages, a_page => a_page.m_NguiPageType == CNguiPage.ENguiPageType.QuitGame);
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.MainMenu));
			// Closing the overlay leaves the main menu state as it was.
			Assert.Equal(CGameState.StateEvents.NGUIMainMenu, l_game.State);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J4_ArcadeGoesThroughTheTipScreenIntoTheMatchAndItsEndBackToTheMainMenu()
	{
		using (CPagesTestGame l_game = AtMainMenu("j4"))
		{
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnArcadeButtonClicked");

			// Checked without running a frame: the tip screen replaces the menu within the Arcade
			// press itself.
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.TipScreen));
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.MainMenu));
			// Arcade sets a 30-ball session before the match state is reached.
			Assert.Equal(CGameData.eGameSessionTimer.balls30, CGameData.s_GameSessionTimer);
			l_game.RunTo(CGameState.StateEvents.LimitedBall, 5f, 0f);
			Assert.Equal(CGameFSM.ECurrentGameMode.SinglePlayer, l_game.FSM.CurrentGameMode);
			l_game.RunUntil(() => !l_game.Shown(CNguiPage.ENguiPageType.TipScreen), "the tip screen faded out", 10f);
			CInGameHudPage l_hud = l_game.Page<CInGameHudPage>(CNguiPage.ENguiPageType.InGameHud);
			Assert.NotNull(l_hud);
			// The HUD's callback is the match's current state object.
			Assert.Same(l_game.FSM.CurrentState, l_hud.m_INGUIInGameHudStateCallBack);
			// The manager keeps a direct reference to the same HUD clone.
			Assert.Same(l_hud, l_game.UI.m_InGameHudPage);
			// The striker bats with a clone of the equipped character (the menu's went with the menu).
			Assert.True(l_game.FSM.UserBatting.m_StrikerBatsmanFSM.CurrentBatsman != null);

			// The session's end: the result screen, and its OK back to the main menu.
			l_game.FSM.GetCurrentGameMode().SetValuesForGameEnd();
			// The session was ended directly rather than by playing its balls. The default 0.5 s
			// settle follows the state change.
			l_game.RunTo(CGameState.StateEvents.NGUISinglePlayerResult, 5f);
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.InGameHud));
			// Its store bubble pops up and, after its time, goes again.
			SinglePlayerResultPage l_result = l_game.Page<SinglePlayerResultPage>(CNguiPage.ENguiPageType.SinglePlayerResult);
			// The store bubble is visible right after the result screen appears.
			Assert.True(l_result.m_storebubble.gameObject.activeSelf);
			// Waits the bubble's own time plus a 0.6 s margin, so a bubbleWaitTime of 3 waits 3.6
			// s.
			l_game.Game.Wait(l_result.bubbleWaitTime + 0.6f);
			Assert.False(l_result.m_storebubble.gameObject.activeSelf);
			l_game.Press(CNguiPage.ENguiPageType.SinglePlayerResult, "OnOkButtonClicked");
			// ToMainMenu is used because it also skips a daily bonus if one comes and waits for
			// the menu's animation.
			l_game.ToMainMenu();

			// Only these two pages, in this order and by their clone names, so nothing of the
			// match or result is left.
			Assert.Equal(new[] { "CommonBackground", "MainMenu" }, ActivePages(l_game));
			// The match's gameplay prefab went with it: a second match has one.
			StartArcade(l_game);
			// Across all scene objects, exactly one has a CGameplayInstantiator after the second
			// start, so the first match's was destroyed.
			Assert.Single(Engine.SceneObjects, a_object => a_object.GetComponent<CGameplayInstantiator>() != null);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J4_TheMenuStaysUntilTheTipScreenHasFadedIn()
	{
		using (CPagesTestGame l_game = AtMainMenu("j4-fade"))
		{
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
			// Infinite instead of Arcade, which leads to the Endless state.
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnInfiniteButtonClicked");
			// Taken right after the press, before any time passes.
			CTipScreenPage l_tip = l_game.Page<CTipScreenPage>(CNguiPage.ENguiPageType.TipScreen);

			// 0.5 s of fade in (m_timer).
			l_game.Game.Wait(0.4f);
			// At 0.4 s the fade is not done: the state is still the main menu and alpha is below
			// 1.
			Assert.Equal(CGameState.StateEvents.NGUIMainMenu, l_game.State);
			Assert.True(l_tip._alpha < 1f);
			l_game.Game.Wait(0.3f);
			// 0.4 + 0.3 = 0.7 s is past the fade, so by now the state has moved on to the match.
			Assert.Equal(CGameState.StateEvents.Endless, l_game.State);
			// Infinite sets a five-wicket session.
			Assert.Equal(CGameData.eGameSessionTimer.wickets5, CGameData.s_GameSessionTimer);
			Assert.Equal(CTipScreenPage.EFadeState.FadeInComplete, l_tip.m_currentFadeState);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J4_TheTipScreenLeadsBackToTheMainMenuWhenItIsAskedFor()
	{
		using (CPagesTestGame l_game = AtMainMenu("j4-back"))
		{
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnSettingsButtonClicked");
			l_game.Game.Step();
			// Set directly before the close, so that closing the settings goes through the tip
			// screen.
			l_game.UI.m_bShowTipScreenForMainMenuTransition = true;
			l_game.Press(CNguiPage.ENguiPageType.Settings, "OnCloseSettingsPanel");

			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.TipScreen));
			// Right after the close the tip screen is up, but the state has not changed yet.
			Assert.Equal(CGameState.StateEvents.NGUISettings, l_game.State);
			l_game.RunTo(CGameState.StateEvents.NGUIMainMenu, 2f, 0f);
			l_game.RunUntil(() => !l_game.Shown(CNguiPage.ENguiPageType.TipScreen), "the tip screen faded out", 5f);
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.MainMenu));
			// The transition sets the flag back to false once it has been used.
			Assert.False(l_game.UI.m_bShowTipScreenForMainMenuTransition);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J5_PauseResumeAndQuitToTheMainMenu()
	{
		using (CPagesTestGame l_game = AtMainMenu("j5"))
		{
			StartArcade(l_game);

			l_game.Press(CNguiPage.ENguiPageType.InGameHud, "PauseButtonPressed");
			// The pause is only checked after one frame.
			l_game.Game.Step();
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.PauseMenu));
			// Pausing sets both time and sound to zero.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, AudioListener.volume);

			l_game.Press(CNguiPage.ENguiPageType.PauseMenu, "OnResumeButtonClicked");
			l_game.Game.Step();
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.PauseMenu));
			// The pause menu leaves no overlay entry behind once it closes.
			Assert.Empty(l_game.UI.m_lstAdditivePages);
			Assert.Equal(1f, Time.timeScale);
			// Resuming puts both back to 1.
			Assert.Equal(1f, AudioListener.volume);

			l_game.Press(CNguiPage.ENguiPageType.InGameHud, "PauseButtonPressed");
			l_game.Game.Step();
			// Its settings button opens the settings, whose close leads back to it.
			l_game.Press(CNguiPage.ENguiPageType.PauseMenu, "OnPauseButtonClicked");
			l_game.Game.Step();
			// The pause menu is hidden while the settings page is shown over it.
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.PauseMenu));
			l_game.Press(CNguiPage.ENguiPageType.Settings, "OnCloseSettingsPanel");
			l_game.Game.Step();
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.Settings));
			// The match state is kept throughout, and time stays at 0 because the game is still
			// paused.
			Assert.Equal(CGameState.StateEvents.LimitedBall, l_game.State);
			Assert.Equal(0f, Time.timeScale);
			l_game.Press(CNguiPage.ENguiPageType.PauseMenu, "OnQuitGameButtonClicked");
			// Quitting runs to the menu with the default 0.5 s settle.
			l_game.RunTo(CGameState.StateEvents.NGUIMainMenu, 5f);

			// Leaving from the pause restores the time scale, and the FSM no longer has a game
			// mode.
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(CGameFSM.ECurrentGameMode.None, l_game.FSM.CurrentGameMode);
			Assert.Equal(new[] { "CommonBackground", "MainMenu" }, ActivePages(l_game));
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void TheHudsCoinMultiplierSlidesOutAndBackInWithTheNewValue()
	{
		using (CPagesTestGame l_game = AtMainMenu("hud-multiplier"))
		{
			StartArcade(l_game);
			CCoinMultiplierDisplay l_display = l_game.Page<CInGameHudPage>(CNguiPage.ENguiPageType.InGameHud).m_CoinMultiplierDisplay;

			// The first value shows at once.
			l_display.SetValues(1);
			Assert.Equal("multiplier_1", l_display.m_MultiplierSprite.spriteName);
			l_display.SetValues(2);
			// The new image comes when the slide out has ended (its tweener's callback).
			Assert.Equal("multiplier_1", l_display.m_MultiplierSprite.spriteName);
			// Waits the tween's duration plus 0.1 s, so a 0.5 s tween waits 0.6 s.
			l_game.Game.Wait(l_display.m_tweener.duration + 0.1f);
			Assert.Equal("multiplier_2", l_display.m_MultiplierSprite.spriteName);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J5_TheQuitGameScreenContinuesOrQuits()
	{
		using (CPagesTestGame l_game = AtMainMenu("j5-quit"))
		{
			// Fetched from the same GetInstance registry as the UI manager.
			CDownloadManager l_downloads = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
			l_game.UI.ShowQuitGame();
			l_game.Game.Step();
			l_game.Press(CNguiPage.ENguiPageType.QuitGame, "OnContinueButtonClicked");
			l_game.Game.Step();
			// Continue closes the overlay after one frame.
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.QuitGame));

			l_game.UI.ShowQuitGame();
			l_game.Game.Step();
			// An entry is added under the key "bundle0", with a null first argument, so that the
			// dictionary has something in it before the quit.
			l_downloads.dictAssetBundleRefs["bundle0"] = new CDownloadedAssetBundleRef(null, 0, CDownloadedAssetBundleRef.EBundleType.EquipItem);
			// No frame is run after this press: the unloading happens within the press itself.
			l_game.Press(CNguiPage.ENguiPageType.QuitGame, "OnQuitButtonClicked");

			// Leaving the game unloads what was downloaded; the rest is the phone's (home key).
			Assert.Empty(l_downloads.dictAssetBundleRefs);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J36_SettingsChangeSoundGraphicsRadarAndTutorialAndCloseToTheMainMenu()
	{
		using (CPagesTestGame l_game = AtMainMenu("j36"))
		{
			// s_TimerOption is a static that outlives this game, and Dispose resets only the
			// target score, so it is restored in finally even if an assert fails.
			try
			{
				l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnSettingsButtonClicked");
				l_game.Game.Step();
				CSettingsPage l_settings = l_game.Page<CSettingsPage>(CNguiPage.ENguiPageType.Settings);
				// Reference equality with the FSM's current state object.
				Assert.Same(l_game.FSM.CurrentState, l_settings.m_INGUISettingsStateCallBack);

				CGameSoundManager l_sound = LORROTEC.CGameManager.GetInstance<CGameSoundManager>();
				l_game.Press(CNguiPage.ENguiPageType.Settings, "SoundButtonClicked");
				// One press turns sound off and updates the label to match.
				Assert.False(l_sound.m_PlaySound);
				Assert.Equal("OFF", l_settings.m_LblSound.text);

				// High quality asks first, on the graphics warning popup.
				l_game.Press(CNguiPage.ENguiPageType.Settings, "QLowButtonClicked");
				// Low is chosen first, then High, and one frame is run. High hides the settings
				// and leaves quality at 0 until the warning is answered.
				l_game.Press(CNguiPage.ENguiPageType.Settings, "QHighButtonClicked");
				l_game.Game.Step();
				Assert.False(l_settings.gameObject.activeSelf);
				Assert.Equal(0, l_game.UI.QualitySelected);
				// Continue on the warning popup applies quality 2 and shows the settings again.
				l_game.Press(CNguiPage.ENguiPageType.ErrorPopUp, "ContinueButtonClicked");
				l_game.Game.Step();
				Assert.Equal(2, l_game.UI.QualitySelected);
				Assert.True(l_settings.gameObject.activeSelf);
				Assert.False(l_game.Shown(CNguiPage.ENguiPageType.ErrorPopUp));

				// "Option_3" is passed as the message's string argument, and the page maps it to
				// Option3.
				l_game.Press(CNguiPage.ENguiPageType.Settings, "OnRadarTypeSelectionChange", "Option_3");
				Assert.Equal(CGameData.s_eTimerOption.Option3, CGameData.s_TimerOption);
				l_game.Press(CNguiPage.ENguiPageType.Settings, "OnTutorialOnOffClicked");
				// The first press sets Completed and changes the label to TURN ON.
				Assert.Equal(CGameData.eTutorialStatus.Completed, CGameData.TutorialStatus);
				Assert.Equal("TURN ON", l_settings.m_LblTutorialOnOff.text);
				l_game.Press(CNguiPage.ENguiPageType.Settings, "OnTutorialOnOffClicked");
				// The second press goes the other way, back to the in-game tutorial.
				Assert.Equal(CGameData.eTutorialStatus.InGameTutorial, CGameData.TutorialStatus);

				l_game.Press(CNguiPage.ENguiPageType.Settings, "OnCloseSettingsPanel");
				// Closing the settings returns to the main menu within 2 s.
				l_game.RunTo(CGameState.StateEvents.NGUIMainMenu, 2f, 0f);
				Assert.False(l_game.Shown(CNguiPage.ENguiPageType.Settings));
				l_game.AssertNoErrors();
			}
			finally
			{
				// Puts the radar timer option back for later tests.
				CGameData.s_TimerOption = CGameData.s_eTimerOption.Option1;
			}
		}
	}

	[Fact]
	public void J37_TheTutorialPageLeadsTheTutorialMatchsFirstBallsUpToTheStopButton()
	{
		// A new player, so Play leads into the tutorial match.
		using (CPagesTestGame l_game = AtMainMenu("j37-steps", false))
		{
			TutorialToItsStopButton(l_game);

			// A last tap closes the page, and the match goes on.
			l_game.Press(CNguiPage.ENguiPageType.TutorialScreen, "OnScreenTap");
			// One frame after the last tap the page is gone, and the state stays Endless.
			l_game.Game.Step();
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.TutorialScreen));
			Assert.Equal(CGameState.StateEvents.Endless, l_game.State);
			l_game.AssertNoErrors();
		}
	}

	/// <summary>
	/// A new player's Play goes straight into the tutorial match; its page's screens are played
	/// through their own methods and callbacks up to the last one, with the stop button.
	/// </summary>
	private static void TutorialToItsStopButton(CPagesTestGame a_game)
	{
		// With a new player, Play alone starts the match; no mode button is pressed.
		a_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
		a_game.RunTo(CGameState.StateEvents.Endless, 5f, 0f);
		Assert.Equal(CGameFSM.CurrentChallengeMode.Tutorial, a_game.FSM.m_currentChallengeMode);
		// Kept to read the hit region once the player has swung.
		CGame l_match = a_game.FSM.GetCurrentGameMode();

		// Once the tip screen has gone, the tutorial page over the match (with the match's sling),
		// whose first ball is bowled by itself.
		a_game.RunUntil(() => a_game.Shown(CNguiPage.ENguiPageType.TutorialScreen), "the tutorial page", 10f);
		CTutorialPage l_page = a_game.Page<CTutorialPage>(CNguiPage.ENguiPageType.TutorialScreen);
		CInGameHudPage l_hud = a_game.Page<CInGameHudPage>(CNguiPage.ENguiPageType.InGameHud);
		Assert.False(a_game.Shown(CNguiPage.ENguiPageType.TipScreen));
		Assert.NotNull(a_game.UI.m_SlingUI);
		// The constructor set IdleState, so this shows the tutorial has moved on to its first
		// bowling screen.
		Assert.Equal(CGameData.eTutorialScreens.FirstBowlingState, CGameData.LastTutorialScreen);
		// The pause button is hidden during the tutorial's early screens and comes back by the
		// stop screen.
		Assert.False(l_hud.m_PauseBtn.gameObject.activeSelf);

		// The ball stops in the perfect zone, and the page's hand shows the sling's pull (hand_02)
		// and release (hand_01) again and again (iTween's callbacks).
		a_game.RunUntil(() => CGameData.LastTutorialScreen == CGameData.eTutorialScreens.SecondSlingDragAndRelease, "the ball stopped", 10f);
		// Once the ball has stopped, time is frozen until the player swings.
		Assert.Equal(0f, Time.timeScale);
		// The hand's sprite must flip to the release within 1 s, then back to the pull within 2 s.
		a_game.RunUntil(() => l_page.m_Hand.spriteName == "hand_01", "the demo's release", 1f);
		a_game.RunUntil(() => l_page.m_Hand.spriteName == "hand_02", "the demo's next pull", 2f);

		// A tap, then the player's own pull and release swing at the waiting ball (its timing read).
		TapAndPull(a_game);
		Input.SetMouseButton(0, false);
		// Letting go of the button is the swing. One frame later time runs again.
		a_game.Game.Step();
		Assert.Equal(1f, Time.timeScale);
		// A non-empty hit region shows that the swing's timing was read.
		Assert.NotEqual(string.Empty, l_match.m_strHitRegion);

		// That ball over, a tap plays the next one; that one over, the stop button.
		a_game.RunUntil(() => CGameData.LastTutorialScreen == CGameData.eTutorialScreens.ThirdWaitForUserActionState, "the tap to play", 10f);
		// A 1.1 s pause before the next tap.
		a_game.Game.Wait(1.1f);
		TapAndPull(a_game);
		// Up to 15 s for the second ball to be played out and the stop screen to come. The button
		// is then released.
		a_game.RunUntil(() => CGameData.LastTutorialScreen == CGameData.eTutorialScreens.FourthGamePlayMode, "the stop screen", 15f);
		Input.SetMouseButton(0, false);
		// The score page of the last ball must be gone within 2 s before the stop screen is
		// checked.
		a_game.RunUntil(() => !a_game.Shown(CNguiPage.ENguiPageType.Score), "the score page gone", 2f);
		Assert.True(l_hud.m_PauseBtn.gameObject.activeSelf);
		// The exact label text, including its embedded newline.
		Assert.Equal("Hit the stop button \n to end Tutorial", l_page.m_LblFeedback.text);
	}

	/// <summary>
	/// A tap on the tutorial page, with the finger held down and pulled down the screen.
	/// </summary>
	private static void TapAndPull(CPagesTestGame a_game)
	{
		// The finger goes down at (400, 300) before the tap message, so the page sees the button
		// held.
		Input.SetMousePosition(new Vector3(400f, 300f, 0f));
		Input.SetMouseButton(0, true);
		a_game.Press(CNguiPage.ENguiPageType.TutorialScreen, "OnScreenTap");
		// Moved to y 100, which is 200 pixels lower, since Unity's screen y grows upward.
		Input.SetMousePosition(new Vector3(400f, 100f, 0f));
		// One frame reads the pull with the button still held. The caller releases it.
		a_game.Game.Step();
	}

	[Fact]
	public void J37_TheTutorialMatchsStopButtonGivesTheRewardAndTheStoreTutorialsPurchaseEndsTheTutorials()
	{
		using (CPagesTestGame l_game = AtMainMenu("j37", false))
		{
			// Coins and cash are read before the tutorial so the reward can be checked as a
			// difference.
			CUserData l_user = l_game.FSM.GetUserData();
			int l_iCoins = l_user.Coins;
			int l_iCash = l_user.Cash;

			TutorialToItsStopButton(l_game);

			// The HUD's pause button is the tutorial's stop; it closes the tutorial page too.
			l_game.Press(CNguiPage.ENguiPageType.InGameHud, "PauseButtonPressed");
			l_game.Game.Step();
			// The pause press closes the tutorial page within one frame.
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.TutorialScreen));
			CTutorialEndScreen l_end = l_game.Page<CTutorialEndScreen>(CNguiPage.ENguiPageType.TutorialEndScreen);
			// The end screen's continue button is hidden at first.
			Assert.False(l_end.m_ContinueBtn.gameObject.activeSelf);
			l_game.Game.Wait(2.1f);
			// After 2.1 s the continue button has appeared.
			Assert.True(l_end.m_ContinueBtn.gameObject.activeSelf);
			l_game.Press(CNguiPage.ENguiPageType.TutorialEndScreen, "OnContinueBtnClicked");
			l_game.RunTo(CGameState.StateEvents.NGUIMainMenu, 5f);

			// The reward is 3200 coins and 100 cash on top of the starting amounts.
			Assert.Equal(l_iCoins + 3200, l_user.Coins);
			Assert.Equal(l_iCash + 100, l_user.Cash);
			Assert.Equal(CGameData.eTutorialStatus.StoreTutorial, CGameData.TutorialStatus);
			// The store tutorial is also saved in PlayerPrefs, as 1.
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialStatus"));
			// In the store tutorial Play waits; the store is the way on.
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
			// Play does nothing in this state: no state change and no tip screen.
			Assert.Equal(CGameState.StateEvents.NGUIMainMenu, l_game.State);
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.TipScreen));

			// In the store only the Splitter answers; its purchase, the popup closed, leaves the
			// buy page's tutorial back button, which leads to the main menu with the tutorials done.
			CNewStorePage l_store = StoreTests.OpenStore(l_game);
			StoreTests.TapItem(l_game, l_store, 9001);
			// The first item tapped opens no buy page.
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.BuyStoreItem));
			StoreTests.TapItem(l_game, l_store, 9004);
			// The second item's purchase succeeds with the message naming Splitter.
			Assert.Equal("You have successfully purchased Splitter", StoreTests.Buy(l_game));
			Assert.True(l_game.Page<CBuyStoreItem>(CNguiPage.ENguiPageType.BuyStoreItem).m_TutorialBackBtn.activeSelf);
			// The tutorial back button is only shown after that purchase and is pressed next.
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnTutorialBackButtonClicked");
			l_game.ToMainMenu();

			Assert.Equal(CGameData.eTutorialStatus.Completed, CGameData.TutorialStatus);
			Assert.False(CGameData.JustPurchasedInTutorial);
			// The tutorial is complete, and PlayerPrefs holds 2, the same value the constructor
			// uses for a player past the tutorial.
			Assert.Equal(2, PlayerPrefs.GetInt("TutorialStatus"));
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnSettingsButtonClicked");
			// Settings can now be reached from the menu within 2 s.
			l_game.RunTo(CGameState.StateEvents.NGUISettings, 2f, 0f);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J38_TheSendChallengeScreenSendsTheMatchScoreToTheOpponent()
	{
		using (CPagesTestGame l_game = AtMainMenu("j38"))
		{
			// Runs to the match state against the objective screen's opponent.
			StartChallenge(l_game);
			// The score is set directly before the session is ended, so the target can be checked
			// on the server.
			l_game.FSM.GetCurrentGameMode().m_TotalScore = 42;
			l_game.FSM.GetCurrentGameMode().SetValuesForGameEnd();
			l_game.RunTo(CGameState.StateEvents.NGUISendChallenge, 5f);
			CSendChallengePage l_page = l_game.Page<CSendChallengePage>(CNguiPage.ENguiPageType.SendChallenge);
			// Reference equality with the FSM's current state object.
			Assert.Same(l_game.FSM.CurrentState, l_page.m_INGUISendChallengeStateCallBack);
			// The opponent's ID is read while still on this page, before leaving for the menu.
			int l_iOpponent = l_game.FSM.GetOpponentData().iID;

			l_game.Press(CNguiPage.ENguiPageType.SendChallenge, "OnSendChallengeButtonClicked");
			l_game.ToMainMenu();

			// The server holds exactly one challenge, and Assert.Single returns it.
			GameServer.ServerChallenge l_challenge = Assert.Single(l_game.Game.Server.Challenges);
			Assert.Equal(l_game.FSM.UserID, l_challenge.Uid);
			Assert.Equal(l_iOpponent, l_challenge.OppUid);
			Assert.Equal(42, l_challenge.Target);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J31_AChallengeThatRunsOutWhileTheInboxIsOpenLeavesOneRowPerChallenge()
	{
		using (CPagesTestGame l_game = AtMainMenu("j31-expired"))
		{
			// Two incoming challenges for this player are added to the server before the inbox
			// opens.
			l_game.Game.Server.AddChallenge(9002, l_game.FSM.UserID, 30);
			l_game.Game.Server.AddChallenge(9003, l_game.FSM.UserID, 40);
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnChallengeInboxButtonClicked");
			// Waits until the FSM's log list exists and holds both challenges.
			l_game.RunUntil(() => l_game.FSM.GetChallengeLogList() != null && l_game.FSM.GetChallengeLogList().Count == 2, "the challenge log", 10f);
			// One more frame is run after the log arrives, before its rows are read.
			l_game.Game.Step();

			// The first challenge's day runs out; the inbox tab is shown again.
			l_game.FSM.GetChallengeLogList()[0].StartTime -= 24 * 60 * 60;
			// The first challenge's start was moved back 24 * 60 * 60 = 86400 s, and pressing the
			// tab rebuilds the rows.
			l_game.Press(CNguiPage.ENguiPageType.ChallengeLog, "OnIncomingChallengesSmallClick");
			// The true argument includes inactive rows, so hidden leftovers would be counted too.
			CChallengeRecord[] l_rows = l_game.Page<CChallengeInboxPage>(CNguiPage.ENguiPageType.ChallengeLog).RootGrid.GetComponentsInChildren<CChallengeRecord>(true);
			// Exactly one row is left, and its RecordID is 1.
			Assert.Equal(1, Assert.Single(l_rows).RecordID);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J38_AnAnsweredChallengesWinLoseScreenStaysForItsButtons()
	{
		using (CPagesTestGame l_game = AtMainMenu("j38-winlose"))
		{
			l_game.Game.Server.AddChallenge(9002, l_game.FSM.UserID, 30);
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnChallengeInboxButtonClicked");
			// This time the log must hold exactly one challenge.
			l_game.RunUntil(() => l_game.FSM.GetChallengeLogList() != null && l_game.FSM.GetChallengeLogList().Count == 1, "the challenge log", 10f);
			l_game.Game.Step();
			// A row's message is sent straight to the row object, since Press only reaches pages.
			l_game.Page<CChallengeInboxPage>(CNguiPage.ENguiPageType.ChallengeLog).GetComponentsInChildren<CChallengeRecord>(true)[0].gameObject.SendMessage("OnChallengeRecordButtonClicked");
			l_game.RunTo(CGameState.StateEvents.NGUITarget, 5f);
			l_game.Press(CNguiPage.ENguiPageType.Target, "OnContinueButtonClicked");
			l_game.RunTo(CGameState.StateEvents.LimitedBall, 5f, 0f);
			// Waits until the HUD is shown and the tip screen is gone, as in StartArcade.
			l_game.RunUntil(() => l_game.Shown(CNguiPage.ENguiPageType.InGameHud) && !l_game.Shown(CNguiPage.ENguiPageType.TipScreen), "HUD without tip screen", 10f);

			// The last of the session's 30 balls, left alone: its score page ends the match.
			typeof(CLimitedBallMode).GetField("m_CurrentBallBowled", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(l_game.FSM.GetCurrentGameMode(), 29);
			// The bowled count was set to 29 through its private field, so this straight pull
			// plays the session's 30th ball.
			CMatchTestGame.Pull(l_game.Game, CMatchTestGame.StraightPull(0.6f));
			// Up to 20 s for the ball and its score page to end the match.
			l_game.RunTo(CGameState.StateEvents.NGUIWinLoose, 20f);
			// The mouse button is released only after the state has been reached.
			Input.SetMouseButton(0, false);

			// The result is sent as the screen shows, and the screen stays for its buttons.
			l_game.RunUntil(() => l_game.Game.Server.Challenges[0].OppTarget != null, "the result on the server", 5f);
			// The winner is the ID the challenge was added under.
			Assert.Equal(9002, l_game.Game.Server.Challenges[0].WinnerUid);
			l_game.Game.Wait(2f);
			// Two seconds later the screen has not moved on by itself.
			Assert.Equal(CGameState.StateEvents.NGUIWinLoose, l_game.State);

			int l_iCash = l_game.FSM.GetUserData().Cash;
			l_game.Press(CNguiPage.ENguiPageType.WinLoose, "OnCoinMultiplayerClicked");
			// Buying the multiplier takes exactly m_CashForBuyingMultiplier from the player's
			// cash.
			Assert.Equal(l_iCash - l_game.FSM.m_CashForBuyingMultiplier, l_game.FSM.GetUserData().Cash);
			l_game.Press(CNguiPage.ENguiPageType.WinLoose, "OnAddRivalClicked");
			l_game.Game.Step();
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.AddRivals));
			l_game.BackKey();
			// The back key closes the rival page and leaves the win/lose screen.
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.AddRivals));
			l_game.Press(CNguiPage.ENguiPageType.WinLoose, "OnReChallengeButtonClicked");
			// Re-challenge leads back to the objective screen.
			l_game.RunTo(CGameState.StateEvents.NGUIObjective, 5f);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J39_TheObjectiveScreenLeadsToFriendSelectionAndBackAndIntoTheMatch()
	{
		using (CPagesTestGame l_game = AtMainMenu("j39"))
		{
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnMultiPlayerButtonClicked");
			l_game.RunTo(CGameState.StateEvents.NGUIObjective, 5f);
			// Multiplayer from the menu sets the challenge mode to Create.
			Assert.Equal(CGameFSM.CurrentChallengeMode.Create, l_game.FSM.m_currentChallengeMode);
			Assert.Same(l_game.FSM.CurrentState, l_game.Page<CObjectivePage>(CNguiPage.ENguiPageType.Objective).m_INGUIObjectiveStateCallBack);

			l_game.Press(CNguiPage.ENguiPageType.Objective, "OnCustomMatchButtonClicked");
			l_game.RunTo(CGameState.StateEvents.NGUIFriendList, 5f);
			// The objective page is gone while the friend list is shown.
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.Objective));
			Assert.Same(l_game.FSM.CurrentState, l_game.Page<CFriendSelectionPage>(CNguiPage.ENguiPageType.FriendsList).m_INGUIFriendSelectionStateCallBack);
			l_game.Press(CNguiPage.ENguiPageType.FriendsList, "OnBackButtonClicked");
			l_game.RunTo(CGameState.StateEvents.NGUIObjective, 5f);

			l_game.Press(CNguiPage.ENguiPageType.Objective, "OnContinueButtonClicked");
			l_game.RunTo(CGameState.StateEvents.LimitedBall, 5f);
			// The FSM records which match state it last started.
			Assert.Equal(CGameState.StateEvents.LimitedBall, l_game.FSM.m_GameModeLastStarted);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J40_TheProfileCardShowsThePlayerAndItsBackReturnsToTheMainMenu()
	{
		using (CPagesTestGame l_game = AtMainMenu("j40"))
		{
			// The message name is spelled as the page spells it.
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnAchievmentButtonClicked");
			// A 0.1 s settle lets the card fill in its labels before they are read.
			l_game.RunTo(CGameState.StateEvents.NGUIProfileCard, 2f, 0.1f);
			CProfileCard l_card = l_game.Page<CProfileCard>(CNguiPage.ENguiPageType.ProfileCard);
			Assert.Same(l_game.FSM.CurrentState, l_card.m_INGUIProfileCardStateCallBack);
			// The level label is the XP object's current level as a string.
			Assert.Equal(l_game.FSM.XPObject.GetCurrentLevel().ToString(), l_card.m_levelValueLabel.text);

			l_game.BackKey();
			// The back key returns to the main menu within 2 s.
			l_game.RunTo(CGameState.StateEvents.NGUIMainMenu, 2f, 0f);
			Assert.False(l_game.Shown(CNguiPage.ENguiPageType.ProfileCard));
			Assert.True(l_game.Shown(CNguiPage.ENguiPageType.MainMenu));
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void AnEmptyLeaderboardSaysSoWithoutItsHeader()
	{
		using (CPagesTestGame l_game = AtMainMenu("leaderboard"))
		{
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnLeaderboardButtonClicked");
			l_game.RunTo(CGameState.StateEvents.NGUILeaderBoard, 2f, 0f);
			CLeaderBoardPage l_page = l_game.Page<CLeaderBoardPage>(CNguiPage.ENguiPageType.LeaderBoard);
			// The "no record" label is enabled when the answer arrives. The default wait is 20 s.
			l_game.RunUntil(() => l_page.m_norecordlabel.enabled, "the leaderboard's answer");

			Assert.Empty(l_game.FSM.GetLeaderBoardDataList());
			Assert.Equal("No Record Found", l_page.m_norecordlabel.text);
			// With no records, the high score header is hidden.
			Assert.False(l_page.m_highscoreLabel.gameObject.activeSelf);
			l_game.AssertNoErrors();
		}
	}

	/// <summary>
	/// Play, then Multiplayer: the objective screen against a world player, then its start.
	/// </summary>
	private static void StartChallenge(CPagesTestGame a_game)
	{
		// Unlike StartArcade, this does not wait for the HUD or for the tip screen to fade.
		a_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
		a_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnMultiPlayerButtonClicked");
		a_game.RunTo(CGameState.StateEvents.NGUIObjective, 5f);
		// Continue on the objective screen starts the match, within 5 s, with the default settle.
		a_game.Press(CNguiPage.ENguiPageType.Objective, "OnContinueButtonClicked");
		a_game.RunTo(CGameState.StateEvents.LimitedBall, 5f);
	}

	/// <summary>
	/// Returns the names of the active page clones in the manager's list order, which are their
	/// type names.
	/// </summary>
	private static string[] ActivePages(CPagesTestGame a_game)
	{
		List<string> l_lst = new List<string>();
		foreach (CNguiPage l_page in a_game.UI.m_listOfActiveNguiPages)
		{
			l_lst.Add(l_page.name);
		}
		return l_lst.ToArray();
	}
}
