/*
 * UpdateValues tweens from m_CurrentValue to m_CurrentValue plus the addition. iTween sends each
 * step to SetValue on this GameObject, which stores it and rewrites the label. On completion,
 * OnCoinsAnimationComplete is sent to m_target.
 */
using UnityEngine;

/*
 * Description : Updates the Label one by one gradually.
 */
public class CUpdateCoinsOneByOne : MonoBehaviour
{
    public UILabel m_ValuesToIncrease;
    public int m_CurrentValue;
    public float m_delay;
    public float ani_timer = 0.5f;
    public UnityEngine.GameObject m_target;

    public void SetValue(int a_Value)
    {
        // Also sets the starting number directly before any UpdateValues call.
        m_CurrentValue = a_Value;
        m_ValuesToIncrease.text = m_CurrentValue.ToString();
    }

    internal void UpdateValues(int aAdditionValue)
    {
        // Passing 100 then 25 counts from 100 to 125 over ani_timer after m_delay; a negative
        // addition counts down.
        iTween.ValueTo(this.gameObject,
            iTween.Hash(
            "from", m_CurrentValue,
            "to", m_CurrentValue + aAdditionValue,
            "time", ani_timer,
            "delay", m_delay,
            "easetype", iTween.EaseType.easeInOutCubic,
            "onupdate", "SetValue",
            "oncompletetarget", m_target.gameObject,
            "oncomplete", "OnCoinsAnimationComplete")
        );
    }
}
