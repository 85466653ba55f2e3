// The first scene of the game, built in code as the Unity scene holds it (no scene file ships with the
// scripts): one root object with the game FSM, its camera FSM, the player's batting, every manager the
// code finds through CGameManager.GetInstance, the data handler and the sound and animation vaults,
// the offline data, the NGUI root and the match objects (CGameplayScene); with the inspector data its
// jobs need, read from the plain data files in the game's Data folder (FirstScene.json,
// NetworkHandlers.txt, Store/ through CStoreSceneData); and the page prefabs (CPagePrefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Builds the first scene's root. Tests build the game through this, as the start does.
/// </summary>
public static class CFirstScene
{
	/// <summary>
	/// The managers of the first scene, each on a child object named after it.
	/// </summary>
	private static readonly Type[] s_arrManagers =
	{
		typeof(CGameUIManager), typeof(CGameSoundManager), typeof(CNetworkManager), typeof(CStoreManager),
		typeof(CDownloadManager), typeof(CInAppManager), typeof(CDailyBonusManager), typeof(CEnergyManager),
		typeof(CObjectManager), typeof(CTrapsTargetManager), typeof(DynamicAtlasManager), typeof(CAnalyticsManager),
		typeof(CAdMobManager), typeof(CPushNotificationManager), typeof(IXVANIAFlurryAnalyticsManager),
	};

	/// <summary>
	/// The camera states of the camera FSM, Idle first (the state it starts in).
	/// </summary>
	private static readonly KeyValuePair<CCameraState.StateEvents, Type>[] s_arrCameraStates =
	{
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.Idle, typeof(CIdleCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.FreeCamera, typeof(CFreeCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.FollowCamera, typeof(CFollowCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.BatHitCamera, typeof(CBatHitCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.LookAtCamera, typeof(CLookAtCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.StoreCamera, typeof(CStoreCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.RightFirstCamera, typeof(CRightFirstCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.RightSecondCamera, typeof(CRightSecondCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.LeftFirstCamera, typeof(CLeftFirstCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.LeftSecondCamera, typeof(CLeftSecondCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.CenterCamera, typeof(CCenterCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.ShotPauseRotateCamera, typeof(CShotPauseRotateCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.TrapsNTargetLookAtCamera, typeof(CTrapsTargetLookAtCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.ShotPauseCustomizedCamera, typeof(CShotPauseCustomizedCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.IdleMovingCamera, typeof(CIdleMovingCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.StadiumSwitchCamera, typeof(CStadiumSwitchCamera)),
		new KeyValuePair<CCameraState.StateEvents, Type>(CCameraState.StateEvents.TargetLookAtAndBackToNormalCamera, typeof(CTargetLookAtAndBackToNormalCamera)),
	};

	/// <summary>
	/// Sound sources of the sound manager: background music, ambience and this many effects at once.
	/// </summary>
	private const int c_iEffectSources = 4;

	/// <summary>
	/// The Data folder that ships beside the game's assemblies.
	/// </summary>
	public static string DefaultDataFolder
	{
		get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
	}

	public static CGameFSM Build()
	{
		return Build(DefaultDataFolder);
	}

	/// <summary>
	/// Builds the root (inactive while it is put together, as a scene being loaded) and then
	/// activates it, which wakes every object: the FSM first, so the managers and vaults find it.
	/// The first frame starts everything; the FSM enters NGUISplash on its first update.
	/// </summary>
	public static CGameFSM Build(string a_strDataFolder)
	{
		GameObject l_root = new GameObject("GameFSM");
		l_root.SetActive(false);
		CGameFSM l_fsm = l_root.AddComponent<CGameFSM>();

		l_fsm.m_CameraFSM = BuildCameraFSM(l_root);

		GameObject l_batting = AddChild(l_root, "UserBatting");
		l_fsm.m_UserBatting = l_batting.AddComponent<CUserBatting>();
		l_fsm.m_UserBatting.m_StrikerBatsmanFSM = l_batting.AddComponent<CStrikeBatsmanFSM>();

		foreach (Type l_manager in s_arrManagers)
		{
			AddChild(l_root, l_manager.Name).AddComponent(l_manager);
		}
		BuildSound(l_root);

		AddChild(l_root, "CGameDataHandler").AddComponent<CGameDataHandler>();
		AddChild(l_root, "CAnimationVault").AddComponent<CAnimationVault>();
		l_fsm.m_offlineData = AddChild(l_root, "COfflineData").AddComponent<COfflineData>();
		CGameplayScene.Build(l_root, l_fsm, a_strDataFolder);
		// The opponent's batsman is a clone of the same batsman prefab; CStore gives it the opponent's
		// model and outfit.
		l_fsm.m_BatsmanPerfabForOpponent = l_fsm.m_BatsmanPerfab;

		CGameUIManager l_uiManager = l_root.GetComponentsInChildren<CGameUIManager>(true)[0];
		Transform l_panel = BuildNGUIRoot(l_root);
		l_uiManager.m_RootOfAllPage = l_panel.gameObject;
		l_uiManager.m_UiPanelTransform = l_panel;

		foreach (MonoBehaviour l_behaviour in l_root.GetComponentsInChildren<MonoBehaviour>(true))
		{
			InitSerializedFields(l_behaviour, 0);
		}

		l_root.GetComponentsInChildren<CNetworkManager>(true)[0].m_lstOfNetworkHandler = ReadNetworkHandlers(Path.Combine(a_strDataFolder, "NetworkHandlers.txt"));
		ApplySettings(l_root, Path.Combine(a_strDataFolder, "FirstScene.json"));
		CStoreSceneData.Set(l_fsm, Path.Combine(a_strDataFolder, "Store"));
		CPagePrefabs.Build(a_strDataFolder);
		AssetBundle.MainAssetFactory = CStoreBundles.MainAsset;

		l_root.SetActive(true);
		return l_fsm;
	}

	/// <summary>
	/// A new object below a_parent (also used by CGameplayScene).
	/// </summary>
	internal static GameObject AddChild(GameObject a_parent, string a_strName)
	{
		GameObject l_child = new GameObject(a_strName);
		l_child.transform.parent = a_parent.transform;
		return l_child;
	}

	/// <summary>
	/// The camera FSM with its camera and one child per camera state.
	/// </summary>
	private static CCameraFSM BuildCameraFSM(GameObject a_root)
	{
		GameObject l_cameraRoot = AddChild(a_root, "CCameraFSM");
		CCameraFSM l_cameraFSM = l_cameraRoot.AddComponent<CCameraFSM>();
		l_cameraFSM.m_UCamera = AddChild(l_cameraRoot, "Main Camera").AddComponent<Camera>();
		l_cameraFSM.m_actions = new List<CCameraState>();
		foreach (KeyValuePair<CCameraState.StateEvents, Type> l_state in s_arrCameraStates)
		{
			CCameraState l_cameraState = (CCameraState)AddChild(l_cameraRoot, l_state.Key.ToString()).AddComponent(l_state.Value);
			l_cameraState.m_stateEvent = l_state.Key;
			l_cameraFSM.m_actions.Add(l_cameraState);
		}
		return l_cameraFSM;
	}

	/// <summary>
	/// The sound manager's sources and a sound vault holding a clip for every sound type (the clips
	/// are silent stand-ins).
	/// </summary>
	private static void BuildSound(GameObject a_root)
	{
		CGameSoundManager l_soundManager = a_root.GetComponentsInChildren<CGameSoundManager>(true)[0];
		GameObject l_sources = l_soundManager.gameObject;
		l_soundManager.m_BGSourceList = new List<CAudioSource>() { NewSource(l_sources) };
		l_soundManager.m_AmbientSourceList = new List<CAudioSource>() { NewSource(l_sources) };
		l_soundManager.m_SoundsSourceList = new List<CAudioSource>();
		for (int i = 0; i < c_iEffectSources; i++)
		{
			l_soundManager.m_SoundsSourceList.Add(NewSource(l_sources));
		}

		CSoundVault l_vault = AddChild(a_root, "CSoundVault").AddComponent<CSoundVault>();
		l_vault.m_lstOfSounds = new List<Sound>();
		foreach (SoundType l_type in Enum.GetValues(typeof(SoundType)))
		{
			if (l_type != SoundType.none)
			{
				Sound l_sound = new Sound();
				l_sound.m_type = l_type;
				l_sound.m_clip = Resources.Load<AudioClip>("Sounds/" + l_type);
				l_vault.m_lstOfSounds.Add(l_sound);
			}
		}
	}

	private static CAudioSource NewSource(GameObject a_object)
	{
		CAudioSource l_source = new CAudioSource();
		l_source.m_Source = a_object.AddComponent<AudioSource>();
		return l_source;
	}

	/// <summary>
	/// NGUI's root: a camera, an anchor and the panel that holds the pages.
	/// </summary>
	private static Transform BuildNGUIRoot(GameObject a_root)
	{
		GameObject l_uiRoot = AddChild(a_root, "UI Root (2D)");
		GameObject l_camera = AddChild(l_uiRoot, "Camera");
		l_camera.AddComponent<Camera>();
		GameObject l_anchor = AddChild(l_camera, "Anchor");
		l_anchor.AddComponent<UIAnchor>();
		GameObject l_panel = AddChild(l_anchor, "Panel");
		l_panel.AddComponent<UIPanel>();
		return l_panel.transform;
	}

	/// <summary>
	/// The handler prefab of each network call: lines "STATE HandlerClass" (# starts a comment).
	/// Each prefab is the Resources asset "NetworkHandlers/HandlerClass" carrying its handler.
	/// </summary>
	private static List<CNetworkCalls> ReadNetworkHandlers(string a_strFile)
	{
		List<CNetworkCalls> l_lstCalls = new List<CNetworkCalls>();
		foreach (string l_strLine in File.ReadAllLines(a_strFile))
		{
			string[] l_arrParts = l_strLine.Split('#')[0].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (l_arrParts.Length < 2)
			{
				continue;
			}
			Type l_handlerType = typeof(CNetworkHandler).Assembly.GetType(l_arrParts[1], true);
			Component l_handler = (Component)Resources.Load("NetworkHandlers/" + l_arrParts[1], l_handlerType);
			InitSerializedFields(l_handler, 0);
			CNetworkCalls l_call = new CNetworkCalls();
			l_call.m_NetworkCallType = (CNetworkHandler.NetworkState)Enum.Parse(typeof(CNetworkHandler.NetworkState), l_arrParts[0]);
			l_call.m_HandlerGameObject = l_handler.gameObject;
			l_lstCalls.Add(l_call);
		}
		return l_lstCalls;
	}

	/// <summary>
	/// Inspector values: { "ComponentClass": { "field": value, ... }, ... } for the components of that
	/// class below the root. Numbers, booleans, strings and enum names.
	/// </summary>
	private static void ApplySettings(GameObject a_root, string a_strFile)
	{
		using (JsonDocument l_document = JsonDocument.Parse(File.ReadAllText(a_strFile)))
		{
			foreach (JsonProperty l_component in l_document.RootElement.EnumerateObject())
			{
				Type l_type = typeof(CGameFSM).Assembly.GetType(l_component.Name, true);
				foreach (Component l_target in a_root.GetComponentsInChildren<Component>(true))
				{
					if (!l_type.IsInstanceOfType(l_target))
					{
						continue;
					}
					foreach (JsonProperty l_value in l_component.Value.EnumerateObject())
					{
						FieldInfo l_field = l_type.GetField(l_value.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (l_field == null)
						{
							throw new InvalidDataException(a_strFile + ": " + l_component.Name + " has no field " + l_value.Name);
						}
						l_field.SetValue(l_target, ReadValue(l_value.Value, l_field.FieldType));
					}
				}
			}
		}
	}

	private static object ReadValue(JsonElement a_value, Type a_type)
	{
		if (a_type.IsEnum)
		{
			return Enum.Parse(a_type, a_value.GetString());
		}
		if (a_type == typeof(string))
		{
			return a_value.GetString();
		}
		if (a_type == typeof(bool))
		{
			return a_value.GetBoolean();
		}
		return Convert.ChangeType(a_value.GetDouble(), a_type, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// What Unity's serializer gives a scene object: each serialized field (public, or marked
	/// SerializeField) that is still null gets an empty string, an empty list or array, or a new
	/// instance of its [Serializable] class, whose own fields get the same. Object references stay
	/// null.
	/// </summary>
	public static void InitSerializedFields(object a_object, int a_iDepth)
	{
		if (a_object == null || a_iDepth > 6)
		{
			return;
		}
		for (Type l_type = a_object.GetType(); l_type != null && l_type != typeof(MonoBehaviour) && l_type != typeof(object); l_type = l_type.BaseType)
		{
			if (l_type.Assembly != typeof(CGameFSM).Assembly)
			{
				continue;
			}
			foreach (FieldInfo l_field in l_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (l_field.IsInitOnly || l_field.IsNotSerialized || (!l_field.IsPublic && !l_field.IsDefined(typeof(SerializeField), true)))
				{
					continue;
				}
				object l_value = l_field.GetValue(a_object);
				if (l_value == null)
				{
					l_value = NewSerializedValue(l_field.FieldType);
					if (l_value == null)
					{
						continue;
					}
					l_field.SetValue(a_object, l_value);
				}
				if (IsSerializableClass(l_field.FieldType))
				{
					InitSerializedFields(l_value, a_iDepth + 1);
				}
			}
		}
	}

	private static object NewSerializedValue(Type a_type)
	{
		if (a_type == typeof(string))
		{
			return string.Empty;
		}
		if (a_type.IsArray && a_type.GetArrayRank() == 1 && IsSerializedElement(a_type.GetElementType()))
		{
			return Array.CreateInstance(a_type.GetElementType(), 0);
		}
		if (a_type.IsGenericType && a_type.GetGenericTypeDefinition() == typeof(List<>) && IsSerializedElement(a_type.GetGenericArguments()[0]))
		{
			return Activator.CreateInstance(a_type);
		}
		if (IsSerializableClass(a_type) && a_type.GetConstructor(Type.EmptyTypes) != null)
		{
			return Activator.CreateInstance(a_type);
		}
		return null;
	}

	private static bool IsSerializedElement(Type a_type)
	{
		return a_type.IsPrimitive || a_type.IsEnum || a_type == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(a_type)
			|| IsSerializableClass(a_type) || (a_type.IsValueType && a_type.Assembly == typeof(Vector3).Assembly);
	}

	private static bool IsSerializableClass(Type a_type)
	{
		return a_type.IsClass && !a_type.IsAbstract && a_type != typeof(string) && !typeof(UnityEngine.Object).IsAssignableFrom(a_type)
			&& !typeof(IEnumerable).IsAssignableFrom(a_type) && (a_type.Attributes & TypeAttributes.Serializable) != 0;
	}
}
