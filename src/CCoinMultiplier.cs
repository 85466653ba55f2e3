/*
 * Coin-multiplier power-up: it notifies the listener only on trigger, and its end runs just the
 * base logging.
 */
using UnityEngine;

public class CCoinMultiplier : CPowerUps 
{
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		m_PowerUpListener.CoinMultiplierTriggered ();
	}
	
	internal override void Ended ()
	{
		base.Ended ();
	}
}
