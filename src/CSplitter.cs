using UnityEngine;

/// <summary>
/// Tells the listener when the splitter starts and ends.
/// </summary>
public class CSplitter : CPowerUps 
{
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		m_PowerUpListener.SplitterTriggered ();
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.SplitterEnded ();
	}
}
