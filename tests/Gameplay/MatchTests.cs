// J6 to J15 of the jobs: one ball and its parts through CGame as the program joins it (the start's
// first scene and gameplay prefabs, the sling panel, the bowler's release event, physics).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its own game through CMatchTestGame.Start under its own save-folder name, and
/// the using block disposes it even when an assertion throws partway.
/// </summary>
public class MatchTests
{
	[Fact]
	public void J6_ThePullSendsTheBowlerInAndTheReleaseLaunchesTheAIsDelivery()
	{
		// The seed is left at its default of 7, so the AI's pick of delivery is the same on every
		// run.
		using (Bootstrap l_game = CMatchTestGame.Start("j6", CGameState.StateEvents.LimitedBall))
		{
			CGame l_match = CMatchTestGame.Game;
			// Start waits only until a ball exists, so nothing has been bowled yet: the pull below
			// is what starts the delivery.
			Assert.Equal(CBallState.StateEvents.Idle, CMatchTestGame.BallState);

			// Power 0.5 gives a drag of -(144 + 0.3 / 0.8 × 144) = -198 pixels: full pull 720 ×
			// 0.4 = 288, base half of that.
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.5f));

			// These three states already hold after the single frame that Pull steps, before the
			// ball has left the hand.
			Assert.Equal(CInternalGameState.StateEvents.Busy, l_match.m_InternalFSM.CurrentState.TransitionEvent);
			Assert.Equal(CBowlerState.StateEvents.Bowling, l_match.m_BowlerFSM.CurrentState.TransitionEvent);
			Assert.Equal(CBallState.StateEvents.InHand, CMatchTestGame.BallState);

			// The ball turns into a projectile only later, at the bowler's release, so frames are
			// run for up to 3 s.
			Assert.True(l_game.RunUntil(() => CMatchTestGame.BallState == CBallState.StateEvents.Projectile, 3f));
			// The very easy AI bowls from its table: deliveries 0, 2, 3, 4, 27, 28 and 29.
			Assert.Contains(l_match.m_BallFSM.m_ListOfDeliverys.IndexOf(l_match.m_BallFSM.CurrentDeliveryData), new[] { 0, 2, 3, 4, 27, 28, 29 });
			// This first delivery of the session counts as ball 1.
			Assert.Equal(1, l_match.m_BallFSM.m_CurrentSessionBalls);
		}
	}

	[Fact]
	public void J7_TheBallPitchesOnItsBounceMarkAndAnUnhitBallEndsAtItsEndMark()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j7", CGameState.StateEvents.LimitedBall))
		{
			// The finger is never lifted here, so the delivery goes through unhit.
			CBallFSM l_ballFSM = CMatchTestGame.Game.m_BallFSM;
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.5f));

			Assert.True(l_game.RunUntil(() => l_ballFSM.GetProjectileState() == CBallProjectileState.BallProjectileState.AfterBounce, 4f));
			// The mark comes from the delivery data. The 1-unit tolerance allows for the ball
			// moving during the frame in which AfterBounce is first seen.
			Vector3 l_vecBounce = l_ballFSM.CurrentDeliveryData.BouncePosition;
			// Seen a frame after the bounce.
			Assert.True(Vector3.Distance(l_vecBounce, CMatchTestGame.Ball.position) < 1f, "pitched at " + CMatchTestGame.Ball.position + ", mark " + l_vecBounce);

			// BallPause is where an unhit delivery stops. Its position is then compared with the
			// delivery's end mark.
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

			// A drag of -216 pixels, from StraightPull(0.6f) = -(144 + 0.5 × 144), is read back as
			// a power factor of 0.6 to three places.
			Assert.Equal(0.6f, l_match.m_fPowerFactorFromSling, 3);
			// A drag with no x gives a hit direction with no x, and a downward drag gives a
			// negative y.
			Assert.Equal(0f, l_match.m_BallFSM.HitDirection.x);
			Assert.True(l_match.m_BallFSM.HitDirection.y < 0f);
			Assert.Equal(CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP, CGameFSM.GameFSM.m_ShotInput.ShotDirectionObject.m_KeyState);

			// z 6.3 lies inside the 6 to 8 perfect zone, so the release is judged Perfect both as
			// a name and as a region kind.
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
			// The first swing: a pull straight up the screen, which the sling leaves no direction; the
			// box's straight shot is played.
			CMatchTestGame.Pull(l_game, new Vector2(0f, 250f));
			// This release is in the perfect zone, so the only thing under test on this ball is
			// the shot's animation.
			CMatchTestGame.ReleaseAt(l_game, CMatchTestGame.c_fPerfectZ);
			Assert.EndsWith("_Straight", l_match.m_StrikerBatsmanFSM.CurrentBatsman.m_AnimationHandler.m_AnimationNameAfterSet);
			// The finger was already lifted by ReleaseAt, so EndBall is told the ball was swung
			// and does not release again.
			CMatchTestGame.EndBall(l_game, true);

			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.6f));
			CMatchTestGame.ReleaseAt(l_game, CMatchTestGame.c_fPerfectZ);

			Assert.Equal(CBatsmanState.StateEvents.BatsmanShot, l_match.m_StrikerBatsmanFSM.CurrentState.TransitionEvent);
			Assert.Equal(CBallProjectileState.BallProjectileState.Fielding, l_match.m_BallFSM.GetProjectileState());
			Assert.Equal(CCameraState.StateEvents.CenterCamera, l_match.m_CameraFSM.CurrentState.m_stateEvent);
			// 60% of the pull timed perfectly: 115 to 130 by the depth in the zone.
			float l_fDistance = l_match.GetDistanceToBeTravelled();
			// At power 0.6 the table row is (0.6 - 0.2) × 10 = 4. That row holds 115 at the near
			// end of the zone and 130 at the far end, which gives this range.
			Assert.InRange(l_fDistance, 115f, 130f);

			// Struck from the delivery's box, it lands that far straight back.
			Vector3 l_vecBox = l_match.m_BallFSM.m_BoxTransforms[l_match.m_BallFSM.CurrentDeliveryData.m_iBoxID - 1].position;
			Assert.True(l_game.RunUntil(() => CMatchTestGame.BallState == CBallState.StateEvents.OnGround, 3f));
			Vector3 l_vecLanded = CMatchTestGame.Ball.position;
			// The landing point has a z smaller than the box's by the travelled distance, within 2
			// units, so a straight shot runs toward negative z.
			Assert.True(Mathf.Abs(l_vecBox.z - l_vecLanded.z - l_fDistance) < 2f, "box " + l_vecBox + ", landed " + l_vecLanded + ", distance " + l_fDistance);
			// A straight shot must also stay within 1 unit sideways of the box.
			Assert.InRange(l_vecLanded.x - l_vecBox.x, -1f, 1f);
			// It rolls on along the ground until its score is shown.
			Assert.True(l_game.RunUntil(() => CMatchTestGame.ScorePage != null, 2f));
			// The ball is still at ground height when the score page appears.
			Assert.InRange(CMatchTestGame.Ball.position.y, -0.1f, 0.1f);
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
			// The same 100 must reach all three totals: the match's own, the batting's and the
			// static game data's.
			Assert.Equal(100, CBatting.TotalScore);
			Assert.Equal(100, CGameData.s_iTotalScore);
			Assert.Equal("Perfect", CMatchTestGame.Game.m_strHitRegion);
			// The score page's call has readied the next ball.
			Assert.Equal(CBallState.StateEvents.Idle, CMatchTestGame.BallState);
			// The match's internal state is back to Idle as well, ready for the next pull.
			Assert.Equal(CInternalGameState.StateEvents.Idle, CMatchTestGame.Game.m_InternalFSM.CurrentState.TransitionEvent);
		}
	}

	[Fact]
	public void J11_TheBallThroughAPatternsTargetScoresItsPointsAndCoins()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j11", CGameState.StateEvents.LimitedBall))
		{
			// Landed short, the ball rolls on into the power-up target after its score was shown: no hit
			// then.
			CMatchTestGame.ShootAt(l_game, Targets().First(a_target => a_target.m_eType == CTargets.eTargetType.PowerUpType).transform.position, 0.82f);
			CMatchTestGame.EndBall(l_game, true);
			// A zero position means no trap or target was recorded for this ball.
			Assert.Equal(Vector3.zero, CMatchTestGame.Game.m_CurrentTrapsTargetPosition);
			Assert.Equal(0, CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession);

			// The query is run again here, so it sees the targets of the pattern now shown.
			CTargets l_target = Targets().First(a_target => a_target.m_eType == CTargets.eTargetType.BonusScore);
			CMatchTestGame.ShootAt(l_game, l_target.transform.position);
			// The return is ignored; a hit that never comes fails at the coin assertion below.
			l_game.RunUntil(() => CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession > 0, 4f);

			Assert.Equal(5, CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession);
			Assert.Equal(l_target.m_vecPosition, CMatchTestGame.Game.m_CurrentTrapsTargetPosition);
			// Only a lower bound is checked, because ShootAt picks the power from the target's
			// distance.
			Assert.True(CMatchTestGame.Game.m_TotalScore >= 100);
		}
	}

	[Fact]
	public void J12_APowerUpTargetHitTriggersThePowerUpOnOffer()
	{
		// Trap-to-target is on offer for the first ball.
		using (Bootstrap l_game = CMatchTestGame.Start("j12", CGameState.StateEvents.LimitedBall, 20))
		{
			CPowerUpManager l_manager = LORROTEC.CGameManager.GetInstance<CPowerUpManager>();
			Assert.Equal(CPowerUpManager.ePowerUpType.Trap2Target, l_manager.m_PowerupForCurrentBall.m_PowerUpType);
			CMatchTestGame.ShootAt(l_game, Targets().First(a_target => a_target.m_eType == CTargets.eTargetType.PowerUpType).transform.position);
			// The offer is cleared once the power-up is triggered, so its clearing marks the hit.
			l_game.RunUntil(() => l_manager.m_PowerupForCurrentBall == null, 4f);

			Assert.Contains(l_manager.m_lstOfActivePowerupsForBall, a_powerUp => a_powerUp.m_PowerUpType == CPowerUpManager.ePowerUpType.Trap2Target);
			Assert.Null(l_manager.m_PowerupForCurrentBall);
			Assert.True(l_game.RunUntil(() => CMatchTestGame.ScorePage != null, 3f));
			Assert.Equal("Trap to Target Mode", CMatchTestGame.ScorePage.m_PowerUpFeedback.m_PowerUpElement.m_Label.text);
			// The finger was lifted by ShootAt, so EndBall does not release again.
			CMatchTestGame.EndBall(l_game, true);

			// The next pattern's inner trap turns into a 400-point target: the ball through its spot hits
			// the target, not the trap.
			CTargets l_target = Targets().First(a_target => a_target.m_iScoreToAddOrPenalize == 400);
			// The coins are taken before the shot so that the check after it counts this ball's 20
			// alone.
			int l_iCoins = CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession;
			CMatchTestGame.ShootAt(l_game, l_target.transform.position);
			CMatchTestGame.EndBall(l_game, true);
			Assert.Equal(l_iCoins + 20, CMatchTestGame.Game.m_CoinsAdditionalEarnedInSession);
			// No wicket was lost on any of the three balls played so far.
			Assert.Equal(0, CBatting.WicketsLost);

			// The ball predictor, on offer now, marks the next delivery's pitch.
			Assert.Equal(CPowerUpManager.ePowerUpType.BallPredictor, l_manager.m_PowerupForCurrentBall.m_PowerUpType);
			// Hitting the power-up target again triggers the predictor that is now on offer.
			CMatchTestGame.ShootAt(l_game, Targets().First(a_target => a_target.m_eType == CTargets.eTargetType.PowerUpType).transform.position);
			CMatchTestGame.EndBall(l_game, true);
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.5f));
			Assert.True(l_game.RunUntil(() => CMatchTestGame.BallState == CBallState.StateEvents.Projectile, 4f));
			// The pitch marker stands exactly on the bounce mark of the delivery now in flight.
			Assert.Equal(CMatchTestGame.Game.m_BallFSM.CurrentDeliveryData.BouncePosition, CMatchTestGame.Game.m_ballPitcherModel.transform.position);
		}
	}

	[Fact]
	public void J12_AnOwnedStorePowerUpIsOfferedAndUsedUpByItsHit()
	{
		// The player owns one timing booster (store item 9005), weighted here to be the one offered.
		CPowerUpManager l_manager = null;
		// The callback runs before the match opens, so the owned item and the weight are both in
		// place before the first ball's offer is drawn. It also fills l_manager, which stays null
		// until then.
		using (Bootstrap l_game = CMatchTestGame.Start("j12-store", CGameState.StateEvents.LimitedBall, 7, () =>
		{
			CStoreTestGame.Item(9005).m_iOwned = 1;
			l_manager = LORROTEC.CGameManager.GetInstance<CPowerUpManager>();
			// A weight of 1000 outweighs the other power-ups, so the timing booster is the one
			// drawn.
			l_manager.m_lstOfPowerUps.First(a_powerUp => a_powerUp.m_PowerUpType == CPowerUpManager.ePowerUpType.TimingBooster).m_Probability = 1000;
		}))
		{
			Assert.Equal(CPowerUpManager.ePowerUpType.TimingBooster, l_manager.m_PowerupForCurrentBall.m_PowerUpType);
			CMatchTestGame.ShootAt(l_game, Targets().First(a_target => a_target.m_eType == CTargets.eTargetType.PowerUpType).transform.position);
			l_game.RunUntil(() => l_manager.m_PowerupForCurrentBall == null, 4f);

			Assert.Contains(l_manager.m_lstOfActivePowerupsForBall, a_powerUp => a_powerUp.m_PowerUpType == CPowerUpManager.ePowerUpType.TimingBooster);
			// The store item is used up by its trigger.
			Assert.Equal(0, CStoreTestGame.Item(9005).m_iOwned);
		}
	}

	[Fact]
	public void J12_PowerUpsAreOfferedOnlyOnTheSessionsScheduledBalls()
	{
		// The four default power-ups at 10% each schedule 12 of the session's 30 balls; a session
		// that goes on past its 30th ball follows the schedule again.
		using (Bootstrap l_game = CMatchTestGame.Start("j12-schedule", CGameState.StateEvents.LimitedBall))
		{
			CPowerUpManager l_manager = LORROTEC.CGameManager.GetInstance<CPowerUpManager>();
			// Ball 0's offer was made when the match opened, so it is counted before the loop, and
			// i then counts balls 1 to 59.
			int l_iOffers = l_manager.m_PowerupForCurrentBall != null ? 1 : 0;
			for (int i = 1; i < 60; i++)
			{
				// At i == 30 balls 0 to 29 have been counted; the count restarts for balls 30 to
				// 59.
				if (i == 30)
				{
					Assert.Equal(12, l_iOffers);
					l_iOffers = 0;
				}
				// Calling this directly draws the next ball's offer without playing that ball.
				l_manager.PowerUpForCurrentBall();
				if (l_manager.m_PowerupForCurrentBall != null)
					l_iOffers++;
			}
			Assert.Equal(12, l_iOffers);
		}
	}

	/// <summary>
	/// Select and Where are lazy, so each call rescans the scene and sees the pattern showing at
	/// that moment.
	/// </summary>
	private static IEnumerable<CTargets> Targets()
	{
		return Engine.SceneObjects.Select(a_object => a_object.GetComponent<CTargets>()).Where(a_target => a_target != null);
	}

	[Fact]
	public void J13_ThreeSixesInARowTakeTheAIUpALevel()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j13", CGameState.StateEvents.LimitedBall))
		{
			CAIFSM l_ai = CMatchTestGame.Game.m_AIFSM;
			// This is set for the three sixes and cleared before the delivery whose difficulty set
			// is checked.
			CMatchTestGame.Game.m_BallFSM.m_JustBowlThisDelivery = true;
			Assert.Equal(CAIStates.StateEvents.VeryEasy, l_ai.CurrentState.TransitionEvent);

			// Power 1 gives row (1 - 0.2) × 10 = 8, capped at 7 with a fraction of 1, so the
			// distance spans 250 near to 350 far.
			CMatchTestGame.PlayBall(l_game, true, 1f);
			CMatchTestGame.PlayBall(l_game, true, 1f);
			// Two sixes in a row are not yet enough to raise the level.
			Assert.Equal(CAIStates.StateEvents.VeryEasy, l_ai.CurrentState.TransitionEvent);
			CMatchTestGame.PlayBall(l_game, true, 1f);

			// 3 x 150 for the sixes, 50 + 100 in combos, 3 x 25 perfect bonus: over the 600 of the
			// very easy level's condition.
			Assert.Equal(675, CMatchTestGame.Game.m_TotalScore);
			Assert.Equal(CAIStates.StateEvents.Easy, l_ai.CurrentState.TransitionEvent);

			// The easy AI's table bowls easy deliveries.
			CMatchTestGame.Game.m_BallFSM.m_JustBowlThisDelivery = false;
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(1f));
			// The wait ends once the ball is in flight past z -20, which is when the chosen
			// delivery's data can be read.
			Assert.True(CMatchTestGame.RunUntilBallAt(l_game, -20f));
			Assert.Equal(CGameData.eDifficultySet.Easy, CMatchTestGame.Game.m_BallFSM.CurrentDeliveryData.m_eDifficultySet);
		}
	}

	[Fact]
	public void J11_APatternsMovingTargetMovesAndTheStadiumsVehicleIsHit()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j11b", CGameState.StateEvents.LimitedBall, 7, () =>
		{
			CTrapsTargetManager l_manager = LORROTEC.CGameManager.GetInstance<CTrapsTargetManager>();
			l_manager.m_JustShowThisPattern = true;
			// The flag and the index are set before the match opens, so pattern 41 is the first
			// one shown.
			l_manager.m_PatternIndex = 41;
		}))
		{
			// The first target with linear movement in the scene is the one watched.
			CTargets l_target = Engine.SceneObjects.Select(a_object => a_object.GetComponent<CTargets>()).First(a_target => a_target != null && a_target.m_eBehaviourType == CHitObjectsBase.eHitObjectType.LinearMovement);
			float l_fX = l_target.transform.position.x;
			// The condition is never true, so this simply runs half a second of frames.
			l_game.RunUntil(() => false, 0.5f);
			// Over that half second the target has moved more than 1 unit toward negative x.
			Assert.True(l_target.transform.position.x < l_fX - 1f);

			CVehicles l_vehicle = Engine.SceneObjects.Select(a_object => a_object.GetComponent<CVehicles>()).First(a_vehicle => a_vehicle != null);
			Vector3 l_vecVehicle = l_vehicle.transform.position;
			CMatchTestGame.ShootAt(l_game, l_vecVehicle);
			// Unity's == on Vector3 compares approximately, so the recorded hit position only
			// needs to match the vehicle's within a tiny tolerance.
			l_game.RunUntil(() => CMatchTestGame.Game.m_CurrentTrapsTargetPosition == l_vecVehicle, 6f);

			Assert.Equal(l_vecVehicle, CMatchTestGame.Game.m_CurrentTrapsTargetPosition);
			Assert.True(l_vehicle.m_AnimationComponent.IsPlaying("vehicle_fall"));
		}
	}

	[Fact]
	public void J14_FiveWicketsEndAnEndlessSessionAndALifeGivesOneMore()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("j14", CGameState.StateEvents.Endless))
		{
			// Each ball is left unswung; EndBall lifts the finger once the score page is showing.
			for (int i = 0; i < 5; i++)
			{
				CMatchTestGame.PlayBall(l_game, false);
			}
			// CurrentValue returns a string, so the values are compared as text.
			Assert.Equal("0", CMatchTestGame.Game.CurrentValue());

			CMatchTestGame.GameUIManager.GetLifeClicked();
			Assert.Equal("1", CMatchTestGame.Game.CurrentValue());
			CMatchTestGame.PlayBall(l_game, false);
			// After the extra life's ball the session has not ended yet.
			Assert.Equal(CGameState.StateEvents.Endless, l_game.CurrentState);

			// The session ends only once the life-grant page is closed.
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
		string l_strFolder;
		using (Bootstrap l_game = CMatchTestGame.Start("j15", CGameState.StateEvents.LimitedBall))
		{
			// The folder is kept so the second game starts again on the same saves.
			l_strFolder = l_game.SaveFolder;
			CMatchTestGame.Game.m_BallFSM.m_JustBowlThisDelivery = true;
			CMatchTestGame.PlayBall(l_game, true, 0.6f);
			// The unswung ball adds nothing to the 100 of the perfect ball before it.
			CMatchTestGame.PlayBall(l_game, false);

			// Each ball is recorded once, with its delivery.
			List<CBallData> l_lstBalls = LORROTEC.CGameManager.GetInstance<CAnalyticsManager>().MatchData.m_listOfPerBallData;
			Assert.All(l_lstBalls, a_ball => Assert.Equal("Normal", a_ball.Type));
			// The 40 and 12 passed here come back as the record's coins and XP.
			CMatchTestGame.Game.EndMatchDataAnalytics(40, 12);

			CMISData l_history = Serializer.Instance.LoadData<CMISData>("MatchData.DAT");
			CMatchData l_match = l_history.m_ListOfMatches.Last();
			Assert.Equal(100, l_match.Score);
			Assert.Equal(40, l_match.Coins);
			Assert.Equal(12, l_match.Xp);
			Assert.Equal(2, l_match.BallFaced);
			// Start enters the level through fadeinCompleteCallback with Arcade, so the record
			// reads Arcade even though LimitedBall was chosen.
			Assert.Equal(CMatchData.EGameModeType.Arcade, l_match.GameMode);
			Assert.Equal(1, l_match.Perfect);
			// The outfit equipped from the start.
			Assert.Equal(new[] { 1001, 3001, 5001, 6001, 2001, 4001, 7001 }, new[] { l_match.HeadGear, l_match.Torso, l_match.Pant, l_match.Shoes, l_match.Bat, l_match.Skin, l_match.PackageCharacterID });
			// No current-match file remains once the match has ended.
			Assert.False(Serializer.Instance.FileExists("CurrentMatchData.DAT"));
		}

		// The next start loads the queued record, and the next match's end saves it again whole.
		using (Bootstrap l_game = CMatchTestGame.Start("j15", CGameState.StateEvents.LimitedBall, 7, null, l_strFolder))
		{
			CMatchTestGame.PlayBall(l_game, false);
			CMatchTestGame.Game.EndMatchDataAnalytics(0, 0);

			// The first record is the earlier match's, loaded from the queue, and it is still
			// whole after the new match saves.
			CMatchData l_match = Serializer.Instance.LoadData<CMISData>("MatchData.DAT").m_ListOfMatches.First();
			Assert.Equal(2, l_match.BallFaced);
			Assert.Equal(1, l_match.Perfect);
		}
	}
}
