/*
 * Magnet power-up: on trigger it hands m_fDegree (400 by default) to the listener, and on end it
 * tells the listener to stop.
 */
using UnityEngine;

public class CMagnet : CPowerUps 
{
	public  float m_fDegree = 400;
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		
		m_PowerUpListener.MagnetTriggered (m_fDegree);
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.MagnetEnded ();
	}
}
