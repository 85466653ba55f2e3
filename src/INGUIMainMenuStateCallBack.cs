/// <summary>
/// Main menu contract: clicks that go to play, modes, settings, the inbox, the leaderboard, the
/// store, achievements, profile, social like and currency top-ups. It also starts and stops loading
/// feedback, shows network messages, and plays sound, refreshes and returns after tips. The
/// read-write ReturnPageType holds the page type for the menu's return.
/// </summary>
public interface INGUIMainMenuStateCallBack
{
	void OnPlayButtonClicked();

	void OnGameModeSelected();

	void OnSettingsButtonClicked();

	void OnChallengeInboxButtonClicked();

	void OnLeaderboardButtonClicked();

	void OnStoreButtonClicked();

	void OnAchievmentButtonClicked();

	void OnBackButtonClicked();

	void OnSinglePlayButtonClicked();

	void OnMultiPlayerButtonClicked();

	void OnAddCashButtonClicked();

	void OnAddCoinsButtonClicked();

	void StartLoadingFeedback();

	void StopLoadingFeedback();

	void ActivateNetworkOnOffMessage(string a_Desc);

	void OnObjectiveStartClicked();

	void PlayButtonDefaultSound();

	void OnInfiniteButtonClicked();

	void OnArcadeButtonClicked();

	void OnRefreshButtonClicked();

	void ShowMainMenuAfterTipOrAdvertisement();

	CGameUIManager.EInMainMenuReturnPageType ReturnPageType { get; set; }

	void OnCharacterClicked();

	void OnFbLikeButtonClicked();
}
