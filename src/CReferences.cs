/*
 * Hands prefabs set in the inspector to the game's singletons on Awake and clears them again on
 * OnDestroy. The ball prefab goes to the arcade listener's ball FSM and the bowler prefab to the
 * game FSM. The trap, target and power-up prefabs go to the trap/target manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class CReferences : MonoBehaviour 
{
	public GameObject m_BallPrefab;
	public GameObject m_BowlerPrefab;

	public GameObject m_TrapInnerPrefab;
	public GameObject m_TargetInnerPrefab;
	public GameObject m_TrapOuterPrefab;
	public GameObject m_TargetOuterPrefab;
	public List<CPowerUpPrefabSet> m_PrefabList;

	private CGameUIManager m_UiMgr;
	private CTrapsTargetManager m_TrapTargetMgr;

	private void Awake() 
	{
		m_UiMgr = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
		m_UiMgr.ArcadeGameListener.m_BallFSM.BallPrefab = m_BallPrefab;
		CGameFSM.GameFSM.m_BowlerPerfab = m_BowlerPrefab;

		//ZombieHell
		m_TrapTargetMgr = LORROTEC.CGameManager.GetInstance<CTrapsTargetManager> ();
		m_TrapTargetMgr.m_TrapInnerPrefab = m_TrapInnerPrefab;
		m_TrapTargetMgr.m_TargetInnerPrefab = m_TargetInnerPrefab;
		m_TrapTargetMgr.m_TrapOuterPrefab = m_TrapOuterPrefab;
		m_TrapTargetMgr.m_TargetOuterPrefab = m_TargetOuterPrefab;
		if(m_TrapTargetMgr.m_PowerUpLst == null)
		{
			m_TrapTargetMgr.m_PowerUpLst = new List<CPowerUpPrefabSet>();
		}
		// The manager's list is cleared and then replaced by this component's list, so both hold
		// the same List object and nothing is copied.
		m_TrapTargetMgr.m_PowerUpLst.Clear ();
		m_TrapTargetMgr.m_PowerUpLst = m_PrefabList;
	}

	private void OnDestroy ()
	{
		m_UiMgr.ArcadeGameListener.m_BallFSM.BallPrefab = null;
		CGameFSM.GameFSM.m_BowlerPerfab = null;
		
		//ZombieHell
		m_TrapTargetMgr.m_TrapInnerPrefab =  null;
		m_TrapTargetMgr.m_TargetInnerPrefab =  null;
		m_TrapTargetMgr.m_TrapOuterPrefab =  null;
		m_TrapTargetMgr.m_TargetOuterPrefab =  null;
		// If the manager still holds this component's list, this Clear also empties m_PrefabList.
		m_TrapTargetMgr.m_PowerUpLst.Clear();
		m_TrapTargetMgr.m_PowerUpLst = null;
	}
}
