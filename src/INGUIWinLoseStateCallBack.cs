/// <summary>
/// Win/lose screen hooks: rechallenge, continue, quit, opponent data and character setup, coin
/// multiplier, add rival, store, and cash top-up.
/// </summary>
public interface INGUIWinLoseStateCallBack
{
	void OnReChallengeButtonClicked();

	void OnWinLooseContinueButtonClicked();

	void OnWinLooseQuitButtonClicked();

	void SetOpponentData();

	void OnCoinMultiplayerClicked();

	void OnAddRivalClicked();

	void PostProcessingOpponentCharacter();

	void OnStoreButtonClicked();

	void OnAddCashButtonClicked();
}
