// J27 to J35 of the jobs (the game-server client and the social account) and J15's upload against the
// server stand-in, through the game FSM of the game as the start builds it, plus the rules of the
// network manager where a fault would hide (which call a reply removes, what a retry sends again, the
// amount a cash conversion sends).
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// A game run from the start to the main menu (the guest registered, the offline queues replayed),
/// where no other call is under way.
/// </summary>
internal static class CNetworkTestGame
{
	/// <summary>
	/// Makes a fresh game in its own save folder and runs it to the main menu, or fails the test
	/// within 60 seconds. The sign-out and the cleared sign-in account come first because both are
	/// static and would otherwise carry one test's link into the next.
	/// </summary>
	public static Bootstrap AtMainMenu(string a_strName)
	{
		FB.Logout();
		FB.StandInAccount = null;
		// Start runs no frame (J1 shows the state is still None until the first Step), so the
		// bonus file written below is already in place when the start reads it.
		Bootstrap l_game = Bootstrap.Start(CTestSaveFolder.New(a_strName));
		// Today's bonus is claimed already, so the start goes on to the main menu.
		CDailyBonus l_bonus = new CDailyBonus();
		l_bonus.BonusDay = 1;
		// BonusDay 1 with a claim an hour ago makes the wheel already claimed. The J2 and J34
		// tests, which skip this save, stop at NGUIDailyBonus instead.
		l_bonus.DailyBonusDateTime = DateTime.UtcNow.AddHours(-1);
		Serializer.Instance.SaveData(l_bonus, "DailyBonusData.DAT");
		// The message carries the last state reached, so a timeout shows where the start stalled.
		Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 60f), "last state: " + l_game.CurrentState);
		return l_game;
	}

	/// <summary>
	/// Reads the static FSM, so it always refers to the game started last.
	/// </summary>
	public static CNetworkManager NetworkManager
	{
		get { return CGameFSM.GameFSM.NetworkManager; }
	}

	/// <summary>True once the network manager has no call left under way.</summary>
	public static bool Idle()
	{
		// A call stays listed from its creation until its reply or an error-popup choice removes
		// it. J35 shows a failed call still listed, waiting for retry or quit.
		return NetworkManager.ListOfActiveNetworkHandlers.Count == 0;
	}

	/// <summary>
	/// The server-side record for the uid the FSM holds. Tests edit it directly to choose what the
	/// next fetch returns and to check what a send changed.
	/// </summary>
	public static ServerUser Player(Bootstrap a_game)
	{
		return a_game.Server.User(a_game.GameFSM.UserID);
	}
}

public class NetworkTests
{
	[Fact]
	public void J27_ThePingSetsTheOnlineFlagAndTellsTheState()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j27"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			l_fsm.CheckInternetAvailability();
			// The wait flag clears once the ping's answer has been handled, success or not.
			Assert.True(l_game.RunUntil(() => !l_fsm.m_WaitingForInternet, 10f));
			Assert.True(l_fsm.NetworkManager.IsInternetAvailable);
			Assert.True(l_fsm.lastinternetState);

			// Any answer but "true" is no network.
			l_game.Server.Online = false;
			l_fsm.CheckInternetAvailability();
			Assert.True(l_game.RunUntil(() => !l_fsm.m_WaitingForInternet, 10f));
			Assert.False(l_fsm.NetworkManager.IsInternetAvailable);
			Assert.False(l_fsm.lastinternetState);
			// Neither answer leaves the ping's call listed.
			Assert.True(CNetworkTestGame.Idle());
		}
	}

	[Fact]
	public void J28_TheRegisteredGuestsProfileIsFetchedAndUpdatedOnTheServer()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j28"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			// The start registered this device: its uid is saved and known to the server.
			Assert.Equal(l_fsm.UserID, Serializer.Instance.LoadData<CUserLoginData>("UserLoginData.DAT").UserID);
			ServerUser l_player = CNetworkTestGame.Player(l_game);
			// Values set only on the server, so they can reach the client only through the fetch.
			l_player.Coins = 777;
			l_player.Wins = 3;

			l_fsm.NetworkManager.GetGuestUser();
			Assert.True(l_game.RunUntil(() => l_fsm.GetUserData().Coins == 777, 10f));
			Assert.Equal(3, l_fsm.GetUserData().Wins);
			// The fetched profile is also written to ProfileData.DAT.
			Assert.Equal(777, Serializer.Instance.LoadData<CUserData>("ProfileData.DAT").Coins);

			// Adds 23 coins and 2 wins. The server holds 777, so both sides must reach 777 + 23 =
			// 800. Cash comes back from the server unchanged.
			l_fsm.UpdateProfileData(23, 2, 0, 0, true);
			Assert.True(l_game.RunUntil(() => l_fsm.GetUserData().Coins == 800, 10f));
			Assert.Equal(800, l_player.Coins);
			Assert.Equal(l_player.Cash, l_fsm.GetUserData().Cash);
			// Because the online update succeeded, nothing was queued in the offline file.
			Assert.False(Serializer.Instance.FileExists("AddProfileOfflineData.DAT"));
		}
	}

	[Fact]
	public void J29_ALeaderboardComesBackBestFirstWithThePlayersRowLast()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j29"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			DateTime l_today = DateTime.Today;
			// Weekly Endless keeps mode-1 scores from the last week. 9003's score (nine days old)
			// and 9004's (mode 0) drop out, and 9002 keeps only its best of 150 and 40. The kept
			// order is 9002 (150), 9001 (90), then the player (60), and the player's own row is
			// appended once more at the end, with rank 3.
			l_game.Server.AddScore(9001, 90, 1, l_today.AddDays(-2));
			l_game.Server.AddScore(9002, 150, 1, l_today);
			l_game.Server.AddScore(9002, 40, 1, l_today);
			l_game.Server.AddScore(9003, 500, 1, l_today.AddDays(-9));
			l_game.Server.AddScore(9004, 999, 0, l_today);
			l_game.Server.AddScore(l_fsm.UserID, 60, 1, l_today);

			l_fsm.GetLeaderBoard(CNGUILeaderBoardState.ELeaderboardMode.Endless, CNGUILeaderBoardState.ELeaderboardSubMode.Weekly);

			Assert.True(l_game.RunUntil(() => l_fsm.GetLeaderBoardDataList().Count > 0, 10f));
			List<CLeaderBoardData> l_rows = l_fsm.GetLeaderBoardDataList();
			Assert.Equal(new[] { 9002, 9001, l_fsm.UserID, l_fsm.UserID }, l_rows.Select(r => r.iUID));
			Assert.Equal(new[] { 150, 90, 60, 60 }, l_rows.Select(r => r.iScore));
			Assert.Equal("Ben", l_rows[0].iNAME);
			Assert.Equal(3, l_rows[3].iRANK);
			// The call's method name joins the submode and the mode.
			Assert.Equal("WeeklyEndless", l_game.Server.Calls.Last().Method);
		}
	}

	[Fact]
	public void J30_WorldPlayersAnOpponentsOutfitAndANewRival()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j30"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			l_fsm.GetWorldBulk(3);
			// The list stays null until the reply arrives, which is why the wait tests for null
			// and not for a count.
			Assert.True(l_game.RunUntil(() => l_fsm.GetWorldBulkList() != null, 10f));
			Assert.Equal(new[] { "Arjun", "Ben", "Chloe" }, l_fsm.GetWorldBulkList().Select(o => o.strName));

			COpponentData l_opponent = l_fsm.GetWorldBulkList()[1];
			// Swaps the opponent's head item from 1001 to 1002 on the server. The fetched outfit
			// must show 1002, while the bat stays 2001.
			l_game.Server.User(l_opponent.iID).Equipped.Add(1002);
			l_game.Server.User(l_opponent.iID).Equipped.Remove(1001);
			l_fsm.SetOpponentData(l_opponent);
			l_fsm.GetOpponentStoreData(l_opponent.iID);
			Assert.True(l_game.RunUntil(() => l_fsm.NetworkManager.OpponentStoreData.m_OpponentID == l_opponent.iID, 10f));
			Assert.Equal(1002, l_fsm.NetworkManager.OpponentStoreData.m_iEquipHeadID);
			Assert.Equal(2001, l_fsm.NetworkManager.OpponentStoreData.m_iEquipBatID);

			// An opponent counts as a valid rival only while it is not already one.
			Assert.True(l_fsm.checkForValidRival(l_opponent));
			// Adds the opponent set above as a rival. m_rivalset turns true on the reply.
			l_fsm.SetRivalList(0);
			Assert.True(l_game.RunUntil(() => l_fsm.m_rivalset, 10f));
			Assert.Equal(new[] { l_opponent.iID }, CNetworkTestGame.Player(l_game).Rivals);
			Assert.False(l_fsm.checkForValidRival(l_opponent));

			// Clearing the cached list lets the wait below see only a fresh reply.
			l_fsm.NetworkManager.RivalFriendsList = null;
			l_fsm.GetRivalList();
			Assert.True(l_game.RunUntil(() => l_fsm.GetRivalFriendsList() != null, 10f));
			Assert.Equal("Ben", Assert.Single(l_fsm.GetRivalFriendsList()).strName);
		}
	}

	[Fact]
	public void J31_ASentChallengeIsLoggedAndItsOpponentCanBePoked()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j31send"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			COpponentData l_opponent = new COpponentData();
			// The total score becomes the challenge's target, which is 42 below.
			CGameData.s_iTotalScore = 42;

			// A player the server does not know: it refuses, so nothing is logged and the error
			// popup shows.
			l_opponent.iID = 9999;
			l_fsm.SetOpponentData(l_opponent);
			l_fsm.OnResultPageSendChallengeClicked();
			Assert.True(l_game.RunUntil(() => GameObject.FindGameObjectsWithTag("ErrorPopupPrefab").Length > 0, 10f));
			Assert.Empty(l_fsm.GetChallengeLogList());
			// Closes the error popup before the second send.
			l_fsm.ErrorPopupOk();

			l_opponent.iID = 9003;
			l_opponent.strName = "Chloe";
			l_fsm.OnResultPageSendChallengeClicked();

			Assert.True(l_game.RunUntil(() => l_fsm.GetChallengeLogList().Count == 1, 10f));
			// The menu the reply returns to is entered on the next frame.
			l_game.Step();
			ServerChallenge l_sent = Assert.Single(l_game.Server.Challenges);
			Assert.Equal(l_fsm.UserID, l_sent.Uid);
			Assert.Equal(9003, l_sent.OppUid);
			Assert.Equal(42, l_sent.Target);
			Assert.Equal((int)CChallengesLog.EChallengeState.Waiting, l_fsm.GetChallengeLogList()[0].state);

			// The server records a poke as the pair (sender, receiver).
			l_fsm.SetPokePushNotification(9003);
			Assert.True(l_game.RunUntil(() => l_game.Server.Pokes.Count == 1, 10f));
			Assert.Equal(new KeyValuePair<int, int>(l_fsm.UserID, 9003), l_game.Server.Pokes[0]);
		}
	}

	[Fact]
	public void J31_AReceivedChallengeIsAnsweredThenClosed()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j31answer"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			// 9002 challenges the player with a target of 30. The returned id finds this challenge
			// again after it is closed.
			int l_iChallenge = l_game.Server.AddChallenge(9002, l_fsm.UserID, 30);

			l_fsm.GetChallegeLog();
			Assert.True(l_game.RunUntil(() => l_fsm.GetChallengeLogList().Count == 1, 10f));
			CChallengeLogData l_record = l_fsm.GetChallengeLogList()[0];
			Assert.Equal((int)CChallengesLog.EChallengeState.Pending, l_record.state);
			Assert.Equal("Ben", l_record.OpponentName);
			Assert.Equal(30, l_record.iOppTarget);

			// Accepted and played: the continue sends the score.
			l_fsm.CurrentChallengeRecordIndex = 0;
			l_fsm.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Accept;
			CGameData.s_iTotalScore = 31;
			l_fsm.SetChallenge();
			Assert.True(l_game.RunUntil(() => l_game.Server.Challenges[0].OppTarget == 31 && CNetworkTestGame.Idle(), 10f));
			Assert.Equal(l_fsm.UserID, l_game.Server.Challenges[0].WinnerUid);

			// The log is fetched again, because the local record only turns to Win from the
			// server's reply.
			l_fsm.GetChallegeLog();
			Assert.True(l_game.RunUntil(() => l_fsm.GetChallengeLogList()[0].state == (int)CChallengesLog.EChallengeState.Win, 10f));

			// Claimed: its win/lose screen closes it, on the server and in the log, and stays until
			// its quit leads on (through the sync) to the menu.
			LORROTEC.CGameManager.GetInstance<CGameUIManager>().OnClaimClicked(0, l_fsm.GetChallengeLogList()[0], CGame.MatchStatus.Win);
			Assert.True(l_game.RunUntil(() => l_fsm.GetChallengeLogList().Count == 0, 10f));
			Assert.Contains(l_fsm.UserID, l_game.Server.Challenges.Single(c => c.Id == l_iChallenge).ClosedBy);
			Assert.Equal(CGameState.StateEvents.NGUIWinLoose, l_game.CurrentState);
			Assert.True(l_game.Send("WinLoose", "OnWinLooseQuitButtonClicked", null));
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 10f));
			// The claim leaves its target in the game's statics; the match tests start from none.
			CGameData.s_iTargetScore = 0;
		}
	}

	[Fact]
	public void J32_AScoreIsQueuedAndSentWithItsMode()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j32"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			// The mode last started decides which leaderboard mode the score is filed under.
			l_fsm.m_GameModeLastStarted = CGameState.StateEvents.Endless;

			// The score is saved to the offline file first, even while online. The sync sends the
			// file and deletes it when the reply arrives.
			l_fsm.SetScore(321);
			Assert.True(Serializer.Instance.FileExists("OfflineScoreData.DAT"));

			l_fsm.OfflineScoreSync();
			Assert.True(l_game.RunUntil(() => !Serializer.Instance.FileExists("OfflineScoreData.DAT"), 10f));
			ServerScore l_score = Assert.Single(l_game.Server.Scores);
			Assert.Equal(l_fsm.UserID, l_score.Uid);
			Assert.Equal(321, l_score.Score);
			Assert.Equal((int)CNGUILeaderBoardState.ELeaderboardMode.Endless, l_score.Mode);
		}
	}

	[Fact]
	public void ConvertingCashSendsTheAmountAskedFor()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("convert-cash"))
		{
			l_game.GameFSM.NetworkManager.ConvertCash(500);

			Assert.True(l_game.RunUntil(() => l_game.Server.Calls.Any(c => c.Method == "ConvertCash"), 10f));
			// The post body must carry the requested amount as a JSON field, 500 here.
			Assert.Contains("\"cash\":500", l_game.Server.Calls.Last(c => c.Method == "ConvertCash").PostData);
		}
	}

	[Fact]
	public void J15_AnUploadedMatchRecordIsNotQueuedAgainWithTheNextOne()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j15-upload"))
		{
			CAnalyticsManager l_analytics = LORROTEC.CGameManager.GetInstance<CAnalyticsManager>();
			// One match is recorded and saved to MatchData.DAT. The sync uploads it, and the file
			// is gone once the reply is handled.
			l_analytics.StartMatch();
			l_analytics.MakeCurrentMatchData();
			l_analytics.AfterMatchEnd();
			l_game.GameFSM.MatchDataSync();
			Assert.True(l_game.RunUntil(() => !Serializer.Instance.FileExists("MatchData.DAT") && CNetworkTestGame.Idle(), 10f));

			l_analytics.StartMatch();
			l_analytics.MakeCurrentMatchData();
			l_analytics.AfterMatchEnd();
			// After a second match, the file holds only that match, so the uploaded one was not
			// queued again.
			Assert.Single(Serializer.Instance.LoadData<CMISData>("MatchData.DAT").m_ListOfMatches);
		}
	}

	[Fact]
	public void J33_SigningInLinksTheAccountFindsTheFriendsWhoPlayAndMarksItLinked()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j33link"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			// Only fb-1 belongs to a server player. fb-2 has none, so the friends list must drop
			// it and keep just Ann's row.
			int l_iFriend = l_game.Server.AddPlayer("Ann", 100, "fb-1");
			Serializer.Instance.SaveData(l_fsm.GetUserData(), "ProfileData.DAT");
			FB.StandInAccount = new SignInAccount { Id = "fb-me", Name = "Me Social", Token = "token-1" };
			FB.StandInAccount.Friends["fb-1"] = "Ann Social";
			FB.StandInAccount.Friends["fb-2"] = "Not Playing";
			int l_iCash = l_fsm.GetUserData().Cash;

			// The Profile category makes the sign-in lead to the settings screen once linking
			// ends.
			l_fsm.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Profile);
			l_fsm.m_fbManager.FBLogin();

			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUISettings, 10f), "last state: " + l_game.CurrentState);
			Assert.True(PlayerPrefs.HasKey("FacebookAccessToken"));
			Assert.Equal("fb-me", CNetworkTestGame.Player(l_game).FbUid);
			Assert.Equal("Me Social", l_fsm.GetUserData().StrName);
			Assert.Equal("fb-me", l_fsm.GetUserData().FBId);
			COpponentData l_friend = Assert.Single(l_fsm.GetFacebookFriendsList());
			Assert.Equal(l_iFriend, l_friend.iID);
			Assert.Equal("Ann Social", l_friend.strFBName);
			// Linking grants nothing.
			Assert.Equal(l_iCash, l_fsm.GetUserData().Cash);
			// The key is written when linking completes, even though no cash is granted.
			Assert.True(PlayerPrefs.HasKey("20DiamondBallsDileKa"));

			// Signing out clears the link on the server, the saved token, the profile's social id
			// and the friends list.
			l_fsm.m_fbManager.FBLogout();
			Assert.True(l_game.RunUntil(() => CNetworkTestGame.Player(l_game).FbUid == null && CNetworkTestGame.Idle(), 10f));
			Assert.False(PlayerPrefs.HasKey("FacebookAccessToken"));
			Assert.Equal(string.Empty, l_fsm.GetUserData().FBId);
			Assert.Null(l_fsm.GetFacebookFriendsList());

			// Linking a second time still grants no cash; the amount is compared with the value
			// before the first link.
			l_fsm.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Profile);
			l_fsm.m_fbManager.FBLogin();
			Assert.True(l_game.RunUntil(() => CNetworkTestGame.Player(l_game).FbUid == "fb-me" && CNetworkTestGame.Idle(), 10f));
			Assert.Equal(l_iCash, l_fsm.GetUserData().Cash);
		}
	}

	[Fact]
	public void J33_AnAccountLinkedToAnotherPlayerIsMovedToThisOne()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j33remap"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			// Another player already holds fb-me. Signing in here must call FbReMapping, so the
			// link moves to this player and the old one loses it.
			int l_iOther = l_game.Server.AddPlayer("Old Device", 0, "fb-me");
			Serializer.Instance.SaveData(l_fsm.GetUserData(), "ProfileData.DAT");
			FB.StandInAccount = new SignInAccount { Id = "fb-me", Name = "Me Social", Token = "token-1" };

			l_fsm.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.Login);
			l_fsm.m_fbManager.FBLogin();

			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUISettings, 10f), "last state: " + l_game.CurrentState);
			Assert.Equal("fb-me", CNetworkTestGame.Player(l_game).FbUid);
			Assert.Null(l_game.Server.User(l_iOther).FbUid);
			Assert.Contains(l_game.Server.Calls, c => c.Method == "FbReMapping");
			Assert.Equal("Me Social", l_fsm.GetUserData().StrName);
		}
	}

	[Fact]
	public void J33_ACancelledSignInLinksNothingAndGoesBack()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j33cancel"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			// AtMainMenu cleared the sign-in account, so this sign-in returns none. The game then
			// goes from loading back to the menu and stores neither key.
			l_fsm.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.GrabCoins100);
			l_fsm.m_fbManager.FBLogin();
			l_fsm.TransitionTo(CGameState.StateEvents.NGUILoading);

			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 10f), "last state: " + l_game.CurrentState);
			Assert.False(PlayerPrefs.HasKey("FacebookAccessToken"));
			Assert.False(PlayerPrefs.HasKey("20DiamondBallsDileKa"));
			Assert.Null(CNetworkTestGame.Player(l_game).FbUid);
		}
	}

	[Fact]
	public void J35_RetryAfterAServerErrorSendsTheSameRequestAgain()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j35retry"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			l_game.Server.AddScore(9005, 70, 1, DateTime.Today);
			// Makes exactly the next call fail, which the client reports as a 500 error.
			l_game.Server.FailNextCalls = 1;

			l_fsm.GetLeaderBoard(CNGUILeaderBoardState.ELeaderboardMode.Endless, CNGUILeaderBoardState.ELeaderboardSubMode.Weekly);
			Assert.True(l_game.RunUntil(() => l_game.Server.Calls.Count(c => c.Method == "WeeklyEndless") == 1, 10f));
			// Gives the failed reply time to be handled and its popup shown.
			l_game.Wait(0.5f);
			Assert.Equal(CGameFSM.EErrorType.InternalServerError500, l_fsm.m_errorType);
			// The failed call stays listed, so the retry can send the same handler again.
			CNetworkHandler l_failed = Assert.Single(l_fsm.NetworkManager.ListOfActiveNetworkHandlers);

			l_fsm.ErrorPopupRetry(l_failed);

			Assert.True(l_game.RunUntil(() => l_fsm.GetLeaderBoardDataList().Count > 0, 10f));
			// Two sends in total: the failed one, then the retry that succeeded and removed its
			// call.
			Assert.Equal(2, l_game.Server.Calls.Count(c => c.Method == "WeeklyEndless"));
			Assert.Equal(9005, l_fsm.GetLeaderBoardDataList()[0].iUID);
			Assert.True(CNetworkTestGame.Idle());
		}
	}

	[Fact]
	public void J35_QuittingTheErrorPopupDropsTheFailedCallAndLeavesTheLoadingScreen()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("j35quit"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			l_game.Server.FailNextCalls = 1;
			// The loading screen is entered first, so quitting the popup has a screen to leave.
			l_fsm.TransitionTo(CGameState.StateEvents.NGUILoading);
			// Sends whatever opponent the FSM holds. The one failing call means the server stores
			// no challenge.
			l_fsm.OnResultPageSendChallengeClicked();
			Assert.True(l_game.RunUntil(() => l_game.Server.Calls.Last().Method == "StartNewChallenge", 10f));
			l_game.Wait(0.5f);
			Assert.Single(l_fsm.NetworkManager.ListOfActiveNetworkHandlers);

			// OK drops the failed call from the list and returns to the main menu.
			l_fsm.ErrorPopupOk();

			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 10f), "last state: " + l_game.CurrentState);
			Assert.True(CNetworkTestGame.Idle());
			Assert.Empty(l_game.Server.Challenges);
		}
	}

	[Fact]
	public void AReplyRemovesOnlyItsOwnCallNotAnotherOfTheSameKind()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("reply"))
		{
			CNetworkManager l_manager = CNetworkTestGame.NetworkManager;
			// Two calls of the same kind. The reply handler must tell them apart by object, not by
			// state.
			CNetworkHandler l_first = l_manager.CreateNetworkCall(CNetworkHandler.NetworkState.GET_EQUIPPED_DATA_OF_OPPONENT);
			CNetworkHandler l_second = l_manager.CreateNetworkCall(CNetworkHandler.NetworkState.GET_EQUIPPED_DATA_OF_OPPONENT);
			l_first.currentState = CNetworkHandler.NetworkState.GET_EQUIPPED_DATA_OF_OPPONENT;
			l_second.currentState = CNetworkHandler.NetworkState.GET_EQUIPPED_DATA_OF_OPPONENT;

			// The second call's reply (no body) removes the second call, not the first of its kind.
			l_second.ParseCallback(null, l_second);
			Assert.Same(l_first, Assert.Single(l_manager.ListOfActiveNetworkHandlers));

			// Removing a call that is not listed leaves the others alone.
			l_manager.DeleteNetworkCall(l_second);
			Assert.Same(l_first, Assert.Single(l_manager.ListOfActiveNetworkHandlers));
		}
	}

	[Fact]
	public void OneQueuedItemIsEquippedAndConsumedOnItsOwn()
	{
		using (Bootstrap l_game = CNetworkTestGame.AtMainMenu("single"))
		{
			CGameFSM l_fsm = l_game.GameFSM;
			ServerUser l_player = CNetworkTestGame.Player(l_game);
			// The player owns one helmet 1002 and two power-ups 9004. Both calls go out without
			// waiting on each other. The equip replaces head item 1001, and the consume drops the
			// count from 2 to 1.
			l_player.Owned[1002] = 1;
			l_player.Owned[9004] = 2;
			COfflineStoreData l_helmet = new COfflineStoreData();
			l_helmet.ItemID = 1002;
			COfflineStoreData l_powerUp = new COfflineStoreData();
			l_powerUp.ItemID = 9004;

			l_fsm.NetworkManager.EquippedItem(l_helmet);
			l_fsm.NetworkManager.ConsumeItem(l_powerUp);

			Assert.True(l_game.RunUntil(() => l_player.Owned[9004] == 1 && l_player.Equipped.Contains(1002), 10f));
			Assert.DoesNotContain(1001, l_player.Equipped);
		}
	}
}
