/// <summary>
/// Values the in-game HUD reads, such as score, target, hit region, power, coin totals, multiplier
/// and display text, plus a target setter, a radar update and pause.
/// </summary>
public interface INGUIInGameHudStateCallBack
{
	int GetTotalScore();

	int GetTarget();

	void SetTarget(int a_target);

	string GetHitRegion();

	string GetCurrentValue();

	bool SessionTimerSet();

	void UpdateTrapsTargetTimerRadar();

	int GetPower();

	string StringToShow();

	int GetCoinMultiplier();

	int GetCoinsCollectedInSession();

	void PauseButtonPressed();
}
