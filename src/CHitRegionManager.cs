/*
 * Lays the timing zones end to end along z and answers which zone a ball position falls in.
 * SetNewSizesForBoxes turns a level's percentages of m_fLengthOfPitch into sizes and keeps saved
 * copies. The resize methods add multiples of those saved sizes to the current sizes, and
 * SetRegions then repositions the boxes. m_iRootIndex picks which boundary sits at a fixed root z.
 * Lookups walk m_lstOfHitRegions in the early-to-late order built at start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CHitRegionManager : CObject {
    /// <summary>
    /// Base length that every percentage in a value set is applied to.
    /// </summary>
    public float m_fLengthOfPitch;
    /// <summary>
    /// Fixed z anchors for layouts 5, 4 and 6 in SetRegions; only the one matching m_iRootIndex is
    /// read.
    /// </summary>
    public float m_fRootZForIndex5;
    public float m_fRootZForIndex4;
    public float m_fRootZForIndex6;

    public CHitRegion m_EarlyMiss;
    /// <summary>
    /// Miss zones get their box depth plus 10, not a percentage of the pitch.
    /// </summary>
    float m_EarlyMissSize;

    public CHitRegion m_Early;
    float m_EarlySize;
    /// <summary>
    /// The Save fields hold the sizes last set from the value set. Resize steps are multiples of
    /// them, so repeated resizes add up by equal steps rather than compounding.
    /// </summary>
    float m_EarlySizeSave;

    public CHitRegion m_JustEarly;
    float m_JustEarlySize;
    float m_JustEarlySizeSave;

    public CHitRegion m_Perfect;
    float m_PerfectSize;
    float m_PerfectSizeSave;

    public CHitRegion m_JustLate;
    float m_JustLateSize;
    float m_JustLateSizeSave;

    public CHitRegion m_Late;
    float m_LateSize;
    float m_LateSizeSave;

    public CHitRegion m_LateMiss;
    float m_LateMissSize;

    public enum eTimingChangeType {
        OnlyPerfectRegionReduced,
        PerfectNGoodRegionReduced,
        ChangeGoodRegions,
        ChangeOnlyEarlyRegions,
        ChangePerfectNEarlyRegions

    }
    public eTimingChangeType m_eTimingChangeType = eTimingChangeType.PerfectNGoodRegionReduced; 
     
    /// <summary>
    /// Filled in OnStart from early miss to late miss; GetRegionOfBallnItsRootPosition depends on
    /// that order.
    /// </summary>
    [HideInInspector]
    public List<CHitRegion> m_lstOfHitRegions;
    /// <summary>
    /// Searched in list order, and the first set whose m_iLevel is at least the requested level
    /// wins.
    /// </summary>
    public List<CHitRegionValueSet> m_lstOfHitRegionValuesSet;
    public CHitRegionValueSet m_HitRegionValuesTutorial;
    public CHitRegionValueSet m_CurrentValuesSet;
    /// <summary>
    /// Only 4, 5 and 6 have layouts; any other value leaves every box where it is.
    /// </summary>
    public int   m_iRootIndex;

    protected override void OnStart() {
        base.OnStart();
        m_objMgr.SetRegionManager(this);

        m_lstOfHitRegions.Add(m_EarlyMiss);
        m_lstOfHitRegions.Add(m_Early);
        m_lstOfHitRegions.Add(m_JustEarly);
        m_lstOfHitRegions.Add(m_Perfect);
        m_lstOfHitRegions.Add(m_JustLate);
        m_lstOfHitRegions.Add(m_Late);
        m_lstOfHitRegions.Add(m_LateMiss);

        // Level 0 selects the first set whose m_iLevel is 0 or more.
        SetDifficultyWRTLvl(0);
    }

    /// <summary>
    /// Places each zone so that its edges meet its neighbours'. A centre is the root, plus or minus
    /// the sizes lying between it and the root, plus or minus half its own size.
    /// </summary>
    void SetRegions() {
        switch(m_iRootIndex) {
            // The root is the JustLate/LateMiss boundary, and Early and Late are not moved. With
            // root 10, JustLate 2 and Perfect 1, JustLate is centred at 9 (8..10) and Perfect at
            // 7.5 (7..8).
            case 5: 
                m_LateMiss.SetPositionNSize(m_fRootZForIndex5 + (m_LateMissSize / 2.0f),m_LateMissSize);
                m_JustLate.SetPositionNSize(m_fRootZForIndex5 - (m_JustLateSize / 2.0f),m_JustLateSize);
                m_Perfect.SetPositionNSize(m_fRootZForIndex5 - m_JustLateSize - (m_PerfectSize / 2.0f),m_PerfectSize);
                m_JustEarly.SetPositionNSize(m_fRootZForIndex5 - m_JustLateSize - m_PerfectSize - (m_JustEarlySize / 2.0f) ,m_JustEarlySize);
                m_EarlyMiss.SetPositionNSize(m_fRootZForIndex5 - m_JustLateSize - m_PerfectSize - m_JustEarlySize - (m_EarlyMissSize / 2.0f), m_EarlyMissSize);
            break;

            // The root is the Perfect/JustLate boundary. Perfect and the earlier zones extend
            // toward lower z, and JustLate, Late and LateMiss toward higher z.
            case 4:
                m_LateMiss.SetPositionNSize(m_fRootZForIndex4 + m_JustLateSize + m_LateSize + (m_LateMissSize / 2.0f), m_LateMissSize);
                m_JustLate.SetPositionNSize(m_fRootZForIndex4 + (m_JustLateSize / 2.0f),m_JustLateSize);
                m_Perfect.SetPositionNSize(m_fRootZForIndex4 - (m_PerfectSize / 2.0f), m_PerfectSize);
                m_JustEarly.SetPositionNSize(m_fRootZForIndex4 - m_PerfectSize - (m_JustEarlySize / 2.0f) ,m_JustEarlySize);
                m_EarlyMiss.SetPositionNSize(m_fRootZForIndex4 - m_PerfectSize - m_JustEarlySize - m_EarlySize - (m_EarlyMissSize / 2.0f), m_EarlyMissSize);
                m_Late.SetPositionNSize(m_fRootZForIndex4 + m_JustLateSize + (m_LateSize / 2.0f), m_LateSize);
                m_Early.SetPositionNSize(m_fRootZForIndex4 - m_PerfectSize - m_JustEarlySize - (m_EarlySize / 2.0f), m_EarlySize);
            break;

            // The root is the Late/LateMiss boundary; LateMiss extends above it and every other
            // zone stacks below it.
            case 6: 
                m_LateMiss.SetPositionNSize(m_fRootZForIndex6 + (m_LateMissSize / 2.0f),m_LateMissSize);
                m_Late.SetPositionNSize(m_fRootZForIndex6 - (m_LateSize / 2.0f), m_LateSize);
                m_JustLate.SetPositionNSize(m_fRootZForIndex6 - m_LateSize - (m_JustLateSize / 2.0f), m_JustLateSize);
                m_Perfect.SetPositionNSize(m_fRootZForIndex6 - m_LateSize - m_JustLateSize - (m_PerfectSize / 2.0f), m_PerfectSize);
                m_JustEarly.SetPositionNSize(m_fRootZForIndex6 - m_LateSize - m_JustLateSize - m_PerfectSize - (m_JustEarlySize / 2.0f),m_JustEarlySize);
                m_Early.SetPositionNSize(m_fRootZForIndex6 - m_LateSize - m_JustLateSize - m_PerfectSize - m_JustEarlySize - (m_EarlySize / 2.0f), m_EarlySize);
                m_EarlyMiss.SetPositionNSize(m_fRootZForIndex6 - m_LateSize - m_JustLateSize - m_PerfectSize - m_JustEarlySize - m_EarlySize - (m_EarlyMissSize / 2.0f), m_EarlyMissSize);

            break;
        }
    }

    public void SetAccuracyFactor(float a_power) {
    }

    /// <summary>
    /// Gives the ball's depth within its zone as 0 to 1, unclamped. Early and EarlyGood rise from 0
    /// at the low-z edge to 1 at the high-z edge. Late and LateGood fall from 1 to 0. Perfect peaks
    /// at 1 in its middle. Every other kind gives 0.
    /// </summary>
    public float GetPercentileOfDepth(Vector3 a_ballPos) {
        float fDepthPercentile = 0f;
        float fBallPosition = a_ballPos.z;
        float fRootPosition;

        CHitRegion region = GetRegionOfBallnItsRootPosition(a_ballPos,
                                                            out fRootPosition);

        switch(region.m_eType) {
            case CHitRegion.HitRegionKind.EarlyGood:
            case CHitRegion.HitRegionKind.Early:
                fDepthPercentile = ((fBallPosition - fRootPosition) / (region.GetSize())) * 1.0f;
            break;

            case CHitRegion.HitRegionKind.LateGood:
            case CHitRegion.HitRegionKind.Late:
                fDepthPercentile = ((fBallPosition - fRootPosition) / (region.GetSize())) * -1.0f + 1.0f;
            break;

            case CHitRegion.HitRegionKind.Perfect:
                // Despite its name, this holds the zone's midpoint z, not a length. For example,
                // root 7 and size 2 give 8, so a ball at 7.5 or at 8.5 yields 0.5.
                float fHalfSize = fRootPosition + (region.GetSize() / 2.0f);

                if(fBallPosition > fHalfSize) {
                    fDepthPercentile = (fBallPosition - (fHalfSize))
                                             / (fRootPosition + (region.GetSize()) - fHalfSize) * -1.0f + 1.0f;
                }
                else {
                    fDepthPercentile = (fBallPosition - fRootPosition) / (fHalfSize - fRootPosition) * 1.0f;
                }

            break;

            default:
                fDepthPercentile = 0f;
            break;
        }

        return fDepthPercentile;
    }

    public CHitRegion.HitRegionKind GetRegionOfBall(Vector3 a_ballPos) {
        float fRootPosition;
        return GetRegionOfBallnItsRootPosition(a_ballPos, out fRootPosition).m_eType;
    }

    /// <summary>
    /// Starts at the first zone's low edge and adds each zone's depth until the running high edge
    /// reaches the ball's z. a_root ends at the chosen zone's low edge. If the ball is past every
    /// zone, the last zone is returned and a_root ends at its far edge. With edge 0, sizes 3 and 2,
    /// and ball 4, it returns the second zone with root 3. An empty list throws.
    /// </summary>
    public CHitRegion GetRegionOfBallnItsRootPosition(Vector3 a_ballPos, out float a_root) {
        float fBallPosition = a_ballPos.z;
        a_root = m_lstOfHitRegions[0].GetPositionFromBowlerPerspective();

        CHitRegion hitRegion = m_lstOfHitRegions[0];
        for(int i = 0; i < m_lstOfHitRegions.Count; ++i) {
            hitRegion = m_lstOfHitRegions[i];
            // A ball exactly on a boundary counts as the lower zone, because the test uses <=.
            if(fBallPosition <= (a_root + hitRegion.GetSize())) {
                break;
            }

            a_root = a_root + hitRegion.GetSize();
        }

        return hitRegion;
    }

    /// <summary>
    /// Re-lays the boxes from the current sizes without resetting them to the value set.
    /// </summary>
    internal void ChangeBoxesAccordingToNewValues() {
        SetRegions();
    }

    /// <summary>
    /// Sets the per-zone modifiers, then adds modifier times saved size to the current sizes.
    /// Repeated calls stack: with PerfectOnly 0.5 and a saved Perfect of 2, the size goes 2, 3, 4.
    /// Any other region value keeps the old modifiers but still applies them.
    /// </summary>
    public void ChangeHitRegionModifier(float a_Value, CDeliveryData.eHitRegionToModify a_Region) {
        switch(a_Region) {
            case CDeliveryData.eHitRegionToModify.All:
                m_EarlyMiss.m_fChangeModifier = a_Value;
                m_Early.m_fChangeModifier = a_Value;
                m_JustEarly.m_fChangeModifier = a_Value;
                m_Perfect.m_fChangeModifier = a_Value;
                m_JustLate.m_fChangeModifier = a_Value;
                m_Late.m_fChangeModifier = a_Value;
                m_LateMiss.m_fChangeModifier = a_Value;
            break;

            case CDeliveryData.eHitRegionToModify.None:
                m_EarlyMiss.m_fChangeModifier = 0.0f;
                m_Early.m_fChangeModifier = 0.0f;
                m_JustEarly.m_fChangeModifier = 0.0f;
                m_Perfect.m_fChangeModifier = 0.0f;
                m_JustLate.m_fChangeModifier = 0.0f;
                m_Late.m_fChangeModifier = 0.0f;
                m_LateMiss.m_fChangeModifier = 0.0f;
            break;

            case CDeliveryData.eHitRegionToModify.PerfectOnly:
                m_EarlyMiss.m_fChangeModifier = 0.0f;
                m_Early.m_fChangeModifier = 0.0f;
                m_JustEarly.m_fChangeModifier = 0.0f;
                m_Perfect.m_fChangeModifier = a_Value;
                m_JustLate.m_fChangeModifier = 0.0f;
                m_Late.m_fChangeModifier = 0.0f;
                m_LateMiss.m_fChangeModifier = 0.0f;
            break;
        }

        ChangeRegionSizesForRespectiveModifiers();
    }

    /// <summary>
    /// Grows Perfect, JustEarly and Early by the given percent of their saved sizes, 10 by default.
    /// </summary>
    public void SetChangeTimingRegionsByPercentage(int a_PerfectRegionPerc = 10) {
        ChangeRegionIncreasingVolume(a_PerfectRegionPerc, eTimingChangeType.ChangePerfectNEarlyRegions);
    }

    /// <summary>
    /// With sets at levels 2 and 5, aLevel 3 picks the level-5 set, and so does aLevel 9, as the
    /// last set. With no sets, the tutorial set is used. Either way the sizes are rebuilt, which
    /// discards any earlier resizing.
    /// </summary>
    public void SetDifficultyWRTLvl(int aLevel) {
        bool bValueSet = false;

        foreach(CHitRegionValueSet set in m_lstOfHitRegionValuesSet) {
            if(aLevel <= set.m_iLevel) {
                bValueSet = true;
                m_CurrentValuesSet = set;
                break;
            }
        }

        if(!bValueSet) {
            if(m_lstOfHitRegionValuesSet.Count > 0) {
                m_CurrentValuesSet = m_lstOfHitRegionValuesSet[m_lstOfHitRegionValuesSet.Count - 1];
            }
            else {
                m_CurrentValuesSet = m_HitRegionValuesTutorial;
            }           
        }

        SetNewSizesForBoxes();
    }

    public void SetTutorialDifficulty() {
        m_CurrentValuesSet = m_HitRegionValuesTutorial;
        SetNewSizesForBoxes();
    }

    /// <summary>
    /// Resets every resizable zone from the current set's percentages. For example, a pitch of 20
    /// at 5 percent gives 1.
    /// </summary>
    public void SetNewSizesForBoxes() {
        // Reads the depth that the previous SetRegions wrote to the box, adds 10, and SetRegions
        // then writes that depth back.
        m_EarlyMissSize = m_EarlyMiss.m_BoxColliderTrigger.size.z + 10.0f;
        m_LateMissSize = m_LateMiss.m_BoxColliderTrigger.size.z + 10.0f;

        m_JustEarlySize = m_fLengthOfPitch * m_CurrentValuesSet.m_fJustEarlyPercentage / 100.0f;
        m_JustEarlySizeSave = m_JustEarlySize;

        m_EarlySize = m_fLengthOfPitch * m_CurrentValuesSet.m_fEarlyPercentage / 100.0f;
        m_EarlySizeSave = m_EarlySize;

        m_JustLateSize = m_fLengthOfPitch * m_CurrentValuesSet.m_fJustLatePercentage / 100.0f;
        m_JustLateSizeSave = m_JustLateSize;

        m_LateSize = m_fLengthOfPitch * m_CurrentValuesSet.m_fLatePercentage / 100.0f;
        m_LateSizeSave = m_LateSize;

        m_PerfectSize = m_fLengthOfPitch * m_CurrentValuesSet.m_fPerfectPercentage / 100.0f;
        m_PerfectSizeSave = m_PerfectSize;

        SetRegions();
    }

    /// <summary>
    /// Moves a share of saved Late into JustLate and a share of saved Early into JustEarly, so each
    /// pair's total stays fixed unless clamping at zero cuts in. With Late saved at 4 and 25
    /// percent, JustLate gains 1 and Late loses 1. A negative percentage moves size back.
    /// </summary>
    public void ChangeRegionSizesKeepingPhysicalVolumeConstant(int aPercentage) {
        float fPrecent = (float)aPercentage / 100.0f;
        m_JustLateSize += m_LateSizeSave * fPrecent;
        if(m_JustLateSize < 0.0f) {
            m_JustLateSize = 0.0f;
        }

        m_LateSize -= (m_LateSizeSave * fPrecent);
        if(m_LateSize < 0.0f) {
            m_LateSize = 0.0f;
        }

        m_JustEarlySize += m_EarlySizeSave * fPrecent;
        if(m_JustEarlySize < 0.0f) {
            m_JustEarlySize = 0.0f;
        }

        m_EarlySize -= m_EarlySizeSave * fPrecent;
        if(m_EarlySize < 0.0f) {
            m_EarlySize = 0.0f;
        }

        SetRegions();
    }

    /// <summary>
    /// Grows the zones by a percentage of their saved sizes; Perfect changes for
    /// PerfectNGoodRegionReduced and ChangePerfectNEarlyRegions, Early and JustEarly always. A
    /// negative percentage shrinks them, clamped at zero.
    /// </summary>
    public void ChangeRegionIncreasingVolume(int aPercentage, eTimingChangeType aType) {
        float fPrecent = (float)aPercentage / 100.0f;
        if(aType == eTimingChangeType.PerfectNGoodRegionReduced || aType == eTimingChangeType.ChangePerfectNEarlyRegions) {
            m_PerfectSize += m_PerfectSizeSave * fPrecent;
            if(m_PerfectSize < 0.0f) {
                m_PerfectSize = 0.0f;
            }
        }

        // With JustEarly saved at 2 and 50 percent, this adds 1. Applied twice it adds 2 in total,
        // since each step uses the saved size.
        m_JustEarlySize += m_JustEarlySizeSave * fPrecent;
        if(m_JustEarlySize < 0.0f) {
            m_JustEarlySize = 0.0f;
        }

        m_EarlySize += m_EarlySizeSave * fPrecent;
        if(m_EarlySize < 0.0f) {
            m_EarlySize = 0.0f;
        }

        SetRegions();
    }

    /// <summary>
    /// Adds each zone's modifier times its saved size, clamped at zero. The two miss zones are not
    /// resized here.
    /// </summary>
    private void ChangeRegionSizesForRespectiveModifiers() {
        m_PerfectSize += m_PerfectSizeSave * m_Perfect.m_fChangeModifier;
        if(m_PerfectSize < 0.0f) {
            m_PerfectSize = 0.0f;
        }

        m_LateSize += m_LateSizeSave * m_Late.m_fChangeModifier;
        if(m_LateSize < 0.0f) {
            m_LateSize = 0.0f;
        }

        m_JustLateSize += (m_JustLateSizeSave) * m_JustLate.m_fChangeModifier;
        if(m_JustLateSize < 0.0f) {
            m_JustLateSize = 0.0f;
        }

        m_EarlySize += m_EarlySizeSave * m_Early.m_fChangeModifier;
        if(m_EarlySize < 0.0f) {
            m_EarlySize = 0.0f;
        }

        m_JustEarlySize += (m_JustEarlySizeSave) * m_JustEarly.m_fChangeModifier;
        if(m_JustEarlySize < 0.0f) {
            m_JustEarlySize = 0.0f;
        }

        SetRegions();
    }
}

/// <summary>
/// One difficulty entry: the highest level it is chosen for, and each resizable zone's size as a
/// percent of pitch length.
/// </summary>
[Serializable]
public class CHitRegionValueSet {
    public int m_iLevel;
    public float m_fPerfectPercentage;
    public float m_fEarlyPercentage;
    public float m_fJustEarlyPercentage;
    public float m_fJustLatePercentage;
    public float m_fLatePercentage;
    public int m_LeastPerfectPercentage = 100;
    public int m_LeastEarlyPercentage = 100;
    public int m_LeastJustEarlyPercentage = 100;
    public int m_LeastJustLatePercentage = 100;
    public int m_LeastLatePercentage = 100;
}
