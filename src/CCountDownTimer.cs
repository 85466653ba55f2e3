/*
 * Counts elapsed real time toward a trigger and calls the listener's CountDownOver with its timer
 * type when that time is reached. OnStart arms the timer, the owner calls OnUpdate with the frame
 * delta, and OnStop disarms it. The other methods read or shift the elapsed time for display and
 * bonuses.
 */
using LORROTEC;
using UnityEngine;


/// <summary>
/// Count Down Timer Class.
/// </summary>
public class CCountDownTimer
{
    private float m_fCurrentTime = 0f;
    private float m_fTriggerTime = 0f;
    private bool m_bActive = false;
    private CGameData.eTimerType m_TimerType;

    public ICountDownTimerListner m_Listner;

    public CCountDownTimer(ICountDownTimerListner aListner, CGameData.eTimerType a_TimerType = CGameData.eTimerType.GameEndTimer)
    {
        m_Listner = aListner;
        m_TimerType = a_TimerType;
    }

    public void OnStart(float a_fTriggerTime)
    {
        m_fTriggerTime = a_fTriggerTime;
        m_fCurrentTime = 0f;
        m_bActive = true;
    }

    public void OnUpdate(float a_fDeltaTime)
    {
        // At timeScale 0 nothing is counted, which also avoids dividing by zero. At timeScale 0.5
        // a 0.01 delta adds 0.02.
        if (m_bActive && Time.timeScale > 0)
        {
            //Calculating real-world time rather than the time sped up or slowed by the game
            m_fCurrentTime += a_fDeltaTime / Time.timeScale;
            if (m_fCurrentTime >= m_fTriggerTime)
            {
                // The timer is disarmed before the callback, so it fires once per OnStart and the
                // listener can restart it from inside CountDownOver.
                m_bActive = false;

                if (null != m_Listner)
                    m_Listner.CountDownOver(m_TimerType);
                else
                    CLog.Warn("Listner is not set for the count down timer");
            }
        }
    }

    public void OnStop()
    {
        m_bActive = false;
    }

    public float GetCurrentCountDownCompletionPercentile()
    {
        float l_fCompletionPercentile = 0;

        if (m_fTriggerTime != 0)
        {
            l_fCompletionPercentile = m_fCurrentTime / m_fTriggerTime;
        }
        else
        {
            CLog.Warn("TriggerTime is currently Zero!!!");
        }

        // Returns the remaining fraction: 15 of 60 seconds elapsed gives 0.75. A zero trigger time
        // gives 1, and elapsed time past the trigger gives a negative result.
        if (l_fCompletionPercentile <= 0)
            l_fCompletionPercentile = 0;

        return (1 - l_fCompletionPercentile);
    }

    public void IncreaseTimePassedInTimer(float aFloat)
    {
        m_fCurrentTime += aFloat;
    }

    public void ReduceTimePassedInTimer(float aFloat)
    {
        m_fCurrentTime -= aFloat;

        // Only the game-end timer is floored at zero, and only when the bonus cap flag is set.
        if (CGameData.s_BonusTimerCap && m_TimerType == CGameData.eTimerType.GameEndTimer && m_fCurrentTime < 0)
        {
            m_fCurrentTime = 0;
        }
    }

    public float GetCurrentTime()
    {
        return m_fCurrentTime;
    }

    public void SetTime(float aTime)
    {
        m_fCurrentTime = aTime;
        if (CGameData.s_BonusTimerCap && m_fCurrentTime < 0)
        {
            m_fCurrentTime = 0;
        }
    }

    internal int GetCountDown()
    {
        // Remaining whole seconds: a trigger of 60 with 12.6 elapsed gives 47.4, which rounds to
        // 47, floored at 0.
        int l_countDown = Mathf.RoundToInt(m_fTriggerTime - m_fCurrentTime);
        if (l_countDown < 0)
        {
            l_countDown = 0;
        }
        return l_countDown;
    }
}
