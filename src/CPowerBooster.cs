/*
 * Power-boost power-up: on trigger it passes m_iPowerIncreased (0 unless assigned) to the
 * listener, and it signals the listener again when it ends.
 */
using UnityEngine;

public class CPowerBooster : CPowerUps 
{
	public int m_iPowerIncreased;
	
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		
		m_PowerUpListener.PowerBoosterTriggered(m_iPowerIncreased);
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.PowerBoosterEnded ();
	}
}
