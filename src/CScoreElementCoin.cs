/*
 * Shows a coin count that animates in when nonzero and can be counted down to zero. m_Value holds
 * the count currently shown, updated by ShowCoins and by each SetValue step.
 */
using UnityEngine;

public class CScoreElementCoin : MonoBehaviour {

    public GameObject m_ParentToControl;
    public UILabel m_CoinsTxt;

    private int m_Value;

    public TweenPosition m_posTweener;
    public TweenScale m_scaleTweener;
    public TweenAlpha m_alphaTweener;
    public TweenScale m_ScalingBigTweener;

    public float ani_timer = 0.5f;

    public void ShowCoins(int coins)
    {
        m_CoinsTxt.text = coins.ToString();
        m_Value = coins;
        // A zero count hides the whole coin group and starts no tweens.
        if(m_Value != 0)
        {
            m_ParentToControl.SetActiveRecursively(true);
            startAnimation();
        }
        else
        {
            m_ParentToControl.SetActiveRecursively(false);
        }
    }

    public void startAnimation()
    {
        m_ScalingBigTweener.enabled = true;
        m_posTweener.enabled = true;
        m_scaleTweener.enabled = true;
        m_alphaTweener.enabled = true;
    }

    public void AnimateToZero()
    {
        // Tweens from the current count to zero over ani_timer seconds, passing each step to
        // SetValue.
        iTween.ValueTo(gameObject, iTween.Hash("from", m_Value, "to", 0, "time", ani_timer, "easetype", iTween.EaseType.easeInOutCubic, "onupdate", "SetValue"));
    }

    public void SetValue(int a_Value)
    {
        m_Value = a_Value;
        m_CoinsTxt.text = m_Value.ToString();
    }
}
