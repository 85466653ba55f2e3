// Stand-in for UnityEngine.Application and RuntimePlatform: data folders under Engine.SaveFolder, a desktop
// platform, LoadLevel / LoadLevelAdditive that load what Engine.LevelLoader builds (else nothing) and send OnLevelWasLoaded
// on the next frame, OpenURL
// that only logs.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Platforms (Unity's values for the ones the code tests, plus the stand-in's own).</summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	/// <summary>The running application.</summary>
	public static class Application
	{
		private static readonly List<string> s_levelNames = new List<string>();

		/// <summary>SaveFolder/Data, created when asked for.</summary>
		public static string dataPath { get { return Folder("Data"); } }

		/// <summary>SaveFolder/persistent, created when asked for.</summary>
		public static string persistentDataPath { get { return Folder("persistent"); } }

		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

		private static string Folder(string a_name)
		{
			string l_path = Path.Combine(Engine.SaveFolder, a_name);
			Directory.CreateDirectory(l_path);
			return l_path;
		}

		/// <summary>Loads what Engine.LevelLoader builds (no scenes here); OnLevelWasLoaded follows on the next frame. Nothing is destroyed.</summary>
		public static void LoadLevel(string a_name)
		{
			Engine.QueueLevelLoaded(a_name);
		}

		/// <summary>Loads what Engine.LevelLoader builds; OnLevelWasLoaded follows on the next frame.</summary>
		public static void LoadLevelAdditive(string a_name)
		{
			Engine.QueueLevelLoaded(a_name);
		}

		/// <summary>No browser here: the URL is logged.</summary>
		public static void OpenURL(string a_url)
		{
			Debug.Log("Application.OpenURL: " + a_url);
		}

		/// <summary>Build index of a level: the first scene is 0, other names are numbered as they are first loaded.</summary>
		internal static int LevelIndex(string a_name)
		{
			int l_index = s_levelNames.IndexOf(a_name);
			if (l_index < 0)
			{
				s_levelNames.Add(a_name);
				l_index = s_levelNames.Count - 1;
			}
			return l_index + 1;
		}

		internal static void ResetState()
		{
			s_levelNames.Clear();
		}
	}
}
