/*
 * A power bar that scales a sprite's relative width and blends its colour from m_Normal to m_Max
 * according to a power value from 0 to 1.
 */
using UnityEngine;

public class CPowerLine : MonoBehaviour
{
    public UISprite mSprite;
    public UIStretch mStretch;
    public Color m_Normal;
    public Color m_Max;

    private float m_power;
    /// <summary>
    /// range 0 to 1
    /// </summary>
    /// <param name="a_power"></param>
    public void SetPower(float a_power)
    {
        if (a_power != m_power)
        {
            m_power = a_power;
            // Mathf.Lerp clamps the power to 0..1, and the width never goes below 0.0001. For
            // example, a power of 0.5 gives a width of about 0.50005.
            mStretch.relativeSize.x = Mathf.Lerp(0.0001f, 1, a_power);

            mSprite.color = Color.Lerp(m_Normal, m_Max, a_power);
        }
    }

    /// <summary>
    /// m_power is left unchanged, so a later SetPower with the previously stored value is skipped
    /// even though the bar was reset.
    /// </summary>
    public void ResetPower()
    {
        mStretch.relativeSize.x = 0.0001f;

        mSprite.color = m_Normal;
    }
}
