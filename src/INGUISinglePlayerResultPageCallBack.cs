/// <summary>
/// Single-player result page hooks: OK, replay, store and coin multiplier.
/// </summary>
public interface INGUISinglePlayerResultPageCallBack
{
	void OnOkButtonClicked();

	void OnReplayButtonClicked();

	void OnStoreButtonClicked();

	void OnCoinMultiplayerClicked();
}
