/// <summary>
/// Power-up notifications: a show request by type, then paired trigger and end calls for
/// traps-to-targets, slow motion, splitter, timing, accuracy, power, magnet and ball predictor.
/// Some triggers carry an amount, such as speed, percentage or degree. The coin multiplier has a
/// trigger only.
/// </summary>
public interface IPowerUpCallBack
{
	void ShowPowerUp(CPowerUpManager.ePowerUpType ePowerUpType);

	void Traps2TargetTriggered();

	void Traps2TargetEnded();

	void SlowMotionEnded();

	void SlowMotionTriggered(float m_fSpeedSlowDownTo);

	void SplitterTriggered();

	void SplitterEnded();

	void TimingBoosterTriggered(int m_iPercentageOfTimingIncrease);

	void TimingBoosterEnded();

	void AccuracyBoosterTriggered(float m_fAccuracyIncreased);

	void AccuracyBoosterEnded();

	void PowerBoosterTriggered(int a_iPowerIncreased);

	void PowerBoosterEnded();

	void MagnetTriggered(float m_fDegree);

	void MagnetEnded();

	void BallPredictorTriggered();

	void BallPredictorEnded();

	void CoinMultiplierTriggered();
}
