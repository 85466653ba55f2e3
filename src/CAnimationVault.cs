/*
 * On Awake, fills the shared batsman and bowler animation lists on CGameFSM.GameFSM with this
 * component's inspector-assigned entries, after nulling the clips of any entries already there and
 * clearing those lists. CShotAnimationBoxRelation pairs an animation with a box ID and off,
 * straight and leg side flags.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class CGameAnimation
{
    public AnimationClip m_AnimationClip;
    public CAnimationHandler.CharacterAnimation m_eAnimationType;

    public CGameAnimation(CAnimationHandler.CharacterAnimation a_eAnimationType, AnimationClip a_AnimationClip)
    {
        this.m_eAnimationType = a_eAnimationType;
        this.m_AnimationClip = a_AnimationClip;
    }
}

public class CAnimationVault : MonoBehaviour
{
    public List<CGameAnimation> m_BatsmanAnimations;
    public List<CGameAnimation> m_BowlerAnimations;

    #region
    CGameFSM GameFSM;
    #endregion
   

    void Awake()
    {
        if (GameFSM == null)
        {
            // CGameFSM.GameFSM must already be set when this runs, or RemoveAllAnimations throws
            // on the null reference.
            GameFSM = CGameFSM.GameFSM;
        }

        // Clearing first makes each vault replace the shared lists rather than append to them.
        RemoveAllAnimations();

        if (m_BatsmanAnimations != null)
        {
            foreach (CGameAnimation sBatsmanAnim in m_BatsmanAnimations)
            {
                // Entries are added by reference, so the shared list holds this component's own
                // objects.
                GameFSM.m_BatsmanAnimations.Add(sBatsmanAnim);
            }
        }

        if (m_BowlerAnimations != null)
        {
            foreach (CGameAnimation sBowlerAnim in m_BowlerAnimations)
            {
                GameFSM.m_BowlerAnimations.Add(sBowlerAnim);
            }
        }
    }

    void RemoveAllAnimations()
    {
        // Null lists are skipped; nulling clips changes the entry objects themselves, not only the
        // list.
        if (GameFSM.m_BatsmanAnimations != null && GameFSM.m_BatsmanAnimations.Count > 0)
        {
            foreach (CGameAnimation item in GameFSM.m_BatsmanAnimations)
            {
                item.m_AnimationClip = null;
            }
            GameFSM.m_BatsmanAnimations.Clear();
        }

        if (GameFSM.m_BowlerAnimations != null && GameFSM.m_BowlerAnimations.Count > 0)
        {
            foreach (CGameAnimation item in GameFSM.m_BowlerAnimations)
            {
                item.m_AnimationClip = null;
            }
            GameFSM.m_BowlerAnimations.Clear();
        }
    }
}

[System.Serializable]
public class CShotAnimationBoxRelation
{
    public CAnimationHandler.CharacterAnimation m_Animation;
    public int m_BoxID;

    public bool m_OffSide;
    public bool m_Straight;
    public bool m_LegSide;
}
