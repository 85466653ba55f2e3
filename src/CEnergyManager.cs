using UnityEngine;

/// <summary>
/// Energy of the player (kept in the profile as CUserData.Energy). While the energy system is on
/// and the energy is below m_iEnergyMaxLimit, one point comes back every m_dEnergyTimeRegeneration
/// seconds; m_dRemainingTimeToRegenerateEnergy counts down to it and the main menu shows it.
/// </summary>
public class CEnergyManager : CSuperstarGameManager
{
	public int m_iEnergyMaxLimit = 5;

	/// <summary>
	/// Seconds for one point of energy to come back.
	/// </summary>
	public double m_dEnergyTimeRegeneration = 600;

	public double m_dRemainingTimeToRegenerateEnergy = 600;

	public int GetEnergy()
	{
		return SuperstarGameFSM.GetUserData().Energy;
	}

	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);

		if (SuperstarGameFSM == null || !SuperstarGameFSM.m_isEnergySystemOn || GetEnergy() >= m_iEnergyMaxLimit)
		{
			return;
		}

		m_dRemainingTimeToRegenerateEnergy -= a_fDeltaTime;
		if (m_dRemainingTimeToRegenerateEnergy <= 0)
		{
			m_dRemainingTimeToRegenerateEnergy = m_dEnergyTimeRegeneration;
			SuperstarGameFSM.UpdateProfileData(0, 0, 0, 1, false);
		}

		// The countdown is shown while the main menu is up.
		CGameUIManager l_uiManager = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
		if (l_uiManager != null && SuperstarGameFSM.CurrentState != null && SuperstarGameFSM.CurrentState.TransitionEvent == CGameState.StateEvents.NGUIMainMenu)
		{
			l_uiManager.ShowEnergyRegenerationTimeFeedback((int)m_dRemainingTimeToRegenerateEnergy);
		}
	}
}
