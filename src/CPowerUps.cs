/*
 * Base for every power-up: it holds the type, weight and ball counters that the manager reads,
 * forwards show events to the listener, and logs when a power-up ends.
 */
using UnityEngine;
using LORROTEC;

public class CPowerUps : CGameBehaviour 
{
	public IPowerUpCallBack m_PowerUpListener;
	public int m_iID;
	public string m_strName;
	
	public CPowerUpManager.ePowerUpType m_PowerUpType;
	public int m_MaxBallsItLasts =4;
	public int m_BallsLasted;
    public float m_Probability = 10;
	[HideInInspector]
	public int m_ConsumeCount;
	public bool m_bIsStorePowerup;
	public bool m_bNotPutInBank;
	
	/// <summary>
	/// Each call counts one more ball, so with the default limit of 4 it returns true on the fifth
	/// call.
	/// </summary>
	public bool CheckIfPowerUpUsedUp()
	{
		m_BallsLasted++;
		if(m_BallsLasted >m_MaxBallsItLasts)
			return true;
		
		return false;
	}
	
	public virtual void PowerUpTriggered()
	{
		
	}
	
	internal void ShowPowerUp ()
	{
		m_PowerUpListener.ShowPowerUp(m_PowerUpType);
	}
	
	internal virtual void Ended ()
	{
		LORROTEC.CLog.Warn("  ^^^^^^^^^^^^^^^^ Power Up Ended is : " + m_PowerUpType.ToString());
	}
}
