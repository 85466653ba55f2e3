// The start: `dotnet run --project host [-- --save <folder>] [--offline]`. Builds the game as the Unity
// player starts it, runs it to the main menu, or to the daily bonus wheel that waits for the player (at
// most 60 seconds of game time), then runs the typed commands from standard input (wait, send, press,
// drag, release, key, quit: see Bootstrap.Execute); at the end of the input it quits. The log is
// printed as the game writes it, each state the game FSM is in after a frame or command as
// "== state: <event>" (every transition is in the log as well) and each score popup as "== score: ...".
// Settings: GAME_SAVE_FOLDER (or --save) names the save folder, default ./save; the game-server
// stand-in keeps its state there too (server-state.json), so a later start on the folder goes on with
// the same player. --offline starts no server stand-in: the game's hosts are pointed at a port of this
// machine where nothing listens, so the game is offline and no request leaves the machine.
// GAME_SIGNIN_ACCOUNT="<id>:<name>[,<friend id>:<friend name>...]" gives the social sign-in stand-in that
// account and its friends (without it every sign-in reports cancelled), e.g. GAME_SIGNIN_ACCOUNT="fb-1:Sam Smith"
// or GAME_SIGNIN_ACCOUNT="fb-1:Sam Smith,fb-2:Kim Lee".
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
		bool l_bServer = true;
		for (int i = 0; i < a_arrArgs.Length; i++)
		{
			if (a_arrArgs[i] == "--save" && i + 1 < a_arrArgs.Length)
			{
				l_strSaveFolder = a_arrArgs[++i];
			}
			else if (a_arrArgs[i] == "--offline")
			{
				l_bServer = false;
			}
			else
			{
				Console.Error.WriteLine("usage: Host [--save <folder>] [--offline]   (or GAME_SAVE_FOLDER; default ./save)");
				return 2;
			}
		}
		if (string.IsNullOrEmpty(l_strSaveFolder))
		{
			l_strSaveFolder = Path.Combine(Environment.CurrentDirectory, "save");
		}

		string l_strAccount = Environment.GetEnvironmentVariable("GAME_SIGNIN_ACCOUNT");
		if (!string.IsNullOrEmpty(l_strAccount))
		{
			// <id>:<name>, then ,<friend id>:<friend name> for each of the account's friends.
			string[] l_arrPeople = l_strAccount.Split(',');
			foreach (string l_strPerson in l_arrPeople)
			{
				int l_iColon = l_strPerson.IndexOf(':');
				if (l_iColon <= 0 || l_iColon == l_strPerson.Length - 1)
				{
					Console.Error.WriteLine("GAME_SIGNIN_ACCOUNT must be <id>:<name>[,<friend id>:<friend name>...]");
					return 2;
				}
				string l_strId = l_strPerson.Substring(0, l_iColon);
				string l_strName = l_strPerson.Substring(l_iColon + 1);
				if (FB.StandInAccount == null)
				{
					FB.StandInAccount = new SignInAccount { Id = l_strId, Name = l_strName, Token = "stand-in-token-" + l_strId };
				}
				else
				{
					FB.StandInAccount.Friends[l_strId] = l_strName;
				}
			}
		}

		Engine.EchoLog = true;
		using (Bootstrap l_game = Bootstrap.Start(l_strSaveFolder, l_bServer))
		{
			l_game.StateChanged += a_state => Console.WriteLine("== state: " + a_state);
			l_game.ScoreShown += a_strScore => Console.WriteLine("== score: " + a_strScore);
			Console.WriteLine("== save folder: " + l_game.SaveFolder + (l_game.Server != null ? ", game server: " : ", offline, the game's hosts at: ") + Engine.ServerRedirect);

			// On the first start of a day the daily bonus wheel comes before the main menu and waits for
			// the player (its page's buttons: OnSkipButtonClicked, or a spin).
			l_game.RunUntil(() => l_game.CurrentState == CGameState.StateEvents.NGUIMainMenu || l_game.CurrentState == CGameState.StateEvents.NGUIDailyBonus, c_fStartTimeLimit);
			if (l_game.CurrentState == CGameState.StateEvents.NGUIDailyBonus)
			{
				Console.WriteLine("== the daily bonus wheel waits for the player; to go on to the main menu, type: send DailyBonus OnSkipButtonClicked");
			}
			else if (l_game.CurrentState != CGameState.StateEvents.NGUIMainMenu)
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
