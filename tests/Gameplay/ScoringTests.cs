// The scoring rules of CScoreCalculation (stated in its summary) and the session-end rules of the
// modes.
using UnityEngine;
using Xunit;

public class ScoringTests
{
	private class CAIScore : IScoreCalculationListner
	{
		public int m_iScore;
		/// <summary>
		/// Stands in for the AI side: it hands back zero for every score part and keeps only the
		/// last value passed to AddScoreToAI, so a test can read what one ball reported.
		/// </summary>
		public int GetScore(CScoreCalculation.eScoreType a_Type, out int aBonus, out int aCombo, out int aCoins, out int aPerfectBonus)
		{
			aBonus = aCombo = aCoins = aPerfectBonus = 0;
			return 0;
		}
		public void AddScoreToAI(int aScore) { m_iScore = aScore; }
	}

	private static int Score(CScoreCalculation a_calculation, CScoreCalculation.eScoreType a_eType, float a_fDistance, CHitRegion.HitRegionKind a_eTiming,
		out int a_iBonus, out int a_iCombo, out int a_iPerfect)
	{
		int l_iCoins;
		// The distance is stored on the calculation before CalculateScore runs. The fixed 100 and
		// 5 are passed on every call, and the coins out value is dropped.
		a_calculation.m_fShotDistance = a_fDistance;
		return a_calculation.CalculateScore(a_eType, a_eTiming, 100, 5, out a_iBonus, out a_iCombo, out l_iCoins, out a_iPerfect);
	}

	[Fact]
	public void DistanceMakesDotsRunsFoursAndSixesWorthTheSixsShare()
	{
		CScoreCalculation l_rules = new CScoreCalculation(null);
		int l_iBonus, l_iCombo, l_iPerfect;
		// Each category is checked right at its boundary: 149 is still Runs, 150 becomes Four and
		// 200 becomes Six.
		Assert.Equal(CScoreCalculation.eScoreType.Runs, l_rules.GetShotScoreType(149f));
		Assert.Equal(CScoreCalculation.eScoreType.Four, l_rules.GetShotScoreType(150f));
		Assert.Equal(CScoreCalculation.eScoreType.Six, l_rules.GetShotScoreType(200f));

		// A 19-unit shot scores nothing, counts as a dot and earns no perfect bonus, even with
		// Perfect timing.
		Assert.Equal(0, Score(l_rules, CScoreCalculation.eScoreType.Runs, 19f, CHitRegion.HitRegionKind.Perfect, out l_iBonus, out l_iCombo, out l_iPerfect));
		Assert.True(l_rules.IsDot(CScoreCalculation.eScoreType.Runs));
		Assert.Equal(0, l_iPerfect);
		Assert.Equal(50, Score(l_rules, CScoreCalculation.eScoreType.Runs, 60f, CHitRegion.HitRegionKind.Late, out l_iBonus, out l_iCombo, out l_iPerfect));
		// A four's value goes to the bonus (100) and not to the normal score, which stays 0.
		Assert.Equal(0, Score(l_rules, CScoreCalculation.eScoreType.Four, 160f, CHitRegion.HitRegionKind.Late, out l_iBonus, out l_iCombo, out l_iPerfect));
		Assert.Equal(100, l_iBonus);

		// s_ScoreForSix is static and shared by every test. It is set back to 150 before the
		// asserts, so a failing assert cannot leave 300 behind for later tests.
		CGameData.s_ScoreForSix = 300;
		Score(l_rules, CScoreCalculation.eScoreType.Six, 260f, CHitRegion.HitRegionKind.Perfect, out l_iBonus, out l_iCombo, out l_iPerfect);
		CGameData.s_ScoreForSix = 150;
		Assert.Equal(300, l_iBonus);
		Assert.Equal(50, l_iPerfect);
	}

	[Fact]
	public void SixesAndTargetsInARowAddCombosAndTellTheAITheBallsSum()
	{
		CAIScore l_ai = new CAIScore();
		CScoreCalculation l_rules = new CScoreCalculation(l_ai);
		int l_iBonus, l_iCombo, l_iPerfect;
		// The first six of a run earns no combo. The second earns 50 and makes ComboCount 2.
		Score(l_rules, CScoreCalculation.eScoreType.Six, 220f, CHitRegion.HitRegionKind.LateGood, out l_iBonus, out l_iCombo, out l_iPerfect);
		Assert.Equal(0, l_iCombo);
		Score(l_rules, CScoreCalculation.eScoreType.Six, 220f, CHitRegion.HitRegionKind.LateGood, out l_iBonus, out l_iCombo, out l_iPerfect);
		Assert.Equal(50, l_iCombo);
		Assert.Equal(2, l_rules.ComboCount(CScoreCalculation.eScoreType.Six));
		// The AI listener is told 200 for this ball.
		Assert.Equal(200, l_ai.m_iScore);

		// A target hit ends the run of sixes and starts one of targets; it keeps the shot's runs.
		int l_iNormal = Score(l_rules, CScoreCalculation.eScoreType.Target, 110f, CHitRegion.HitRegionKind.EarlyGood, out l_iBonus, out l_iCombo, out l_iPerfect);
		Assert.Equal(75, l_iNormal);
		Assert.Equal(100, l_iBonus);
		Assert.Equal(0, l_iCombo);
		Score(l_rules, CScoreCalculation.eScoreType.Target, 30f, CHitRegion.HitRegionKind.EarlyGood, out l_iBonus, out l_iCombo, out l_iPerfect);
		Assert.Equal(50, l_iCombo);
		// A six after the targets starts a new run, so its combo is 0 again.
		Score(l_rules, CScoreCalculation.eScoreType.Six, 220f, CHitRegion.HitRegionKind.LateGood, out l_iBonus, out l_iCombo, out l_iPerfect);
		Assert.Equal(0, l_iCombo);
	}

	[Fact]
	public void TrapsAndMissesCostTheirPenaltiesAndTheTotalStaysAtOrAboveZero()
	{
		CScoreCalculation l_rules = new CScoreCalculation(null);
		int l_iBonus, l_iCombo, l_iPerfect;
		// A trap scores 0 normally. Its bonus and perfect parts together come to -100.
		Assert.Equal(0, Score(l_rules, CScoreCalculation.eScoreType.Trap, 120f, CHitRegion.HitRegionKind.Perfect, out l_iBonus, out l_iCombo, out l_iPerfect));
		Assert.Equal(-100, l_iBonus + l_iPerfect);

		Score(l_rules, CScoreCalculation.eScoreType.Miss, 0f, CHitRegion.HitRegionKind.LateMiss, out l_iBonus, out l_iCombo, out l_iPerfect);
		Assert.Equal(0, l_iBonus);
		// The miss penalty is off by default, so the first miss costs 0. The static flag is turned
		// on only for this one call and reset before the assert.
		CGameData.s_PenaltyOnMiss = true;
		Score(l_rules, CScoreCalculation.eScoreType.Miss, 0f, CHitRegion.HitRegionKind.LateMiss, out l_iBonus, out l_iCombo, out l_iPerfect);
		CGameData.s_PenaltyOnMiss = false;
		Assert.Equal(-30, l_iBonus);

		// AddToTotal clamps at zero: 60 - 100 gives 0, not -40, while 40 - 30 gives 10.
		Assert.Equal(0, l_rules.AddToTotal(60, -100));
		Assert.Equal(10, l_rules.AddToTotal(40, -30));
	}
}

public class SessionEndTests
{
	[Fact]
	public void ALimitedBallSessionEndsAfterThirtyBallsAndALifeAddsFive()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("limited", CGameState.StateEvents.LimitedBall))
		{
			// Thirty balls are each left alone; EndBall lets go of the sling only after the score
			// page shows.
			for (int i = 0; i < 30; i++)
			{
				CMatchTestGame.PlayBall(l_game, false);
			}
			// CurrentValue is a string that counts the session's remaining balls down to "0".
			Assert.Equal("0", CMatchTestGame.Game.CurrentValue());
			// The session is over: a pull no longer bowls.
			CMatchTestGame.Pull(l_game, CMatchTestGame.StraightPull(0.5f));
			Assert.Equal(CBallState.StateEvents.Idle, CMatchTestGame.BallState);
			CMatchTestGame.Release(l_game);

			// A bought life restores five balls, and the next ball takes the count to "4".
			CMatchTestGame.GameUIManager.GetLifeClicked();
			Assert.Equal("5", CMatchTestGame.Game.CurrentValue());
			CMatchTestGame.PlayBall(l_game, false);
			Assert.Equal("4", CMatchTestGame.Game.CurrentValue());
		}
	}

	[Fact]
	public void AChallengeIsWonLostOrTiedAgainstItsTarget()
	{
		using (Bootstrap l_game = CMatchTestGame.Start("target", CGameState.StateEvents.Endless))
		{
			CGame l_match = CMatchTestGame.Game;
			// The totals are set by hand instead of playing balls. Each SetValuesForGameEnd call
			// overwrites m_MatchStatus on the same match: a target one above the total loses, an
			// equal one ties and one below wins.
			l_match.m_TotalScore = 300;
			l_match.m_TargetScore = 301;
			l_match.SetValuesForGameEnd();
			Assert.Equal(CGame.MatchStatus.Lose, l_match.m_MatchStatus);
			l_match.m_TargetScore = 300;
			l_match.SetValuesForGameEnd();
			Assert.Equal(CGame.MatchStatus.Tie, l_match.m_MatchStatus);
			l_match.m_TargetScore = 299;
			l_match.SetValuesForGameEnd();
			Assert.Equal(CGame.MatchStatus.Win, l_match.m_MatchStatus);
		}
	}
}
