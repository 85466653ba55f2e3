/*
 * A trap placed from pattern data and reported to the game listener when the ball hits it. The
 * manager calls SetValues once after spawning; it copies position, scale, rotation, movement and
 * scoring from the data, and starts movement for non-outer traps. A hit plays the hit animation,
 * shows the particles for a short time, and sends type, position, depth, score and coins to the
 * listener. Each frame, traps that are not outer turn to face the camera.
 */
using UnityEngine;
using System.Collections;

public class CTraps : CHitObjectsBase
{
	/// <summary>
	/// Cached in Awake so LateUpdate can rotate without looking up transform each frame.
	/// </summary>
	Transform m_transform;
	/// <summary>
	/// Found lazily in LateUpdate, because the camera may not exist yet when the trap spawns.
	/// </summary>
	Transform m_cameraTrasform;
	public GameObject m_Particles;

	public enum eTrapType
	{
		WicketPenalty,
		ScorePenalty
	}

	public eTrapType m_eType;

	// Use this for initialization
	void Awake ()
	{
		// Both effect objects start hidden, so they only appear after a hit.
		m_transform = transform;

		if(m_effectObject!=null)
			m_effectObject.SetActiveRecursively( false );

		if(m_Particles!=null)
			m_Particles.SetActiveRecursively( false );
	}

	public void SetValues( CTrapsDataStructure a_traps )
	{
		m_eType = a_traps.m_eType;

		m_vecPosition = a_traps.m_vecPosition;
		m_eBehaviourType = a_traps.m_eBehaviourType;
		m_vecScale = a_traps.m_vecScale;
		m_eHitObjectDepth = a_traps.m_eHitObjectDepth;

		// Only linearly moving traps need a travel time and a destination; static traps keep
		// whatever movement values they already had.
		switch( m_eBehaviourType )
		{
			case eHitObjectType.Static:
			{
				break;
			}
			case eHitObjectType.LinearMovement:
			{
				m_TimeToMove = a_traps.m_TimeToMove;
				m_vecMoveToPosition = a_traps.m_vecMoveToPosition;
				break;
			}
		}

		// Outer traps are never started with SetToMove.
		if( m_eHitObjectDepth != CTrapsTargetManager.eHitObjectsDepth.Outer )
		{
			SetToMove();
		}

		//for the extra added targets
		m_iScoreToAddOrPenalize = a_traps.m_iScoreToAddOrPenalize;
		m_iCoinsToAdd = a_traps.m_iCoinsToAdd;


		transform.position = m_vecPosition;
		transform.localScale = m_vecScale;
		transform.rotation = Quaternion.Euler( a_traps.m_vecRot );
	}

	public override void OnCollision()
	{
		base.OnCollision();
		PlayAnimation( m_strHitAnimation, m_strIdleAnimation );

		switch( m_eHitObjectDepth )
		{
			// Outer traps move their particles to the ball's position so the burst appears where
			// the ball struck, and show them for 0.5 s instead of 0.65 s.
			case CTrapsTargetManager.eHitObjectsDepth.Outer:
			{
				if( m_Particles != null )
				{
					m_Particles.gameObject.transform.position = BallCollider.gameObject.transform.position;
				}

				EnableParticleSystem( 0.5f );
				break;
			}
			default:
			{
				EnableParticleSystem( 0.65f );
				break;
			}
		}

		Listener.OnTrapHit( m_eType, m_vecPosition, m_eHitObjectDepth, m_iScoreToAddOrPenalize, m_iCoinsToAdd );
	}

	public void EnableParticleSystem( float aFloat )
	{
		if(m_Particles!=null)
		{
			m_Particles.SetActiveRecursively( true );
			// The coroutine hides the particles again after aFloat seconds.
			StartCoroutine( ResetParticle( aFloat ) );
		}
	}
	
	public IEnumerator ResetParticle( float aFloat )
	{
		yield return new WaitForSeconds( aFloat );
		DisableParticleSystem();
	}
	
	public void DisableParticleSystem()
	{
		if(m_Particles!=null)
			m_Particles.SetActiveRecursively( false );
	}

	void LateUpdate()
	{
		if( m_eBehaviourType == eHitObjectType.LinearMovement )
		{
			MoveObject();
		}

		// Outer traps skip the camera turn. For the rest, the camera position is dropped to y = 0.
		// Inner and mid traps are placed at y = 0, so they turn only around the vertical axis.
		if( m_eHitObjectDepth == CTrapsTargetManager.eHitObjectsDepth.Outer )
			return;

		if( m_cameraTrasform == null )
		{
			// If no camera is available yet, the turn is skipped and tried again next frame.
			if( GetCamera == null )
				return;

			m_cameraTrasform = GetCamera.transform;
		}

		Vector3 lvec3Cam = m_cameraTrasform.position;
		lvec3Cam.y = 0;
		m_transform.LookAt( lvec3Cam );
	}

	public override void TrajectoryIntersecting()
	{
		base.TrajectoryIntersecting();
	}

	public override void TrajectoryNotIntersecting()
	{
		base.TrajectoryNotIntersecting();
	}

    public void OnTransitionAnimationComplete()
    {
        Destroy(this.gameObject);
    }

    public void DoTransitionAnimation()
    {
        // Plays the transition clip once on layer 0, cross-fading from whatever is playing. The
        // manager calls this when a trap becomes a target.
        if (m_strTransition != null)
        {
            m_AnimationComponent[m_strTransition].wrapMode = WrapMode.Once;
            m_AnimationComponent[m_strTransition].layer = 0;
            m_AnimationComponent.CrossFade(m_strTransition);
        }
    }
}
