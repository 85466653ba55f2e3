/*
 * Runs an endless arcade mode that limits a session by wickets lost, with the cap taken from
 * CGameData.s_GameSessionTimer. The cap is set on gameplay init and again after each level load.
 * CurrentValue shows wickets remaining against it, and CheckForPlayTestVariations switches to
 * intense music near the cap and reports true once it is reached. GrantLife raises the cap by one.
 */
using UnityEngine;

public class CEndlessMode : CArcadeState
{
	/// <summary>
	/// Wicket cap for the session; GrantLife can push it past the value chosen from the setting.
	/// </summary>
	private int m_MaxWicketsForSession;

	public override void OnEnter()
	{
		base.OnEnter();
	}
	
	public override void OnGameplayInit()
	{
		// A setting with no matching case leaves the cap at whatever value it already held.
		switch (CGameData.s_GameSessionTimer)
		{
			case CGameData.eGameSessionTimer.wickets3:
				m_MaxWicketsForSession = 3;
				break;
			case CGameData.eGameSessionTimer.wickets10:
				m_MaxWicketsForSession = 10;
				break;
			case CGameData.eGameSessionTimer.wickets5:
				m_MaxWicketsForSession = 5;
				break;
			case CGameData.eGameSessionTimer.wickets2:
				m_MaxWicketsForSession = 2;
				break;
			case CGameData.eGameSessionTimer.wickets7:
				m_MaxWicketsForSession = 7;
				break;
			case CGameData.eGameSessionTimer.wickets1000:
				m_MaxWicketsForSession = 1000;
				break;
		}
		base.OnGameplayInit();
	}

	public override void OnLevelWasLoaded(int a_iLevel)
	{
		if (GetFSM() != null)
		{
			// Base level-load handling runs only when the FSM's current state transitions on this
			// state's event, but the cap below is reset either way.
			if (GetFSM().m_currentState.TransitionEvent == m_stateEvent)
			{
				base.OnLevelWasLoaded(a_iLevel);
			}
		}

		switch (CGameData.s_GameSessionTimer)
		{
			case CGameData.eGameSessionTimer.wickets3:
				m_MaxWicketsForSession = 3;
				break;
			case CGameData.eGameSessionTimer.wickets10:
				m_MaxWicketsForSession = 10;
				break;
			case CGameData.eGameSessionTimer.wickets5:
				m_MaxWicketsForSession = 5;
				break;
			case CGameData.eGameSessionTimer.wickets2:
				m_MaxWicketsForSession = 2;
				break;
			case CGameData.eGameSessionTimer.wickets7:
				m_MaxWicketsForSession = 7;
				break;
			case CGameData.eGameSessionTimer.wickets1000:
				m_MaxWicketsForSession = 1000;
				break;
		}

	}

	public override string CurrentValue()
	{
		switch (CGameData.s_GameSessionTimer)
		{
			case CGameData.eGameSessionTimer.wickets2:
			case CGameData.eGameSessionTimer.wickets3:
			case CGameData.eGameSessionTimer.wickets5:
			case CGameData.eGameSessionTimer.wickets7:
			case CGameData.eGameSessionTimer.wickets10:
				{
					// With a cap of 5 and 3 wickets lost this shows "2"; the clamp keeps the count
					// from going below 0.
					int ballsRemaining = m_MaxWicketsForSession - CBatting.WicketsLost;
					if (ballsRemaining < 0)
						ballsRemaining = 0;
					return ballsRemaining.ToString();
				}
		}
		return base.CurrentValue();
	}

	protected override bool CheckForPlayTestVariations()
	{
		// This runs for every setting, including wickets1000; with a cap of 10 and 8 wickets lost
		// the difference is 2, so the music switches.
		if ((m_MaxWicketsForSession - CBatting.WicketsLost) <= 2)
		{
			SwitchToIntenseMusic();
		}

		switch (CGameData.s_GameSessionTimer)
		{
			case CGameData.eGameSessionTimer.wickets2:
			case CGameData.eGameSessionTimer.wickets3:
			case CGameData.eGameSessionTimer.wickets5:
			case CGameData.eGameSessionTimer.wickets7:
			case CGameData.eGameSessionTimer.wickets10:
				// The wickets1000 setting skips this check and leaves the decision to the base
				// class.
				if (CBatting.WicketsLost >= m_MaxWicketsForSession)
					return true;
				break;
		}
		return base.CheckForPlayTestVariations();
	}

	internal override void GrantLife()
	{
		base.GrantLife();
		// Each granted life adds one wicket to the cap, so the remaining count shown rises by one.
		m_MaxWicketsForSession++;
	}

	public override void GrantPowerUpHitExtras()
	{
		base.GrantPowerUpHitExtras();
	}

}
