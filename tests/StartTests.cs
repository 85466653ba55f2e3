// J1 and J2 of the jobs (start the game; splash to main menu) through the start's own first-scene
// builder, and the game FSM rules they rest on; J8 as the start's typed commands play it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A save folder of the test's own, empty.
/// </summary>
internal static class CTestSaveFolder
{
	public static string New(string a_strName)
	{
		string l_strFolder = Path.Combine(Path.GetTempPath(), "game-tests", a_strName + "-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(l_strFolder);
		return l_strFolder;
	}
}

public class StartTests
{
	[Fact]
	public void J1_StartBuildsTheRootAndEntersTheSplashFirst()
	{
		using (Bootstrap l_game = Bootstrap.Start(CTestSaveFolder.New("j1")))
		{
			Assert.Same(l_game.GameFSM, CGameFSM.GameFSM);
			Assert.Same(CGameFSM.GameFSM, CGameFSM.g_fsm);
			Assert.Equal(CGameState.StateEvents.None, l_game.CurrentState);

			l_game.Step();

			Assert.Equal(CGameState.StateEvents.NGUISplash, l_game.CurrentState);
			Assert.NotNull(LORROTEC.CGameManager.GetInstance<CGameUIManager>());
			Assert.NotNull(LORROTEC.CGameManager.GetInstance<CNetworkManager>());
			Assert.NotNull(LORROTEC.CGameManager.GetInstance<CStoreManager>());
			Assert.NotNull(LORROTEC.CGameManager.GetInstance<CGameSoundManager>());
			Assert.NotNull(LORROTEC.CGameManager.GetInstance<CObjectManager>());
			Assert.NotNull(l_game.GameFSM.UserBatting);
			Assert.Same(l_game.GameFSM, LORROTEC.CGameManager.GetInstance<CGameUIManager>().SuperstarGameFSM);
			// Each state lives on a child named after its event.
			Assert.IsType<CNGUIMainMenuState>(l_game.GameFSM.GetStateByTransitionEvent<CGameState>(CGameState.StateEvents.NGUIMainMenu));
			Assert.Equal("NGUIMainMenu", l_game.GameFSM.GetStateByTransitionEvent<CGameState>(CGameState.StateEvents.NGUIMainMenu).name);
		}
	}

	[Fact]
	public void J2_SplashGoesThroughGuestLoginToTheMainMenu()
	{
		List<string> l_lstTransitions = new List<string>();
		Action<string> l_log = a_strText =>
		{
			int l_iAt = a_strText.IndexOf("will transit to state: ", StringComparison.Ordinal);
			if (a_strText.StartsWith("Game FSM", StringComparison.Ordinal) && l_iAt >= 0)
			{
				l_lstTransitions.Add(a_strText.Substring(l_iAt + 23).Split(' ')[0]);
			}
		};
		Engine.LogWritten += l_log;
		try
		{
			using (Bootstrap l_game = Bootstrap.Start(CTestSaveFolder.New("j2")))
			{
				// A new player gets the day-1 bonus wheel, which waits for the player: skipping it
				// leads on to the main menu.
				Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 60f), "last state: " + l_game.CurrentState);
				Assert.True(l_game.Send("DailyBonus", "OnSkipButtonClicked", null));
				Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 5f), "last state: " + l_game.CurrentState);

				Assert.Equal("NGUISplash", l_lstTransitions[0]);
				AssertInOrder(l_lstTransitions, "NGUISplash", "NGUILoading", "NGUIMode", "NGUIGuestLogin", "NGUILoading", "NGUIDailyBonus", "NGUIMainMenu");
				// The guest the server registered is the player.
				Assert.NotEqual(0, l_game.GameFSM.UserID);
				Assert.NotNull(l_game.Server.User(l_game.GameFSM.UserID));
			}
		}
		finally
		{
			Engine.LogWritten -= l_log;
		}
	}

	[Fact]
	public void J8_APressDragAndReleaseTypedAtTheStartBatsTheBall()
	{
		using (Bootstrap l_game = Bootstrap.Start(CTestSaveFolder.New("j8-typed")))
		{
			List<string> l_lstScores = new List<string>();
			l_game.ScoreShown += l_lstScores.Add;
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 60f), "last state: " + l_game.CurrentState);
			l_game.Execute("send DailyBonus OnSkipButtonClicked");
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 5f), "last state: " + l_game.CurrentState);
			l_game.Execute("send MainMenu OnArcadeButtonClicked");
			// The tip screen, then the match (whose first ball may bowl by itself); the next waits for the finger.
			l_game.Execute("wait 8");
			Assert.True(l_game.RunUntil(() => CMatchTestGame.Game != null && CMatchTestGame.BallState == CBallState.StateEvents.Idle, 10f));
			int l_iScores = l_lstScores.Count;
			CGame.s_random = new System.Random(7);

			// The finger goes down on the sling panel, pulls down the screen and lets go as the ball comes.
			l_game.Execute("press SlingPanel 400 300");
			l_game.Execute("drag 400 120");
			Assert.True(CMatchTestGame.RunUntilBallAt(l_game, CMatchTestGame.c_fPerfectZ));
			l_game.Execute("release");
			Assert.True(l_game.RunUntil(() => l_lstScores.Count == l_iScores + 1, 8f));

			Assert.DoesNotContain("Missed", l_lstScores[l_iScores]);
			Assert.Equal(CGameState.StateEvents.LimitedBall, l_game.CurrentState);
		}
	}

	[Fact]
	public void J1_ASecondStartOnTheSameSaveFolderGoesOnWithTheSamePlayerAndProfile()
	{
		string l_strFolder = CTestSaveFolder.New("j1-again");
		int l_iUserID;
		using (Bootstrap l_game = Bootstrap.Start(l_strFolder))
		{
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 60f), "last state: " + l_game.CurrentState);
			l_iUserID = l_game.GameFSM.UserID;
			// The guest profile the game ships is the player's, on this device and on the server.
			Assert.Equal(1000, l_game.GameFSM.GetUserData().Coins);
			Assert.Equal(1000, l_game.Server.User(l_iUserID).Coins);
			// Coins earned offline: saved on this device and queued for the server.
			l_game.Server.Online = false;
			l_game.GameFSM.UpdateProfileData(50, 0, 0, 0, false);
		}

		using (Bootstrap l_game = Bootstrap.Start(l_strFolder))
		{
			l_game.Step();
			Assert.Equal(1050, l_game.GameFSM.GetUserData().Coins);
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 60f), "last state: " + l_game.CurrentState);
			// The server stand-in knew the player again; the queue was replayed before its profile was fetched.
			Assert.Equal(l_iUserID, l_game.GameFSM.UserID);
			Assert.Equal(1050, l_game.Server.User(l_iUserID).Coins);
			Assert.Equal(1050, l_game.GameFSM.GetUserData().Coins);
			Assert.Contains(l_game.Server.Calls, c => c.Method == "GetGuestUser");
		}
	}

	[Fact]
	public void J2_TheSplashHoldsForThreeSeconds()
	{
		using (Bootstrap l_game = Bootstrap.Start(CTestSaveFolder.New("j2-splash")))
		{
			l_game.Wait(2.8f);
			Assert.Equal(CGameState.StateEvents.NGUISplash, l_game.CurrentState);
			l_game.Wait(0.4f);
			Assert.NotEqual(CGameState.StateEvents.NGUISplash, l_game.CurrentState);
		}
	}

	private static void AssertInOrder(List<string> a_lstActual, params string[] a_arrExpected)
	{
		int l_iAt = 0;
		foreach (string l_strExpected in a_arrExpected)
		{
			l_iAt = a_lstActual.IndexOf(l_strExpected, l_iAt);
			Assert.True(l_iAt >= 0, l_strExpected + " missing in order from: " + string.Join(", ", a_lstActual));
			l_iAt++;
		}
	}
}

/// <summary>
/// A state that counts its entries.
/// </summary>
public class CProbeState : CGameState
{
	public int m_iEntered;

	public override void OnEnter()
	{
		base.OnEnter();
		m_iEntered++;
	}
}

public class GameFSMRuleTests
{
	private static CGameFSM NewFSM(out CProbeState a_splash, out CProbeState a_mode)
	{
		Engine.Reset();
		Engine.SaveFolder = CTestSaveFolder.New("fsm");
		GameObject l_root = new GameObject("GameFSM");
		CGameFSM l_fsm = l_root.AddComponent<CGameFSM>();
		a_splash = NewState(l_root, CGameState.StateEvents.NGUISplash);
		a_mode = NewState(l_root, CGameState.StateEvents.NGUIMode);
		return l_fsm;
	}

	private static CProbeState NewState(GameObject a_root, CGameState.StateEvents a_event)
	{
		GameObject l_object = new GameObject(a_event.ToString());
		l_object.transform.parent = a_root.transform;
		CProbeState l_state = l_object.AddComponent<CProbeState>();
		l_state.m_stateEvent = a_event;
		return l_state;
	}

	[Fact]
	public void AnEventWithoutAStateIsIgnored()
	{
		CProbeState l_splash, l_mode;
		CGameFSM l_fsm = NewFSM(out l_splash, out l_mode);
		Engine.Step(0.1f);

		l_fsm.TransitionTo(CGameState.StateEvents.NGUITutorial);
		l_fsm.TransitionTo(CGameState.StateEvents.Login);
		Engine.Step(0.1f);

		Assert.Same(l_splash, l_fsm.CurrentState);
		Assert.Equal(1, l_splash.m_iEntered);
		Assert.Null(l_fsm.GetStateByTransitionEvent<CGameState>(CGameState.StateEvents.NGUITutorial));
	}
}
