// J6 to J15 of the jobs: one ball and its parts through CGame as the program joins it (the start's
// first scene and gameplay prefabs, the sling panel, the bowler's release event, physics).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	[Fact]
	public void J6_ThePullSendsTheBowlerInAndTheReleaseLaunchesTheAIsDelivery()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j6", CGameState.StateEvents.LimitedBall))
		{
			CGame l_match = CMatchTestGame.Game;
			Assert.Equal(CBallState.StateEvents.Idle, CMatchTestGame.BallState);

			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.5f));

			Assert.Equal(CInternalGameState.StateEvents.Busy, l_match.m_InternalFSM.CurrentState.TransitionEvent);
			Assert.Equal(CBowlerState.StateEvents.Bowling, l_match.m_BowlerFSM.CurrentState.TransitionEvent);
			Assert.Equal(CBallState.StateEvents.InHand, CMatchTestGame.BallState);

			Assert.True(l_game.RunUntil(() => CMatchTestGame.BallState == CBallState.StateEvents.Projectile, 3f));
			// The very easy AI bowls from its table: deliveries 0, 2, 3, 4, 27, 28 and 29.
			Assert.Contains(l_match.m_BallFSM.m_ListOfDeliverys.IndexOf(l_match.m_BallFSM.CurrentDeliveryData), new[] { 0, 2, 3, 4, 27, 28, 29 });
			Assert.Equal(1, l_match.m_BallFSM.m_CurrentSessionBalls);
		}
	}

	[Fact]
	public void J7_TheBallPitchesOnItsBounceMarkAndAnUnhitBallEndsAtItsEndMark()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j7", CGameState.StateEvents.LimitedBall))
		{
			CBallFSM l_ballFSM = CMatchTestGame.Game.m_BallFSM;
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.5f));

			Assert.True(l_game.RunUntil(() => l_ballFSM.GetProjectileState() == CBallProjectileState.BallProjectileState.AfterBounce, 4f));
			Vector3 l_vecBounce = l_ballFSM.CurrentDeliveryData.BouncePosition;
			// Seen a frame after the bounce.
			Assert.True(Vector3.Distance(l_vecBounce, CMatchTestGame.Ball.position) < 1f, "pitched at " + CMatchTestGame.Ball.position + ", mark " + l_vecBounce);

			Assert.True(l_game.RunUntil(() => CMatchTestGame.BallState == CBallState.StateEvents.BallPause, 2f));
			Assert.True(Vector3.Distance(l_ballFSM.CurrentDeliveryData.EndPosition, CMatchTestGame.Ball.position) < 1f);
			// Gone by unhit: a wicket.
			Assert.Equal(1, CBatting.WicketsLost);
		}
	}

	[Fact]
	public void J8_ThePullGivesDirectionAndPowerAndTheReleaseReadsTheTimingZone()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j8", CGameState.StateEvents.LimitedBall))
		{
			CGame l_match = CMatchTestGame.Game;
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.6f));

			Assert.Equal(0.6f, l_match.m_fPowerFactorFromSling, 3);
			Assert.Equal(0f, l_match.m_BallFSM.HitDirection.x);
			Assert.True(l_match.m_BallFSM.HitDirection.y < 0f);
			Assert.Equal(CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP, CGameFSM.GameFSM.m_ShotInput.ShotDirectionObject.m_KeyState);

			CMatchTestGame.ReleaseAt(l_game, CMatchTestGame.c_fPerfectZ);

			Assert.Equal("Perfect", l_match.m_strHitRegion);
			Assert.Equal(CHitRegion.HitRegionKind.Perfect, l_match.m_BallFSM.PowerFactorRegion);
		}
	}

	[Fact]
	public void J9_ATimedSwingSendsTheBallBackUpTheGroundWithTheCameraForItsAngle()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j9", CGameState.StateEvents.LimitedBall))
		{
			CGame l_match = CMatchTestGame.Game;
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.6f));
			CMatchTestGame.ReleaseAt(l_game, CMatchTestGame.c_fPerfectZ);

			Assert.Equal(CBatsmanState.StateEvents.BatsmanShot, l_match.m_StrikerBatsmanFSM.CurrentState.TransitionEvent);
			Assert.Equal(CBallProjectileState.BallProjectileState.Fielding, l_match.m_BallFSM.GetProjectileState());
			Assert.Equal(CCameraState.StateEvents.CenterCamera, l_match.m_CameraFSM.CurrentState.m_stateEvent);
			// 60% of the pull timed perfectly: 115 to 130 by the depth in the zone.
			float l_fDistance = l_match.GetDistanceToBeTravelled();
			Assert.InRange(l_fDistance, 115f, 130f);

			// Struck from the delivery's box, it lands that far straight back.
			Vector3 l_vecBox = l_match.m_BallFSM.m_BoxTransforms[l_match.m_BallFSM.CurrentDeliveryData.m_iBoxID - 1].position;
			Assert.True(l_game.RunUntil(() => CMatchTestGame.BallState == CBallState.StateEvents.OnGround, 3f));
			Vector3 l_vecLanded = CMatchTestGame.Ball.position;
			Assert.True(Mathf.Abs(l_vecBox.z - l_vecLanded.z - l_fDistance) < 2f, "box " + l_vecBox + ", landed " + l_vecLanded + ", distance " + l_fDistance);
			Assert.InRange(l_vecLanded.x - l_vecBox.x, -1f, 1f);
		}
	}

	[Fact]
	public void J10_TheBallIsScoredIntoTheTotalsWhenItComesToRest()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j10", CGameState.StateEvents.LimitedBall))
		{
			CMatchTestGame.PlayBall(l_game, true, 0.6f);

			// Three runs (75) and the perfect bonus (25).
			Assert.Equal(100, CMatchTestGame.Game.m_TotalScore);
			Assert.Equal(100, CBatting.TotalScore);
			Assert.Equal(100, CGameData.s_iTotalScore);
			Assert.Equal("Perfect", CMatchTestGame.Game.m_strHitRegion);
			// The score page's call has readied the next ball.
			Assert.Equal(CBallState.StateEvents.Idle, CMatchTestGame.BallState);
			Assert.Equal(CInternalGameState.StateEvents.Idle, CMatchTestGame.Game.m_InternalFSM.CurrentState.TransitionEvent);
		}
	}

	[Fact]
	public void J11_TheBallThroughAPatternsTargetScoresItsPointsAndCoins()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j11", CGameState.StateEvents.LimitedBall))
		{
			CTargets l_target = Engine.SceneObjects.Select(a_object => a_object.GetComponent<CTargets>()).Where(a_target => a_target != null).First(a_target => a_target.m_eType == CTargets.eTargetType.BonusScore);
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.6f));
			CMatchTestGame.ReleaseAt(l_game, CMatchTestGame.c_fPerfectZ);
			l_game.Step();

			CMatchTestGame.Ball.position = l_target.transform.position + Vector3.up;
			l_game.RunUntil(() => CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession > 0, 4f);

			Assert.Equal(5, CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession);
			Assert.Equal(l_target.m_vecPosition, CMatchTestGame.Game.m_CurrentTrapsTargetPosition);
			Assert.True(CMatchTestGame.Game.m_TotalScore >= 100);
		}
	}

	[Fact]
	public void J12_APowerUpTargetHitTriggersThePowerUpOnOffer()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j12", CGameState.StateEvents.LimitedBall))
		{
			CPowerUpManager l_manager = LORROTEC.CGameManager.GetInstance<CPowerUpManager>();
			CPowerUpManager.ePowerUpType l_eOffered = l_manager.m_PowerupForCurrentBall.m_PowerUpType;
			CTargets l_powerUp = Engine.SceneObjects.Select(a_object => a_object.GetComponent<CTargets>()).Where(a_target => a_target != null).First(a_target => a_target.m_eType == CTargets.eTargetType.PowerUpType);
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.6f));
			CMatchTestGame.ReleaseAt(l_game, CMatchTestGame.c_fPerfectZ);
			l_game.Step();

			CMatchTestGame.Ball.position = l_powerUp.transform.position + Vector3.up;
			l_game.Step();

			Assert.Contains(l_manager.m_lstOfActivePowerupsForBall, a_powerUp => a_powerUp.m_PowerUpType == l_eOffered);
			Assert.Null(l_manager.m_PowerupForCurrentBall);
		}
	}

	[Fact]
	public void J13_ThreeSixesInARowTakeTheAIUpALevel()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j13", CGameState.StateEvents.LimitedBall))
		{
			CAIFSM l_ai = CMatchTestGame.Game.m_AIFSM;
			CMatchTestGame.Game.m_BallFSM.m_JustBowlThisDelivery = true;
			Assert.Equal(CAIStates.StateEvents.VeryEasy, l_ai.CurrentState.TransitionEvent);

			CMatchTestGame.PlayBall(l_game, true, 1f);
			CMatchTestGame.PlayBall(l_game, true, 1f);
			Assert.Equal(CAIStates.StateEvents.VeryEasy, l_ai.CurrentState.TransitionEvent);
			CMatchTestGame.PlayBall(l_game, true, 1f);

			// 3 x 150 for the sixes, 50 + 100 in combos, 3 x 25 perfect bonus: over the 600 of the
			// very easy level's condition.
			Assert.Equal(675, CMatchTestGame.Game.m_TotalScore);
			Assert.Equal(CAIStates.StateEvents.Easy, l_ai.CurrentState.TransitionEvent);
		}
	}

	[Fact]
	public void J14_FiveWicketsEndAnEndlessSessionAndALifeGivesOneMore()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j14", CGameState.StateEvents.Endless))
		{
			for (int i = 0; i < 5; i++)
			{
				CMatchTestGame.PlayBall(l_game, false);
			}
			Assert.Equal("0", CMatchTestGame.Game.CurrentValue());

			CMatchTestGame.GameUIManager.GetLifeClicked();
			Assert.Equal("1", CMatchTestGame.Game.CurrentValue());
			CMatchTestGame.PlayBall(l_game, false);
			Assert.Equal(CGameState.StateEvents.Endless, l_game.CurrentState);

			CMatchTestGame.GameUIManager.LifeGrantPageClosed();
			// The game end state passes a single-player match on to its result.
			l_game.Wait(0.1f);
			Assert.Equal(CGameState.StateEvents.NGUISinglePlayerResult, l_game.CurrentState);
			Assert.Equal(CGame.MatchStatus.Win, CMatchTestGame.Game.m_MatchStatus);
		}
	}

	[Fact]
	public void J15_TheMatchRecordIsWrittenWithItsBallsAndQueuedForUpload()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j15", CGameState.StateEvents.LimitedBall))
		{
			CMatchTestGame.Game.m_BallFSM.m_JustBowlThisDelivery = true;
			CMatchTestGame.PlayBall(l_game, true, 0.6f);
			CMatchTestGame.PlayBall(l_game, false);

			CMatchTestGame.Game.EndMatchDataAnalytics(40, 12);

			CMISData l_history = Serializer.Instance.LoadData<CMISData>("MatchData.DAT");
			CMatchData l_match = l_history.m_ListOfMatches.Last();
			Assert.Equal(100, l_match.Score);
			Assert.Equal(40, l_match.Coins);
			Assert.Equal(12, l_match.Xp);
			Assert.Equal(2, l_match.BallFaced);
			Assert.Equal(CMatchData.EGameModeType.Arcade, l_match.GameMode);
			Assert.Equal(1, l_match.Perfect);
			Assert.False(Serializer.Instance.FileExists("CurrentMatchData.DAT"));
		}
	}
}
