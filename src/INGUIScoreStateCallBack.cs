/// <summary>
/// Passes a score and a coin count to the in-game HUD.
/// </summary>
public interface INGUIScoreStateCallBack
{
	void UpdateValuesOnInGameHud(int aScore, int aCoins);
}
