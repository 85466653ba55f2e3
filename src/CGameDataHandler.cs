/*
 * Copies the values set on this component into static fields of CGameData when the object wakes,
 * so other code can read them from CGameData instead of from this component.
 */
using UnityEngine;

public class CGameDataHandler : MonoBehaviour
{
	[HideInInspector]
	public CGameData.eHitRegionDifficulty m_HitRegionDifficulty;

	[HideInInspector]
	public CGameData.eGameSessionTimer m_GameTimer;

	[HideInInspector]
	public CGameData.ePatternSetting m_PatternSetting;

	[HideInInspector]
	public CGameData.eTrapTargetChangeTimeLimit m_TrapsTargetTimer;

	[HideInInspector]
	public CGameData.eIdleCameraType m_IdleCameraType;

	[HideInInspector]
	public bool m_bSwitchTrapTargetTimer = true;

	[HideInInspector]
	private void Awake()
	{
		// Runs in Awake, so the static values are in place before any Start method in the scene
		// runs.
		CGameData.s_HitRegionDifficulty = this.m_HitRegionDifficulty;
		CGameData.s_GameSessionTimer = this.m_GameTimer;
		CGameData.s_PatternSetting = this.m_PatternSetting;
		CGameData.s_bSwitchTrapTargetTimer = this.m_bSwitchTrapTargetTimer;
		CGameData.s_TrapsTargetTimer = this.m_TrapsTargetTimer;
		CGameData.s_IdleCameraType = this.m_IdleCameraType;
	}
}
