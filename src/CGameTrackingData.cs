/*
 * A plain holder of integer match and player counters with no behaviour; every field starts at
 * zero.
 */
using UnityEngine;
public class CGameTrackingData
{
    public int m_iHitouts;
    public int m_iHigestScore;
    public int m_iPerfectShots;
    public int m_iTargetsHit;
    public int m_iTrapsHit;
    public int m_iTimerBonusHits;
    public int m_iAverageScorePerMatch;
    public int m_iHitRegion;
    public int m_iSlingReleasePosition;
    public int m_iMissedBalls;
}
