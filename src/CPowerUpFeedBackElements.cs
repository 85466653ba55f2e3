/*
 * Shows one feedback label with its tween animations. ShowValue turns the label on and plays
 * whichever tweens are assigned forward, each with a sound. It then waits m_waitTime seconds and
 * plays them in reverse with the same sounds. The class is not a MonoBehaviour, so the caller must
 * run ShowValue through StartCoroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Marked serializable so its fields can be set in the inspector of the component that holds it.
/// </summary>
[System.Serializable]
public class CPowerUpFeedbackElements {

    //Data starts here

    public UILabel m_Label;
    public TweenPosition m_CoinElementTweener;
    public TweenRotation m_PowerUpElementTweener;
    public float m_waitTime;
    //Data ends here

    //Methods starts here
    public IEnumerator ShowValue(string aText)
    {
        m_Label.gameObject.active = true;
        m_Label.text = aText;
        if (m_CoinElementTweener != null)
        {
            m_CoinElementTweener.Play(true);
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.right_screen_flap);
        }
        if (m_PowerUpElementTweener != null)
        {
            m_PowerUpElementTweener.Play(true);
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.top_screen_flap);
        }
        yield return new WaitForSeconds(m_waitTime);
        if (m_CoinElementTweener != null)
        {
            m_CoinElementTweener.Play(false);
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.right_screen_flap);
        }
        if (m_PowerUpElementTweener != null)
        {
            m_PowerUpElementTweener.Play(false);
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.top_screen_flap);
        }
    }
    //Methods ends here
}
