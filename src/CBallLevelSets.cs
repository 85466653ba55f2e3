using System;

/// <summary>
/// Special-ball quota for one band of player levels (both ends included): at least
/// m_MinSpecialBalls special deliveries are spread over a session of the ball FSM's length.
/// </summary>
[Serializable]
public class CBallLevelSets
{
    public int m_LeastLevel;
    public int m_MaxLevel;
    public float m_MinSpecialBalls = 1;

    /// <summary>
    /// Special deliveries bowled in this band so far; the ball FSM clears it when it starts.
    /// </summary>
    public int m_BowledSpecialBalls;
}
