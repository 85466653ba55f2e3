using UnityEngine;

/// <summary>
/// Converts a 2D drag into one of eight 45-degree direction sectors, like the keys of a pad.
/// </summary>
public class CKeyConversion
{
    public CShotInput.eKEY_CONVERSION_STATES m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_CENTER;

    /// <summary>
    /// Directions shorter than this (in pixels) are a pull straight up the screen.
    /// </summary>
    public float m_fDeadZone = 1.0f;

    /// <summary>
    /// a_direction is start minus current pointer with y growing down the screen: x &gt; 0 aims
    /// right, y &lt; 0 aims up. For example (0, -100) is UP and (70, -70) is UP_RIGHT. The sling
    /// clamps y to 0 or below, so a pull straight up the screen comes as no direction: DOWN.
    /// </summary>
    public void ConvertDirection(Vector2 a_direction)
    {
        if (a_direction.magnitude < m_fDeadZone)
        {
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN;
            return;
        }

        // 0 is right, 90 up, 180 left and -90 down.
        float l_fAngle = Mathf.Atan2(-a_direction.y, a_direction.x) * Mathf.Rad2Deg;

        if (l_fAngle >= -22.5f && l_fAngle < 22.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_RIGHT;
        else if (l_fAngle >= 22.5f && l_fAngle < 67.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP_RIGHT;
        else if (l_fAngle >= 67.5f && l_fAngle < 112.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP;
        else if (l_fAngle >= 112.5f && l_fAngle < 157.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP_LEFT;
        else if (l_fAngle >= 157.5f || l_fAngle < -157.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_LEFT;
        else if (l_fAngle >= -157.5f && l_fAngle < -112.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN_LEFT;
        else if (l_fAngle >= -112.5f && l_fAngle < -67.5f)
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN;
        else
            m_KeyState = CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN_RIGHT;
    }
}
