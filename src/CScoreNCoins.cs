/*
 * A counter label that animates numeric changes. UpdateValues and UpdateValuetozero tween from one
 * number to another with iTween, which calls SetValue on each step. The colour tween plays in
 * reverse during the count, while ShowGlow plays it forward. m_Forward records which direction was
 * started last. OnCompleteTween uses it after a reverse run to play forward, disable and reset the
 * colour tween.
 */
using UnityEngine;

public class CScoreNCoins : MonoBehaviour 
{
    public UILabel m_ValuesToIncrease;
    public TweenColor m_ColorTween;
    private int m_CurrentValue;
    public float ani_timer = 0.5f;
    public float a_delay;
    private bool m_Forward;
	
	public void SetValue(int a_Value)
    {
        // Negative values are shown as 0. Each animation step also arrives here, so the stored
        // value follows the animation.
        if (a_Value < 0)
            a_Value = 0;
        
        m_CurrentValue = a_Value;
        m_ValuesToIncrease.text  = m_CurrentValue.ToString();
    }

    internal void UpdateValues(int  aAdditionValue)
    {
        if (m_ColorTween != null && aAdditionValue > 0)
        {
            // The colour tween's delay equals the count duration, so with a_delay 0 the colour
            // change starts as the count finishes.
            m_Forward = false;
            m_ColorTween.delay = ani_timer;
            m_ColorTween.Play(false);
        }
        // Counts from the current value to the current value plus the addition. For example, 40 +
        // 10 animates 40 to 50 over ani_timer seconds after a_delay. A zero or negative addition
        // still runs the count but skips the colour tween.
        iTween.ValueTo(this.gameObject, iTween.Hash(
                        "from",m_CurrentValue,
                        "to",m_CurrentValue + aAdditionValue,
                        "delay",a_delay,
                        "time", ani_timer,
                        "easetype",iTween.EaseType.easeInOutCubic,
                        "onupdate","SetValue"
                        ));
    }

    /// <summary>
    /// Counts down from the given value instead of the stored one, and always plays the reverse
    /// colour tween when one is set.
    /// </summary>
    internal void UpdateValuetozero(int fromValue)
    {
        if (m_ColorTween != null)
        {
            m_Forward = false;
            m_ColorTween.delay = ani_timer;
            m_ColorTween.Play(false);
        }
        iTween.ValueTo(this.gameObject, iTween.Hash(
                        "from",fromValue,
                        "to",0,
                        "delay",a_delay,
                        "time", ani_timer,
                        "easetype",iTween.EaseType.easeInOutCubic,
                        "onupdate","SetValue"
                        ));
    }

    public void OnCompleteTween()
    {
        // Acts only after a reverse run. A forward glow from ShowGlow is left in place.
        if (m_Forward == false)
        {
            m_ColorTween.Play(true);
            m_ColorTween.enabled = false;
            m_ColorTween.Reset();
        }
    }

    public void ShowGlow()
    {
        if (m_ColorTween != null)
        {
            m_Forward = true;
            // Resets and clears the delay, so the glow starts immediately from the tween's start
            // colour.
            m_ColorTween.Reset();
            m_ColorTween.delay = 0;
            m_ColorTween.Play(true);
        }
    }
}
