// The game as the start builds it, with its page prefabs, for the page tests: run to a state, press a
// page's button as NGUI delivers it, and the exceptions the engine logged on the way.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

internal sealed class CPagesTestGame : IDisposable
{
	public Bootstrap Game { get; private set; }

	/// <summary>
	/// Exceptions and errors the engine logged (a callback that threw).
	/// </summary>
	public List<string> Errors { get; private set; }

	private readonly Action<string> m_log;

	/// <summary>
	/// A new game; a_bTutorialDone: a player past the tutorial (else a new one, whose first match is
	/// the in-game tutorial), in a_strSaveFolder or a new one. No frame has run yet.
	/// </summary>
	public CPagesTestGame(string a_strName, bool a_bTutorialDone = true, string a_strSaveFolder = null)
	{
		Errors = new List<string>();
		m_log = a_strText =>
		{
			if (a_strText.Contains("Exception"))
			{
				Errors.Add(a_strText);
			}
		};
		Engine.LogWritten += m_log;
		Game = Bootstrap.Start(a_strSaveFolder ?? CTestSaveFolder.New(a_strName));
		PlayerPrefs.SetInt("TutorialStatus", a_bTutorialDone ? 2 : 0);
		CGameData.LastTutorialScreen = CGameData.eTutorialScreens.IdleState;
		CGameData.JustPurchasedInTutorial = false;
	}

	public CGameUIManager UI
	{
		get { return LORROTEC.CGameManager.GetInstance<CGameUIManager>(); }
	}

	public CGameFSM FSM
	{
		get { return Game.GameFSM; }
	}

	public CGameState.StateEvents State
	{
		get { return Game.CurrentState; }
	}

	public T Page<T>(CNguiPage.ENguiPageType a_type) where T : CNguiPage
	{
		return UI.GetNguiPageFromActiveListByType(a_type) as T;
	}

	public bool Shown(CNguiPage.ENguiPageType a_type)
	{
		return UI.GetNguiPageFromActiveListByType(a_type) != null;
	}

	/// <summary>
	/// Runs until the state is reached (and a_fSettle more seconds), or fails.
	/// </summary>
	public void RunTo(CGameState.StateEvents a_state, float a_fMaxSeconds = 60f, float a_fSettle = 0.5f)
	{
		Assert.True(Game.RunUntilState(a_state, a_fMaxSeconds), "state " + State + " instead of " + a_state + "; errors: " + string.Join("\n", Errors));
		Game.Wait(a_fSettle);
	}

	/// <summary>
	/// From the start (or a sync) to the main menu, skipping the daily bonus wheel when it comes.
	/// </summary>
	public void ToMainMenu()
	{
		RunUntil(() => State == CGameState.StateEvents.NGUIDailyBonus || State == CGameState.StateEvents.NGUIMainMenu, "main menu or daily bonus", 60f);
		if (State == CGameState.StateEvents.NGUIDailyBonus)
		{
			Game.Wait(0.2f);
			Press(CNguiPage.ENguiPageType.DailyBonus, "OnSkipButtonClicked");
		}
		RunTo(CGameState.StateEvents.NGUIMainMenu, 5f, 0f);
		// The menu's opening animation ends with its buttons free (HideFaltuObject).
		RunUntil(() => Page<CMainMenuPage>(CNguiPage.ENguiPageType.MainMenu).cangoback, "main menu animation", 5f);
	}

	/// <summary>
	/// The device's back key, read by the game FSM on the next frame.
	/// </summary>
	public void BackKey()
	{
		Input.SetKey(KeyCode.Escape, true);
		Game.Step();
		Input.SetKey(KeyCode.Escape, false);
		Game.Step();
	}

	public void RunUntil(Func<bool> a_condition, string a_strWhat, float a_fMaxSeconds = 20f)
	{
		Assert.True(Game.RunUntil(a_condition, a_fMaxSeconds), a_strWhat + " (state " + State + "); errors: " + string.Join("\n", Errors));
	}

	/// <summary>
	/// A button press: what the button's UIButtonMessage sends to the shown page of that type.
	/// </summary>
	public void Press(CNguiPage.ENguiPageType a_page, string a_strMethod, string a_strArgument = null)
	{
		CNguiPage l_page = UI.GetNguiPageFromActiveListByType(a_page);
		Assert.True(l_page != null && l_page.gameObject.activeInHierarchy, "no page " + a_page + " to press " + a_strMethod);
		if (a_strArgument == null)
		{
			l_page.gameObject.SendMessage(a_strMethod, SendMessageOptions.RequireReceiver);
		}
		else
		{
			l_page.gameObject.SendMessage(a_strMethod, a_strArgument, SendMessageOptions.RequireReceiver);
		}
	}

	public void AssertNoErrors()
	{
		Assert.True(Errors.Count == 0, string.Join("\n", Errors));
	}

	/// <summary>
	/// Also puts back the target a multiplayer menu leaves in the game's statics (the match tests
	/// start from none).
	/// </summary>
	public void Dispose()
	{
		Engine.LogWritten -= m_log;
		Game.Dispose();
		CGameData.s_iTargetScore = 0;
	}
}
