/*
 * Holds the data shared by character subclasses: an ID, an animation handler, a list of
 * animations, and attach points for the hands and the foot. On start it runs the base start and
 * then InitalizeAnimations. That method copies the handler's Animation into AnimationComponent and
 * points the handler back at this character. When no handler is assigned it only logs, and
 * AnimationComponent stays null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates a Base Character Class for Superstar and defines all the variables 
/// common to Bowler and Batsman Entities, bt using polymorphism (function overriding)
/// </summary>
[System.Serializable]
public class CCharacter : CGameCharacter
{
    //========================================================================================
    #region Variables

    public int m_iID;
    public CAnimationHandler m_AnimationHandler = null;
    /// <summary>
    /// Set only through the protected AnimationComponent setter, which InitalizeAnimations fills
    /// from the handler.
    /// </summary>
    private Animation m_animationComponent = null;
    public List<CGameAnimation> m_ListOFAnimation = null;
    public GameObject m_RightHandPosition = null;
    public GameObject m_LeftHandPosition = null;
    public GameObject m_FootPosition = null;

    #endregion
    //========================================================================================
    #region Properties

    public int CharacterID
    {
        set
        {
            m_iID = value;
        }
        get
        {
            return m_iID;
        }
    }

    public Animation AnimationComponent
    {
        get
        {
            return m_animationComponent;
        }

        // Protected, so only this class and its subclasses can replace the component.
        protected set
        {
            m_animationComponent = value;
        }
    }

    //========================================================================================

    protected override void OnStart()
    {
        base.OnStart();
        InitalizeAnimations();
    }
    public void InitalizeAnimations()
    {
        if (null != m_AnimationHandler)
        {
            AnimationComponent = m_AnimationHandler.m_Animation;
            m_AnimationHandler.m_Character = this;
        }
        else
        {
            LORROTEC.CLog.Add("Animation Handler is NULL for character");
        }
    }

    #endregion
}
