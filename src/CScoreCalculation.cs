using UnityEngine;

/// <summary>
/// The scoring rules of a ball. One run is worth R = CGameData.s_ScoreForSix / 6 (25 at the
/// default of 150).
/// - A batted ball is judged by how far it went on the ground plane from where the bat met it to
///   where it came to rest: under m_fDotDistance (20) it is a dot ball worth nothing; under
///   m_fFourDistance (150) it makes 1, 2 or 3 runs by thirds of that distance (under 50, under 100,
///   under 150) and scores runs x R on the normal line; from m_fFourDistance to m_fSixDistance (200)
///   it is a four, scoring 4 x R as bonus; from m_fSixDistance on it is a six, scoring
///   s_ScoreForSix as bonus.
/// - Perfect timing adds a perfect bonus of R to a batted ball that scores.
/// - A target hit keeps the shot's own score on the normal line (runs, four or six value) and adds
///   the target's points as bonus and its coins; coins come only from what the ball hits.
/// - A score trap replaces the shot's score with the penalty CGameData.s_CurrentPenaltyValue
///   (-100); a wicket trap or a wicket scores nothing.
/// - An unhit ball (Miss) scores nothing, or CGameData.s_CurrentMissPenaltyValue (-30) when
///   CGameData.s_PenaltyOnMiss is on.
/// - Combos (CComboType): sixes in a row and target hits in a row. The n-th in a row adds a combo
///   score of (n - 1) x 2R; any other ball ends a six run, any ball without a target hit ends a
///   target run.
/// - The session total is the sum of normal, bonus, combo and perfect bonus of every ball and
///   never drops below zero. The AI is given each ball's sum.
/// </summary>
public class CScoreCalculation
{
	public enum eScoreType
	{
		None,
		Runs,
		Four,
		Six,
		Target,
		Trap,
		Miss,
		Wicket
	}

	public float m_fDotDistance = 20.0f;
	public float m_fFourDistance = 150.0f;
	public float m_fSixDistance = 200.0f;

	/// <summary>
	/// Distance of the ball being scored, set by the game before the score is asked for.
	/// </summary>
	public float m_fShotDistance;

	/// <summary>
	/// Sum of the last ball's normal, bonus, combo and perfect bonus.
	/// </summary>
	public int m_iLastScore;

	private int m_iSixesInARow;
	private int m_iTargetsInARow;
	private int m_iLastRuns;

	private IScoreCalculationListner m_Listener;

	public CScoreCalculation(IScoreCalculationListner a_Listener)
	{
		m_Listener = a_Listener;
	}

	/// <summary>
	/// Value of one run.
	/// </summary>
	public int RunValue
	{
		get { return CGameData.s_ScoreForSix / 6; }
	}

	/// <summary>
	/// Runs, four or six by the distance a batted ball went.
	/// </summary>
	public eScoreType GetShotScoreType(float a_fDistance)
	{
		if (a_fDistance >= m_fSixDistance)
			return eScoreType.Six;
		if (a_fDistance >= m_fFourDistance)
			return eScoreType.Four;
		return eScoreType.Runs;
	}

	/// <summary>
	/// Runs made by a ball that stayed inside the boundary.
	/// </summary>
	public int GetRuns(float a_fDistance)
	{
		if (a_fDistance < m_fDotDistance)
			return 0;
		float l_fThird = m_fFourDistance / 3.0f;
		if (a_fDistance < l_fThird)
			return 1;
		if (a_fDistance < 2.0f * l_fThird)
			return 2;
		return 3;
	}

	/// <summary>
	/// The shot's own value by its distance: runs x R, 4 x R or s_ScoreForSix.
	/// </summary>
	private int GetShotValue(float a_fDistance)
	{
		switch (GetShotScoreType(a_fDistance))
		{
			case eScoreType.Six:
				m_iLastRuns = 6;
				return CGameData.s_ScoreForSix;
			case eScoreType.Four:
				m_iLastRuns = 4;
				return 4 * RunValue;
			default:
				m_iLastRuns = GetRuns(a_fDistance);
				return m_iLastRuns * RunValue;
		}
	}

	/// <summary>
	/// Scores one ball of the given type (m_fShotDistance set before). Returns the normal score;
	/// bonus, combo, coins and perfect bonus come back through the out parameters. The listener is
	/// given the ball's sum for the AI.
	/// </summary>
	public int CalculateScore(eScoreType a_Type, CHitRegion.HitRegionKind a_eTiming, int a_iHitObjectPoints, int a_iHitObjectCoins,
		out int aBonus, out int aCombo, out int aCoins, out int aPerfectBonus)
	{
		int l_iNormal = 0;
		aBonus = 0;
		aCombo = 0;
		aCoins = 0;
		aPerfectBonus = 0;
		m_iLastRuns = 0;

		switch (a_Type)
		{
			case eScoreType.Runs:
				l_iNormal = GetShotValue(m_fShotDistance);
				break;
			case eScoreType.Four:
			case eScoreType.Six:
				aBonus = GetShotValue(m_fShotDistance);
				break;
			case eScoreType.Target:
				l_iNormal = GetShotValue(m_fShotDistance);
				aBonus = a_iHitObjectPoints;
				aCoins = a_iHitObjectCoins;
				break;
			case eScoreType.Trap:
				aBonus = (int)CGameData.s_CurrentPenaltyValue;
				break;
			case eScoreType.Miss:
				if (CGameData.s_PenaltyOnMiss)
				{
					aBonus = (int)CGameData.s_CurrentMissPenaltyValue;
				}
				break;
		}

		// Combos: the run is counted first, so the first six of a run adds nothing.
		m_iSixesInARow = (a_Type == eScoreType.Six) ? m_iSixesInARow + 1 : 0;
		m_iTargetsInARow = (a_Type == eScoreType.Target) ? m_iTargetsInARow + 1 : 0;
		if (a_Type == eScoreType.Six && m_iSixesInARow > 1)
		{
			aCombo = (m_iSixesInARow - 1) * 2 * RunValue;
		}
		else if (a_Type == eScoreType.Target && m_iTargetsInARow > 1)
		{
			aCombo = (m_iTargetsInARow - 1) * 2 * RunValue;
		}

		bool l_bScoringShot = (a_Type == eScoreType.Runs || a_Type == eScoreType.Four || a_Type == eScoreType.Six || a_Type == eScoreType.Target)
			&& m_iLastRuns > 0;
		if (l_bScoringShot && a_eTiming == CHitRegion.HitRegionKind.Perfect)
		{
			aPerfectBonus = RunValue;
		}

		m_iLastScore = l_iNormal + aBonus + aCombo + aPerfectBonus;
		if (m_Listener != null)
		{
			m_Listener.AddScoreToAI(m_iLastScore);
		}
		return l_iNormal;
	}

	/// <summary>
	/// A batted ball that made no run.
	/// </summary>
	public bool IsDot(eScoreType a_Type)
	{
		return a_Type == eScoreType.Runs && m_iLastRuns == 0;
	}

	/// <summary>
	/// Length of the current run of sixes or of target hits, for a ball of that type; 0 otherwise.
	/// </summary>
	public int ComboCount(eScoreType a_Type)
	{
		if (a_Type == eScoreType.Six)
			return m_iSixesInARow;
		if (a_Type == eScoreType.Target)
			return m_iTargetsInARow;
		return 0;
	}

	/// <summary>
	/// The session total after a ball; never below zero.
	/// </summary>
	public int AddToTotal(int a_iTotal, int a_iBallScore)
	{
		return Mathf.Max(0, a_iTotal + a_iBallScore);
	}

	/// <summary>
	/// Text of the score popup: what the ball hit, else the kind of ball (runs as "2 Runs", a dot as
	/// "Dot Ball").
	/// </summary>
	public string GetScoreText(eScoreType a_Type, string a_strHitObject)
	{
		switch (a_Type)
		{
			case eScoreType.Runs:
				if (m_iLastRuns == 0)
					return "Dot Ball";
				return m_iLastRuns == 1 ? "1 Run" : m_iLastRuns + " Runs";
			case eScoreType.Four:
				return "Four";
			case eScoreType.Six:
				return "Six";
			case eScoreType.Target:
			case eScoreType.Trap:
				return a_strHitObject;
			case eScoreType.Miss:
				return "Missed";
			case eScoreType.Wicket:
				return "Wicket";
		}
		return string.Empty;
	}
}
