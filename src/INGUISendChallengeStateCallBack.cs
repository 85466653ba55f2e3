/// <summary>
/// Send-challenge screen hooks: send, quit, store, coin multiplier and add rival.
/// </summary>
public interface INGUISendChallengeStateCallBack
{
	void OnSendChallengeButtonClicked();

	void OnChallengeQuitButtonClicked();

	void OnStoreButtonClicked();

	void OnCoinMultiplayerClicked();

	void OnAddRivalClicked();
}
