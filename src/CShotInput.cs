using System;
using UnityEngine;

/// <summary>
/// The player's shot input: the sling drag turned into one of eight directions (or the centre when
/// there is no drag), read by the batsman's shot state to pick the shot animation.
/// </summary>
[Serializable]
public class CShotInput
{
    /// <summary>
    /// Drag directions as the player sees them: up is straight back past the bowler, right and left
    /// are the two sides of the field. CENTER means no direction yet.
    /// </summary>
    public enum eKEY_CONVERSION_STATES
    {
        KEY_CONVERSION_CENTER,
        KEY_CONVERSION_UP,
        KEY_CONVERSION_UP_LEFT,
        KEY_CONVERSION_UP_RIGHT,
        KEY_CONVERSION_RIGHT,
        KEY_CONVERSION_DOWN_RIGHT,
        KEY_CONVERSION_DOWN_LEFT,
        KEY_CONVERSION_LEFT,
        KEY_CONVERSION_DOWN
    }

    private CKeyConversion m_ShotDirectionObject = new CKeyConversion();

    public CKeyConversion ShotDirectionObject
    {
        get { return m_ShotDirectionObject; }
    }

    /// <summary>
    /// Takes the sling direction (start minus current pointer, y growing down the screen, so a pull
    /// towards the player has a negative y and aims the ball up the field).
    /// </summary>
    public void SetShotDirection(Vector2 a_direction)
    {
        m_ShotDirectionObject.ConvertDirection(a_direction);
    }

    /// <summary>
    /// Back to the centre, so no direction is carried into the next ball.
    /// </summary>
    public void ResetShotDirection()
    {
        m_ShotDirectionObject.m_KeyState = eKEY_CONVERSION_STATES.KEY_CONVERSION_CENTER;
    }
}
