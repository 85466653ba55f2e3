// J34 of the jobs: analytics, push registration, ads and the cross-promo image, whose stand-ins are inert off-device.
using System.Collections.Generic;
using Xunit;

public class ServicesTests
{
	[Fact]
	public void J34_NoPromoImageComesAndAnalyticsPushAndAdsDoNothingOffDevice()
	{
		using (Bootstrap l_game = Bootstrap.Start(CTestSaveFolder.New("j34")))
		{
			List<CGameState.StateEvents> l_lstStates = new List<CGameState.StateEvents>();
			l_game.StateChanged += l_lstStates.Add;
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 60f), "last state: " + l_game.CurrentState);

			// The splash asked for the promo image; the promo host gives none, so the ad screen is passed by.
			Assert.DoesNotContain(CGameState.StateEvents.NGUIRecommendionEngineAd, l_lstStates);
			Assert.Null(l_game.GameFSM.m_recommendationEngineAdUITexture);

			int l_iCalls = l_game.Server.Calls.Count;
			IXVANIAFlurryAnalyticsManager.LogEvent("J34");
			IXVANIAFlurryAnalyticsManager.SendMappedLogEvent("J34", new Dictionary<string, string> { { "a", "b" } }, true, true);
			CPushNotificationManager.GetDeviceToken();
			CPushNotificationManager.RegisterDevice();
			CAdMobManager.ShowBanner(false);
			CAdMobManager.RequestInterstital();
			CAdMobManager.DisplayInterstital();
			l_game.Wait(1f);

			// Nothing reached the game server on their behalf.
			Assert.Equal(l_iCalls, l_game.Server.Calls.Count);
		}
	}
}
