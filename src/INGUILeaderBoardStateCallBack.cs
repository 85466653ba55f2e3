/// <summary>
/// Leaderboard screen hooks: daily and weekly filters, friends and all scopes, arcade or infinite
/// mode, account connection, and a query for the current sub-mode.
/// </summary>
public interface INGUILeaderBoardStateCallBack
{
	void OnBackButtonClicked();

	void OnDailyButtonClicked();

	void OnWeeklyButtonClicked();

	void OnFacebookFriendsButtonClicked();

	void OnAllButtonClicked();

	void OnArcadeModeSelected();

	void OnInfiniteModeSelected();

	void OnConnectAccountClicked();

	void OpenFbScreen();

	CNGUILeaderBoardState.ELeaderboardSubMode CurrentSubModeType();
}
