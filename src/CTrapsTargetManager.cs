/*
 * Builds the traps and targets of one pattern at a time from the serialized pattern list, and
 * tracks every spawned object so the next pattern can clear them. MoveToNextPattern is the play
 * path: it destroys the old objects, asks the listener which pattern to use, spawns traps and
 * targets by depth, and then puts any requested floating power-ups on outer target slots. While
 * trap-to-target mode is on, each trap is spawned together with a bonus target at the same spot,
 * and both start their transition animation. Init must run before the sorted pattern sets exist,
 * and NewGameReset rewinds the counters and the golden-target chance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CTrapsTargetManager : CSuperstarGameManager
{
	/// <summary>
	/// Passed to every trap, target and golden target spawned here, so their hit callbacks reach
	/// the game.
	/// </summary>
	public CGame Listener;

	//prefabs
	public GameObject m_TrapInnerPrefab;
	public GameObject m_TargetInnerPrefab;

	public GameObject m_TrapOuterPrefab;
	public GameObject m_TargetOuterPrefab;
    public GameObject m_TrapOuterPrefabNew1;
    public GameObject m_TrapOuterPrefabNew2;
	public GameObject m_TargetGoldenPrefab;
	
	
	/// <summary>
	/// Every spawned object is parented under this object.
	/// </summary>
	public GameObject m_Parent;

	public enum eHitObjectsDepth
	{
		Inner,
		Mid,
		Outer,
	}

	/// <summary>
	/// Chance, in percent, of a golden target at the start of a game. It is compared against a
	/// random value from 0 to 100, so 50 gives 50 out of 101 outcomes.
	/// </summary>
	private int m_InitialPossibilityGoldenTarget = 50;
	/// <summary>
	/// Used both as the step by which ReduceProbility lowers the chance and as the floor it cannot
	/// go below.
	/// </summary>
	private int m_MinimumPossibilityGoldenTarget = 10;

	[HideInInspector]
	public CPattern m_currentPattern;
	
	/// <summary>
	/// Advanced by MoveToNextPattern and used as the pattern index by MoveToPattern when the
	/// requested index is out of range.
	/// </summary>
	private int m_iCurrentIndex;
	private int m_iCurrentIndexEasy;
	private int m_iCurrentIndexMedium;
	private int m_iCurrentIndexHard;

	/// <summary>
	/// Every object spawned through InstantiateGameObject is stored here, so
	/// DestoryAllInstantiatedObjects can remove a whole pattern at once.
	/// </summary>
	private List<GameObject> m_lstOfInstantiatedGameObjects = new List<GameObject>();


	/// <summary>
	/// Master pattern list. MoveToNextPattern, MoveToPattern and the editor path all index into it
	/// directly.
	/// </summary>
	public List<CPattern> m_ListOfPattern;


	/// <summary>
	/// Per-difficulty subsets of m_ListOfPattern, filled by InitializeAllPatternSets.
	/// </summary>
	CPatternSet m_ListOfPatternVeryEasy;
	CPatternSet m_ListOfPatternEasy;
	CPatternSet m_ListOfPatternMedium;
	CPatternSet m_ListOfPatternHard;
	CPatternSet m_ListOfPatternVeryHard;
	CPatternSet m_ListOfPatternOnlyTargets;

	public bool m_UsePatternSet;
	public int m_PatternIndex;
	/// <summary>
	/// When set, MoveToNextPattern shows m_ListOfPattern[m_PatternIndex] every time, whatever the
	/// listener chose.
	/// </summary>
	public bool m_JustShowThisPattern;

	/// <summary>
	/// Number of patterns moved to since NewGameReset. It is handed to the listener to choose the
	/// next pattern index.
	/// </summary>
	int m_count=0;
	
	[HideInInspector]
	public bool SetInEditor;

	public bool m_DisableTimers;
	private int m_CurrentPossibilityGoldenTarget;
	private bool m_bCheckMaxOccurances = false;

	public bool m_bTrapToTargetsModeActive;

//For Powerups
	bool m_bShowFloatingPowerUp = false;
	CPowerUpManager.ePowerUpType m_CurrentBallPowerUp;
	public List<CPowerUpPrefabSet> m_PowerUpLst;
	/// <summary>
	/// Upper bound on floating power-ups per pattern. InitializePowerUp picks a random count from 1
	/// to this value.
	/// </summary>
	public int m_MaxPowerUpShown = 1;
//End


	// Use this for initialization
	protected override void OnStart ()
	{
		base.OnStart();
	}

	public void Init()
	{
		InitializeAllPatternSets();
	}

	/// <summary>
	/// New sets are created on every call, so calling Init again rebuilds the subsets instead of
	/// adding duplicates. Patterns whose difficulty matches no case go into the VeryEasy set.
	/// </summary>
	private void InitializeAllPatternSets()
	{
		m_ListOfPatternVeryEasy = new CPatternSet();
		m_ListOfPatternEasy = new CPatternSet();
		m_ListOfPatternMedium = new CPatternSet();
		m_ListOfPatternHard = new CPatternSet();
		m_ListOfPatternVeryHard = new CPatternSet();
		m_ListOfPatternOnlyTargets = new CPatternSet();
		
		foreach( CPattern lPatternSet in m_ListOfPattern )
		{
			switch( lPatternSet.m_eDifficulty )
			{
			case CGameData.eDifficultySet.VeryEasy:
				m_ListOfPatternVeryEasy.m_ListOfPattern.Add( lPatternSet );
				break;
			case CGameData.eDifficultySet.Easy:
				m_ListOfPatternEasy.m_ListOfPattern.Add( lPatternSet );
				break;

			case CGameData.eDifficultySet.Medium:
				m_ListOfPatternMedium.m_ListOfPattern.Add( lPatternSet );
				break;

			case CGameData.eDifficultySet.Hard:
				m_ListOfPatternHard.m_ListOfPattern.Add( lPatternSet );
				break;

			case CGameData.eDifficultySet.VeryHard:
				m_ListOfPatternVeryHard.m_ListOfPattern.Add( lPatternSet );
				break;

			case CGameData.eDifficultySet.OnlyTargets:
				m_ListOfPatternOnlyTargets.m_ListOfPattern.Add( lPatternSet );
				break;
			default:
				m_ListOfPatternVeryEasy.m_ListOfPattern.Add( lPatternSet );
				break;
			}
		}
	}
	
	public void SetCurrentPatternSet(CGameData.eDifficultySet a_difficulty)
	{
		switch(a_difficulty)
		{
			case CGameData.eDifficultySet.VeryEasy:
				break;
				
			case CGameData.eDifficultySet.Easy:
				break;

			case CGameData.eDifficultySet.Medium:
				break;
				
			case CGameData.eDifficultySet.Hard:
				break;
				
			case CGameData.eDifficultySet.VeryHard:
				break;
			
			case CGameData.eDifficultySet.OnlyTargets:
				break;
			default:
				break;
		}
	}
	
	public void RemoveAllTrapsNTargets()
	{
		DestoryAllInstantiatedObjects();
	}
	
	public void SetCurrentTargetSet(CGameData.eDifficultySet a_difficulty)
	{
		
	}
	
	public void MoveToNextPattern()
	{
		// Old objects are destroyed before the next pattern is read, so a pattern's traps and
		// targets never mix with the previous one.
		RemoveAllTrapsNTargets();
		
		// The listener maps the running count to a pattern index. The count is advanced right
		// after, so the next call asks for the following slot.
		m_currentPattern = m_ListOfPattern[Listener.GetPatternIndex(m_count)];
		m_count++;
		
		
		if( m_JustShowThisPattern )
		{
			m_currentPattern = m_ListOfPattern[m_PatternIndex];
		}
		
		InititalisePattern();
		// The order matters: InititalisePattern skips outer targets in play mode, and
		// InitializePowerUp then decides which outer slots become power-ups.
		ShowGoldenTarget();
		InitializePowerUp();
		
		m_iCurrentIndex++;
		if (m_bTrapToTargetsModeActive )
		{
			CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.traps_to_target);	
		}
	}
	
	//This Function sets the Current Pattern
	public void MoveToPattern( int a_index )
	{
		RemoveAllTrapsNTargets();
		
		if( a_index < m_ListOfPattern.Count )
		{
			m_iCurrentIndex = a_index;
		}
		
		m_currentPattern = m_ListOfPattern[m_iCurrentIndex];
		
		InititalisePattern();
	}
	
	//This Function sets the Current Pattern
	public void MoveToPatternForEditor( int a_index )
	{
		RemoveAllTrapsNTargets();
		
		if( a_index < m_ListOfPattern.Count )
		{
			m_iCurrentIndex = a_index;
		}
		
		m_currentPattern = m_ListOfPattern[m_iCurrentIndex];
		
		InititalisePatternForEditor();
	}
	

	/// <summary>
	/// Traps are spawned by depth. Inner and mid traps appear unless the setting is Only_Targets or
	/// No_Patterns. Outer traps also need s_ShowInfiniteTraps. In trap-to-target mode each trap is
	/// replaced by its trap-plus-bonus-target pair.
	/// </summary>
	public void InititalisePattern()
	{
		if( m_currentPattern == null )
			return;

		foreach( CTrapsDataStructure traps in m_currentPattern.m_ListOfTraps )
		{
			switch( traps.m_eHitObjectDepth )
			{
				case eHitObjectsDepth.Inner:
				{
					if( CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Targets && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns )
					{
						if(m_bTrapToTargetsModeActive)
						{
							InnerTargetTransfomed( traps );
						}
						else
							InitialseInnerTrap( traps );
					}

					break;
				}
				case eHitObjectsDepth.Mid:
				{
					if( CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Targets && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns )
					{
						if(m_bTrapToTargetsModeActive)
						{
							MidTargetTransfomed( traps );
						}
						else
						InitialseMidTrap( traps );
					}
					break;
				}
				case eHitObjectsDepth.Outer:
				{
					if(CGameData.s_ShowInfiniteTraps && CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Targets && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns)
					{
						if(m_bTrapToTargetsModeActive)
							{
								OuterTargetTransfomed( traps );
							}
						else
							InitialseOuterTrap( traps );
					}
					break;
				}
			}
		}

		// Targets appear unless the setting is Only_Traps or No_Patterns. Outer targets are
		// skipped here and come only from InitializePowerUp.
		if( CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Traps && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns )
		{
			foreach( CTargetsDataStructure targets in m_currentPattern.m_ListOfTargets )
			{
				switch( targets.m_eHitObjectDepth )
				{
					case eHitObjectsDepth.Inner:
					{
						InitialseInnerTarget( targets );
						break;
					}
					case eHitObjectsDepth.Mid:
					{
						InitialseMidTarget( targets );
						break;
					}
					case eHitObjectsDepth.Outer:
						break;
				}
			}
		}
	}
	

	/// <summary>
	/// Same as InititalisePattern except that outer targets are spawned directly, as power-up
	/// targets, so every slot is visible while editing.
	/// </summary>
	public void InititalisePatternForEditor()
	{
		if( m_currentPattern == null )
			return;

		foreach( CTrapsDataStructure traps in m_currentPattern.m_ListOfTraps )
		{
			switch( traps.m_eHitObjectDepth )
			{
				case eHitObjectsDepth.Inner:
				{
					if( CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Targets && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns )
					{
						if(m_bTrapToTargetsModeActive)
						{
							InnerTargetTransfomed( traps );
						}
						else
							InitialseInnerTrap( traps );
					}
					break;
				}
				case eHitObjectsDepth.Mid:
				{
					if( CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Targets && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns )
					{
						if(m_bTrapToTargetsModeActive)
						{
							MidTargetTransfomed( traps );
						}
						else
						InitialseMidTrap( traps );
					}
					break;
				}
				case eHitObjectsDepth.Outer:
				{
					if(CGameData.s_ShowInfiniteTraps && CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Targets && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns)
					{
						if(m_bTrapToTargetsModeActive)
							{
								OuterTargetTransfomed( traps );
							}
						else
							InitialseOuterTrap( traps );
					}
					break;
				}
			}
		}

		if( CGameData.s_PatternSetting != CGameData.ePatternSetting.Only_Traps && CGameData.s_PatternSetting != CGameData.ePatternSetting.No_Patterns )
		{
			foreach( CTargetsDataStructure targets in m_currentPattern.m_ListOfTargets )
			{
				switch( targets.m_eHitObjectDepth )
				{
					case eHitObjectsDepth.Inner:
					{
						InitialseInnerTarget( targets );
						break;
					}
					case eHitObjectsDepth.Mid:
					{
						InitialseMidTarget( targets );
						break;
					}
					case eHitObjectsDepth.Outer:
						InitialseOuterTarget( targets );
						break;
				}
			}
		}
	}

	private CTargets InitialseInnerTarget( CTargetsDataStructure a_target )
	{
		// SetValues runs after parenting, and the height is forced to 0 after SetValues, so every
		// inner target rests at ground level whatever the data holds.
		GameObject lObj = InstantiateGameObject( m_TargetInnerPrefab );
		lObj.transform.parent = m_Parent.transform;
		
		CTargets lScript = (CTargets)lObj.GetComponent("CTargets");
		lScript.Listener = Listener;
		
		lScript.SetValues( a_target );

		Vector3 lpos = lObj.transform.position;
		lpos.y = 0;
		lObj.transform.position = lpos;
		return lScript;

	}

	private CTraps InitialseInnerTrap( CTrapsDataStructure a_trap )
	{
		GameObject lObj = InstantiateGameObject( m_TrapInnerPrefab );
		lObj.transform.parent = m_Parent.transform;

		CTraps lScript = (CTraps)lObj.GetComponent("CTraps");
		lScript.Listener = Listener;
		
		lScript.SetValues( a_trap );
		Vector3 lpos = lObj.transform.position;
		lpos.y = 0;
		lObj.transform.position = lpos;
return lScript;

	}

	private CTargets InitialseMidTarget( CTargetsDataStructure a_target )
	{
		// Mid targets are spawned from the inner target prefab. They differ only in the data
		// passed to SetValues.
		GameObject lObj = InstantiateGameObject( m_TargetInnerPrefab );
		lObj.transform.parent = m_Parent.transform;
		
		CTargets lScript = (CTargets)lObj.GetComponent("CTargets");
		lScript.Listener = Listener;
		
		lScript.SetValues( a_target );
		Vector3 lpos = lObj.transform.position;
		lpos.y = 0;
		lObj.transform.position = lpos;

		return lScript;
	}

	private CTraps InitialseMidTrap( CTrapsDataStructure a_trap )
	{
		// Mid traps likewise use the inner trap prefab.
		GameObject lObj = InstantiateGameObject( m_TrapInnerPrefab );
		lObj.transform.parent = m_Parent.transform;
		
		CTraps lScript = (CTraps)lObj.GetComponent("CTraps");
		lScript.Listener = Listener;
		
		lScript.SetValues( a_trap );	
		Vector3 lpos = lObj.transform.position;
		lpos.y = 0;
		lObj.transform.position = lpos;

		return lScript;
	}

	private CTargets InitialseOuterTarget( CTargetsDataStructure a_target )
	{
		GameObject lObj = InstantiateGameObject( m_TargetOuterPrefab );
		lObj.transform.parent = m_Parent.transform;
		
		CTargets lScript = (CTargets)lObj.GetComponent("CTargets");
		lScript.Listener = Listener;
		
		lScript.SetValues( a_target );
		// Forced to PowerUpType after SetValues, overriding whatever type the data carried. Unlike
		// inner and mid objects, the height is not reset to 0.
		lScript.m_eType = CTargets.eTargetType.PowerUpType;

		return lScript;
	}

	private CTraps InitialseOuterTrap( CTrapsDataStructure a_trap )
	{
		GameObject objResource = null;
        // The outer trap prefab depends on the global infinite-trap version. The height is also
        // kept as given by the data.
        switch (CGameData.s_InfiniteTrapVersion)
        {
            case CGameData.InfiniteTrapsVersion.Old:
                {
                    objResource = InstantiateGameObject(m_TrapOuterPrefab);
                    break;
                }
            case CGameData.InfiniteTrapsVersion.New1:
                {
                    objResource = InstantiateGameObject(m_TrapOuterPrefabNew1);
                    break;
                }
            case CGameData.InfiniteTrapsVersion.New2:
                {
                    objResource = InstantiateGameObject(m_TrapOuterPrefabNew2);
                    break;
                }
        }

        objResource.transform.parent = m_Parent.transform;

		CTraps lScript = (CTraps)objResource.GetComponent("CTraps");
		lScript.Listener = Listener;
		
		lScript.SetValues( a_trap );
        return lScript;
	}

	private GameObject InstantiateGameObject( GameObject a_Object )
	{
		// Every clone is recorded, so it is removed by the next RemoveAllTrapsNTargets.
		GameObject lObj =(GameObject)Instantiate( a_Object );
		m_lstOfInstantiatedGameObjects.Add( lObj );
		return lObj;
	}
	
	private void DestoryAllInstantiatedObjects()
	{
		// Destroys from the end of the list, then clears it, so no stale references stay behind
		// for the next pattern.
		for(int i = m_lstOfInstantiatedGameObjects.Count - 1; i >= 0; i--)
		{
			Destroy( m_lstOfInstantiatedGameObjects[ i ] );
		}
		
		m_lstOfInstantiatedGameObjects.Clear();
	}


	public int GetPatternIndex()
	{
		// Linear search by reference. If m_currentPattern is null or not in the list, the result
		// equals m_ListOfPattern.Count.
		int lindex = 0;
		foreach( CPattern pattern in m_ListOfPattern )
		{
			if( pattern == m_currentPattern )
				break;

			lindex++;
		}

		return lindex;
	}

	private bool ShouldGoldenTargetBeShown()
	{
		if( m_bCheckMaxOccurances )
			return false;

		// Next(101) yields 0 to 100. With the chance at 50, values 0 to 49 pass, which is 50 of
		// 101 outcomes.
		int i = CGame.s_random.Next( 101 );

		if( i < m_CurrentPossibilityGoldenTarget )
		{
			return true;
		}

		return false;
	}

	public void NewGameReset()
	{
		// Restores the golden-target chance and both pattern counters, so a new game starts from
		// the first pattern slot.
		m_CurrentPossibilityGoldenTarget = m_InitialPossibilityGoldenTarget;
		m_iCurrentIndex = 0;
		m_count = 0;
	}

	public void ShowGoldenTarget()
	{
	}

	private void ReduceProbility()
	{
		// Lowers the chance by the minimum step and clamps it at that minimum: 50 → 40 → 30 → 20 →
		// 10, and then it stays at 10.
		m_CurrentPossibilityGoldenTarget -= m_MinimumPossibilityGoldenTarget;

		if( m_CurrentPossibilityGoldenTarget < m_MinimumPossibilityGoldenTarget )
		{
			m_CurrentPossibilityGoldenTarget = m_MinimumPossibilityGoldenTarget;
		}
	}

	private void InitiateGoldenTarget()
	{
		//Fixed with only 1 golden target visible.
		if(m_currentPattern.m_ListOfGoldenTargets.Count > 0 )
		{
			// Picks one golden target uniformly from the pattern's list. An empty list spawns
			// nothing.
			int tempRandom = CGame.s_random.Next( m_currentPattern.m_ListOfGoldenTargets.Count );
			InitialseGoldenTarget(m_currentPattern.m_ListOfGoldenTargets[tempRandom]);
		}
	}

	public IEnumerator DisableGoldenTargets(float a_time)
	{
		yield return new WaitForSeconds(a_time);
	}


	public void ShowAllGoldenTargets()
	{
		// Unlike InitiateGoldenTarget, this spawns every golden target of the current pattern.
		foreach( CGoldenTargetsDataStructure target in m_currentPattern.m_ListOfGoldenTargets )
		{
			InitialseGoldenTarget( target );
		}
	}

	private void InitialseGoldenTarget( CGoldenTargetsDataStructure a_target )
	{
		if( m_TargetGoldenPrefab != null )
		{
			// Golden targets are skipped when no prefab is assigned. Otherwise they are flattened
			// to y = 0 and their local rotation is reset.
			GameObject lObj = InstantiateGameObject( m_TargetGoldenPrefab );
			lObj.transform.parent = m_Parent.transform;
			
			CGoldenTargets lScript = (CGoldenTargets)lObj.GetComponent("CGoldenTargets");
			lScript.Listener = Listener;
			lScript.SetValues( a_target );
			Vector3 lpos = lObj.transform.position;
			lpos.y = 0;
			lObj.transform.position = lpos;
			lObj.transform.localRotation = Quaternion.identity;
		}
	}

	public void ActivateGoldenMode()
	{
		// Golden mode is the same flag as trap-to-target mode. It takes effect when the next
		// pattern is spawned.
		m_bTrapToTargetsModeActive = true;
	}

		public void DeActivateGoldenMode()
	{
		m_bTrapToTargetsModeActive = false;
	}
	
	private void OuterTargetTransfomed( CTrapsDataStructure a_trap )
	{
		// The trap is still spawned and starts its transition clip. A bonus target with the same
		// placement is then spawned at the same spot.
		CTraps lTrap= InitialseOuterTrap( a_trap );
		
		lTrap.DoTransitionAnimation();
		
		CTargetsDataStructure lsTargetStruct= new CTargetsDataStructure();
		
		lsTargetStruct.m_eBehaviourType = a_trap.m_eBehaviourType;
		lsTargetStruct.m_eHitObjectDepth = a_trap.m_eHitObjectDepth;
		// Only placement and movement are copied from the trap. The type becomes BonusScore, and
		// score and coins are not set here.
		lsTargetStruct.m_eType = CTargets.eTargetType.BonusScore;
		lsTargetStruct.m_TimeToMove = a_trap.m_TimeToMove;
	  	lsTargetStruct.m_vecMoveToPosition = a_trap.m_vecMoveToPosition;
		lsTargetStruct.m_vecPosition = a_trap.m_vecPosition;
		lsTargetStruct.m_vecRot = a_trap.m_vecRot;
		lsTargetStruct.m_vecScale = a_trap.m_vecScale;
		
		// Built with the mid target path, so it uses the inner target prefab and lands at y = 0,
		// unlike the outer trap it pairs with.
		CTargets lTarget = InitialseMidTarget( lsTargetStruct );

		lTarget.DoTransitionAnimation();
	}
	
	
	private void MidTargetTransfomed( CTrapsDataStructure a_trap )
	{
		CTraps lTrap= InitialseMidTrap( a_trap );
		
		lTrap.DoTransitionAnimation();
		
		CTargetsDataStructure lsTargetStruct= new CTargetsDataStructure();
		
		lsTargetStruct.m_eBehaviourType = a_trap.m_eBehaviourType;
		lsTargetStruct.m_eHitObjectDepth = a_trap.m_eHitObjectDepth;
		lsTargetStruct.m_eType = CTargets.eTargetType.BonusScore;
		lsTargetStruct.m_TimeToMove = a_trap.m_TimeToMove;
	  	lsTargetStruct.m_vecMoveToPosition = a_trap.m_vecMoveToPosition;
		lsTargetStruct.m_vecPosition = a_trap.m_vecPosition;
		lsTargetStruct.m_vecRot = a_trap.m_vecRot;
		lsTargetStruct.m_vecScale = a_trap.m_vecScale;
		
		CTargets lTarget = InitialseMidTarget( lsTargetStruct );

		lTarget.DoTransitionAnimation();
	}
	
	private void InnerTargetTransfomed( CTrapsDataStructure a_trap )
	{
		CTraps lTrap= InitialseInnerTrap( a_trap );
		
		lTrap.DoTransitionAnimation();
		
		CTargetsDataStructure lsTargetStruct= new CTargetsDataStructure();
		
		lsTargetStruct.m_eBehaviourType = a_trap.m_eBehaviourType;
		lsTargetStruct.m_eHitObjectDepth = a_trap.m_eHitObjectDepth;
		lsTargetStruct.m_eType = CTargets.eTargetType.BonusScore;
		lsTargetStruct.m_TimeToMove = a_trap.m_TimeToMove;
	  	lsTargetStruct.m_vecMoveToPosition = a_trap.m_vecMoveToPosition;
		lsTargetStruct.m_vecPosition = a_trap.m_vecPosition;
		lsTargetStruct.m_vecRot = a_trap.m_vecRot;
		lsTargetStruct.m_vecScale = a_trap.m_vecScale;
		
		// Increase score for golden target.
		lsTargetStruct.m_iScoreToAddOrPenalize = 400;
		lsTargetStruct.m_iCoinsToAdd = 20;
	
		CTargets lTarget = InitialseInnerTarget( lsTargetStruct );

		lTarget.DoTransitionAnimation();
	}

	public void ActivateTrapToTargetMode(bool a_Enable = false)
	{
		// With no argument this turns the mode off.
		m_bTrapToTargetsModeActive = a_Enable;   
	}

	internal void ShowPowerUp(CPowerUpManager.ePowerUpType ePowerUpType)
	{
		// Only records the request. Nothing spawns until InitializePowerUp runs during the next
		// MoveToNextPattern.
		m_bShowFloatingPowerUp = true;
		m_CurrentBallPowerUp = ePowerUpType;
	}

	private void InitializePowerUp()
	{
		if(!m_bShowFloatingPowerUp )
			return;

		m_bShowFloatingPowerUp = false;

		// Every outer target in the pattern data is reset to None before the picks. This changes
		// the shared pattern objects, so earlier power-up picks do not carry over into later uses
		// of the same pattern.
		List<CTargetsDataStructure> outerTargetStructs = new List<CTargetsDataStructure>();

		foreach( CTargetsDataStructure target in m_currentPattern.m_ListOfTargets )
		{
			if( target.m_eHitObjectDepth != eHitObjectsDepth.Outer )
				continue;

			outerTargetStructs.Add( target );
			target.m_eType = CTargets.eTargetType.None;
		}


		// The upper bound of Next is exclusive, so the count runs from 1 to m_MaxPowerUpShown.
		// With the default of 1 it is always 1.
		int randomCount = CGame.s_random.Next(1, m_MaxPowerUpShown + 1);


		for( int i = 0;i < randomCount;i++)
		{
			// Each chosen slot is removed after use, so no slot gets two power-ups. If there are
			// fewer outer slots than the count, the extra picks do nothing.
			if( outerTargetStructs.Count > 0 )
			{
				int randomIndex = CGame.s_random.Next( outerTargetStructs.Count );
				outerTargetStructs[randomIndex].m_eType = CTargets.eTargetType.PowerUpType;
				InitialsePowerUp( outerTargetStructs[randomIndex] );
				outerTargetStructs.RemoveAt(randomIndex);
			}
		}
	}

	private void InitialsePowerUp( CTargetsDataStructure a_target )
	{
		GameObject lobj = GetPowerUpPrefab();
		if( lobj == null )
		{
			LORROTEC.CLog.Warn("First put the powerup refrences before playing the game, POPAT  !!!!");
			// When no prefab matches the requested type, the plain outer target prefab is used
			// instead.
			lobj = m_TargetOuterPrefab;
		}

		GameObject lObj = InstantiateGameObject( lobj );

		lObj.transform.parent = m_Parent.transform;
		
		CTargets lScript = (CTargets)lObj.GetComponent("CTargets");
		lScript.Listener = Listener;

		lScript.SetValues( a_target );
		lScript.m_eType = CTargets.eTargetType.PowerUpType;
	}

	private GameObject GetPowerUpPrefab()
	{
		// Returns the first entry whose type matches the current ball power-up, or null.
		foreach( CPowerUpPrefabSet set in m_PowerUpLst )
		{
			if( set.m_Type == m_CurrentBallPowerUp )
				return set.m_Prefab;
		}

		return null;
	}
	
	/// <summary>
	/// Returns the position of the closest target, or trap in trap-to-target mode, that is strictly
	/// nearer than the given distance. If none qualifies it returns Vector3.zero. For example, with
	/// a limit of 5 and targets at distances 3 and 4, the one at 3 is returned.
	/// </summary>
	internal Vector3 GetNearestProbableTarget( Vector3 a_FinalPos, float a_fDistanceToTestTo )
	{
		Vector3 lvec3Position = Vector3.zero;
		
		float lfMinDistance = a_fDistanceToTestTo;
		
		foreach( CTargetsDataStructure target in m_currentPattern.m_ListOfTargets )
		{
			// Power-up slots reset to None and all outer targets are never candidates.
			if( (target.m_eType == CTargets.eTargetType.None) || (target.m_eHitObjectDepth == eHitObjectsDepth.Outer) )
			{
				continue;
			}
			if( Vector3.Magnitude( target.m_vecPosition - a_FinalPos ) < lfMinDistance )
			{
				lfMinDistance = Vector3.Magnitude( target.m_vecPosition - a_FinalPos );
				lvec3Position = target.m_vecPosition;
			}
		}
	
		if( m_bTrapToTargetsModeActive )
		{
			// In trap-to-target mode every trap position also counts, because a bonus target
			// stands on each trap.
			foreach( CTrapsDataStructure trap in m_currentPattern.m_ListOfTraps )
			{
				if( (Vector3.Magnitude( trap.m_vecPosition - a_FinalPos ) < lfMinDistance) )
				{
					lfMinDistance = Vector3.Magnitude( trap.m_vecPosition - a_FinalPos );
					lvec3Position = trap.m_vecPosition;
				}
			}
		}
		return lvec3Position;
	}
}
