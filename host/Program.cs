// The start: `dotnet run --project host [-- --save <folder>]`. Builds the game as the Unity player
// starts it, runs it to the main menu (at most 60 seconds of game time), then runs the typed commands
// from standard input (wait, send, quit); at the end of the input it quits. The log is printed as the
// game writes it, and each state the game FSM enters as "== state: <event>".
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Game time the start gives the game to reach the main menu before reading commands.
	/// </summary>
	private const float c_fStartTimeLimit = 60f;

	public static int Main(string[] a_arrArgs)
	{
		string l_strSaveFolder = Environment.GetEnvironmentVariable("GAME_SAVE_FOLDER");
		for (int i = 0; i < a_arrArgs.Length; i++)
		{
			if (a_arrArgs[i] == "--save" && i + 1 < a_arrArgs.Length)
			{
				l_strSaveFolder = a_arrArgs[++i];
			}
			else
			{
				Console.Error.WriteLine("usage: Host [--save <folder>]   (or GAME_SAVE_FOLDER; default ./save)");
				return 2;
			}
		}
		if (string.IsNullOrEmpty(l_strSaveFolder))
		{
			l_strSaveFolder = Path.Combine(Environment.CurrentDirectory, "save");
		}

		Engine.EchoLog = true;
		using (Bootstrap l_game = Bootstrap.Start(l_strSaveFolder))
		{
			l_game.StateChanged += a_state => Console.WriteLine("== state: " + a_state);
			Console.WriteLine("== save folder: " + l_game.SaveFolder + ", game server: " + Engine.ServerRedirect);

			if (!l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, c_fStartTimeLimit))
			{
				Console.WriteLine("== the main menu was not reached in " + c_fStartTimeLimit + " s");
			}
			Console.WriteLine("== user id: " + l_game.GameFSM.UserID);

			string l_strLine;
			while ((l_strLine = Console.In.ReadLine()) != null)
			{
				if (!l_game.Execute(l_strLine))
				{
					break;
				}
			}
			Engine.Quit();
		}
		return 0;
	}
}
