/// <summary>
/// Kinds of leaderboard request, carried in CNetworkHandler.m_type. Each value is the
/// CNGUILeaderBoardState.ELeaderboardSubMode the board was asked for (AllTime 0, Daily 1, Weekly 2,
/// Facebook 3), since CNetworkManager.GetLeaderBoard passes that sub-mode as the type.
/// </summary>
public static class NetworkCallType
{
	public const int NETWORK_CALL_TYPE_LEADERBOARD_ALLTIME = 0;
	public const int NETWORK_CALL_TYPE_LEADERBOARD_DAILY = 1;
	public const int NETWORK_CALL_TYPE_LEADERBOARD_WEEKLY = 2;
	public const int NETWORK_CALL_TYPE_LEADERBOARD_FRIEND = 3;
}
