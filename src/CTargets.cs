/*
 * Sets up a bonus target from a CTargetsDataStructure and handles its hit. A hit plays a sound,
 * the hit then idle animation and a short particle burst, and reports the target's type, position,
 * score and coins to Listener. Each LateUpdate advances linear movement and, unless the target is
 * at Outer depth, turns it toward the camera's ground point. DoTransitionAnimation holds the
 * transition clip frozen before letting it play.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;
using System.Collections.Generic;

public class CTargets : CHitObjectsBase
{
    private Transform m_transform;
    private Transform m_cameraTrasform;
    public enum eTargetType { BonusScore = 0, BonusWicket = 1, BonusTime = 2, PowerUpType = 3, None = 4 }
    public GameObject m_Particles = null;

    public CTargets.eTargetType m_eType = eTargetType.BonusScore;
    public float m_fAnimationW8Time = 1.02f; //seconds.


    void Awake()
    {
        // Cached here because LateUpdate uses m_transform every frame.
        m_transform = transform;
        if (m_effectObject != null)
        {
            m_effectObject.SetActiveRecursively(false);
        }
        if (m_Particles != null)
        {
            m_Particles.SetActiveRecursively(false);
        }
        
    }

    public void SetValues(CTargetsDataStructure a_target)
    {
        m_eType = a_target.m_eType;
        m_vecPosition = a_target.m_vecPosition;
        m_eBehaviourType = a_target.m_eBehaviourType;
        m_vecScale = a_target.m_vecScale;

        switch (m_eBehaviourType)
        {
            case eHitObjectType.Static:
                {

                }
                break;
            case eHitObjectType.LinearMovement:
                {
                    m_TimeToMove = a_target.m_TimeToMove;
                    m_vecMoveToPosition = a_target.m_vecMoveToPosition;                    
                }
                break;
        }
        // SetToMove runs for every type except BonusTime, Static ones included, but only
        // LinearMovement targets actually move in LateUpdate.
        if (m_eType != eTargetType.BonusTime)
        {
            SetToMove();
        }
        m_iScoreToAddOrPenalize = a_target.m_iScoreToAddOrPenalize;
        m_iCoinsToAdd = a_target.m_iCoinsToAdd;
        transform.position = m_vecPosition;
        transform.localScale = m_vecScale;  
  	    transform.rotation = Quaternion.Euler(a_target.m_vecRot);        

    }

    
    public override void OnCollision()
    {
        base.OnCollision();
        PlayAnimation(m_strHitAnimation, m_strIdleAnimation);
        EnableParticleSystem();
        // Without a sound source, the global power-up sound plays instead.
        if (m_SoundSource != null)
        {
            m_SoundSource.Play();
        }
        else
        {
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.global_powerup_sound);
        }
        Listener.OnTargetHit(m_eType, m_vecPosition, m_iScoreToAddOrPenalize,m_iCoinsToAdd);
    }

    public void EnableParticleSystem()
    {
        if (m_Particles != null)
        {
            m_Particles.SetActiveRecursively(true);
            StartCoroutine(ResetParticle());
        }
    }

    public IEnumerator ResetParticle()
    {
        yield return new WaitForSeconds(0.65f);
        DisableParticleSystem();
    }

    public void DisableParticleSystem()
    {
        if (m_Particles != null)
        {
            m_Particles.SetActiveRecursively(false);
        }
    }

    void LateUpdate()
    {
        if (m_eBehaviourType == eHitObjectType.LinearMovement)
        {
            MoveObject();
        }
        if (m_eHitObjectDepth == CTrapsTargetManager.eHitObjectsDepth.Outer)
        {
            return;
        }
        // The camera transform is looked up once; while GetCamera is null, the turn is skipped and
        // retried on the next frame.
        if (m_cameraTrasform == null)
        {
            if (GetCamera == null)
            {   
                return;
            }
            else
                m_cameraTrasform = GetCamera.transform;
        }
        Vector3 pos = m_cameraTrasform.position;
        // Looking at the camera position flattened to y = 0 tilts a target that sits above ground;
        // here that tilt is kept.
        pos.y = 0;
        m_transform.LookAt(pos);                
    }

    public override void TrajectoryIntersecting()
    {
        base.TrajectoryIntersecting();
    }

    public override void TrajectoryNotIntersecting()
    {
        base.TrajectoryNotIntersecting();
    }


    public void OnTranstionAnimationBegin()
    {
    }
        
    public void DoTransitionAnimation()
    { 
        if(m_strTransition != null)
        {
            StartCoroutine(AnimaitonCoRoutine());    
        }
    }

    /// <summary>
    /// Starts the transition clip at speed 0, so it holds its first frame for m_fAnimationW8Time
    /// seconds (1.02 by default), then lets it play at normal speed; m_AnimationComponent must be
    /// set.
    /// </summary>
    IEnumerator AnimaitonCoRoutine()
    {
        m_AnimationComponent[m_strTransition].wrapMode = WrapMode.Once;
        m_AnimationComponent[m_strTransition].layer = 0;
        m_AnimationComponent.CrossFade(m_strTransition);
        m_AnimationComponent[m_strTransition].speed = 0;
        yield return new WaitForSeconds(m_fAnimationW8Time);
        m_AnimationComponent[m_strTransition].speed = 1;
    }

    void OnDestroy()
    {
        // Stops any particle reset or transition coroutine still waiting when the target is
        // destroyed.
        StopAllCoroutines();
    }
}
