/*
 * Base component for hit objects such as CTargets and CGoldenTargets. It keeps the placement,
 * movement and reward data that subclasses copy in. It gets the ball collider and camera lazily
 * through the IHitObjects Listener and fires OnCollision when the ball enters its trigger.
 * Subclasses override OnCollision to add their own effects and call MoveObject each frame for
 * linear movement. A static flag shared by all instances lets only one hit register until it is
 * cleared.
 */
using UnityEngine;
using LORROTEC;
using System;

[System.Serializable]
public class CHitObjectsBase : CGameBehaviour
{
    /// <summary>
    /// Static, so one ball hit on any hit object blocks OnCollision on every other instance for as
    /// long as it stays true.
    /// </summary>
    public static bool m_bBallCollidedSphere = false;
    public Animation m_AnimationComponent = null;
    public Rigidbody m_rigidBody = null;

    private IHitObjects m_Listerner;
    private Collider    m_ballCollider = null;
    private Camera      m_camera = null;
   
    public enum eHitObjectType { Static, LinearMovement }
    public eHitObjectType m_eBehaviourType = eHitObjectType.Static;
    public Vector3 m_vecPosition = Vector3.zero;
    public Vector3 m_vecMoveToPosition = Vector3.zero;
    public float m_TimeToMove = 0.0f;
    public CTrapsTargetManager.eHitObjectsDepth m_eHitObjectDepth;
    public Vector3 m_vecScale = Vector3.zero;
    public AudioSource m_SoundSource = null;
    public string m_strIdleAnimation = null;
    public string m_strHitAnimation = null;
    public string m_strTransition = null;
    public bool m_bMoving = false;
    public int m_iScoreToAddOrPenalize = 100;
    public int m_iCoinsToAdd = 0;

    // for trajectory effects
    public GameObject m_effectObject = null;
    public Transform m_effectTransform = null;


    public IHitObjects Listener
    {
        get
        {
            return m_Listerner;
        }
        set
        {
            m_Listerner = value;
        }
    }

    public Collider BallCollider
    {
        get
        {
            // The collider is cached after the first lookup; if no Listener was set, the current
            // game mode from CGameFSM becomes the Listener and is kept.
            if (m_ballCollider == null)
            {
                if (Listener == null)
                 {
                     Listener = CGameFSM.GameFSM.GetCurrentGameMode();
                 } 
                m_ballCollider = Listener.GetBallColliderForHitObjects();
            }
            return m_ballCollider;
        }
    }

    public Camera GetCamera
    {
        get
        {
            // Cached from Listener on first use; unlike BallCollider, this getter does not fill in
            // a missing Listener.
            if (m_camera == null)
            {
                m_camera = Listener.GetCamera();
            }
            return m_camera;
        }
    }

    private void OnTriggerEnter(Collider a_Object)
    {
        if ((BallCollider == a_Object) && (m_bBallCollidedSphere == false))
        {
            // A ball still held in hand does not count as a hit.
            if (Listener.CurrentBallState() != CBallState.StateEvents.InHand)
            {
                OnCollision();
                m_bBallCollidedSphere = true;
            }
        }
    }

    private void OnGroundCollision()
    {
        m_rigidBody.useGravity = false;
        m_rigidBody.velocity = Vector3.zero;
        m_rigidBody.angularVelocity = Vector3.zero;
    }

    public virtual void OnCollision()
    {
        if (m_SoundSource != null)
        {
            m_SoundSource.Play();
        }
    }

    /// <summary>
    /// Plays aStr1 once, then queues aStr2 to loop with a 0.2 second fade after the other clips
    /// finish; an empty string skips that clip.
    /// </summary>
    public void PlayAnimation(string aStr1, string aStr2)
    {
        if (m_AnimationComponent != null)
        {
            if (aStr1 != string.Empty)
            {

                m_AnimationComponent[aStr1].wrapMode = WrapMode.Once;
                m_AnimationComponent[aStr1].layer = 0;
                m_AnimationComponent.CrossFade(aStr1);
            }
            if (aStr2 != string.Empty)
            {

                m_AnimationComponent[aStr2].wrapMode = WrapMode.Loop;
                m_AnimationComponent[aStr2].layer = 0;
                m_AnimationComponent.CrossFadeQueued(aStr2, 0.2f, QueueMode.CompleteOthers);
            }
        }
    }

    public void SetToMove()
    {
        if (CGameData.s_MoveTrapsNTargets)
        {
            // Next(5, 10) gives a whole number of seconds from 5 to 9. The endpoint is 30 to 49
            // units along X on either side of the start, and these replace any values taken from
            // the XML.
            m_TimeToMove = CGame.s_random.Next(5, 10);
            if (CGame.s_random.Next() % 2 == 0)
			{
				m_vecMoveToPosition = m_vecPosition + new Vector3(CGame.s_random.Next(30, 50),0,0);
			}
			else
			{
				m_vecMoveToPosition = m_vecPosition - new Vector3(CGame.s_random.Next(30, 50),0,0);
			}
		    m_bMoving = true;
        }
    }
	
	public void MoveObject()
	{
		iTween.MoveUpdate(gameObject,iTween.Hash("time",m_TimeToMove,"position",m_vecMoveToPosition));
		// Within 2 units of the endpoint the two ends swap, so the object travels back and forth;
		// e.g. moving from (0,0,0) toward (40,0,0), reaching (38.5,0,0) turns it back toward
		// (0,0,0).
		if(Vector3.Distance(m_vecMoveToPosition,gameObject.transform.position) < 2.0f)
		{ 
			Vector3 vecTempPos = m_vecPosition;
			m_vecPosition = m_vecMoveToPosition;
			
			m_vecMoveToPosition = vecTempPos;
		}
	}
	
    public virtual void TrajectoryNotIntersecting()
    {
        // The effect object is toggled only when its state differs, so calling this every frame
        // changes nothing after the first call.
        if (m_effectObject != null)
        {
            if(m_effectObject.active == true)
                m_effectObject.SetActiveRecursively(false);
        }
    }
   
    public virtual void TrajectoryIntersecting()
    {
        if (m_effectObject != null)
        {
            if (m_effectObject.active == false)
            {
                m_effectObject.SetActiveRecursively(true);
            }
        }
    }                
}
