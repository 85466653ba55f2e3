using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Base of the playable modes: drives one ball after another and joins the match machinery. At
/// gameplay init it makes itself the listener of the ball, bowler, batsman, AI and internal game
/// FSMs, of the sling, the object manager and the trap/target manager, and starts them. Each frame
/// it updates the internal FSM (and so the sling), the ball, bowler and AI FSMs and its timers.
/// One ball: the first drag of the sling sets the game in motion (internal FSM Busy, bowler
/// bowling, ball in hand); the bowler's release launches the delivery the AI picks; the sling's
/// release reads the ball's timing zone and depth and starts the shot; at the shot's hit frame a
/// timed ball is sent to its landing point; targets and traps touched on the way are noted; when
/// the ball has come to rest (or went by unhit) the ball is scored, the AI is told, and the
/// session rules of the mode decide whether another ball follows. The score page then calls
/// setBallFSMToIdle, which readies the next ball or ends the session (life grant, then the game
/// end state).
/// </summary>
public class CGame : CMatchState, IObjectListener, IHitObjects, IPowerUpCallBack, IBallFSMListener, IBatsmanFSMListener,
	IAIFSMListener, ISlingListener, IBowlerFSMCallback, IBowlerCallback, ICountDownTimerListner, IScoreCalculationListner,
	IInternalGameFSMListener
{
	public enum MatchStatus
	{
		Playing,
		Win,
		Lose,
		Tie
	}

	/// <summary>
	/// Shared random source of the match (AI tables, patterns, deviations). Created at gameplay init
	/// when nothing has made it yet.
	/// </summary>
	public static System.Random s_random;

	public MatchStatus m_MatchStatus = MatchStatus.Playing;

	public CBallFSM m_BallFSM;
	public CStrikeBatsmanFSM m_StrikerBatsmanFSM;
	public CBowlerFSM m_BowlerFSM;
	public CInternalGameFSM m_InternalFSM;
	public CAIFSM m_AIFSM;
	public CTrapTargetRadar m_TrapTargetRadar;

	public int m_TotalScore;
	public int m_TargetScore;
	public int m_iCoinMultiplierTriggered;
	public int m_CoinsAdditionalEarnedInSession;

	/// <summary>
	/// Timing zone of the last swing as the HUD shows it.
	/// </summary>
	public string m_strHitRegion = string.Empty;
	public float m_fPowerFactorFromSling;

	public bool m_bSlowMotion;
	public float m_fSpeedSlowDownTo = 1.0f;

	public CAimHelper m_AimHelper;
	public CAimTrajectoryHelper m_AimTrajectoryHelper;
	public CBallPredictorPitcher m_ballPitcherModel;

	/// <summary>
	/// Where the last trap or target was hit; the look-at cameras turn to it.
	/// </summary>
	public Vector3 m_CurrentTrapsTargetPosition;

	/// <summary>
	/// Seconds a granted life adds to a timed session, and a BonusTime target takes off the clock.
	/// </summary>
	public float m_fTimeGrantedPerLife = 30.0f;
	public float m_fBonusTimePerTarget = 10.0f;

	/// <summary>
	/// Points for a vehicle hit; vehicles report no value of their own.
	/// </summary>
	public int m_iVehiclePoints = 100;

	protected CScoreCalculation m_ScoreCalculation;

	private CCountDownTimer m_GameEndTimer;
	private CCountDownTimer m_TrapsTargetTimer;
	private bool m_bGameTimeOver;

	// The ball in play.
	private bool m_bBallInPlay;
	private bool m_bSwingTaken;
	private bool m_bBallHit;
	private bool m_bBallScored;
	private bool m_bWicketThisBall;
	private bool m_bSessionEnded;
	private CHitRegion.HitRegionKind m_eHitRegion = CHitRegion.HitRegionKind.EarlyMiss;
	private float m_fPenetration;
	private float m_fAngleOfHit;
	private Vector3 m_vecShotStartPosition;

	// What the ball touched in flight; one hit object per ball (CHitObjectsBase's shared flag).
	private CScoreCalculation.eScoreType m_eHitObjectScoreType = CScoreCalculation.eScoreType.None;
	private int m_iHitObjectPoints;
	private int m_iHitObjectCoins;
	private string m_strHitObjectText = string.Empty;
	private CPowerUpManager.ePowerUpType m_ePowerUpHit = CPowerUpManager.ePowerUpType.None;

	// Power-up effects in force.
	private int m_iTimingPercentIncrease;
	private float m_fAccuracyPercentIncrease;
	private int m_iPowerPercentIncrease;
	private bool m_bBallPredictor;

	private int m_iScoreForAI;
	private int m_iLivesUsed;
	private float m_fSessionStartTime;
	private string m_strCameraName = string.Empty;

	#region Managers

	protected CTrapsTargetManager TrapsTargetManager
	{
		get { return CGameManager.GetInstance<CTrapsTargetManager>(); }
	}

	protected CPowerUpManager PowerUpManager
	{
		get { return CGameManager.GetInstance<CPowerUpManager>(); }
	}

	protected CObjectManager ObjectManager
	{
		get { return CGameManager.GetInstance<CObjectManager>(); }
	}

	protected CAnalyticsManager AnalyticsManager
	{
		get { return CGameManager.GetInstance<CAnalyticsManager>(); }
	}

	/// <summary>
	/// The timing zones register with the object manager when the gameplay scene is built.
	/// </summary>
	protected CHitRegionManager HitRegionManager
	{
		get
		{
			if (ObjectManager != null)
			{
				return ObjectManager.GetRegionManager;
			}
			return null;
		}
	}

	#endregion

	#region State flow

	/// <summary>
	/// Joins the listeners, starts the ball, bowler, AI and internal machines and the managers,
	/// clears the session's counters and readies the first ball. The menu's batsman went with the
	/// menu (ActivateCharacter(false)), so the striker gets a new clone of the equipped character,
	/// which DestroyBatsmanGameObject takes from it again.
	/// </summary>
	public override void OnGameplayInit()
	{
		base.OnGameplayInit();

		if (s_random == null)
		{
			s_random = new System.Random((int)Time.realtimeSinceStartup);
		}

		m_StrikerBatsmanFSM = SuperstarGameFSM.UserBatting.m_StrikerBatsmanFSM;
		if (m_StrikerBatsmanFSM != null)
		{
			m_StrikerBatsmanFSM.BatsmanFSMListener = this;
			GameUIManager.ActivateCharacter(true);
			m_StrikerBatsmanFSM.Initalize();
		}

		if (ObjectManager != null)
		{
			ObjectManager.Listener = this;
			ObjectManager.m_BallFSM = m_BallFSM;
		}
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.Listener = this;
		}

		m_ScoreCalculation = new CScoreCalculation(this);

		m_BallFSM.BallFSMListener = this;
		m_BallFSM.m_GameFSMTransform = SuperstarGameFSM.transform;
		m_BallFSM.Init();
		// Deviation scales with the accuracy factor; 1 is the plain deviation (see
		// AccuracyBoosterTriggered for the booster).
		m_BallFSM.ResetAccuracyBooster();
		// The settings page's ball physics (Light/Moderate/Heavy) is the shortest flight time.
		m_BallFSM.m_projectileState.m_fMinTimeForBallToStayInFlight = CGameData.s_fMinTimeForBallToStayInFlight;
		m_BallFSM.m_bSplitterBall = false;
		m_BallFSM.DeActivateMagnet();
		m_BallFSM.TransitionTo(CBallState.StateEvents.Idle);

		m_BowlerFSM.BowlerFSMListener = this;
		m_BowlerFSM.SpawnBowler();
		m_BowlerFSM.OnStart();

		m_AIFSM.AIFSMListener = this;
		m_AIFSM.Init();
		m_AIFSM.ResetCurrentAIParameters();

		m_InternalFSM.InternalGameFSMListener = this;
		m_InternalFSM.Init();
		m_InternalFSM.m_SlingObject.SlingInterface = this;

		if (HitRegionManager != null)
		{
			HitRegionManager.SetDifficultyWRTLvl(SuperstarGameFSM.XPObject.GetCurrentLevel());
		}

		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.Init();
			TrapsTargetManager.NewGameReset();
			TrapsTargetManager.ActivateTrapToTargetMode(false);
		}

		if (PowerUpManager != null)
		{
			PowerUpManager.PowerUpInitForMatchStart();
		}

		if (AnalyticsManager != null)
		{
			AnalyticsManager.StartMatch();
		}

		ResetSessionValues();
		StartSessionTimers();
		PrepareNextBall();
	}

	public override void OnGameplayDeinit()
	{
		base.OnGameplayDeinit();
		StopSessionTimers();
		// The match's objects (the timing zones) go with its prefab, so they leave the object
		// manager's list with the match.
		if (ObjectManager != null)
		{
			ObjectManager.m_ListOfObject.Clear();
		}
	}

	/// <summary>
	/// Once the tip screen has gone, the tutorial match (the in-game tutorial, played as the tutorial
	/// challenge) shows the tutorial page, whose steps lead the player from there.
	/// </summary>
	internal override void TransitionScreenDestroyed()
	{
		base.TransitionScreenDestroyed();
		if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial &&
		    SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Tutorial)
		{
			GameUIManager.ShowTutorialPage();
		}
	}

	/// <summary>
	/// Everything a new session starts from.
	/// </summary>
	private void ResetSessionValues()
	{
		m_TotalScore = 0;
		CBatting.TotalScore = 0;
		CBatting.WicketsLost = 0;
		CGameData.s_iTotalScore = 0;
		m_TargetScore = CGameData.s_iTargetScore;
		m_CoinsAdditionalEarnedInSession = 0;
		m_iCoinMultiplierTriggered = 0;
		m_iLivesUsed = 0;
		m_bSessionEnded = false;
		m_bGameTimeOver = false;
		m_bSlowMotion = false;
		m_fSpeedSlowDownTo = 1.0f;
		m_iTimingPercentIncrease = 0;
		m_fAccuracyPercentIncrease = 0;
		m_iPowerPercentIncrease = 0;
		m_bBallPredictor = false;
		m_strHitRegion = string.Empty;
		m_fSessionStartTime = Time.realtimeSinceStartup;
		SuperstarGameFSM.UserBatting.ResetBattingPowerUp();
	}

	private void StartSessionTimers()
	{
		m_GameEndTimer = new CCountDownTimer(this, CGameData.eTimerType.GameEndTimer);
		if (GetSessionTimerSet())
		{
			m_GameEndTimer.OnStart(GetSessionSeconds());
		}

		m_TrapsTargetTimer = new CCountDownTimer(this, CGameData.eTimerType.TrapTargetChangeTimer);
		if (CGameData.s_bSwitchTrapTargetTimer)
		{
			m_TrapsTargetTimer.OnStart(GetTrapsTargetSeconds());
		}
	}

	private void StopSessionTimers()
	{
		if (m_GameEndTimer != null)
		{
			m_GameEndTimer.OnStop();
		}
		if (m_TrapsTargetTimer != null)
		{
			m_TrapsTargetTimer.OnStop();
		}
	}

	/// <summary>
	/// Length of a timed session: sec90 is 90 s and so on.
	/// </summary>
	private float GetSessionSeconds()
	{
		switch (CGameData.s_GameSessionTimer)
		{
			case CGameData.eGameSessionTimer.sec90: return 90f;
			case CGameData.eGameSessionTimer.sec100: return 100f;
			case CGameData.eGameSessionTimer.sec120: return 120f;
			case CGameData.eGameSessionTimer.sec140: return 140f;
		}
		return 0f;
	}

	/// <summary>
	/// Time10 is 10 s between two patterns, Time12 is 12 s and so on.
	/// </summary>
	private float GetTrapsTargetSeconds()
	{
		return 10f + 2f * (int)CGameData.s_TrapsTargetTimer;
	}

	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);

		if (m_InternalFSM != null)
		{
			m_InternalFSM.GameUpdate(a_fDeltaTime);
		}
		if (m_BallFSM != null)
		{
			m_BallFSM.GameUpdate(a_fDeltaTime);
		}
		if (m_BowlerFSM != null)
		{
			m_BowlerFSM.GameUpdate(a_fDeltaTime);
		}
		if (m_AIFSM != null)
		{
			m_AIFSM.GameUpdate(a_fDeltaTime);
		}
		if (m_GameEndTimer != null)
		{
			m_GameEndTimer.OnUpdate(a_fDeltaTime);
		}
		if (m_TrapsTargetTimer != null)
		{
			m_TrapsTargetTimer.OnUpdate(a_fDeltaTime);
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);

		if (m_BallFSM != null)
		{
			m_BallFSM.LateGameUpdate(a_fDeltaTime);
		}
		if (m_AIFSM != null)
		{
			m_AIFSM.LateGameUpdate(a_fDeltaTime);
		}
	}

	#endregion

	#region Overridables of the modes

	public virtual void OnBatsmanStateChanged(CBatsmanState a_prvState, CBatsmanState a_currentState)
	{
		CLog.Add("Batsman state : " + (a_currentState != null ? a_currentState.TransitionEvent.ToString() : "None"));
	}

	/// <summary>
	/// What the HUD's counter shows: the whole seconds left in a timed session, else nothing.
	/// </summary>
	public virtual string CurrentValue()
	{
		if (GetSessionTimerSet() && m_GameEndTimer != null)
		{
			return m_GameEndTimer.GetCountDown().ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// Called once per ball, after it is scored. Returning true ends the session: here when the
	/// clock of a timed session has run out.
	/// </summary>
	protected virtual bool CheckForPlayTestVariations()
	{
		if (GetSessionTimerSet())
		{
			return m_bGameTimeOver;
		}
		return false;
	}

	/// <summary>
	/// Counts the life; a timed session gets a fresh clock of m_fTimeGrantedPerLife seconds. The
	/// modes raise their own limits on top.
	/// </summary>
	internal virtual void GrantLife()
	{
		m_iLivesUsed++;
		if (GetSessionTimerSet() && m_GameEndTimer != null)
		{
			m_bGameTimeOver = false;
			m_GameEndTimer.OnStart(m_fTimeGrantedPerLife);
		}
	}

	/// <summary>
	/// Called when the ball hits a power-up target, after the power-up is triggered.
	/// </summary>
	public virtual void GrantPowerUpHitExtras()
	{
	}

	public bool GetSessionTimerSet()
	{
		switch (CGameData.s_GameSessionTimer)
		{
			case CGameData.eGameSessionTimer.sec90:
			case CGameData.eGameSessionTimer.sec100:
			case CGameData.eGameSessionTimer.sec120:
			case CGameData.eGameSessionTimer.sec140:
				return true;
		}
		return false;
	}

	/// <summary>
	/// Shows on the radar how much of the time to the next pattern is left.
	/// </summary>
	public void UpdateTrapsTargetTimerRadar()
	{
		if (m_TrapTargetRadar != null && m_TrapsTargetTimer != null)
		{
			m_TrapTargetRadar.SetRemainingTime(m_TrapsTargetTimer.GetCurrentCountDownCompletionPercentile());
		}
	}

	/// <summary>
	/// The debug text of the HUD: the camera last named by a camera state.
	/// </summary>
	public string StringToShow()
	{
		return m_strCameraName;
	}

	public void SetCameraNameOnScreen(string a_strName)
	{
		m_strCameraName = a_strName;
	}

	#endregion

	#region Ball life cycle

	/// <summary>
	/// Readies the next ball: hit flags cleared, the power-up on offer picked, the next pattern of
	/// traps and targets placed (with that power-up among them), sling and shot input cleared.
	/// </summary>
	private void PrepareNextBall()
	{
		m_bBallInPlay = false;
		m_bSwingTaken = false;
		m_bBallHit = false;
		m_bBallScored = false;
		m_bWicketThisBall = false;
		m_eHitRegion = CHitRegion.HitRegionKind.EarlyMiss;
		m_fPenetration = 0f;
		m_eHitObjectScoreType = CScoreCalculation.eScoreType.None;
		m_iHitObjectPoints = 0;
		m_iHitObjectCoins = 0;
		m_strHitObjectText = string.Empty;
		m_ePowerUpHit = CPowerUpManager.ePowerUpType.None;

		// Both hit-once flags are shared statics; each ball may hit one object again.
		CHitObjectsBase.m_bBallCollidedSphere = false;
		CHitSpheres.m_bBallCollidedSphere = false;

		if (PowerUpManager != null && PowerUpManager.m_lstOfPowerupsForBall != null)
		{
			PowerUpManager.PowerUpForCurrentBall();
		}

		if (TrapsTargetManager != null && TrapsTargetManager.m_ListOfPattern != null && TrapsTargetManager.m_ListOfPattern.Count > 0)
		{
			TrapsTargetManager.MoveToNextPattern();
			if (m_TrapTargetRadar != null)
			{
				m_TrapTargetRadar.SetPattern(TrapsTargetManager.m_currentPattern);
			}
		}

		if (SuperstarGameFSM.m_ShotInput != null)
		{
			SuperstarGameFSM.m_ShotInput.ResetShotDirection();
		}
	}

	/// <summary>
	/// Called by the score page once the ball's score has been shown: the ball is parked, the
	/// bowler, camera and sling go back to rest, and either the next ball is readied or the session
	/// ends. In the tutorial the page moves on a screen when the ball of the player's first swing is
	/// over (tap to play), and again after the next ball (the stop button).
	/// </summary>
	public void setBallFSMToIdle()
	{
		CTutorialPage l_TutorialPage = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TutorialScreen) as CTutorialPage;
		if (l_TutorialPage != null && (CGameData.LastTutorialScreen == CGameData.eTutorialScreens.SecondSlingDragAndRelease ||
		    CGameData.LastTutorialScreen == CGameData.eTutorialScreens.ThirdWaitForUserActionState))
		{
			l_TutorialPage.TutorialSecongSlingDragAndReleaseComplete();
		}
		m_BallFSM.StopInvisibleBallCoRoutines();
		m_BallFSM.TransitionTo(CBallState.StateEvents.Idle);
		m_BowlerFSM.ChangeState(CBowlerState.StateEvents.BowlerIdle);
		if (m_CameraFSM != null)
		{
			m_CameraFSM.TransitionTo(CCameraState.StateEvents.Idle);
		}
		if (m_ballPitcherModel != null)
		{
			m_ballPitcherModel.HidePitcher();
		}
		ResetInternalFSM();

		if (m_bSessionEnded)
		{
			EndSession();
			return;
		}

		PrepareNextBall();
	}

	/// <summary>
	/// The ball has been batted and has come to rest a moment after landing.
	/// </summary>
	public void AfterNormalBallPause(Vector3 a_BallPosition)
	{
		if (m_bBallScored)
		{
			return;
		}

		Vector3 l_vecTravelled = a_BallPosition - m_vecShotStartPosition;
		l_vecTravelled.y = 0f;
		float l_fDistance = l_vecTravelled.magnitude;

		CScoreCalculation.eScoreType l_eType = m_ScoreCalculation.GetShotScoreType(l_fDistance);
		if (m_eHitObjectScoreType != CScoreCalculation.eScoreType.None)
		{
			l_eType = m_eHitObjectScoreType;
		}
		if (m_bWicketThisBall)
		{
			l_eType = CScoreCalculation.eScoreType.Wicket;
		}

		m_ScoreCalculation.m_fShotDistance = l_fDistance;
		EndOfBall(l_eType);
	}

	/// <summary>
	/// An unhit ball has landed the second time: the delivery is over. A ball that went by the
	/// batsman unhit is a wicket.
	/// </summary>
	public void BallMissed()
	{
		if (m_bBallScored || m_bBallHit)
		{
			return;
		}
		m_bWicketThisBall = true;
		m_ScoreCalculation.m_fShotDistance = 0f;
		EndOfBall(CScoreCalculation.eScoreType.Miss);
	}

	/// <summary>
	/// The unhit ball has left the late-miss zone: it has gone past the batsman.
	/// </summary>
	public void LateMissBallExit()
	{
		if (m_bBallHit || m_bBallScored || !m_bBallInPlay)
		{
			return;
		}
		m_bWicketThisBall = true;
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.bad_shot);
	}

	/// <summary>
	/// Scores the ball, keeps the totals, tells the AI and the analytics, applies the session rule
	/// of the mode and then shows the score (whose page later calls setBallFSMToIdle).
	/// </summary>
	private void EndOfBall(CScoreCalculation.eScoreType a_eType)
	{
		m_bBallScored = true;
		m_bBallInPlay = false;

		int l_iBonus, l_iCombo, l_iCoins, l_iPerfectBonus;
		int l_iNormal = GetScore(a_eType, out l_iBonus, out l_iCombo, out l_iCoins, out l_iPerfectBonus);

		// The wicket is taken here, once per ball, whatever the ball touched.
		bool l_bWicket = m_bWicketThisBall || a_eType == CScoreCalculation.eScoreType.Wicket;
		if (l_bWicket)
		{
			CBatting.WicketsLost = CBatting.WicketsLost + 1;
		}

		m_TotalScore = m_ScoreCalculation.AddToTotal(m_TotalScore, l_iNormal + l_iBonus + l_iCombo + l_iPerfectBonus);
		CBatting.TotalScore = m_TotalScore;
		CGameData.s_iTotalScore = m_TotalScore;
		m_CoinsAdditionalEarnedInSession += l_iCoins;

		bool l_bPerfect = m_bBallHit && m_eHitRegion == CHitRegion.HitRegionKind.Perfect;
		m_AIFSM.AddCurrentBallParameters(m_iScoreForAI, 1, l_bPerfect ? 1 : 0,
			a_eType == CScoreCalculation.eScoreType.Six ? 1 : 0,
			m_ScoreCalculation.IsDot(a_eType) ? 1 : 0,
			l_bWicket ? 1 : 0,
			m_eHitObjectScoreType == CScoreCalculation.eScoreType.Target ? 1 : 0,
			SuperstarGameFSM.XPObject.GetCurrentLevel());

		RecordBallData(a_eType);

		if (CheckForPlayTestVariations())
		{
			m_bSessionEnded = true;
		}

		if (PowerUpManager != null && GameUIManager.m_InGameHudPage != null)
		{
			GameUIManager.m_InGameHudPage.UpdateAfterBall(PowerUpManager.ReturnValuesForIngameHud());
		}

		GameUIManager.ShowScore(l_iNormal, l_iBonus, m_ScoreCalculation.GetScoreText(a_eType, m_strHitObjectText), m_ScoreCalculation.ComboCount(a_eType),
			a_eType, l_iCombo, l_iCoins, m_ePowerUpHit, l_iPerfectBonus);
	}

	/// <summary>
	/// After the last ball: a single-player session (out of the tutorial) first offers a life,
	/// every other one ends at once.
	/// </summary>
	private void EndSession()
	{
		StopSessionTimers();
		if (SuperstarGameFSM.m_eCurrentGameMode == CGameFSM.ECurrentGameMode.SinglePlayer &&
		    SuperstarGameFSM.m_currentChallengeMode != CGameFSM.CurrentChallengeMode.Tutorial)
		{
			GameUIManager.ShowLifeGrantChancePage();
			return;
		}
		SetValuesForGameEnd();
	}

	/// <summary>
	/// A life was granted (or the stadium switch camera ended): play goes on, with a new ball
	/// readied when none is in play.
	/// </summary>
	public void ResetGameState()
	{
		m_bSessionEnded = false;
		if (CGameData.s_bSwitchTrapTargetTimer && m_TrapsTargetTimer != null)
		{
			m_TrapsTargetTimer.OnStart(GetTrapsTargetSeconds());
		}
		if (!m_bBallInPlay)
		{
			ResetInternalFSM();
			PrepareNextBall();
		}
	}

	/// <summary>
	/// Result of the session against the target (a challenge); without a target the batsman wins.
	/// Then the game end state takes over.
	/// </summary>
	public void SetValuesForGameEnd()
	{
		StopSessionTimers();

		if (m_TargetScore > 0)
		{
			if (m_TotalScore > m_TargetScore)
				m_MatchStatus = MatchStatus.Win;
			else if (m_TotalScore < m_TargetScore)
				m_MatchStatus = MatchStatus.Lose;
			else
				m_MatchStatus = MatchStatus.Tie;
		}
		else
		{
			m_MatchStatus = MatchStatus.Win;
		}
		GameUIManager.MatchStatus = m_MatchStatus;
		CGameData.s_iTotalScore = m_TotalScore;

		if (PowerUpManager != null)
		{
			PowerUpManager.PowerUpMatchEnd();
		}
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.RemoveAllTrapsNTargets();
		}

		TransitionTo(CGameState.StateEvents.NGUIGameEnd);
	}

	/// <summary>
	/// Quit from the pause menu: the match is left without a result.
	/// </summary>
	public void EndMatchToMainMenu()
	{
		StopSessionTimers();
		m_bSessionEnded = true;
		if (PowerUpManager != null)
		{
			PowerUpManager.ResetAllLists();
		}
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.RemoveAllTrapsNTargets();
		}
		FillMatchData(CMatchData.EMatchState.LeftAbruptly);
		if (AnalyticsManager != null && AnalyticsManager.MatchData != null)
		{
			AnalyticsManager.MakeCurrentMatchData();
			AnalyticsManager.EndMatch();
			AnalyticsManager.AfterMatchEnd();
		}
		Time.timeScale = 1.0f;
	}

	#endregion

	#region Records

	/// <summary>
	/// The per-ball record gets the delivery here (the ball FSM's own call when it sets the
	/// delivery never runs: its AnalyticsManager is null), is closed into the match record and
	/// completed there with what the ball did.
	/// </summary>
	private void RecordBallData(CScoreCalculation.eScoreType a_eType)
	{
		if (AnalyticsManager == null || AnalyticsManager.MatchData == null)
		{
			return;
		}
		CDeliveryData l_Delivery = m_BallFSM.CurrentDeliveryData;
		if (l_Delivery != null)
		{
			AnalyticsManager.PerBallData(l_Delivery.m_iDeliveryID, l_Delivery.m_eDifficultySet.ToString(), l_Delivery.m_eBallType.ToString());
		}
		AnalyticsManager.EndBall();

		List<CBallData> l_lstBalls = AnalyticsManager.MatchData.m_listOfPerBallData;
		CBallData l_BallData = l_lstBalls[l_lstBalls.Count - 1];
		l_BallData.ScoreType = a_eType.ToString();
		l_BallData.Score = m_ScoreCalculation.m_iLastScore;
		l_BallData.SlingPower = m_fPowerFactorFromSling;
		l_BallData.Sling = m_fPowerFactorFromSling;
		l_BallData.Timing = m_bSwingTaken ? m_eHitRegion : CHitRegion.HitRegionKind.LateMiss;
		l_BallData.DistanceTravel = (int)m_ScoreCalculation.m_fShotDistance;
		l_BallData.DistanceInFeet = (int)m_ScoreCalculation.m_fShotDistance;
		l_BallData.OverTheBoundary = a_eType == CScoreCalculation.eScoreType.Six;
		l_BallData.Combo = m_ScoreCalculation.ComboCount(a_eType) > 1;
		l_BallData.PowerUps = m_ePowerUpHit != CPowerUpManager.ePowerUpType.None;
		l_BallData.RegionOfShot = m_bBallHit ? GetShotRegion(m_fAngleOfHit) : CBallData.EShotRegions.None;
		l_BallData.WicketType = m_bWicketThisBall ? a_eType.ToString() : string.Empty;
		l_BallData.Hitbox = l_Delivery != null ? l_Delivery.m_iBoxID : 0;
	}

	/// <summary>
	/// Field sectors by the angle of the hit (180 is straight back past the bowler): within 15
	/// degrees straight, up to 45 the straight off or leg side, beyond that off or leg.
	/// </summary>
	private CBallData.EShotRegions GetShotRegion(float a_fAngle)
	{
		float l_fFromStraight = a_fAngle - 180f;
		if (Mathf.Abs(l_fFromStraight) <= 15f)
			return CBallData.EShotRegions.Straight;
		if (l_fFromStraight < 0f)
			return l_fFromStraight >= -45f ? CBallData.EShotRegions.StraightOff : CBallData.EShotRegions.Off;
		return l_fFromStraight <= 45f ? CBallData.EShotRegions.StraightLeg : CBallData.EShotRegions.Leg;
	}

	/// <summary>
	/// The session's totals and the equipped outfit on the match record.
	/// </summary>
	private void FillMatchData(CMatchData.EMatchState a_eState)
	{
		if (AnalyticsManager == null || AnalyticsManager.MatchData == null)
		{
			return;
		}
		CMatchData l_Data = AnalyticsManager.MatchData;
		l_Data.MatchState = a_eState;
		l_Data.Score = m_TotalScore;
		l_Data.LifeUsed = m_iLivesUsed;
		l_Data.TimeSpent = Time.realtimeSinceStartup - m_fSessionStartTime;
		l_Data.GameMode = m_stateEvent == CGameState.StateEvents.LimitedBall ? CMatchData.EGameModeType.Arcade : CMatchData.EGameModeType.Infinite;
		CStore l_Store = StoreManager.Store;
		l_Data.HeadGear = l_Store.EquipHeadGearID;
		l_Data.Torso = l_Store.EquipTorsoID;
		l_Data.Pant = l_Store.EquipLegID;
		l_Data.Shoes = l_Store.EquipShoeID;
		l_Data.Bat = l_Store.EquipBatGearID;
		l_Data.Skin = l_Store.EquipSkinID;
		l_Data.PackageCharacterID = l_Store.EquipPackagesID;
		switch (SuperstarGameFSM.m_currentChallengeMode)
		{
			case CGameFSM.CurrentChallengeMode.Create:
				l_Data.TypeOfMatch = CMatchData.EMatchType.sendchallenge;
				break;
			case CGameFSM.CurrentChallengeMode.Accept:
				l_Data.TypeOfMatch = CMatchData.EMatchType.acceptchallege;
				break;
			default:
				l_Data.TypeOfMatch = CMatchData.EMatchType.singleplayer;
				break;
		}
	}

	/// <summary>
	/// The result pages report what the session earned: the match record is completed, written and
	/// merged into the history, which the replay after the result page (OfflineSyncData) sends to
	/// the server after the queued reward, before the profile is fetched again.
	/// </summary>
	public void EndMatchDataAnalytics(int a_iCoins, int a_iXP)
	{
		if (AnalyticsManager == null || AnalyticsManager.MatchData == null)
		{
			return;
		}
		FillMatchData(CMatchData.EMatchState.Completed);
		AnalyticsManager.MatchData.Coins = a_iCoins;
		AnalyticsManager.MatchData.Xp = a_iXP;
		AnalyticsManager.MakeCurrentMatchData();
		AnalyticsManager.EndMatch();
		AnalyticsManager.AfterMatchEnd();
	}

	#endregion

	#region Coin multiplier

	public int GetValueOfCoinMultiplier()
	{
		return m_iCoinMultiplierTriggered;
	}

	public void ResetCoinMultiplier()
	{
		m_iCoinMultiplierTriggered = 0;
	}

	#endregion

	#region Input and HUD buttons

	/// <summary>
	/// The sling panel was pressed.
	/// </summary>
	public void ClickNewlyPressed()
	{
		if (m_InternalFSM != null && m_InternalFSM.m_SlingObject != null)
		{
			m_InternalFSM.m_SlingObject.ClickNewlyPressed();
		}
	}

	/// <summary>
	/// The HUD's distance label is cleared.
	/// </summary>
	public void ResetDistance()
	{
		m_ScoreCalculation.m_fShotDistance = 0f;
		GameUIManager.ShowBallDistLabel(false);
	}

	/// <summary>
	/// The HUD's difficulty button steps the AI to the next level, wrapping after VeryHard.
	/// </summary>
	public void ChangeDifficulty()
	{
		if (m_AIFSM == null || m_AIFSM.CurrentState == null)
		{
			return;
		}
		CAIStates.StateEvents l_eNext;
		switch (m_AIFSM.CurrentState.TransitionEvent)
		{
			case CAIStates.StateEvents.VeryEasy: l_eNext = CAIStates.StateEvents.Easy; break;
			case CAIStates.StateEvents.Easy: l_eNext = CAIStates.StateEvents.Medium; break;
			case CAIStates.StateEvents.Medium: l_eNext = CAIStates.StateEvents.Hard; break;
			case CAIStates.StateEvents.Hard: l_eNext = CAIStates.StateEvents.VeryHard; break;
			default: l_eNext = CAIStates.StateEvents.VeryEasy; break;
		}
		m_AIFSM.ChangeState(l_eNext);
	}

	/// <summary>
	/// The tutorial shows its own pattern (the trap/target manager's m_PatternIndex) instead of the
	/// AI's.
	/// </summary>
	public void SetTutorialPattern(bool a_bTutorial)
	{
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.m_JustShowThisPattern = a_bTutorial;
		}
	}

	/// <summary>
	/// A replay camera has frozen the shot: the sling is hidden until the replay ends.
	/// </summary>
	public void DisableSlingUI()
	{
		if (GameUIManager.m_SlingUI != null)
		{
			GameUIManager.m_SlingUI.gameObject.active = false;
		}
	}

	/// <summary>
	/// The replay camera has finished: time runs again and the sling comes back.
	/// </summary>
	public void DelayedEffect()
	{
		Time.timeScale = m_bSlowMotion ? m_fSpeedSlowDownTo : 1.0f;
		ResetSlingUI();
		if (m_CameraFSM != null)
		{
			m_CameraFSM.TransitionTo(CCameraState.StateEvents.Idle);
		}
	}

	/// <summary>
	/// The stadium switch camera passes its first mark: the old stadium's extras go.
	/// </summary>
	public void StadiumSwitchTrigger1()
	{
		GameUIManager.RemoveAllInGameReferences();
	}

	/// <summary>
	/// The stadium switch camera passes its second mark: the new stadium's extras come.
	/// </summary>
	public void StadiumSwitchTrigger2()
	{
		if (GameUIManager.QualitySelected == 2)
		{
			GameUIManager.AddStadiumExtras();
		}
	}

	/// <summary>
	/// The pattern the AI picks for the a_iCount-th pattern of the session; while traps turn into
	/// targets, a pattern with at least one trap.
	/// </summary>
	public int GetPatternIndex(int a_iCount)
	{
		CAIStates.eRulesToUse l_eRule = CAIStates.eRulesToUse.Normal;
		if (TrapsTargetManager != null && TrapsTargetManager.m_bTrapToTargetsModeActive)
		{
			l_eRule = CAIStates.eRulesToUse.AtLeast1Trap;
		}
		return m_AIFSM.GetNextTrapPatternIndex(a_iCount, l_eRule);
	}

	/// <summary>
	/// How far the current shot is sent (the chase cameras pick their framing by it).
	/// </summary>
	public float GetDistanceToBeTravelled()
	{
		if (m_BallFSM != null && m_BallFSM.m_projectileState != null)
		{
			return m_BallFSM.m_projectileState.PowerFactor;
		}
		return 0f;
	}

	#endregion

	#region ISlingListener

	/// <summary>
	/// The first pull of the sling sends the bowler in, once per ball.
	/// </summary>
	public void SetGameInMotion()
	{
		if (m_bBallInPlay || m_bSessionEnded)
		{
			return;
		}
		m_bBallInPlay = true;
		m_InternalFSM.TransitionTo(CInternalGameState.StateEvents.Busy);
		if (GameUIManager.m_InGameHudPage != null)
		{
			GameUIManager.m_InGameHudPage.GameBusyState();
		}
	}

	public void SlingMoved(Vector2 a_direction, float a_power)
	{
		m_fPowerFactorFromSling = a_power;
		m_BallFSM.HitDirection = a_direction;
		m_BallFSM.PowerFactorFromSling = a_power;

		if (SuperstarGameFSM.m_ShotInput != null)
		{
			SuperstarGameFSM.m_ShotInput.SetShotDirection(a_direction);
		}
		if (GameUIManager.m_SlingUI != null)
		{
			GameUIManager.m_SlingUI.SetSlingUI(Vector2.zero, a_direction, a_power);
		}
		if (m_CameraFSM != null)
		{
			m_CameraFSM.SetCameraDirection(a_direction);
		}
		if (m_TrapTargetRadar != null)
		{
			m_TrapTargetRadar.SetDirection(a_direction, a_power);
		}
		if (m_AimHelper != null)
		{
			m_AimHelper.SetNewDirection(a_direction);
		}
		if (m_AimTrajectoryHelper != null)
		{
			m_AimTrajectoryHelper.SetNewDirectionNPower(a_direction, a_power);
		}
		if (CGameData.s_Trajectory && m_BallFSM.m_BallForTrajectory != null)
		{
			m_BallFSM.CreateNewTrajectory(a_direction, a_power);
		}
	}

	/// <summary>
	/// The swing: the ball's timing zone and depth are read where the ball is now, and the shot
	/// starts; the shot state calls back at its hit frame.
	/// </summary>
	public void SlingReleased()
	{
		if (m_bSwingTaken || !m_bBallInPlay)
		{
			return;
		}
		m_bSwingTaken = true;

		Vector3 l_vecBallPosition = m_BallFSM.CurrentBall.transform.position;
		if (HitRegionManager != null)
		{
			m_eHitRegion = HitRegionManager.GetRegionOfBall(l_vecBallPosition);
			m_fPenetration = HitRegionManager.GetPercentileOfDepth(l_vecBallPosition);
		}
		m_BallFSM.PowerFactorRegion = m_eHitRegion;
		m_strHitRegion = m_eHitRegion.ToString();

		if (GameUIManager.m_SlingUI != null)
		{
			GameUIManager.m_SlingUI.SlingUIReleased();
		}
		if (m_AimHelper != null)
		{
			m_AimHelper.ResetDirection();
		}
		if (m_AimTrajectoryHelper != null)
		{
			m_AimTrajectoryHelper.ResetDirectionNPower();
		}
		m_BallFSM.DestroyTrajectory();

		if (m_StrikerBatsmanFSM != null && m_StrikerBatsmanFSM.CurrentBatsman != null)
		{
			m_StrikerBatsmanFSM.ChangeState(CBatsmanState.StateEvents.BatsmanShot);
		}
	}

	public void ButtonPressed()
	{
		if (GameUIManager.m_SlingUI != null)
		{
			GameUIManager.m_SlingUI.ButtonPressed();
		}
	}

	public void ResetSlingUI()
	{
		if (GameUIManager.m_SlingUI != null)
		{
			GameUIManager.m_SlingUI.ResetSling();
		}
	}

	#endregion

	#region IInternalGameFSMListener

	public void OnInternalStateChanged(CInternalGameState a_prvState, CInternalGameState a_currentState)
	{
	}

	public void ChangeBowlerState(CBowlerState.StateEvents a_state)
	{
		m_BowlerFSM.ChangeState(a_state);
	}

	/// <summary>
	/// Back to waiting for the player: internal FSM Idle and the sling ready for a new pull.
	/// </summary>
	public void ResetInternalFSM()
	{
		m_InternalFSM.TransitionTo(CInternalGameState.StateEvents.Idle);
		if (m_InternalFSM.m_SlingObject != null)
		{
			m_InternalFSM.m_SlingObject.ResetSlingObject();
		}
	}

	/// <summary>
	/// Auto bowling (setting or tutorial) sets the ball in motion without a pull.
	/// </summary>
	public void SetGameIntoMotionAutomatically()
	{
		CGameData.TriggerTutorialAutoBowling = false;
		SetGameInMotion();
	}

	#endregion

	#region IBowlerFSMCallback / IBowlerCallback

	public void OnBowlerStateChanged(CBowlerState a_prvState, CBowlerState a_currentState)
	{
	}

	public void TakeBallInHand(CCharacter a_character)
	{
		m_BallFSM.MoveBallIntoHand(a_character);
	}

	/// <summary>
	/// The bowler's release: the AI's delivery is set and the ball flies to its bounce.
	/// </summary>
	public void LaunchBallDuringBowling()
	{
		m_BallFSM.SetDeliveryToBowl();
		m_BallFSM.CurrentBall.ToggleShadow(true);
		m_BallFSM.SetProjectileState(CBallProjectileState.BallProjectileState.BeforeBounce);
		m_BallFSM.TransitionTo(CBallState.StateEvents.Projectile);

		CDeliveryData l_Delivery = m_BallFSM.CurrentDeliveryData;
		if (l_Delivery.m_eBallType != CDeliveryData.BallType.Normal)
		{
			GameUIManager.DisplayIncomingDelivery(l_Delivery.m_eBallType);
		}
		if (m_bBallPredictor && m_ballPitcherModel != null)
		{
			m_ballPitcherModel.ShowPitcher(l_Delivery.BouncePosition);
		}
	}

	#endregion

	#region IBatsmanFSMListener

	float IBatsmanFSMListener.GetBallTimeToReachHitFrameZDepth(float a_fHitFrameZDepth)
	{
		if (m_BallFSM.CurrentState != null && m_BallFSM.CurrentState.TransitionEvent == CBallState.StateEvents.Projectile)
		{
			return m_BallFSM.m_projectileState.GetTimeToReachZDepth(a_fHitFrameZDepth);
		}
		// The ball is not on its way yet: the swing is far too early.
		return 0f;
	}

	/// <summary>
	/// The bat reaches the ball's line. A timed swing sends the ball to its landing point, with the
	/// camera chosen by the angle of the hit; a missed swing lets the ball go on.
	/// </summary>
	void IBatsmanFSMListener.BatHitCallBackFromShotAnimation()
	{
		if (m_bBallHit || !m_bBallInPlay)
		{
			return;
		}
		if (m_eHitRegion == CHitRegion.HitRegionKind.EarlyMiss || m_eHitRegion == CHitRegion.HitRegionKind.LateMiss)
		{
			return;
		}
		if (m_BallFSM.CurrentState == null || m_BallFSM.CurrentState.TransitionEvent != CBallState.StateEvents.Projectile)
		{
			return;
		}

		m_bBallHit = true;
		m_BallFSM.StopInvisibleBallCoRoutines();
		m_BallFSM.CurrentBall.ChangeBallMaterialAlpha(1.0f);
		m_BallFSM.SetProjectileState(CBallProjectileState.BallProjectileState.Fielding);
		m_BallFSM.TransitionTo(CBallState.StateEvents.Projectile);
		// The fielding leg starts where the bat meets the ball.
		m_vecShotStartPosition = m_BallFSM.CurrentBall.transform.position;

		switch (m_eHitRegion)
		{
			case CHitRegion.HitRegionKind.Perfect:
				CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.shot_hit_hard);
				break;
			case CHitRegion.HitRegionKind.EarlyGood:
			case CHitRegion.HitRegionKind.LateGood:
				CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.shot_hit_mid);
				break;
			default:
				CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.shot_hit_soft);
				break;
		}
		if (GameUIManager.m_InGameHudPage != null)
		{
			GameUIManager.m_InGameHudPage.BallHit();
		}

		if (m_CameraFSM != null)
		{
			CHitRegion.HitRegionKind l_eCameraRegion = m_eHitRegion;
			if (m_eHitRegion == CHitRegion.HitRegionKind.Perfect || m_eHitRegion == CHitRegion.HitRegionKind.EarlyGood ||
			    m_eHitRegion == CHitRegion.HitRegionKind.LateGood)
			{
				l_eCameraRegion = CHitRegion.HitRegionKind.INNER_REGION;
			}
			m_CameraFSM.SetCamera(l_eCameraRegion, m_fPowerFactorFromSling, m_fAngleOfHit);
		}
	}

	int IBatsmanFSMListener.GetBoxIDFromDelivery()
	{
		if (m_BallFSM.CurrentDeliveryData != null)
		{
			return m_BallFSM.CurrentDeliveryData.m_iBoxID;
		}
		return 0;
	}

	CHitRegion.HitRegionKind IBatsmanFSMListener.GetHitRegion()
	{
		return m_eHitRegion;
	}

	#endregion

	#region IBallFSMListener

	public void OnBallStateChanged(CBallState a_prvState, CBallState a_currentState)
	{
	}

	public void SetAngleOfHit(float a_fAngleOfHit)
	{
		m_fAngleOfHit = a_fAngleOfHit;
	}

	/// <summary>
	/// The bat's collider (the striker's bat), for contact checks.
	/// </summary>
	public Collider GetBatCollider()
	{
		if (m_StrikerBatsmanFSM != null && m_StrikerBatsmanFSM.CurrentBatsman != null)
		{
			return m_StrikerBatsmanFSM.CurrentBatsman.m_BatCollider;
		}
		return null;
	}

	public void BatBallInContact()
	{
	}

	public void BatBallLoseContact()
	{
	}

	public CAIStates.StateEvents GetCurrentAIState()
	{
		return m_AIFSM.CurrentState.TransitionEvent;
	}

	/// <summary>
	/// The delivery's change of the timing zones.
	/// </summary>
	public void SetHitRegionModifiers(float aValue, CDeliveryData.eHitRegionToModify aRegion)
	{
		if (HitRegionManager != null)
		{
			HitRegionManager.ChangeHitRegionModifier(aValue, aRegion);
		}
	}

	/// <summary>
	/// Null for an index outside the delivery list.
	/// </summary>
	public CDeliveryData GetDeliveryDataWithIndex(int aIndex)
	{
		if (aIndex >= 0 && aIndex < m_BallFSM.m_ListOfDeliverys.Count)
		{
			return m_BallFSM.m_ListOfDeliverys[aIndex];
		}
		return null;
	}

	public float GetPercentageOfRegionPenetration()
	{
		return m_fPenetration;
	}

	/// <summary>
	/// Power booster plus the batting power bought in the store, in percent of the distance.
	/// </summary>
	public float GetPowerPercentageIncrease()
	{
		return m_iPowerPercentIncrease + SuperstarGameFSM.UserBatting.GetAdditionalPower();
	}

	public float GetAimAssistPercentIncrease()
	{
		return 0f;
	}

	/// <summary>
	/// Accuracy booster plus the batting accuracy bought in the store, in percent off the
	/// deviation of a mistimed shot.
	/// </summary>
	public float GetAccuracyPercentIncrease()
	{
		return m_fAccuracyPercentIncrease + SuperstarGameFSM.UserBatting.GetAdditionalAccuracy();
	}

	public List<CTargetsDataStructure> GetListOfTargets()
	{
		if (TrapsTargetManager != null && TrapsTargetManager.m_currentPattern != null)
		{
			return TrapsTargetManager.m_currentPattern.m_ListOfTargets;
		}
		return new List<CTargetsDataStructure>();
	}

	public Vector3 GetNearestProbableTarget(Vector3 a_FinalPos, float a_fDistanceToTestTo)
	{
		if (TrapsTargetManager != null && TrapsTargetManager.m_currentPattern != null)
		{
			return TrapsTargetManager.GetNearestProbableTarget(a_FinalPos, a_fDistanceToTestTo);
		}
		return Vector3.zero;
	}

	public int GetBallIndexFromAIFSM(int aCurrentBall)
	{
		return m_AIFSM.GetNextBallIndex(aCurrentBall, CAIStates.eRulesToUse.Normal);
	}

	#endregion

	#region IAIFSMListener

	public void OnAIStateChanged(CAIStates a_prvState, CAIStates a_currentState)
	{
		CLog.Add("AI level : " + (a_currentState != null ? a_currentState.TransitionEvent.ToString() : "None"));
	}

	public void SetDeliverySet(CGameData.eDifficultySet a_eDifficultySet)
	{
		m_BallFSM.SetCurrentDeliverySet(a_eDifficultySet);
	}

	public void SetTrapSet(CGameData.eDifficultySet a_eDifficultySet)
	{
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.SetCurrentPatternSet(a_eDifficultySet);
		}
	}

	#endregion

	#region IObjectListener

	public GameObject GetBallCollider()
	{
		if (m_BallFSM != null && m_BallFSM.CurrentBall != null)
		{
			return m_BallFSM.CurrentBall.gameObject;
		}
		return null;
	}

	public int GetTimingPercentIncrease()
	{
		return m_iTimingPercentIncrease;
	}

	public int GetPerfectTimingPercentIncrease()
	{
		return m_iTimingPercentIncrease;
	}

	/// <summary>
	/// In the tutorial's first bowling screen the ball stops in the perfect zone until the player
	/// pulls and lets go of the sling; the page moves on to its next screen (the sling demo).
	/// </summary>
	public void TutorialBallHitInGoodRegion()
	{
		Time.timeScale = 0f;
		GameUIManager.TutorialActivateSlingDragAndRelease();
	}

	#endregion

	#region IHitObjects

	public Collider GetBallColliderForHitObjects()
	{
		if (m_BallFSM != null && m_BallFSM.CurrentBall != null)
		{
			return m_BallFSM.CurrentBall.BallCollider;
		}
		return null;
	}

	public Camera GetCamera()
	{
		if (m_CameraFSM != null)
		{
			return m_CameraFSM.m_UCamera;
		}
		return null;
	}

	/// <summary>
	/// A target scores its points and coins with the ball; BonusWicket gives a wicket back,
	/// BonusTime puts time back on the clock and a power-up target triggers the power-up on offer.
	/// A ball already scored (rolling on) hits nothing.
	/// </summary>
	public void OnTargetHit(CTargets.eTargetType a_eType, Vector3 a_Pos, int a_Points, int a_Coins)
	{
		if (m_bBallScored)
		{
			return;
		}
		m_CurrentTrapsTargetPosition = a_Pos;
		m_eHitObjectScoreType = CScoreCalculation.eScoreType.Target;
		m_iHitObjectPoints = a_Points;
		m_iHitObjectCoins = a_Coins;
		m_strHitObjectText = a_eType.ToString();

		switch (a_eType)
		{
			case CTargets.eTargetType.BonusWicket:
				if (CBatting.WicketsLost > 0)
				{
					CBatting.WicketsLost = CBatting.WicketsLost - 1;
				}
				break;
			case CTargets.eTargetType.BonusTime:
				if (m_GameEndTimer != null)
				{
					m_GameEndTimer.ReduceTimePassedInTimer(m_fBonusTimePerTarget);
				}
				break;
			case CTargets.eTargetType.PowerUpType:
				if (PowerUpManager != null && PowerUpManager.m_PowerupForCurrentBall != null)
				{
					m_ePowerUpHit = PowerUpManager.TriggerCurrentPowerUp();
					m_strHitObjectText = m_ePowerUpHit.ToString();
				}
				GrantPowerUpHitExtras();
				break;
		}
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.inner_target_hit);
	}

	/// <summary>
	/// A score trap costs the penalty; a wicket trap takes a wicket (not after the ball is scored).
	/// </summary>
	public void OnTrapHit(CTraps.eTrapType a_eType, Vector3 a_Pos, CTrapsTargetManager.eHitObjectsDepth a_eHitObjectDepth, int a_Points, int a_Coins)
	{
		if (m_bBallScored)
		{
			return;
		}
		m_CurrentTrapsTargetPosition = a_Pos;
		m_strHitObjectText = a_eType.ToString();
		if (a_eType == CTraps.eTrapType.WicketPenalty)
		{
			m_eHitObjectScoreType = CScoreCalculation.eScoreType.Wicket;
			m_bWicketThisBall = true;
		}
		else
		{
			m_eHitObjectScoreType = CScoreCalculation.eScoreType.Trap;
		}
		m_iHitObjectPoints = a_Points;
		m_iHitObjectCoins = 0;
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.inner_trap_hit);
	}

	public CBallState.StateEvents CurrentBallState()
	{
		return m_BallFSM.CurrentState.TransitionEvent;
	}

	public bool IsCameraChanged()
	{
		if (m_CameraFSM != null)
		{
			return m_CameraFSM.IsCameraChanged();
		}
		return false;
	}

	public void OnVehicleHit(CTargets.eTargetType a_eType, Vector3 a_Pos)
	{
		OnTargetHit(a_eType, a_Pos, m_iVehiclePoints, 0);
	}

	/// <summary>
	/// A golden target turns the next patterns' traps into targets worth more.
	/// </summary>
	public void OnGoldenTargetHit(Vector3 a_Pos)
	{
		OnTargetHit(CTargets.eTargetType.BonusScore, a_Pos, 0, 0);
		m_strHitObjectText = "Golden";
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.ActivateGoldenMode();
		}
	}

	#endregion

	#region IPowerUpCallBack

	public void ShowPowerUp(CPowerUpManager.ePowerUpType ePowerUpType)
	{
		if (TrapsTargetManager != null)
		{
			TrapsTargetManager.ShowPowerUp(ePowerUpType);
		}
	}

	public void Traps2TargetTriggered()
	{
		TrapsTargetManager.ActivateTrapToTargetMode(true);
	}

	public void Traps2TargetEnded()
	{
		TrapsTargetManager.ActivateTrapToTargetMode(false);
	}

	public void SlowMotionTriggered(float a_fSpeedSlowDownTo)
	{
		m_bSlowMotion = true;
		m_fSpeedSlowDownTo = a_fSpeedSlowDownTo;
	}

	public void SlowMotionEnded()
	{
		m_bSlowMotion = false;
		m_fSpeedSlowDownTo = 1.0f;
	}

	public void SplitterTriggered()
	{
		m_BallFSM.m_bSplitterBall = true;
	}

	public void SplitterEnded()
	{
		m_BallFSM.m_bSplitterBall = false;
	}

	/// <summary>
	/// The perfect and early zones grow by the percentage of their size while it lasts.
	/// </summary>
	public void TimingBoosterTriggered(int a_iPercentageOfTimingIncrease)
	{
		m_iTimingPercentIncrease = a_iPercentageOfTimingIncrease;
		if (HitRegionManager != null)
		{
			HitRegionManager.SetChangeTimingRegionsByPercentage(a_iPercentageOfTimingIncrease);
		}
	}

	public void TimingBoosterEnded()
	{
		if (HitRegionManager != null && m_iTimingPercentIncrease != 0)
		{
			HitRegionManager.SetChangeTimingRegionsByPercentage(-m_iTimingPercentIncrease);
		}
		m_iTimingPercentIncrease = 0;
	}

	/// <summary>
	/// The percentage takes that share off the deviation of a mistimed shot (GetAccuracyPercentIncrease).
	/// </summary>
	public void AccuracyBoosterTriggered(float a_fAccuracyIncreased)
	{
		m_fAccuracyPercentIncrease = a_fAccuracyIncreased;
	}

	public void AccuracyBoosterEnded()
	{
		m_fAccuracyPercentIncrease = 0f;
	}

	public void PowerBoosterTriggered(int a_iPowerIncreased)
	{
		m_iPowerPercentIncrease = a_iPowerIncreased;
	}

	public void PowerBoosterEnded()
	{
		m_iPowerPercentIncrease = 0;
	}

	/// <summary>
	/// Shots pull towards a target within the given distance of their landing point.
	/// </summary>
	public void MagnetTriggered(float a_fDegree)
	{
		m_BallFSM.ActivateMagnet(a_fDegree);
	}

	public void MagnetEnded()
	{
		m_BallFSM.DeActivateMagnet();
	}

	public void BallPredictorTriggered()
	{
		m_bBallPredictor = true;
	}

	public void BallPredictorEnded()
	{
		m_bBallPredictor = false;
		if (m_ballPitcherModel != null)
		{
			m_ballPitcherModel.HidePitcher();
		}
	}

	public void CoinMultiplierTriggered()
	{
		m_iCoinMultiplierTriggered++;
	}

	#endregion

	#region ICountDownTimerListner

	/// <summary>
	/// The session clock ends the session after the ball in play; the pattern clock moves on to the
	/// next pattern and starts again.
	/// </summary>
	public void CountDownOver(CGameData.eTimerType a_TimerType)
	{
		switch (a_TimerType)
		{
			case CGameData.eTimerType.GameEndTimer:
				m_bGameTimeOver = true;
				if (!m_bBallInPlay && !m_bSessionEnded)
				{
					m_bSessionEnded = true;
					EndSession();
				}
				break;
			case CGameData.eTimerType.TrapTargetChangeTimer:
				if (TrapsTargetManager != null && !m_bBallInPlay)
				{
					TrapsTargetManager.MoveToNextPattern();
					if (m_TrapTargetRadar != null)
					{
						m_TrapTargetRadar.SetPattern(TrapsTargetManager.m_currentPattern);
					}
				}
				m_TrapsTargetTimer.OnStart(GetTrapsTargetSeconds());
				break;
		}
	}

	#endregion

	#region IScoreCalculationListner

	/// <summary>
	/// The ball's score by the rules of CScoreCalculation, from what this ball did.
	/// </summary>
	public int GetScore(CScoreCalculation.eScoreType a_Type, out int aBonus, out int aCombo, out int aCoins, out int aPerfectBonus)
	{
		return m_ScoreCalculation.CalculateScore(a_Type, m_bBallHit ? m_eHitRegion : CHitRegion.HitRegionKind.LateMiss,
			m_iHitObjectPoints, m_iHitObjectCoins, out aBonus, out aCombo, out aCoins, out aPerfectBonus);
	}

	public void AddScoreToAI(int aScore)
	{
		m_iScoreForAI = aScore;
	}

	#endregion
}
