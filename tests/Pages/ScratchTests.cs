using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ScratchPageTests
{
	private readonly ITestOutputHelper m_out;
	public ScratchPageTests(ITestOutputHelper a_out) { m_out = a_out; }

	[Fact]
	public void Scratch_MainMenu()
	{
		Engine.EchoLog = false;
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		Action<string> l = s => log.Add(s);
		Engine.LogWritten += l;
		try {
		using (CPagesTestGame l_game = new CPagesTestGame("scratch"))
		{
			l_game.Game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 20f);
			l_game.Game.Wait(1f);
			l_game.Press(CNguiPage.ENguiPageType.DailyBonus, "OnSkipButtonClicked");
			l_game.Game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 20f);
			l_game.Game.Wait(3f);
			m_out.WriteLine("cangoback " + l_game.Page<CMainMenuPage>(CNguiPage.ENguiPageType.MainMenu).cangoback);
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
			l_game.Game.Wait(3f);
			foreach (CNguiPage p in l_game.UI.m_listOfActiveNguiPages) m_out.WriteLine("active: " + p.name);
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnArcadeButtonClicked");
			l_game.Game.Wait(6f);
			foreach (CNguiPage p in l_game.UI.m_listOfActiveNguiPages) m_out.WriteLine("active: " + p.name);
			foreach (string e in l_game.Errors) m_out.WriteLine(e);
		}
		} finally { Engine.LogWritten -= l; foreach (string s in log) m_out.WriteLine(s.Length > 400 ? s.Substring(0,400) : s); }
	}
}
public class ScratchPageTests2
{
	private readonly ITestOutputHelper m_out;
	public ScratchPageTests2(ITestOutputHelper a_out) { m_out = a_out; }
	[Fact]
	public void Scratch_NoPages()
	{
		Engine.EchoLog = false;
		System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();
		Action<string> l = s => log.Add(s);
		Engine.LogWritten += l;
		try {
		using (Bootstrap g = Bootstrap.Start(CTestSaveFolder.New("nopages")))
		{
			g.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 20f);
		}
		} finally { Engine.LogWritten -= l; foreach (string s in log) if (s.Contains("transit") || s.Contains("aily") || s.Contains("xception")) m_out.WriteLine(s.Length > 600 ? s.Substring(0,600) : s); }
	}
}
