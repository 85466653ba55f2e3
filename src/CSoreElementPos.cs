/*
 * Slot for a score row: start height and tween target position.
 */
using UnityEngine;

[System.Serializable]
public class CSoreElementPos {
    public float m_Positions;
    public Vector3 m_PositionToMove;
}
