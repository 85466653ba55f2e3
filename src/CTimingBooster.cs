using UnityEngine;

/// <summary>
/// Passes a timing increase in percent, 50 by default.
/// </summary>
public class CTimingBooster : CPowerUps 
{

	public int m_iPercentageOfTimingIncrease = 50;
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		m_PowerUpListener.TimingBoosterTriggered (m_iPercentageOfTimingIncrease);
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.TimingBoosterEnded ();
	}
}
