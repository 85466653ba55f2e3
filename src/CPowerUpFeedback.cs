/*
 * Turns a power-up type into an on-screen label. The coin multiplier plays on its own coin
 * element, every other listed type gets a display name and plays on the power-up element, and None
 * shows nothing. The coroutines run on this component.
 */
using UnityEngine;

public class CPowerUpFeedback : MonoBehaviour {

	//Data starts here
	public CPowerUpFeedbackElements m_CoinElement;
	public CPowerUpFeedbackElements m_PowerUpElement;
	
	public float m_waitTime;
	//Data ends here
	
	//Methods starts here
	private void ShowCoinMultiplierFeedback()
	{
		if(m_CoinElement != null)
		{
			StartCoroutine(m_CoinElement.ShowValue("Coin Multiplier"));
		}
	}
	public void ShowPowerUpFeedback(CPowerUpManager.ePowerUpType aType)
	{
		string lText = string.Empty;
		// A type missing from the cases falls through with an empty string, so the power-up
		// element still plays with a blank label.
		switch(aType)
		{
			case CPowerUpManager.ePowerUpType.CoinMultiplier:
				ShowCoinMultiplierFeedback();
				return;
			case CPowerUpManager.ePowerUpType.AccuracyBooster:
				lText = "Accuracy Booster";
				break;
			case CPowerUpManager.ePowerUpType.BallPredictor:
				lText = "Ball Predictor";
				break;
			case CPowerUpManager.ePowerUpType.Magnet:
				lText = "Magnet";
				break;
			case CPowerUpManager.ePowerUpType.PowerBooster:
				lText = "Power Booster";
				break;
			case CPowerUpManager.ePowerUpType.SlowMotion:
				lText = "Slow Motion";
				break;
			case CPowerUpManager.ePowerUpType.Splitter:
				lText = "Ball Splitter";
				break;
			case CPowerUpManager.ePowerUpType.TimingBooster:
				lText = "Timing Booster";
				break;
			case CPowerUpManager.ePowerUpType.Trap2Target:
				lText = "Trap to Target Mode";
				break;
			case CPowerUpManager.ePowerUpType.None:
				return;
		}
		
		if(m_PowerUpElement!=null)
		{
			StartCoroutine(m_PowerUpElement.ShowValue(lText));
		}
	}
	//Methods ends here
}
