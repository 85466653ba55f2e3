using UnityEngine;

/// <summary>
/// Tells the listener when Trap2Target starts and ends.
/// </summary>
public class CTrap2Target : CPowerUps 
{
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		m_PowerUpListener.Traps2TargetTriggered ();
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.Traps2TargetEnded ();
	}
}
