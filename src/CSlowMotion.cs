using UnityEngine;

/// <summary>
/// Passes a slow-down factor of 0.3 by default.
/// </summary>
public class CSlowMotion : CPowerUps 
{

	public float m_fSpeedSlowDownTo = 0.3f;
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		m_PowerUpListener.SlowMotionTriggered (m_fSpeedSlowDownTo);
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.SlowMotionEnded ();
	}
}
