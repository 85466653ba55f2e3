/*
 * Accuracy power-up: on trigger it passes m_fAccuracyIncreased to the listener, and on end it
 * tells the listener to undo it.
 */
using UnityEngine;

public class CAccuracyBooster : CPowerUps 
{

	public float m_fAccuracyIncreased = 10;
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		
		m_PowerUpListener.AccuracyBoosterTriggered (m_fAccuracyIncreased);
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.AccuracyBoosterEnded ();
	}
}
