/*
 * Runs an arcade session that is capped by a ball count. Each call to CheckForPlayTestVariations
 * counts one ball and ends the session once the count reaches the cap, but only under the balls30
 * timer; other timer modes defer to the base class. CurrentValue shows the balls left for that
 * mode, OnEnter and OnGameplayInit reset the count, and GrantLife raises the cap.
 */
using LORROTEC;
using UnityEngine;

public class CLimitedBallMode : CArcadeState
{
    private int m_CurrentBallBowled;
    /// <summary>
    /// Ball cap for the session. OnGameplayInit sets it back to 30, which undoes any extra balls
    /// that GrantLife added earlier.
    /// </summary>
    private int m_MaxBallsForSession = 30;

    public CLimitedBallMode()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        m_CurrentBallBowled = 0;
    }

    public override void OnGameplayInit()
    {
        // Both values are reset before the base call, so a new round starts at 0 of 30 balls.
        m_MaxBallsForSession = 30;
        m_CurrentBallBowled = 0;
        base.OnGameplayInit();
    }

    public override string CurrentValue()
    {
        switch (CGameData.s_GameSessionTimer)
        {
            case CGameData.eGameSessionTimer.balls30:
                {
                    // Balls left, for example a cap of 30 with 25 bowled shows "5". The clamp
                    // keeps a count past the cap from showing a negative number.
                    int l_iCurrentBalls = m_MaxBallsForSession - m_CurrentBallBowled;
                    if (l_iCurrentBalls < 0)
                    {
                        l_iCurrentBalls = 0;
                    }
                    return l_iCurrentBalls.ToString();
                }
            case CGameData.eGameSessionTimer.none: break;
            case CGameData.eGameSessionTimer.time60Sec: break;
            default: break;
        }

        return base.CurrentValue();

    }

    protected override bool CheckForPlayTestVariations()
    {
        // Every call counts one ball, whatever the timer mode.
        m_CurrentBallBowled++;

        // This check comes before the mode switch, so it applies in all modes. With a cap of 30 it
        // triggers from the 20th ball on, and it is requested again on every later ball.
        if (m_MaxBallsForSession - m_CurrentBallBowled <= 10)
        {
            SwitchToIntenseMusic();
        }
        switch (CGameData.s_GameSessionTimer)
        {
            case CGameData.eGameSessionTimer.balls30:
                {
                    // Under balls30, reaching the cap ends the session without asking the base
                    // class.
                    if (m_CurrentBallBowled >= m_MaxBallsForSession)
                    {
                        return true;
                    }

                    break;
                }
            case CGameData.eGameSessionTimer.none: break;
            case CGameData.eGameSessionTimer.time60Sec: break;
            default: break;
        }


        return base.CheckForPlayTestVariations();
    }

    internal override void GrantLife()
    {
        base.GrantLife();
        // Each granted life adds five balls, for example 30 becomes 35, which moves both the end
        // check and the displayed count.
        m_MaxBallsForSession += 5;
    }

    public override void GrantPowerUpHitExtras()
    {
        base.GrantPowerUpHitExtras();
    }


}
