// What the Unity player does before and around the first scene, for the start and the tests: the
// invariant culture, the save folder, the game-server stand-in the game is pointed at, the first
// scene (CFirstScene), the frame loop at a fixed step, and the typed commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// One running game. Start builds it; Step, Wait and RunUntil advance it; Execute runs a typed
/// command; Dispose stops the server stand-in.
/// </summary>
public sealed class Bootstrap : IDisposable
{
	/// <summary>
	/// Seconds per frame (30 frames a second, as the phone runs).
	/// </summary>
	public const float c_fFrameTime = 1f / 30f;

	/// <summary>
	/// The server stand-in's state file in the save folder.
	/// </summary>
	public const string c_strServerStateFile = "server-state.json";

	private CGameState m_lastState;

	/// <summary>
	/// Called with each state the game FSM is in after a frame or command.
	/// </summary>
	public event Action<CGameState.StateEvents> StateChanged;

	public GameServer.StandInServer Server { get; private set; }

	public CGameFSM GameFSM { get; private set; }

	public string SaveFolder { get; private set; }

	private Bootstrap()
	{
	}

	/// <summary>
	/// Resets the engine, pins the invariant culture, uses a_strSaveFolder for saves (created when
	/// missing), starts the server stand-in and points every server URL at it (unless a_bServer is
	/// false: the game then finds no network), and builds the first scene from a_strDataFolder (the
	/// Data folder beside the game when null). The server stand-in is seeded with the catalogue, guest
	/// profile and levels the game ships (Store/OfflineStore.json, GuestProfile.json, XPTable.json) and keeps its
	/// state in the save folder (c_strServerStateFile), so a later start on that folder finds its players.
	/// No frame has run yet.
	/// </summary>
	public static Bootstrap Start(string a_strSaveFolder, bool a_bServer = true, string a_strDataFolder = null)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;

		Engine.Reset();
		Directory.CreateDirectory(a_strSaveFolder);
		Engine.SaveFolder = Path.GetFullPath(a_strSaveFolder);

		Bootstrap l_game = new Bootstrap();
		l_game.SaveFolder = Engine.SaveFolder;
		a_strDataFolder = a_strDataFolder ?? CFirstScene.DefaultDataFolder;
		Engine.ServerRedirect = null;
		if (a_bServer)
		{
			l_game.Server = new GameServer.StandInServer();
			l_game.Server.LoadStoreCatalogue(File.ReadAllText(Path.Combine(a_strDataFolder, "Store", "OfflineStore.json")));
			l_game.Server.LoadStartProfile(File.ReadAllText(Path.Combine(a_strDataFolder, "Store", "GuestProfile.json")));
			l_game.Server.LoadLevelTable(File.ReadAllText(Path.Combine(a_strDataFolder, "Store", "XPTable.json")));
			l_game.Server.StateFile = Path.Combine(l_game.SaveFolder, c_strServerStateFile);
			Engine.ServerRedirect = l_game.Server.Start();
		}

		l_game.GameFSM = CFirstScene.Build(a_strDataFolder);
		return l_game;
	}

	/// <summary>
	/// The state the game FSM is in, None before the first frame.
	/// </summary>
	public CGameState.StateEvents CurrentState
	{
		get { return GameFSM != null && GameFSM.CurrentState != null ? GameFSM.CurrentState.TransitionEvent : CGameState.StateEvents.None; }
	}

	/// <summary>
	/// One frame.
	/// </summary>
	public void Step()
	{
		Engine.Step(c_fFrameTime);
		ReportState();
	}

	/// <summary>
	/// Frames for a_fSeconds of real time.
	/// </summary>
	public void Wait(float a_fSeconds)
	{
		int l_iFrames = (int)Math.Ceiling(a_fSeconds / c_fFrameTime - 1e-4);
		for (int i = 0; i < l_iFrames; i++)
		{
			Step();
		}
	}

	/// <summary>
	/// Frames until a_condition holds (true) or a_fMaxSeconds have passed (false). The server
	/// stand-in answers on its own threads, so each frame also gives it a moment.
	/// </summary>
	public bool RunUntil(Func<bool> a_condition, float a_fMaxSeconds)
	{
		int l_iFrames = (int)Math.Ceiling(a_fMaxSeconds / c_fFrameTime);
		for (int i = 0; i < l_iFrames; i++)
		{
			if (a_condition())
			{
				return true;
			}
			Step();
			if (Server != null)
			{
				System.Threading.Thread.Sleep(1);
			}
		}
		return a_condition();
	}

	public bool RunUntilState(CGameState.StateEvents a_state, float a_fMaxSeconds)
	{
		return RunUntil(() => CurrentState == a_state, a_fMaxSeconds);
	}

	/// <summary>
	/// What an NGUI button or UICamera delivers: the message to the first active object of that name
	/// (with its argument when one is given). False when there is no such object.
	/// </summary>
	public bool Send(string a_strObject, string a_strMethod, string a_strArgument)
	{
		foreach (GameObject l_object in Engine.SceneObjects)
		{
			// Several objects may share a name (a state and its page): the message goes to the first
			// one that has a receiver for it, as a button's target would be that one.
			if (l_object.name == a_strObject && l_object.activeInHierarchy && HasReceiver(l_object, a_strMethod))
			{
				if (a_strArgument == null)
				{
					l_object.SendMessage(a_strMethod, SendMessageOptions.RequireReceiver);
				}
				else
				{
					l_object.SendMessage(a_strMethod, a_strArgument, SendMessageOptions.RequireReceiver);
				}
				ReportState();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when a script on the object has a method of that name, public or not.
	/// </summary>
	private static bool HasReceiver(GameObject a_object, string a_strMethod)
	{
		foreach (MonoBehaviour l_script in a_object.GetComponentsInChildren<MonoBehaviour>(true))
		{
			for (Type l_type = l_script.GetType(); l_script.gameObject == a_object && l_type != null; l_type = l_type.BaseType)
			{
				foreach (System.Reflection.MethodInfo l_method in l_type.GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (l_method.Name == a_strMethod)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Runs one typed command: "wait &lt;seconds&gt;", "send &lt;object&gt; &lt;method&gt; [argument]" or
	/// "quit". Returns false for quit. A wrong command is reported on the error output.
	/// </summary>
	public bool Execute(string a_strLine)
	{
		string[] l_arrWords = a_strLine.Trim().Split(new char[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (l_arrWords.Length == 0)
		{
			return true;
		}

		float l_fSeconds;
		switch (l_arrWords[0])
		{
			case "quit":
				return false;
			case "wait":
				if (l_arrWords.Length == 2 && float.TryParse(l_arrWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out l_fSeconds))
				{
					Wait(l_fSeconds);
					return true;
				}
				break;
			case "send":
				if (l_arrWords.Length >= 3)
				{
					if (!Send(l_arrWords[1], l_arrWords[2], l_arrWords.Length == 4 ? l_arrWords[3] : null))
					{
						Console.Error.WriteLine("no active object named " + l_arrWords[1]);
					}
					return true;
				}
				break;
		}
		Console.Error.WriteLine("commands: wait <seconds> | send <object> <method> [argument] | quit");
		return true;
	}

	private void ReportState()
	{
		CGameState l_state = GameFSM != null ? GameFSM.CurrentState : null;
		if (l_state != m_lastState)
		{
			m_lastState = l_state;
			if (l_state != null && StateChanged != null)
			{
				StateChanged(l_state.TransitionEvent);
			}
		}
	}

	public void Dispose()
	{
		if (Server != null)
		{
			Server.Stop();
			Server = null;
		}
		Engine.ServerRedirect = null;
	}
}
