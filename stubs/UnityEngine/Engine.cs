// Stand-in only (no Unity counterpart): the player's frame loop and scene bookkeeping. Step runs one frame in
// Unity's order: level-loaded messages, pending Start, FixedUpdate + physics on the fixed step, Update,
// coroutines, animation, LateUpdate, end-of-frame coroutines, deferred Destroy. Exceptions in a callback are
// logged and the loop goes on. Also the save folder, the server redirect, the level loader and the log sink the stand-ins share.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Drives the scene the way the Unity player does.</summary>
	public static class Engine
	{
		private static readonly List<GameObject> s_scene = new List<GameObject>();
		private static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
		private static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
		private static readonly List<string> s_loadedLevels = new List<string>();
		private static readonly List<string> s_levelsToBuild = new List<string>();
		private static readonly object s_logLock = new object();
		private static bool s_inStep;
		private static string s_saveFolder;

		/// <summary>True once this frame's end-of-frame pass has run (and between frames).</summary>
		internal static bool s_endOfFrameDone = true;

		/// <summary>Folder for PlayerPrefs, Application.dataPath (Data/) and persistentDataPath (persistent/).</summary>
		public static string SaveFolder
		{
			get
			{
				if (s_saveFolder == null)
					s_saveFolder = Path.Combine(Path.GetTempPath(), "UnityStandInSave");
				return s_saveFolder;
			}
			set { s_saveFolder = value; }
		}

		/// <summary>When set (e.g. "http://127.0.0.1:5123"), every WWW / HTTP.Request URL's scheme, host and port become this.</summary>
		public static string ServerRedirect { get; set; }

		/// <summary>Debug.Log / LogWarning / LogError / LogException text.</summary>
		public static event Action<string> LogWritten;

		/// <summary>
		/// Stand-in only: builds a loaded level's objects (no scene files here), called with the level's name at the end
		/// of the frame the level was asked for, before end-of-frame coroutines (OnLevelWasLoaded follows on the next
		/// frame). Null: levels load nothing.
		/// </summary>
		public static Action<string> LevelLoader { get; set; }

		/// <summary>Also write the log to Console.Out (default true).</summary>
		public static bool EchoLog { get; set; } = true;

		/// <summary>Set by Quit (after OnApplicationQuit was sent).</summary>
		public static bool Quitting { get; private set; }

		/// <summary>All live GameObjects in the scene (not prefab assets), in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects
		{
			get
			{
				List<GameObject> l_list = new List<GameObject>(s_scene.Count);
				foreach (GameObject l_object in s_scene)
				{
					if (Object.IsAlive(l_object))
						l_list.Add(l_object);
				}
				return l_list;
			}
		}

		/// <summary>The URL with its scheme, host and port replaced by ServerRedirect (path and query kept); unchanged when no redirect is set.</summary>
		public static string ApplyServerRedirect(string a_url)
		{
			string l_redirect = ServerRedirect;
			if (string.IsNullOrEmpty(l_redirect) || a_url == null)
				return a_url;
			Uri l_uri;
			if (!Uri.TryCreate(a_url, UriKind.Absolute, out l_uri) || (l_uri.Scheme != "http" && l_uri.Scheme != "https"))
				return a_url;
			return l_redirect.TrimEnd('/') + l_uri.PathAndQuery;
		}

		// ---- the frame ----

		/// <summary>One frame. Game time advances by a_deltaTime * Time.timeScale, real time by a_deltaTime.</summary>
		public static void Step(float a_deltaTime)
		{
			if (s_inStep)
				throw new InvalidOperationException("Engine.Step called from inside a frame");
			s_inStep = true;
			try
			{
				Input.BeginFrame();
				Time.BeginFrame(a_deltaTime);
				s_endOfFrameDone = false;
				AnnounceLoadedLevels();
				RunPendingStarts();
				RunFixedSteps();
				RunPendingStarts();
				CallAll("Update");
				Coroutines.Run(false);
				Animation.AdvanceAll(Time.deltaTime);
				CallAll("LateUpdate");
				BuildQueuedLevels();
				Coroutines.Run(true);
				s_endOfFrameDone = true;
				ProcessDestroys();
			}
			finally
			{
				s_endOfFrameDone = true;
				s_inStep = false;
				Input.EndFrame();
			}
		}

		/// <summary>Destroys every object (OnDestroy is sent; the roots made last go first, so what they hold on to is
		/// still there) and clears time, input, pending work and cached assets.</summary>
		public static void Reset()
		{
			GameObject[] l_roots = s_scene.ToArray();
			Array.Reverse(l_roots);
			foreach (GameObject l_object in l_roots)
			{
				if (Object.IsAlive(l_object) && (object)l_object.transform.parent == null)
					DestroyGameObject(l_object);
			}
			foreach (GameObject l_object in s_scene.ToArray())
			{
				if (Object.IsAlive(l_object))
					DestroyGameObject(l_object);
			}
			s_scene.Clear();
			s_pendingStart.Clear();
			s_destroyQueue.Clear();
			s_loadedLevels.Clear();
			s_levelsToBuild.Clear();
			Coroutines.Clear();
			Physics.ResetState();
			Time.ResetState();
			Input.ResetState();
			Resources.ResetState();
			PlayerPrefs.ResetState();
			Application.ResetState();
			Quitting = false;
			s_endOfFrameDone = true;
		}

		/// <summary>What the player does on exit: OnApplicationQuit to every script on an active object; then Quitting is true.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour l_behaviour in ActiveBehaviours(false))
				Messages.Call(l_behaviour, "OnApplicationQuit");
			Quitting = true;
		}

		private static void RunFixedSteps()
		{
			double l_step = Time.fixedDeltaTime;
			if (l_step <= 0)
				return;
			while (Time.s_fixedTime + l_step <= Time.s_time + 1e-7)
			{
				Time.s_fixedTime += l_step;
				Time.s_inFixedStep = true;
				try
				{
					CallAll("FixedUpdate");
					Physics.Simulate((float)l_step);
				}
				finally
				{
					Time.s_inFixedStep = false;
				}
			}
		}

		/// <summary>Scripts on active scene objects (a_startedAndEnabled: only those that get Update).</summary>
		private static List<MonoBehaviour> ActiveBehaviours(bool a_startedAndEnabled)
		{
			List<MonoBehaviour> l_list = new List<MonoBehaviour>();
			foreach (GameObject l_object in s_scene.ToArray())
			{
				if (!Object.IsAlive(l_object) || !l_object.m_activeCached)
					continue;
				foreach (Component l_component in l_object.m_components)
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour == null || !Object.IsAlive(l_behaviour))
						continue;
					if (a_startedAndEnabled && (!l_behaviour.m_enabled || !l_behaviour.m_startDone))
						continue;
					if (!a_startedAndEnabled && !l_behaviour.m_awakeDone)
						continue;
					l_list.Add(l_behaviour);
				}
			}
			return l_list;
		}

		/// <summary>Sends a per-frame message to every started, enabled script on an active object.</summary>
		private static void CallAll(string a_message)
		{
			foreach (MonoBehaviour l_behaviour in ActiveBehaviours(true))
			{
				// An earlier call in this pass may have disabled, deactivated or destroyed it.
				if (!Object.IsAlive(l_behaviour) || !l_behaviour.m_enabled || !l_behaviour.gameObject.m_activeCached)
					continue;
				Messages.Call(l_behaviour, a_message);
			}
		}

		private static void RunPendingStarts()
		{
			while (s_pendingStart.Count > 0)
			{
				MonoBehaviour[] l_batch = s_pendingStart.ToArray();
				s_pendingStart.Clear();
				foreach (MonoBehaviour l_behaviour in l_batch)
				{
					l_behaviour.m_startQueued = false;
					if (!Object.IsAlive(l_behaviour) || l_behaviour.m_startDone)
						continue;
					// A script disabled or deactivated meanwhile is queued again when it comes back.
					if (!l_behaviour.m_enabled || !l_behaviour.gameObject.m_activeCached)
						continue;
					l_behaviour.m_startDone = true;
					Messages.Call(l_behaviour, "Start");
				}
			}
		}

		// ---- levels ----

		internal static void QueueLevelLoaded(string a_levelName)
		{
			s_loadedLevels.Add(a_levelName);
			s_levelsToBuild.Add(a_levelName);
		}

		/// <summary>A level's objects come at the end of the frame it was asked for (or at the next frame's start).</summary>
		private static void BuildQueuedLevels()
		{
			while (s_levelsToBuild.Count > 0)
			{
				string l_level = s_levelsToBuild[0];
				s_levelsToBuild.RemoveAt(0);
				if (LevelLoader != null)
					LevelLoader(l_level);
			}
		}

		private static void AnnounceLoadedLevels()
		{
			BuildQueuedLevels();
			if (s_loadedLevels.Count == 0)
				return;
			string[] l_levels = s_loadedLevels.ToArray();
			s_loadedLevels.Clear();
			foreach (string l_level in l_levels)
			{
				int l_index = Application.LevelIndex(l_level);
				foreach (MonoBehaviour l_behaviour in ActiveBehaviours(false))
				{
					if (Object.IsAlive(l_behaviour) && l_behaviour.gameObject.m_activeCached)
						Messages.Call(l_behaviour, "OnLevelWasLoaded", l_index, true);
				}
			}
		}

		// ---- scene membership and activation ----

		internal static void RegisterSceneObject(GameObject a_object)
		{
			a_object.m_inScene = true;
			a_object.m_activeCached = a_object.activeInHierarchy;
			s_scene.Add(a_object);
		}

		/// <summary>Makes a cloned hierarchy live: every object joins the scene, then the active ones wake up.</summary>
		internal static void AdoptIntoScene(GameObject a_root)
		{
			AddSubtreeToScene(a_root);
			RefreshActive(a_root);
		}

		private static void AddSubtreeToScene(GameObject a_object)
		{
			a_object.m_inScene = true;
			a_object.m_activeCached = false;
			s_scene.Add(a_object);
			foreach (Transform l_child in a_object.transform.m_children)
				AddSubtreeToScene(l_child.gameObject);
		}

		internal static void OnComponentAdded(Component a_component)
		{
			MonoBehaviour l_behaviour = a_component as MonoBehaviour;
			if (l_behaviour != null && a_component.gameObject.m_inScene && a_component.gameObject.m_activeCached)
				Activate(l_behaviour);
		}

		/// <summary>After an active flag or a parent changed: wakes up what became active, disables what became inactive.</summary>
		internal static void RefreshActive(GameObject a_root)
		{
			List<GameObject> l_nowActive = new List<GameObject>();
			List<GameObject> l_nowInactive = new List<GameObject>();
			Transform l_parent = a_root.transform.parent;
			bool l_parentActive = (object)l_parent == null || l_parent.gameObject.activeInHierarchy;
			CollectChanges(a_root, l_parentActive, l_nowActive, l_nowInactive);
			foreach (GameObject l_object in l_nowInactive)
			{
				foreach (Component l_component in l_object.m_components.ToArray())
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour == null || !Object.IsAlive(l_behaviour))
						continue;
					Deactivate(l_behaviour);
				}
			}
			foreach (GameObject l_object in l_nowActive)
			{
				foreach (Component l_component in l_object.m_components.ToArray())
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour != null && l_object.m_activeCached)
						Activate(l_behaviour);
				}
			}
		}

		private static void CollectChanges(GameObject a_object, bool a_parentActive, List<GameObject> a_nowActive, List<GameObject> a_nowInactive)
		{
			if (!Object.IsAlive(a_object))
				return;
			bool l_active = a_parentActive && a_object.m_activeSelf;
			if (a_object.m_inScene && l_active != a_object.m_activeCached)
			{
				a_object.m_activeCached = l_active;
				(l_active ? a_nowActive : a_nowInactive).Add(a_object);
			}
			foreach (Transform l_child in a_object.transform.m_children.ToArray())
				CollectChanges(l_child.gameObject, l_active, a_nowActive, a_nowInactive);
		}

		/// <summary>OnDisable when OnEnable was sent, and its coroutines stopped, as an object going inactive.</summary>
		private static void Deactivate(MonoBehaviour a_behaviour)
		{
			if (a_behaviour.m_enableSent)
			{
				a_behaviour.m_enableSent = false;
				Messages.Call(a_behaviour, "OnDisable");
			}
			Coroutines.StopAll(a_behaviour);
		}

		/// <summary>Awake once, OnEnable when enabled, and a Start queued for before the next Update.</summary>
		private static void Activate(MonoBehaviour a_behaviour)
		{
			if (!Object.IsAlive(a_behaviour))
				return;
			if (!a_behaviour.m_awakeDone)
			{
				a_behaviour.m_awakeDone = true;
				Messages.Call(a_behaviour, "Awake");
			}
			if (!Object.IsAlive(a_behaviour) || !a_behaviour.gameObject.m_activeCached || !a_behaviour.m_enabled)
				return;
			if (!a_behaviour.m_enableSent)
			{
				a_behaviour.m_enableSent = true;
				Messages.Call(a_behaviour, "OnEnable");
			}
			QueueStart(a_behaviour);
		}

		private static void QueueStart(MonoBehaviour a_behaviour)
		{
			if (a_behaviour.m_startDone || a_behaviour.m_startQueued)
				return;
			a_behaviour.m_startQueued = true;
			s_pendingStart.Add(a_behaviour);
		}

		internal static void OnEnabledChanged(Behaviour a_behaviour)
		{
			MonoBehaviour l_script = a_behaviour as MonoBehaviour;
			if (l_script == null || !Object.IsAlive(l_script))
				return;
			GameObject l_object = l_script.gameObject;
			if ((object)l_object == null || !l_object.m_inScene || !l_object.m_activeCached || !l_script.m_awakeDone)
				return;
			if (l_script.m_enabled)
			{
				if (!l_script.m_enableSent)
				{
					l_script.m_enableSent = true;
					Messages.Call(l_script, "OnEnable");
				}
				QueueStart(l_script);
			}
			else if (l_script.m_enableSent)
			{
				l_script.m_enableSent = false;
				Messages.Call(l_script, "OnDisable");
			}
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object a_object, float a_delay)
		{
			if (!Object.IsAlive(a_object))
				return;
			s_destroyQueue.Add(new KeyValuePair<Object, double>(a_object, Time.s_time + Math.Max(0f, a_delay)));
		}

		private static void ProcessDestroys()
		{
			if (s_destroyQueue.Count == 0)
				return;
			List<Object> l_due = new List<Object>();
			for (int i = 0; i < s_destroyQueue.Count; i++)
			{
				if (s_destroyQueue[i].Value <= Time.s_time + 1e-9)
				{
					l_due.Add(s_destroyQueue[i].Key);
					s_destroyQueue.RemoveAt(i);
					i--;
				}
			}
			foreach (Object l_object in l_due)
				DestroyNow(l_object);
		}

		internal static void DestroyNow(Object a_object)
		{
			if (!Object.IsAlive(a_object))
				return;
			GameObject l_gameObject = a_object as GameObject;
			if (l_gameObject != null)
			{
				DestroyGameObject(l_gameObject);
				return;
			}
			Component l_component = a_object as Component;
			if (l_component != null)
			{
				DestroyComponent(l_component);
				return;
			}
			a_object.m_isDestroyed = true;
			a_object.OnDestroyedByEngine();
		}

		private static void CollectSubtree(GameObject a_object, List<GameObject> a_list)
		{
			a_list.Add(a_object);
			foreach (Transform l_child in a_object.transform.m_children)
			{
				if (Object.IsAlive(l_child.gameObject))
					CollectSubtree(l_child.gameObject, a_list);
			}
		}

		private static void DestroyGameObject(GameObject a_object)
		{
			List<GameObject> l_subtree = new List<GameObject>();
			CollectSubtree(a_object, l_subtree);
			foreach (GameObject l_object in l_subtree)
			{
				foreach (Component l_component in l_object.m_components.ToArray())
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour == null)
						continue;
					Deactivate(l_behaviour);
				}
			}
			foreach (GameObject l_object in l_subtree)
			{
				foreach (Component l_component in l_object.m_components.ToArray())
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour != null && l_behaviour.m_awakeDone && !l_behaviour.m_isDestroyed)
						Messages.Call(l_behaviour, "OnDestroy");
				}
			}
			foreach (GameObject l_object in l_subtree)
			{
				foreach (Component l_component in l_object.m_components)
				{
					l_component.m_isDestroyed = true;
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour != null)
						Coroutines.StopAll(l_behaviour);
				}
				l_object.m_isDestroyed = true;
				l_object.m_activeCached = false;
				s_scene.Remove(l_object);
			}
			a_object.transform.SetParentRaw(null);
		}

		private static void DestroyComponent(Component a_component)
		{
			if (a_component is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			MonoBehaviour l_behaviour = a_component as MonoBehaviour;
			if (l_behaviour != null)
			{
				if (l_behaviour.m_enableSent)
				{
					l_behaviour.m_enableSent = false;
					Messages.Call(l_behaviour, "OnDisable");
				}
				Coroutines.StopAll(l_behaviour);
				if (l_behaviour.m_awakeDone)
					Messages.Call(l_behaviour, "OnDestroy");
				Coroutines.StopAll(l_behaviour);
			}
			if ((object)a_component.gameObject != null)
				a_component.gameObject.m_components.Remove(a_component);
			a_component.m_isDestroyed = true;
		}

		// ---- log ----

		internal static void WriteLog(string a_text)
		{
			lock (s_logLock)
			{
				Action<string> l_handler = LogWritten;
				if (l_handler != null)
					l_handler(a_text);
				if (EchoLog)
					Console.Out.WriteLine(a_text);
			}
		}
	}
}
