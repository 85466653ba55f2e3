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
	/// The object the pointer went down on (press), until it goes up (release).
	/// </summary>
	private GameObject m_pressedObject;

	private CNguiPage m_scorePage;

	/// <summary>
	/// Called with each state the game FSM is in after a frame or command.
	/// </summary>
	public event Action<CGameState.StateEvents> StateChanged;

	/// <summary>
	/// Called when the score popup shows, with the texts of its labels ("name=text ...").
	/// </summary>
	public event Action<string> ScoreShown;

	public GameServer.StandInServer Server { get; private set; }

	public CGameFSM GameFSM { get; private set; }

	public string SaveFolder { get; private set; }

	private Bootstrap()
	{
	}

	/// <summary>
	/// Resets the engine, pins the invariant culture, uses a_strSaveFolder for saves (created when
	/// missing), starts the server stand-in and points every server URL at it (unless a_bServer is
	/// false: the URLs then go to a port of this machine where nothing listens, so the game finds no
	/// network and no request leaves the machine), and builds the first scene from a_strDataFolder (the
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
		else
		{
			System.Net.Sockets.TcpListener l_probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l_probe.Start();
			Engine.ServerRedirect = "http://127.0.0.1:" + ((System.Net.IPEndPoint)l_probe.LocalEndpoint).Port;
			l_probe.Stop();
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
	/// Frames for a_fSeconds of real time, giving the server stand-in's replies time to arrive.
	/// </summary>
	public void Wait(float a_fSeconds)
	{
		RunUntil(() => false, a_fSeconds - 1e-4f);
	}

	/// <summary>
	/// Frames until a_condition holds (true) or a_fMaxSeconds have passed (false). The server
	/// stand-in answers on its own threads, so each frame waits for the requests in flight.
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
			// The game's requests go to this machine, which answers at once: they are let arrive
			// before the next frame (a second at most), however busy the machine is.
			System.Threading.SpinWait.SpinUntil(() => WWW.Pending == 0, 1000);
		}
		return a_condition();
	}

	public bool RunUntilState(CGameState.StateEvents a_state, float a_fMaxSeconds)
	{
		return RunUntil(() => CurrentState == a_state, a_fMaxSeconds);
	}

	/// <summary>
	/// What an NGUI button or UICamera delivers: the message to the first active object of that name,
	/// or the n-th for "name#n" (with its argument when one is given). False when there is no such object
	/// or none of them has that method.
	/// </summary>
	public bool Send(string a_strObject, string a_strMethod, string a_strArgument)
	{
		// Several objects may share a name (a state and its page, the rows of a list): the message goes
		// to one that has a receiver for it, as a button's target would be that one.
		GameObject l_object = Find(a_strObject, a_strMethod);
		if (l_object == null)
		{
			return false;
		}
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

	/// <summary>
	/// The n-th active object named a_strObject ("name#n", the first for "name") that has a receiver
	/// for a_strMethod (any object when it is null), or null.
	/// </summary>
	private static GameObject Find(string a_strObject, string a_strMethod)
	{
		int l_iHash = a_strObject.LastIndexOf('#');
		int l_iNumber = 1;
		if (l_iHash > 0 && (!int.TryParse(a_strObject.Substring(l_iHash + 1), out l_iNumber) || l_iNumber < 1))
		{
			return null;
		}
		string l_strName = l_iHash > 0 ? a_strObject.Substring(0, l_iHash) : a_strObject;
		foreach (GameObject l_object in Engine.SceneObjects)
		{
			if (l_object.name == l_strName && l_object.activeInHierarchy && (a_strMethod == null || HasReceiver(l_object, a_strMethod)) && --l_iNumber == 0)
			{
				return l_object;
			}
		}
		return null;
	}

	/// <summary>
	/// The finger as the Unity player and NGUI's UICamera deliver it: down at a screen position
	/// (pixels, origin bottom left) on the object ("name#n" as for Send), which gets OnPress(true)
	/// while Input sees button 0 go down there. False when there is no such object.
	/// </summary>
	public bool Press(string a_strObject, Vector3 a_vecPosition)
	{
		m_pressedObject = Find(a_strObject, null);
		if (m_pressedObject == null)
		{
			return false;
		}
		Input.SetMousePosition(a_vecPosition);
		Input.SetMouseButton(0, true);
		m_pressedObject.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		ReportState();
		return true;
	}

	/// <summary>
	/// The finger goes up: Input sees the release and the pressed object gets OnPress(false). False
	/// when the finger is not down.
	/// </summary>
	public bool Release()
	{
		if (!Input.GetMouseButton(0))
		{
			return false;
		}
		Input.SetMouseButton(0, false);
		if (m_pressedObject != null)
		{
			m_pressedObject.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			m_pressedObject = null;
		}
		ReportState();
		return true;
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
	/// Runs one typed command: "wait &lt;seconds&gt;", "send &lt;object&gt;[#n] &lt;method&gt; [argument]",
	/// "press &lt;object&gt;[#n] &lt;x&gt; &lt;y&gt;", "drag &lt;x&gt; &lt;y&gt;", "release", "key &lt;KeyCode&gt;"
	/// (pressed for one frame, then released) or "quit". Returns false for quit. A wrong command is
	/// reported on the error output.
	/// </summary>
	public bool Execute(string a_strLine)
	{
		string[] l_arrWords = a_strLine.Trim().Split(new char[] { ' ', '\t' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (l_arrWords.Length == 0)
		{
			return true;
		}

		float l_fSeconds;
		float l_fX = 0f;
		float l_fY = 0f;
		bool l_bPosition = l_arrWords.Length >= 3 && float.TryParse(l_arrWords[l_arrWords.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out l_fX) && float.TryParse(l_arrWords[l_arrWords.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out l_fY);
		KeyCode l_key;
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
						Console.Error.WriteLine(Find(l_arrWords[1], null) == null ? "no active object named " + l_arrWords[1] : "no method " + l_arrWords[2] + " on the active objects named " + l_arrWords[1]);
					}
					return true;
				}
				break;
			case "press":
				if (l_arrWords.Length == 4 && l_bPosition)
				{
					if (!Press(l_arrWords[1], new Vector3(l_fX, l_fY, 0f)))
					{
						Console.Error.WriteLine("no active object named " + l_arrWords[1]);
					}
					return true;
				}
				break;
			case "drag":
				if (l_arrWords.Length == 3 && l_bPosition && Input.GetMouseButton(0))
				{
					Input.SetMousePosition(new Vector3(l_fX, l_fY, 0f));
					return true;
				}
				break;
			case "release":
				if (l_arrWords.Length == 1 && Release())
				{
					return true;
				}
				break;
			case "key":
				if (l_arrWords.Length == 2 && Enum.TryParse(l_arrWords[1], false, out l_key) && Enum.IsDefined(typeof(KeyCode), l_key))
				{
					Input.SetKey(l_key, true);
					Step();
					Input.SetKey(l_key, false);
					return true;
				}
				break;
		}
		Console.Error.WriteLine("commands: wait <seconds> | send <object>[#n] <method> [argument] | press <object>[#n] <x> <y> | drag <x> <y> (while pressed) | release | key <KeyCode name> | quit");
		return true;
	}

	private void ReportState()
	{
		// The score popup as the player reads it, once when it shows: its labels that hold a text.
		CGameUIManager l_ui = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
		CNguiPage l_page = l_ui != null ? l_ui.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score) : null;
		if (l_page != m_scorePage && (m_scorePage = l_page) != null && ScoreShown != null)
		{
			string l_strText = "";
			foreach (UILabel l_label in l_page.GetComponentsInChildren<UILabel>())
			{
				l_strText += string.IsNullOrEmpty(l_label.text) ? "" : " " + l_label.name + "=" + l_label.text;
			}
			ScoreShown(l_strText.Trim());
		}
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
