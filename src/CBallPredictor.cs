/*
 * Ball-predictor power-up: after the base steps, it tells the listener when it is triggered and
 * when it ends.
 */
using UnityEngine;

public class CBallPredictor : CPowerUps 
{
	public override void PowerUpTriggered ()
	{
		base.PowerUpTriggered ();
		
		m_PowerUpListener.BallPredictorTriggered ();
	}
	
	internal override void Ended ()
	{
		base.Ended ();
		m_PowerUpListener.BallPredictorEnded ();
	}
}
