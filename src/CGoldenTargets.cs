/*
 * Sets up a golden target from a CGoldenTargetsDataStructure. When the ball hits it, it plays the
 * base sound, shows particles briefly and tells Listener where the hit happened. Each LateUpdate
 * advances its back-and-forth movement and, on frames when Listener reports a camera change, turns
 * it toward the camera. SetValues must run first, because it fills the endpoints that MoveObject
 * swaps.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;
using System.Collections.Generic;

public class CGoldenTargets : CHitObjectsBase
{
    public GameObject m_Particles = null;

    public void SetValues(CGoldenTargetsDataStructure a_target)
    {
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
                    // When CGameData.s_MoveTrapsNTargets is set, SetToMove replaces the time and
                    // endpoint just copied from the data with random ones.
                    SetToMove();
                }
                break;
        }
        m_iScoreToAddOrPenalize   = a_target.m_iScoreToAddOrPenalize;
        m_iCoinsToAdd   = a_target.m_iCoinsToAdd;
        transform.position = m_vecPosition;
        transform.localScale = m_vecScale;
        transform.rotation = Quaternion.Euler(a_target.m_vecRot);        

    }

    
    public override void OnCollision()
    {
        base.OnCollision();
        EnableParticleSystem();
        Listener.OnGoldenTargetHit(m_vecPosition);
    }

    public void EnableParticleSystem()
    {
        if(m_Particles != null)
        {
            m_Particles.gameObject.active = true;
            // The particles are switched back off 0.65 seconds later by ResetParticle.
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
        if(m_Particles != null)
        {
            m_Particles.gameObject.active = false;
        }
    }

    void LateUpdate()
    {
        if (m_eBehaviourType == eHitObjectType.LinearMovement)
        {
            MoveObject();
        }

        if (Listener.IsCameraChanged() == false)
        {
            return;
        }
        Vector3 pos = GetCamera.transform.position;
        // Aiming at the camera's ground point tilts a target that sits above ground; zeroing the X
        // Euler angle afterwards removes that tilt and leaves only the turn about the vertical
        // axis.
        pos.y = 0;
        transform.LookAt(pos);
	    Vector3 vecRotation = transform.rotation.eulerAngles;
        vecRotation.x = 0;
        transform.rotation = Quaternion.Euler(vecRotation);
    }
}
