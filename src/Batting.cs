using LORROTEC;
using UnityEngine;

/// <summary>
/// Holds the batting score, wickets and batting power ups
/// </summary>
public class CBatting : CGameBehaviour
{
	/// <summary>
	/// Containers for total score
	/// </summary>
	private static int s_iTotalRun = 0;

	/// <summary>
	/// Containers for total score
	/// </summary>
	public static int TotalScore
	{
		// Static, so the score is shared by all batting instances and survives scene objects until
		// it is reset.
		get { return s_iTotalRun; }
		set { s_iTotalRun = value; }
	}

	//---------------------------------------------------------------
	/// <summary>
	/// Wickets lost container
	/// </summary>
	private static int s_iWicketsLost = 0;

	/// <summary>
	/// Wickets lost container
	/// </summary>
	public static int WicketsLost
	{
		get { return s_iWicketsLost; }
		set 
		{
			// Every assignment is logged, even when the value is unchanged.
			CLog.Warn("Wicket Lost Called with value : " + value);
			s_iWicketsLost = value; 
		}
	}

	//---------------------------------------------------------------

	public CStrikeBatsmanFSM m_StrikerBatsmanFSM;

	/// <summary>
	/// Power-up flags are per instance, unlike the static score and wickets.
	/// </summary>
	private bool m_bLast20Sec = false;
	private bool m_bPowerAdd = false;
	private bool m_bAccuracyAdd = false;

	public int m_PowerAddition;
	public float m_AccuracyAddition;

	public float m_AimAssistDeviation = 15.0f;
	public float m_BatAccuracyDeviation = 0.0f;

	public float m_ChancePercentageOfTrapHitInspector = 0.0f;

	/// <summary>
	/// function to get value of the enum variable
	/// </summary>
	/// <param name="aPowerUptype"></param>
	public bool GetBattingPowerUp(eBattingPowerUp aPowerUptype)
	{
		switch (aPowerUptype)
		{
			case eBattingPowerUp.None:
				{
					return false;
				}
			case eBattingPowerUp.Last20Sec:
				{
					return m_bLast20Sec;
				}
			case eBattingPowerUp.PowerAdd:
				{
					return m_bPowerAdd;
				}
			case eBattingPowerUp.AccuracyAdd:
				{
					return m_bAccuracyAdd;
				}
		}
		// Reached only by enum values that have no case here, which count as off.
		return false;
	}

	/// <summary>
	/// function to set value of the enum variable
	/// </summary>
	/// <param name="aPowerUptype"></param>
	/// <param name="aSetValue"></param>
	public void SetBattingPowerUp(eBattingPowerUp aPowerUptype, bool aSetValue)
	{
		switch (aPowerUptype)
		{
			case eBattingPowerUp.None:
				{
					break;
				}
			case eBattingPowerUp.Last20Sec:
				{
					m_bLast20Sec = aSetValue;
					break;
				}
			case eBattingPowerUp.PowerAdd:
				{
					m_bPowerAdd = aSetValue;
					break;
				}
			case eBattingPowerUp.AccuracyAdd:
				{
					m_bAccuracyAdd = aSetValue;
					break;
				}
		}
	}

	/// <summary>
	/// for toggling the power up value
	/// </summary>
	/// <param name="aPowerUpType"></param>
	public void TogglePowerUp(eBattingPowerUp aPowerUpType)
	{
		// None and unknown values are ignored, with no effect.
		switch (aPowerUpType)
		{
			case eBattingPowerUp.Last20Sec:
				{
					m_bLast20Sec = !m_bLast20Sec;
					break;
				}
			case eBattingPowerUp.PowerAdd:
				{
					m_bPowerAdd = !m_bPowerAdd;
					break;
				}
			case eBattingPowerUp.AccuracyAdd:
				{
					m_bAccuracyAdd = !m_bAccuracyAdd;
					break;
				}
		}
	}

	//---------------------------------------------------------------
	
	/// <summary>
	/// function to set all power up to false
	/// called from game restart,
	/// initialisation
	/// </summary>
	internal void ResetBattingPowerUp()
	{
		m_bLast20Sec = false;
		m_bPowerAdd = false;
		m_bAccuracyAdd = false;
	}

	//---------------------------------------------------------------

	/// <summary>
	/// function to get the value of additinal power
	/// if power attack has been enabled
	/// </summary>
	/// <returns></returns>
	public int GetAdditionalPower()
	{
		// The addition counts only while the flag is on; m_PowerAddition itself is never cleared.
		if (m_bPowerAdd)
		{
			return m_PowerAddition;
		}
		return 0;
	}

	//---------------------------------------------------------------

	/// <summary>
	/// function to get the value of additinal accuracy
	/// if accuracy addition has been enabled
	/// </summary>
	/// <returns></returns>
	public float GetAdditionalAccuracy()
	{
		if (m_bAccuracyAdd)
		{
			return m_AccuracyAddition;
		}
		return 0;
	}
	
	//---------------------------------------------------------------

	/// <summary>
	/// enum for power up
	/// </summary>
	public enum eBattingPowerUp
	{
		None,
		Last20Sec,
		PowerAdd,
		AccuracyAdd
	}

	//---------------------------------------------------------------
}
public class CUserBatting : CBatting
{
	public bool m_bInit = false;
}
