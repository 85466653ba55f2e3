/*
 * Shows a combo score with a sprite chosen by combo type; the group appears, with a sound, only
 * for scores above 50.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CScoreElementCombo : MonoBehaviour {

    public TweenPosition m_SpriteLeft;
    public TweenPosition m_SpriteRight;
    public UILabel m_ComboTxt;
    public GameObject m_Parent;
    public UISprite m_ComboSprite;
    public string m_sixCombo;
    public string m_targetCombo;

    public TweenPosition m_ComboScorePos;
    public TweenScale m_ComboScoreScale;
    public TweenAlpha m_ComboScoreAlpha;

    public TweenScale m_scoreScaler;

    //Alpha for icon
    public TweenAlpha m_ComboIconAlpha;
    public float ComboReverseAnimationTime;

    public void ShowCombo(int aComboScore, CComboType type)
    {
        SetComboSprite(type);
        m_ComboTxt.text = aComboScore.ToString();
        // The threshold is strict: 51 shows the group and plays the sound, while 50 hides it. The
        // label and sprite are set either way.
        if(aComboScore > 50)
        {
            NGUITools.SetActive(m_Parent, true);
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.combo_gratification);
        }
        else
        {
            NGUITools.SetActive(m_Parent, false);
        }        
    }

    /// <summary>
    /// Yields a single wait of ComboReverseAnimationTime seconds and does nothing else.
    /// </summary>
    public IEnumerator startAnimation()
    {
        yield return new WaitForSeconds(ComboReverseAnimationTime);
    }

    public void SetComboSprite(CComboType type)
    {
        // Types other than Six and Target leave the current sprite name unchanged.
        if(type == CComboType.Six)
        {
            m_ComboSprite.spriteName = m_sixCombo;
        }
        if (type == CComboType.Target)
        {
            m_ComboSprite.spriteName = m_targetCombo;
        }
    }
}
