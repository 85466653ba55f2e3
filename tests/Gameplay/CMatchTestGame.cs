// A match as the program starts it: the start's first scene (with the match objects of
// CGameplayScene), the mode chosen as the menu buttons do (OpenGame), and the level entered as the
// tip screen does (fadeinCompleteCallback); the match's init gives the striker its batsman. The
// player's finger is the stand-in Input's pointer on the sling panel.
using System;
using System.Linq;
using UnityEngine;

internal static class CMatchTestGame
{
	/// <summary>
	/// Screen height the sling's power is measured against: a pull of 40% of it is full power.
	/// </summary>
	public const int c_iScreenHeight = 720;

	/// <summary>
	/// Where a release meets the ball in the perfect zone.
	/// </summary>
	public const float c_fPerfectZ = 6.3f;

	private static readonly Vector3 s_vecSlingStart = new Vector3(640f, 200f, 0f);

	/// <summary>
	/// A game (no server) in the mode, after the gameplay scene is built and the match initialised.
	/// The shared random source is seeded so the AI's picks repeat; a_beforeMatch runs before the
	/// match opens. A given save folder starts the game again on it.
	/// </summary>
	public static Bootstrap Start(string a_strName, CGameState.StateEvents a_eMode, int a_iSeed = 7, Action a_beforeMatch = null, string a_strSaveFolder = null)
	{
		Bootstrap l_game = Bootstrap.Start(a_strSaveFolder ?? CTestSaveFolder.New(a_strName), false);
		Screen.width = 1280;
		Screen.height = c_iScreenHeight;
		// A player past the tutorial (a new one's first match bowls by itself).
		PlayerPrefs.SetInt("TutorialStatus", 2);
		l_game.Step();
		CGame.s_random = new System.Random(a_iSeed);
		a_beforeMatch?.Invoke();

		l_game.GameFSM.m_SwitchToGameState = a_eMode;
		l_game.GameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.SinglePlayer;
		GameUIManager.OpenGame();
		l_game.GameFSM.fadeinCompleteCallback("SuperStar", CGameState.StateEvents.Arcade);
		if (!l_game.RunUntil(() => Game != null && Game.m_BallFSM.CurrentBall != null, 5f))
		{
			throw new InvalidOperationException("the match did not start");
		}
		return l_game;
	}

	public static CGame Game
	{
		get { return CGameFSM.GameFSM.GetCurrentGameMode(); }
	}

	public static CGameUIManager GameUIManager
	{
		get { return LORROTEC.CGameManager.GetInstance<CGameUIManager>(); }
	}

	public static Transform Ball
	{
		get { return Game.m_BallFSM.CurrentBall.transform; }
	}

	public static CBallState.StateEvents BallState
	{
		get { return Game.m_BallFSM.CurrentState.TransitionEvent; }
	}

	/// <summary>
	/// Presses the sling panel and pulls by a_vecDrag pixels (screen y up); the next frame reads the
	/// pull.
	/// </summary>
	public static void Pull(Bootstrap a_game, Vector2 a_vecDrag)
	{
		Input.SetMousePosition(s_vecSlingStart);
		Input.SetMouseButton(0, true);
		GameUIManager.SlingPanelClicked();
		Input.SetMousePosition(s_vecSlingStart + new Vector3(a_vecDrag.x, a_vecDrag.y, 0f));
		a_game.Step();
	}

	/// <summary>
	/// Lets go of the sling: the swing, read on the next frame.
	/// </summary>
	public static void Release(Bootstrap a_game)
	{
		Input.SetMouseButton(0, false);
		a_game.Step();
	}

	/// <summary>
	/// A pull straight down the screen with the given power (0.2 to 1): the shot goes straight back
	/// past the bowler.
	/// </summary>
	public static Vector2 StraightPull(float a_fPower)
	{
		float l_fFull = c_iScreenHeight * 0.4f;
		float l_fBase = l_fFull * 0.5f;
		return new Vector2(0f, -(l_fBase + (a_fPower - 0.2f) / 0.8f * (l_fFull - l_fBase)));
	}

	/// <summary>
	/// Frames until the bowled ball has reached z (false when it does not within 4 s).
	/// </summary>
	public static bool RunUntilBallAt(Bootstrap a_game, float a_fZ)
	{
		return a_game.RunUntil(() => BallState == CBallState.StateEvents.Projectile && Ball.position.z >= a_fZ, 4f);
	}

	/// <summary>
	/// Lets go of the sling as the bowled ball reaches a_fZ, in short frames near it so the swing
	/// meets the ball there (the perfect zone is z 6 to 8).
	/// </summary>
	public static void ReleaseAt(Bootstrap a_game, float a_fZ)
	{
		RunUntilBallAt(a_game, a_fZ - 3f);
		for (int i = 0; i < 400 && !(BallState == CBallState.StateEvents.Projectile && Ball.position.z >= a_fZ); i++)
		{
			Engine.Step(0.01f);
		}
		Input.SetMouseButton(0, false);
		Engine.Step(0.01f);
	}

	/// <summary>
	/// Ball distances of a perfect swing at each tenth of pull power from 0.2 to 1, struck at the near
	/// and at the far end of the perfect zone (CBallProjectileState.GetDistanceToBeTravelled's table).
	/// </summary>
	private static readonly float[] s_arrPerfectNear = { 54f, 70f, 92f, 100f, 115f, 122f, 130f, 150f, 250f };
	private static readonly float[] s_arrPerfectFar = { 100f, 110f, 120f, 125f, 130f, 150f, 175f, 230f, 350f };

	/// <summary>
	/// A shot played at a_vecTarget: the pull, then, as the bowled ball reaches the perfect zone, the
	/// finger moved to aim at it from the delivery's box with the power that carries the ball there
	/// (or that share of the way), and let go.
	/// </summary>
	public static void ShootAt(Bootstrap a_game, Vector3 a_vecTarget, float a_fShare = 1f)
	{
		Pull(a_game, StraightPull(0.5f));
		RunUntilBallAt(a_game, c_fPerfectZ - 3f);
		while (!(BallState == CBallState.StateEvents.Projectile && Ball.position.z >= c_fPerfectZ))
		{
			Engine.Step(0.01f);
		}
		Vector3 l_vecAim = a_vecTarget - Game.m_BallFSM.m_BoxTransforms[Game.m_BallFSM.CurrentDeliveryData.m_iBoxID - 1].position;
		l_vecAim.y = 0f;
		float l_fBoost = 1f + (Game.GetPowerPercentageIncrease() + Game.m_BallFSM.CurrentDeliveryData.m_PowerModifier + CGameFSM.GameFSM.UserBatting.GetAdditionalPower()) / 100f;
		float l_fDepth = Engine.SceneObjects.Select(a_object => a_object.GetComponent<CHitRegionManager>()).First(a_manager => a_manager != null).GetPercentileOfDepth(Ball.position);
		float l_fPower = 0.2f;
		while (l_fPower < 1f && l_fBoost * PerfectDistance(l_fPower, l_fDepth) < l_vecAim.magnitude * a_fShare)
		{
			l_fPower += 0.01f;
		}
		// Frames of no time: the ball is still where its depth was read when the release is read.
		Vector2 l_vecDrag = StraightPull(l_fPower);
		Input.SetMousePosition(s_vecSlingStart + new Vector3(l_vecAim.x, l_vecAim.z, 0f) * (-l_vecDrag.y / l_vecAim.magnitude));
		Engine.Step(0f);
		Input.SetMouseButton(0, false);
		Engine.Step(0f);
	}

	private static float PerfectDistance(float a_fPower, float a_fDepth)
	{
		float l_fRow = (a_fPower - 0.2f) * 10f;
		int l_iRow = Mathf.Min((int)l_fRow, 7);
		return Mathf.Lerp(Mathf.Lerp(s_arrPerfectNear[l_iRow], s_arrPerfectNear[l_iRow + 1], l_fRow - l_iRow),
			Mathf.Lerp(s_arrPerfectFar[l_iRow], s_arrPerfectFar[l_iRow + 1], l_fRow - l_iRow), a_fDepth);
	}

	/// <summary>
	/// One ball from the pull to its end: released in the perfect zone when a_bSwing, else left
	/// alone; the ball is scored and the score page, once it has shown the score, readies the next
	/// ball itself (SetNormalStateAfterRunShown) and goes.
	/// </summary>
	public static void PlayBall(Bootstrap a_game, bool a_bSwing, float a_fPower = 0.6f)
	{
		Pull(a_game, StraightPull(a_fPower));
		if (a_bSwing)
		{
			ReleaseAt(a_game, c_fPerfectZ);
		}
		EndBall(a_game, a_bSwing);
	}

	/// <summary>
	/// The rest of a ball the finger has let go of (a_bSwung) or still holds: scored, its score
	/// shown and the next ball readied.
	/// </summary>
	public static void EndBall(Bootstrap a_game, bool a_bSwung)
	{
		a_game.RunUntil(() => BallState == CBallState.StateEvents.BallPause || IsScored(), 8f);
		if (!a_game.RunUntil(() => ScorePage != null, 2f))
		{
			throw new InvalidOperationException("the ball was not scored");
		}
		if (!a_bSwung)
		{
			Release(a_game);
		}
		if (!a_game.RunUntil(() => ScorePage == null && BallState == CBallState.StateEvents.Idle, 4f))
		{
			throw new InvalidOperationException("the score page did not ready the next ball");
		}
	}

	public static CScorePage ScorePage
	{
		get { return (CScorePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score); }
	}

	private static bool IsScored()
	{
		return BallState == CBallState.StateEvents.OnGround && Game.m_BallFSM.GetProjectileState() == CBallProjectileState.BallProjectileState.Fielding;
	}
}
