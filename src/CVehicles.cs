/*
 * A vehicle hit object. On collision it moves its parent to the animated bone, plays its "fall"
 * clip once, shows particles for 0.65 s and reports its type and position to the listener. After
 * m_timeToWaitInFallState seconds the parent returns to the origin and the looping "move" clip
 * restarts. Clip names are m_AnimationPrefix joined with "fall" or "move".
 */
using UnityEngine;
using System.Collections;

public class CVehicles : CHitObjectsBase
{
    public GameObject m_Particles;
    public GameObject m_Parent;
    public GameObject m_Bone;
    public string m_AnimationPrefix;

    public CTargets.eTargetType m_eType;

    public override void OnCollision()
    {
        base.OnCollision();
        // PlayAnimation runs before the listener call, so the reported position is the parent
        // after it has been moved to the bone.
        PlayAnimation();
        EnableParticleSystem();
        Listener.OnVehicleHit(m_eType, m_Parent.transform.position);
    }

    /// <summary>
    /// Seconds the fall clip is left to play before ResetAnimation switches back to the move loop.
    /// The default is 1.
    /// </summary>
    public float m_timeToWaitInFallState = 1f;

    public void EnableParticleSystem()
    {
        if (m_Particles != null)
        {
            m_Particles.gameObject.active = true;
            StartCoroutine(ResetParticle());
        }
    }

    public IEnumerator ResetParticle()
    {
        yield return new WaitForSeconds(0.65f);
        DisableParticleSystem();
   }

    public IEnumerator ResetAnimation()
    {
        yield return new WaitForSeconds(m_timeToWaitInFallState);
       IdleAmination();
   }

    void IdleAmination()
    {
        if (m_AnimationComponent != null)
        {
            // The parent is put back at the world origin before the looping move clip resumes.
            m_Parent.transform.position = Vector3.zero;
            m_AnimationComponent[m_AnimationPrefix + "move"].wrapMode = WrapMode.Loop;
            m_AnimationComponent[m_AnimationPrefix + "move"].layer = 0;
            m_AnimationComponent.Play(m_AnimationPrefix + "move");
        }
    }
    public void DisableParticleSystem()
    {
        if (m_Particles != null)
            m_Particles.gameObject.active = false;
    }

    public void PlayAnimation()
    {
        if (m_AnimationComponent != null)
        {
            // Copies the bone's world position onto the parent first, so the fall starts from
            // where the vehicle currently appears.
            m_Parent.transform.position = m_Bone.transform.position;
            m_AnimationComponent[m_AnimationPrefix + "fall"].wrapMode = WrapMode.Once;
            m_AnimationComponent[m_AnimationPrefix + "fall"].layer = 0;
            m_AnimationComponent.Play(m_AnimationPrefix + "fall");
            StartCoroutine(ResetAnimation());
        }
    }
}
