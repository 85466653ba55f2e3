// The match part of the first scene and the gameplay prefabs, built in code as the Unity scene and
// prefabs hold them (none ships with the scripts). In the first scene: the two playable modes
// (Endless, LimitedBall) joined to one ball FSM, bowler FSM, AI FSM and internal game FSM, the
// power-up manager, the trap/target manager's patterns and the animation vault's clips. As prefabs
// (the Resources placeholders the game loads): "SuperStarScene/MainInstantiator/SuperStarScene" with
// its instantiator, the stadium it loads (references, camera bone, vehicle, timing zones), the match's own UI it
// loads (the sling panel and the sling with its atlas), the ball, the second ball, the bowler, the
// batsman, traps, targets and power-up targets. Inspector values come from Data/Gameplay.json, the
// patterns from Data/Patterns.xml (read by CPattern.Read).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Xml;
using UnityEngine;

/// <summary>
/// Builds the match objects into the first scene's root before it is activated.
/// </summary>
public static class CGameplayScene
{
	/// <summary>
	/// Path of the stadium prefab the gameplay instantiator loads (its base location plus its item).
	/// </summary>
	public const string c_strStadium = "SuperStarScene/Stadium";

	/// <summary>
	/// Path of the match's own UI prefab (the sling) the gameplay instantiator loads after the stadium.
	/// </summary>
	public const string c_strInGameUI = "SuperStarScene/InGameUI";

	public static void Build(GameObject a_root, CGameFSM a_fsm, string a_strDataFolder)
	{
		using (JsonDocument l_document = JsonDocument.Parse(File.ReadAllText(Path.Combine(a_strDataFolder, "Gameplay.json"))))
		{
			JsonElement l_data = l_document.RootElement;
			GameObject l_gameplay = CFirstScene.AddChild(a_root, "Gameplay");

			CBallFSM l_ballFSM = BuildBallFSM(l_gameplay, l_data);
			CBowlerFSM l_bowlerFSM = BuildBowlerFSM(l_gameplay);
			CAIFSM l_aiFSM = BuildAIFSM(l_gameplay, l_data);
			CInternalGameFSM l_internalFSM = CFirstScene.AddChild(l_gameplay, "CInternalGameFSM").AddComponent<CInternalGameFSM>();

			AddMode<CEndlessMode>(a_root, CGameState.StateEvents.Endless, l_ballFSM, l_bowlerFSM, l_aiFSM, l_internalFSM);
			AddMode<CLimitedBallMode>(a_root, CGameState.StateEvents.LimitedBall, l_ballFSM, l_bowlerFSM, l_aiFSM, l_internalFSM);

			CStrikeBatsmanFSM l_striker = a_fsm.m_UserBatting.m_StrikerBatsmanFSM;
			Set(l_striker, l_data.GetProperty("Batsman"), "m_fHitFrameZDepth");
			l_striker.m_lstShotAnimationBoxRelation = ShotAnimations();

			BuildAnimations(a_root, l_data);
			a_fsm.m_BatsmanPerfab = BuildBatsman();

			List<CPowerUpPrefabSet> l_lstPowerUpTargets = BuildPowerUps(a_root, l_data);
			BuildPatterns(a_root, l_data, Path.Combine(a_strDataFolder, "Patterns.xml"));
			BuildPrefabs(l_data, l_lstPowerUpTargets);
		}
	}

	/// <summary>
	/// A prefab (an asset, not in the scene) at the Resources path.
	/// </summary>
	private static GameObject Prefab(string a_strPath)
	{
		return (GameObject)Resources.Load(a_strPath);
	}

	private static GameObject PrefabChild(GameObject a_prefab, string a_strPath, Vector3 a_vecLocalPosition)
	{
		GameObject l_child = Prefab(a_strPath);
		l_child.transform.parent = a_prefab.transform;
		l_child.transform.localPosition = a_vecLocalPosition;
		return l_child;
	}

	private static void AddMode<MODE>(GameObject a_root, CGameState.StateEvents a_event, CBallFSM a_ballFSM, CBowlerFSM a_bowlerFSM,
		CAIFSM a_aiFSM, CInternalGameFSM a_internalFSM) where MODE : CGame
	{
		MODE l_mode = CFirstScene.AddChild(a_root, a_event.ToString()).AddComponent<MODE>();
		l_mode.m_stateEvent = a_event;
		l_mode.m_BallFSM = a_ballFSM;
		l_mode.m_BowlerFSM = a_bowlerFSM;
		l_mode.m_AIFSM = a_aiFSM;
		l_mode.m_InternalFSM = a_internalFSM;
	}

	#region Ball

	private static CBallFSM BuildBallFSM(GameObject a_gameplay, JsonElement a_data)
	{
		GameObject l_object = CFirstScene.AddChild(a_gameplay, "CBallFSM");
		CBallFSM l_ballFSM = l_object.AddComponent<CBallFSM>();
		CFirstScene.InitSerializedFields(l_ballFSM, 0);
		SetAll(l_ballFSM, a_data.GetProperty("BallFSM"));

		l_ballFSM.m_actions = new List<CBallState>();
		l_ballFSM.m_actions.Add(CFirstScene.AddChild(l_object, "Idle").AddComponent<CBallIdleState>());
		l_ballFSM.m_actions.Add(CFirstScene.AddChild(l_object, "InHand").AddComponent<CBallInHandState>());
		l_ballFSM.m_projectileState = CFirstScene.AddChild(l_object, "Projectile").AddComponent<CBallProjectileState>();
		l_ballFSM.m_actions.Add(l_ballFSM.m_projectileState);
		l_ballFSM.m_actions.Add(CFirstScene.AddChild(l_object, "OnGround").AddComponent<CBallOnGroundState>());
		l_ballFSM.m_BallPauseState = CFirstScene.AddChild(l_object, "BallPause").AddComponent<CBallPauseState>();
		l_ballFSM.m_actions.Add(l_ballFSM.m_BallPauseState);
		l_ballFSM.m_actions.Add(CFirstScene.AddChild(l_object, "BatHit").AddComponent<CBallHitByBatsmanState>());

		l_ballFSM.m_BoxTransforms = new List<Transform>();
		int l_iBox = 1;
		foreach (JsonElement l_box in a_data.GetProperty("Boxes").EnumerateArray())
		{
			GameObject l_boxObject = CFirstScene.AddChild(l_object, "Box" + l_iBox++);
			l_boxObject.transform.position = Vec(l_box);
			l_ballFSM.m_BoxTransforms.Add(l_boxObject.transform);
		}

		l_ballFSM.m_BallLevelSets = new List<CBallLevelSets>();
		foreach (JsonElement l_set in a_data.GetProperty("BallLevelSets").EnumerateArray())
		{
			CBallLevelSets l_levelSet = new CBallLevelSets();
			l_levelSet.m_LeastLevel = l_set.GetProperty("least").GetInt32();
			l_levelSet.m_MaxLevel = l_set.GetProperty("max").GetInt32();
			l_levelSet.m_MinSpecialBalls = l_set.GetProperty("special").GetSingle();
			l_ballFSM.m_BallLevelSets.Add(l_levelSet);
		}

		GameObject l_markers = CFirstScene.AddChild(l_object, "DeliveryMarkers");
		l_ballFSM.m_ListOfDeliverys = new List<CDeliveryData>();
		foreach (JsonElement l_delivery in a_data.GetProperty("Deliveries").EnumerateArray())
		{
			l_ballFSM.m_ListOfDeliverys.Add(ReadDelivery(l_delivery, l_markers));
		}

		l_ballFSM.InvalidBallPrefab = BuildInvalidBallFSM();
		return l_ballFSM;
	}

	private static CDeliveryData ReadDelivery(JsonElement a_delivery, GameObject a_markers)
	{
		CDeliveryData l_data = new CDeliveryData();
		l_data.m_iDeliveryID = a_delivery.GetProperty("id").GetInt32();
		l_data.m_eBallType = (CDeliveryData.BallType)Enum.Parse(typeof(CDeliveryData.BallType), a_delivery.GetProperty("type").GetString());
		l_data.m_eDifficultySet = (CGameData.eDifficultySet)Enum.Parse(typeof(CGameData.eDifficultySet), a_delivery.GetProperty("set").GetString());
		l_data.m_iBoxID = a_delivery.GetProperty("box").GetInt32();
		l_data.m_BeforeBounce = ReadProjectile(a_delivery.GetProperty("before"));
		l_data.m_AfterBounce = ReadProjectile(a_delivery.GetProperty("after"));

		l_data.BeforeBounceMainObject = CFirstScene.AddChild(a_markers, "Bounce" + l_data.m_iDeliveryID);
		l_data.BeforeBounceMainObject.transform.position = Vec(a_delivery.GetProperty("bounce"));
		l_data.AfterBounceMainObject = CFirstScene.AddChild(a_markers, "End" + l_data.m_iDeliveryID);
		l_data.AfterBounceMainObject.transform.position = Vec(a_delivery.GetProperty("end"));

		JsonElement l_value;
		l_data.m_InvisibleBallParameters = new InvisibleBallParameters();
		if (a_delivery.TryGetProperty("invisible", out l_value))
		{
			int[] l_arr = new int[6];
			int i = 0;
			foreach (JsonElement l_item in l_value.EnumerateArray())
			{
				l_arr[i++] = l_item.GetInt32();
			}
			l_data.m_InvisibleBallParameters.OneTime = l_arr[0];
			l_data.m_InvisibleBallParameters.OneAlpha = l_arr[1];
			l_data.m_InvisibleBallParameters.TwoTime = l_arr[2];
			l_data.m_InvisibleBallParameters.TwoAlpha = l_arr[3];
			l_data.m_InvisibleBallParameters.ThreeTime = l_arr[4];
			l_data.m_InvisibleBallParameters.ThreeAlpha = l_arr[5];
		}
		if (a_delivery.TryGetProperty("invalid", out l_value))
			l_data.m_InvalidDeliveryIndex = l_value.GetInt32();
		if (a_delivery.TryGetProperty("modifier", out l_value))
			l_data.m_HitRegionModifier = l_value.GetSingle();
		if (a_delivery.TryGetProperty("modify", out l_value))
			l_data.m_HitRegionToModify = (CDeliveryData.eHitRegionToModify)Enum.Parse(typeof(CDeliveryData.eHitRegionToModify), l_value.GetString());
		if (a_delivery.TryGetProperty("power", out l_value))
			l_data.m_PowerModifier = l_value.GetSingle();
		if (a_delivery.TryGetProperty("trajectory", out l_value))
			l_data.m_TrajectoryModifier = l_value.GetSingle();
		return l_data;
	}

	private static ProjectileData ReadProjectile(JsonElement a_values)
	{
		float[] l_arr = new float[3];
		int i = 0;
		foreach (JsonElement l_item in a_values.EnumerateArray())
		{
			l_arr[i++] = l_item.GetSingle();
		}
		return new ProjectileData(l_arr[0], l_arr[1], l_arr[2]);
	}

	/// <summary>
	/// The see-through second ball's FSM, with the states it flies and lands with.
	/// </summary>
	private static GameObject BuildInvalidBallFSM()
	{
		GameObject l_prefab = Prefab("Gameplay/InvalidBallFSM");
		CInvalidBallFSM l_fsm = l_prefab.AddComponent<CInvalidBallFSM>();
		CFirstScene.InitSerializedFields(l_fsm, 0);
		l_fsm.m_bSplitterBall = false;
		l_fsm.m_actions = new List<CBallState>();
		l_fsm.m_actions.Add(PrefabChild(l_prefab, "Gameplay/InvalidBallFSM/Idle", Vector3.zero).AddComponent<CBallIdleState>());
		l_fsm.m_projectileState = PrefabChild(l_prefab, "Gameplay/InvalidBallFSM/Projectile", Vector3.zero).AddComponent<CBallProjectileState>();
		l_fsm.m_actions.Add(l_fsm.m_projectileState);
		l_fsm.m_actions.Add(PrefabChild(l_prefab, "Gameplay/InvalidBallFSM/OnGround", Vector3.zero).AddComponent<CBallOnGroundState>());
		l_fsm.m_BallPauseState = PrefabChild(l_prefab, "Gameplay/InvalidBallFSM/BallPause", Vector3.zero).AddComponent<CBallPauseState>();
		l_fsm.m_actions.Add(l_fsm.m_BallPauseState);
		return l_prefab;
	}

	/// <summary>
	/// The ball: rigidbody, sphere collider and its look.
	/// </summary>
	private static GameObject BuildBall()
	{
		GameObject l_prefab = Prefab("Gameplay/Ball");
		l_prefab.AddComponent<Rigidbody>();
		l_prefab.AddComponent<SphereCollider>().radius = 0.2f;
		CBall l_ball = l_prefab.AddComponent<CBall>();
		l_ball.m_BallModel = PrefabChild(l_prefab, "Gameplay/Ball/Model", Vector3.zero).AddComponent<CBallModel>();
		l_ball.m_BallModel.m_lstOfModels = new List<GameObject>();
		l_ball.m_Trail = PrefabChild(l_prefab, "Gameplay/Ball/Trail", Vector3.zero);
		l_ball.m_Shadow = PrefabChild(l_prefab, "Gameplay/Ball/Shadow", Vector3.zero);
		return l_prefab;
	}

	#endregion

	#region Characters

	private static CBowlerFSM BuildBowlerFSM(GameObject a_gameplay)
	{
		GameObject l_object = CFirstScene.AddChild(a_gameplay, "CBowlerFSM");
		CBowlerFSM l_bowlerFSM = l_object.AddComponent<CBowlerFSM>();
		l_bowlerFSM.m_lstBowlerStates = new List<CBowlerState>();
		l_bowlerFSM.m_lstBowlerStates.Add(CFirstScene.AddChild(l_object, "BowlerIdle").AddComponent<CBowlerIdle>());
		l_bowlerFSM.m_lstBowlerStates.Add(CFirstScene.AddChild(l_object, "Bowling").AddComponent<CBowlingState>());
		return l_bowlerFSM;
	}

	/// <summary>
	/// Clip names are the animation kinds' names; shot clips last ShotClipLength, the bowler's run-up
	/// RunUpLength.
	/// </summary>
	private static void BuildAnimations(GameObject a_root, JsonElement a_data)
	{
		CAnimationVault l_vault = a_root.GetComponentsInChildren<CAnimationVault>(true)[0];
		l_vault.m_BatsmanAnimations = new List<CGameAnimation>();
		l_vault.m_BowlerAnimations = new List<CGameAnimation>();
		float l_fShot = a_data.GetProperty("Batsman").GetProperty("ShotClipLength").GetSingle();
		float l_fRunUp = a_data.GetProperty("Bowler").GetProperty("RunUpLength").GetSingle();
		foreach (CAnimationHandler.CharacterAnimation l_kind in Enum.GetValues(typeof(CAnimationHandler.CharacterAnimation)))
		{
			string l_strName = l_kind.ToString();
			if (l_strName.StartsWith("BatsmanAnimation_"))
			{
				l_vault.m_BatsmanAnimations.Add(new CGameAnimation(l_kind, Clip(l_strName, l_fShot)));
			}
			else if (l_strName.StartsWith("BowlerAnimation_"))
			{
				l_vault.m_BowlerAnimations.Add(new CGameAnimation(l_kind, Clip(l_strName, l_kind == CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1 ? l_fRunUp : 1f)));
			}
		}
	}

	private static AnimationClip Clip(string a_strName, float a_fLength)
	{
		AnimationClip l_clip = new AnimationClip();
		l_clip.name = a_strName;
		l_clip.length = a_fLength;
		return l_clip;
	}

	/// <summary>
	/// The bowler with the ball hand, its clips and the run-up's release event.
	/// </summary>
	private static GameObject BuildBowler(JsonElement a_data)
	{
		JsonElement l_bowlerData = a_data.GetProperty("Bowler");
		GameObject l_prefab = Prefab("Gameplay/Bowler");
		Animation l_animation = l_prefab.AddComponent<Animation>();
		CBowler l_bowler = l_prefab.AddComponent<CBowler>();
		l_bowler.m_AnimationHandler = new CAnimationHandler();
		l_bowler.m_RightHandPosition = PrefabChild(l_prefab, "Gameplay/Bowler/RightHand", Vec(l_bowlerData.GetProperty("Hand")));
		foreach (CAnimationHandler.CharacterAnimation l_kind in new[] { CAnimationHandler.CharacterAnimation.BowlerAnimation_Alert_1, CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1 })
		{
			l_animation.AddClip(Clip(l_kind.ToString(), l_kind == CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1 ? l_bowlerData.GetProperty("RunUpLength").GetSingle() : 1f), l_kind.ToString());
		}
		CClipEvent l_release = l_prefab.AddComponent<CClipEvent>();
		l_release.m_strClip = CAnimationHandler.CharacterAnimation.BowlerAnimation_General_1.ToString();
		l_release.m_fTime = l_bowlerData.GetProperty("ReleaseTime").GetSingle();
		l_release.m_strFunction = "BowlBall";
		return l_prefab;
	}

	/// <summary>
	/// The batsman the menus clone; its clips come from the animation vault.
	/// </summary>
	private static GameObject BuildBatsman()
	{
		GameObject l_prefab = Prefab("Gameplay/Batsman");
		Animation l_animation = l_prefab.AddComponent<Animation>();
		CBatsman l_batsman = l_prefab.AddComponent<CBatsman>();
		l_batsman.m_AnimationHandler = new CAnimationHandler();
		l_batsman.m_AnimationHandler.m_Animation = l_animation;
		// The model it keeps while its character's bundle is not loaded (the default male), and the
		// trail and collider that InitializeBatsman puts on the model's bat bone.
		l_batsman.m_BatsmanPrefab = CStoreBundles.Model("defaultmale");
		l_batsman.m_BatsmanAdditions = Prefab("Gameplay/BatsmanAdditions");
		l_batsman.m_BatsmanAdditions.AddComponent<MeleeWeaponTrail>();
		l_batsman.m_BatsmanAdditions.AddComponent<BoxCollider>();
		return l_prefab;
	}

	/// <summary>
	/// Boxes 1 to 5 have an on-side, straight and off-side shot each, box 8 an off-side one.
	/// </summary>
	private static List<CShotAnimationBoxRelation> ShotAnimations()
	{
		List<CShotAnimationBoxRelation> l_lst = new List<CShotAnimationBoxRelation>();
		foreach (CAnimationHandler.CharacterAnimation l_kind in Enum.GetValues(typeof(CAnimationHandler.CharacterAnimation)))
		{
			string[] l_arrParts = l_kind.ToString().Split('_');
			if (l_arrParts.Length != 4 || l_arrParts[1] != "Box")
			{
				continue;
			}
			CShotAnimationBoxRelation l_relation = new CShotAnimationBoxRelation();
			l_relation.m_Animation = l_kind;
			l_relation.m_BoxID = int.Parse(l_arrParts[2]);
			l_relation.m_LegSide = l_arrParts[3] == "On";
			l_relation.m_Straight = l_arrParts[3] == "Straight";
			l_relation.m_OffSide = l_arrParts[3] == "Off";
			l_lst.Add(l_relation);
		}
		return l_lst;
	}

	#endregion

	#region AI

	/// <summary>
	/// One child state per level (VeryEasy first, the one the AI starts in) with its conditions.
	/// </summary>
	private static CAIFSM BuildAIFSM(GameObject a_gameplay, JsonElement a_data)
	{
		GameObject l_object = CFirstScene.AddChild(a_gameplay, "CAIFSM");
		CAIFSM l_aiFSM = l_object.AddComponent<CAIFSM>();
		l_aiFSM.m_actions = new List<CAIStates>();
		foreach (JsonElement l_stateData in a_data.GetProperty("AIStates").EnumerateArray())
		{
			CAIStates.StateEvents l_event = (CAIStates.StateEvents)Enum.Parse(typeof(CAIStates.StateEvents), l_stateData.GetProperty("state").GetString());
			Type l_type = typeof(CAIStates).Assembly.GetType("CAI" + l_event, true);
			CAIStates l_state = (CAIStates)CFirstScene.AddChild(l_object, l_event.ToString()).AddComponent(l_type);
			l_state.m_stateEvent = l_event;
			l_state.m_LstOfConditions = new List<CAICondition>();
			foreach (JsonElement l_conditionData in l_stateData.GetProperty("conditions").EnumerateArray())
			{
				CAICondition l_condition = new CAICondition();
				l_condition.m_SwitchToState = (CAIStates.StateEvents)Enum.Parse(typeof(CAIStates.StateEvents), l_conditionData.GetProperty("to").GetString());
				l_condition.m_LstOfParametersToCheck = new List<CAIParameters>();
				foreach (JsonElement l_check in l_conditionData.GetProperty("when").EnumerateArray())
				{
					CAIParameters l_parameter = new CAIParameters();
					l_parameter.m_Type = (CAIParameters.eAIValueType)Enum.Parse(typeof(CAIParameters.eAIValueType), l_check[0].GetString());
					l_parameter.m_Condition = (CAIParameters.eAICheckCondition)Enum.Parse(typeof(CAIParameters.eAICheckCondition), l_check[1].GetString());
					l_parameter.m_CheckValue = l_check[2].GetSingle();
					l_condition.m_LstOfParametersToCheck.Add(l_parameter);
				}
				l_state.m_LstOfConditions.Add(l_condition);
			}
			l_aiFSM.m_actions.Add(l_state);
		}
		return l_aiFSM;
	}

	#endregion

	#region Traps, targets and power-ups

	/// <summary>
	/// The power-up manager with one power-up prefab per kind (type, class, probability and the
	/// kind's other inspector values, if any); returns the floating power-up target prefab of each
	/// kind for the stadium's references.
	/// </summary>
	private static List<CPowerUpPrefabSet> BuildPowerUps(GameObject a_root, JsonElement a_data)
	{
		CPowerUpManager l_manager = CFirstScene.AddChild(a_root, "CPowerUpManager").AddComponent<CPowerUpManager>();
		CFirstScene.InitSerializedFields(l_manager, 0);
		SetAll(l_manager, a_data.GetProperty("PowerUpManager"));
		List<CPowerUpPrefabSet> l_lstTargets = new List<CPowerUpPrefabSet>();
		foreach (JsonElement l_powerUp in a_data.GetProperty("PowerUps").EnumerateArray())
		{
			CPowerUpManager.ePowerUpType l_type = (CPowerUpManager.ePowerUpType)Enum.Parse(typeof(CPowerUpManager.ePowerUpType), l_powerUp[0].GetString());
			GameObject l_prefab = Prefab("Gameplay/PowerUps/" + l_type);
			CPowerUps l_component = (CPowerUps)l_prefab.AddComponent(typeof(CPowerUps).Assembly.GetType(l_powerUp[1].GetString(), true));
			l_component.m_PowerUpType = l_type;
			l_component.m_strName = l_type.ToString();
			l_component.m_Probability = l_powerUp[2].GetSingle();
			JsonElement l_values;
			if (a_data.GetProperty("PowerUpValues").TryGetProperty(l_type.ToString(), out l_values))
			{
				SetAll(l_component, l_values);
			}
			l_manager.m_lstOfPowerUps.Add(l_component);

			CPowerUpPrefabSet l_set = new CPowerUpPrefabSet();
			l_set.m_Type = l_type;
			l_set.m_Prefab = HitObject<CTargets>("Gameplay/PowerUpTargets/" + l_type);
			l_lstTargets.Add(l_set);
		}
		return l_lstTargets;
	}

	private static void BuildPatterns(GameObject a_root, JsonElement a_data, string a_strFile)
	{
		CTrapsTargetManager l_manager = a_root.GetComponentsInChildren<CTrapsTargetManager>(true)[0];
		SetAll(l_manager, a_data.GetProperty("TrapsTargetManager"));
		l_manager.m_Parent = CFirstScene.AddChild(a_root, "TrapsNTargets");
		l_manager.m_ListOfPattern = new List<CPattern>();
		using (XmlReader l_reader = XmlReader.Create(a_strFile))
		{
			while (l_reader.ReadToFollowing("Pattern"))
			{
				CPattern l_pattern = new CPattern();
				l_pattern.Read(l_reader);
				l_manager.m_ListOfPattern.Add(l_pattern);
			}
		}
	}

	/// <summary>
	/// A trap or target: a unit trigger box the pattern scales.
	/// </summary>
	private static GameObject HitObject<HIT>(string a_strPath) where HIT : CHitObjectsBase
	{
		GameObject l_prefab = Prefab(a_strPath);
		l_prefab.AddComponent<BoxCollider>().isTrigger = true;
		l_prefab.AddComponent<HIT>();
		return l_prefab;
	}

	/// <summary>
	/// A trap with its change-over clip (trap-to-target plays it); the clip's end event removes the
	/// trap, leaving the target put in its place.
	/// </summary>
	private static GameObject Trap(string a_strPath, JsonElement a_data)
	{
		GameObject l_prefab = HitObject<CTraps>(a_strPath);
		CTraps l_trap = l_prefab.GetComponent<CTraps>();
		l_trap.m_strHitAnimation = l_trap.m_strIdleAnimation = string.Empty;
		l_trap.m_strTransition = a_data.GetProperty("Transition").GetString();
		float l_fLength = a_data.GetProperty("TransitionLength").GetSingle();
		l_trap.m_AnimationComponent = l_prefab.AddComponent<Animation>();
		l_trap.m_AnimationComponent.AddClip(Clip(l_trap.m_strTransition, l_fLength), l_trap.m_strTransition);
		CClipEvent l_end = l_prefab.AddComponent<CClipEvent>();
		l_end.m_strClip = l_trap.m_strTransition;
		l_end.m_fTime = l_fLength;
		l_end.m_strFunction = "OnTransitionAnimationComplete";
		return l_prefab;
	}

	#endregion

	#region Gameplay prefabs

	/// <summary>
	/// The gameplay prefab loads the stadium; the stadium holds the references (ball, bowler, trap
	/// and target prefabs), the camera bone, a vehicle, the ball predictor's pitch marker (which
	/// registers itself with the match) and the timing zones.
	/// </summary>
	private static void BuildPrefabs(JsonElement a_data, List<CPowerUpPrefabSet> a_lstPowerUpTargets)
	{
		GameObject l_scene = Prefab("SuperStarScene/MainInstantiator/SuperStarScene");
		CGameplayInstantiator l_instantiator = l_scene.AddComponent<CGameplayInstantiator>();
		l_instantiator.m_BaseLocation = "SuperStarScene/";
		l_instantiator.m_InstantiationItems = new List<string>() { "Stadium", "InGameUI" };

		GameObject l_stadium = Prefab(c_strStadium);
		CReferences l_references = l_stadium.AddComponent<CReferences>();
		l_references.m_BallPrefab = BuildBall();
		l_references.m_BowlerPrefab = BuildBowler(a_data);
		l_references.m_TrapInnerPrefab = Trap("Gameplay/TrapInner", a_data.GetProperty("Trap"));
		l_references.m_TargetInnerPrefab = HitObject<CTargets>("Gameplay/TargetInner");
		l_references.m_TrapOuterPrefab = Trap("Gameplay/TrapOuter", a_data.GetProperty("Trap"));
		l_references.m_TargetOuterPrefab = HitObject<CTargets>("Gameplay/TargetOuter");
		l_references.m_PrefabList = a_lstPowerUpTargets;

		PrefabChild(l_stadium, c_strStadium + "/CameraBone", new Vector3(0f, 3f, 16f)).tag = "CameraBone";
		BuildVehicle(l_stadium);
		Vector3 l_vecPitcherHidden = Vec(a_data.GetProperty("BallPredictorPitcher").GetProperty("m_hideVector"));
		PrefabChild(l_stadium, c_strStadium + "/BallPredictorPitcher", l_vecPitcherHidden).AddComponent<CBallPredictorPitcher>().m_hideVector = l_vecPitcherHidden;
		BuildHitRegions(l_stadium, a_data.GetProperty("HitRegions"));
		BuildSlingUI(a_data.GetProperty("SlingUI"));
	}

	/// <summary>
	/// A vehicle in the outfield: the parent its move and fall clips play on (at the origin, where
	/// CVehicles puts it back after a fall) and the body, its bone, with its trigger box.
	/// </summary>
	private static void BuildVehicle(GameObject a_stadium)
	{
		GameObject l_parent = PrefabChild(a_stadium, c_strStadium + "/Vehicle", Vector3.zero);
		Animation l_animation = l_parent.AddComponent<Animation>();
		l_animation.AddClip(Clip("vehicle_move", 1f), "vehicle_move");
		l_animation.AddClip(Clip("vehicle_fall", 1f), "vehicle_fall");
		GameObject l_body = PrefabChild(l_parent, c_strStadium + "/Vehicle/Body", new Vector3(-50f, 2f, -110f));
		BoxCollider l_collider = l_body.AddComponent<BoxCollider>();
		l_collider.isTrigger = true;
		l_collider.size = new Vector3(10f, 4f, 5f);
		CVehicles l_vehicle = l_body.AddComponent<CVehicles>();
		l_vehicle.m_AnimationComponent = l_animation;
		l_vehicle.m_Parent = l_parent;
		l_vehicle.m_Bone = l_body;
		l_vehicle.m_AnimationPrefix = "vehicle_";
	}

	/// <summary>
	/// The sling panel (the button whose press starts a pull; the sling sends its message to the UI
	/// manager) and the sling beside it, whose frames are the sprites of its atlas (an asset of its own).
	/// </summary>
	private static void BuildSlingUI(JsonElement a_data)
	{
		GameObject l_ui = Prefab(c_strInGameUI);
		GameObject l_panel = PrefabChild(l_ui, c_strInGameUI + "/SlingPanel", Vector3.zero);
		l_panel.AddComponent<BoxCollider>();
		l_panel.AddComponent<UIAnchor>().relativeOffset = Vec2(a_data.GetProperty("Offset"));
		UIButtonMessage l_message = l_panel.AddComponent<UIButtonMessage>();
		l_message.functionName = a_data.GetProperty("Function").GetString();
		l_message.trigger = UIButtonMessage.Trigger.OnPress;

		UIAtlas l_atlas = Prefab("SuperStarScene/SlingAtlas").AddComponent<UIAtlas>();
		foreach (JsonElement l_name in a_data.GetProperty("Sprites").EnumerateArray())
		{
			UIAtlas.Sprite l_frame = new UIAtlas.Sprite();
			l_frame.name = l_name.GetString();
			l_atlas.spriteList.Add(l_frame);
		}

		GameObject l_object = PrefabChild(l_ui, c_strInGameUI + "/SlingUI", Vector3.zero);
		UISprite l_sprite = l_object.AddComponent<UISprite>();
		l_sprite.atlas = l_atlas;
		l_sprite.spriteName = l_atlas.spriteList[0].name;
		l_object.AddComponent<UIAnchor>().relativeOffset = Vec2(a_data.GetProperty("Offset"));
		CSlingUI l_sling = l_object.AddComponent<CSlingUI>();
		SetAll(l_sling, a_data);
		l_sling.m_msg = l_message;
	}

	/// <summary>
	/// The timing zones: a manager and seven trigger boxes across the batsman's end of the pitch.
	/// </summary>
	private static void BuildHitRegions(GameObject a_stadium, JsonElement a_data)
	{
		GameObject l_object = PrefabChild(a_stadium, c_strStadium + "/HitRegions", Vector3.zero);
		CHitRegionManager l_manager = l_object.AddComponent<CHitRegionManager>();
		CFirstScene.InitSerializedFields(l_manager, 0);
		SetAll(l_manager, a_data);
		Vector3 l_vecSize = Vec(a_data.GetProperty("BoxSize"));
		float l_fY = a_data.GetProperty("BoxY").GetSingle();
		foreach (CHitRegion.HitRegionKind l_kind in new[] { CHitRegion.HitRegionKind.EarlyMiss, CHitRegion.HitRegionKind.Early, CHitRegion.HitRegionKind.EarlyGood,
			CHitRegion.HitRegionKind.Perfect, CHitRegion.HitRegionKind.LateGood, CHitRegion.HitRegionKind.Late, CHitRegion.HitRegionKind.LateMiss })
		{
			GameObject l_box = PrefabChild(l_object, c_strStadium + "/HitRegions/" + l_kind, new Vector3(0f, l_fY, 0f));
			BoxCollider l_collider = l_box.AddComponent<BoxCollider>();
			l_collider.isTrigger = true;
			l_collider.size = l_vecSize;
			CHitRegion l_region = l_box.AddComponent<CHitRegion>();
			l_region.m_eType = l_kind;
			l_region.m_BoxColliderTrigger = l_collider;
			switch (l_kind)
			{
				case CHitRegion.HitRegionKind.EarlyMiss: l_manager.m_EarlyMiss = l_region; break;
				case CHitRegion.HitRegionKind.Early: l_manager.m_Early = l_region; break;
				case CHitRegion.HitRegionKind.EarlyGood: l_manager.m_JustEarly = l_region; break;
				case CHitRegion.HitRegionKind.Perfect: l_manager.m_Perfect = l_region; break;
				case CHitRegion.HitRegionKind.LateGood: l_manager.m_JustLate = l_region; break;
				case CHitRegion.HitRegionKind.Late: l_manager.m_Late = l_region; break;
				case CHitRegion.HitRegionKind.LateMiss: l_manager.m_LateMiss = l_region; break;
			}
		}
		l_manager.m_lstOfHitRegions = new List<CHitRegion>();
		l_manager.m_lstOfHitRegionValuesSet = new List<CHitRegionValueSet>();
		foreach (JsonElement l_set in a_data.GetProperty("Sets").EnumerateArray())
		{
			l_manager.m_lstOfHitRegionValuesSet.Add(ReadValueSet(l_set));
		}
		l_manager.m_HitRegionValuesTutorial = ReadValueSet(a_data.GetProperty("Tutorial"));
	}

	private static CHitRegionValueSet ReadValueSet(JsonElement a_set)
	{
		CHitRegionValueSet l_set = new CHitRegionValueSet();
		l_set.m_iLevel = a_set.GetProperty("level").GetInt32();
		l_set.m_fPerfectPercentage = a_set.GetProperty("perfect").GetSingle();
		l_set.m_fEarlyPercentage = a_set.GetProperty("early").GetSingle();
		l_set.m_fJustEarlyPercentage = a_set.GetProperty("justEarly").GetSingle();
		l_set.m_fJustLatePercentage = a_set.GetProperty("justLate").GetSingle();
		l_set.m_fLatePercentage = a_set.GetProperty("late").GetSingle();
		return l_set;
	}

	#endregion

	#region Values

	private static Vector3 Vec(JsonElement a_value)
	{
		return new Vector3(a_value[0].GetSingle(), a_value[1].GetSingle(), a_value[2].GetSingle());
	}

	private static Vector2 Vec2(JsonElement a_value)
	{
		return new Vector2(a_value[0].GetSingle(), a_value[1].GetSingle());
	}

	/// <summary>
	/// The numeric fields of a_data that the component has (others in a_data are for the builder).
	/// </summary>
	private static void SetAll(object a_target, JsonElement a_data)
	{
		foreach (JsonProperty l_value in a_data.EnumerateObject())
		{
			if (a_target.GetType().GetField(l_value.Name) != null && l_value.Value.ValueKind == JsonValueKind.Number)
			{
				Set(a_target, a_data, l_value.Name);
			}
		}
	}

	private static void Set(object a_target, JsonElement a_data, string a_strField)
	{
		System.Reflection.FieldInfo l_field = a_target.GetType().GetField(a_strField);
		l_field.SetValue(a_target, Convert.ChangeType(a_data.GetProperty(a_strField).GetDouble(), l_field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
	}

	#endregion
}

/// <summary>
/// Stands in for an animation event of a clip (the stand-in Animation has none): when the clip's
/// time passes m_fTime while it plays, m_strFunction is sent to the object, as Unity calls an event.
/// </summary>
public class CClipEvent : MonoBehaviour
{
	public string m_strClip;
	public float m_fTime;
	public string m_strFunction;

	private float m_fLastTime = -1f;

	void LateUpdate()
	{
		Animation l_animation = GetComponent<Animation>();
		AnimationState l_state = l_animation != null ? l_animation[m_strClip] : null;
		if (l_state == null || !l_state.enabled)
		{
			m_fLastTime = -1f;
			return;
		}
		if (l_state.time < m_fLastTime)
		{
			// Played again from an earlier point.
			m_fLastTime = -1f;
		}
		if (m_fLastTime < m_fTime && l_state.time >= m_fTime)
		{
			gameObject.SendMessage(m_strFunction);
		}
		m_fLastTime = l_state.time;
	}
}
