using UnityEngine;

/// <summary>
/// The ball: a rigidbody with a sphere collider, its look (CBallModel), trail and shadow. Its FSM
/// creates it, starts it and updates it. It turns ground contact into the FSM's OnGround state:
/// while the ball flies, a ball falling to the ground height has landed and rests on it. In any
/// other state the ground holds it up (a landed ball rolls on).
/// </summary>
public class CBall : CGameBehaviour
{
	public CBallFSM m_BallFSM;
	public CBallModel m_BallModel;
	public GameObject m_Trail;
	public GameObject m_Shadow;

	/// <summary>
	/// Height of the ball's centre where it touches the ground.
	/// </summary>
	public float m_fGroundHeight = 0.0f;

	[HideInInspector]
	public Transform m_BallTransform;
	[HideInInspector]
	public Vector3 m_BallPosition;
	[HideInInspector]
	public Rigidbody m_rigidBody;

	private SphereCollider m_BallCollider;
	private float m_fAlpha = 1.0f;

	public SphereCollider BallCollider
	{
		get { return m_BallCollider; }
		set { m_BallCollider = value; }
	}

	protected override void OnStart()
	{
		base.OnStart();
		m_BallTransform = transform;
		m_rigidBody = GetComponent<Rigidbody>();
		m_BallPosition = m_BallTransform.position;
	}

	/// <summary>
	/// Keeps m_BallPosition on the ball, so a second ball can start from where this one is.
	/// </summary>
	protected override void OnGameUpdate(float a_fDeltaTime)
	{
		base.OnGameUpdate(a_fDeltaTime);
		m_BallPosition = transform.position;
	}

	/// <summary>
	/// The ground test runs on the physics step, as a collision would.
	/// </summary>
	void FixedUpdate()
	{
		if (m_BallFSM == null || m_rigidBody == null || m_BallFSM.CurrentState == null)
		{
			return;
		}
		if (transform.position.y <= m_fGroundHeight && m_rigidBody.velocity.y < 0.0f)
		{
			Vector3 l_vecPosition = transform.position;
			l_vecPosition.y = m_fGroundHeight;
			transform.position = l_vecPosition;
			if (m_BallFSM.CurrentState.TransitionEvent == CBallState.StateEvents.Projectile)
			{
				m_BallFSM.TransitionTo(CBallState.StateEvents.OnGround);
			}
			else
			{
				m_rigidBody.velocity = new Vector3(m_rigidBody.velocity.x, 0.0f, m_rigidBody.velocity.z);
			}
		}
	}

	public void ToggleTrail(bool a_bShow)
	{
		if (m_Trail != null)
		{
			m_Trail.active = a_bShow;
		}
	}

	public void ToggleShadow(bool a_bShow)
	{
		if (m_Shadow != null)
		{
			m_Shadow.active = a_bShow;
		}
	}

	public void ChangeBallMaterialAlpha(float a_fAlpha)
	{
		m_fAlpha = a_fAlpha;
		m_BallModel.ChangeBallMaterialAlpha(a_fAlpha);
	}

	/// <summary>
	/// Fades to invisible over a_fTime seconds (an invisible delivery); iTween.Stop on the ball
	/// ends it.
	/// </summary>
	public void FadeOutBall(float a_fTime)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fAlpha, "to", 0.0f, "time", a_fTime, "easetype", iTween.EaseType.linear,
			"onupdate", "ChangeBallMaterialAlpha"));
	}

	public void FadeInBall(float a_fTime)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fAlpha, "to", 1.0f, "time", a_fTime, "easetype", iTween.EaseType.linear,
			"onupdate", "ChangeBallMaterialAlpha"));
	}

	public void HideBall()
	{
		m_BallModel.gameObject.active = false;
		ToggleTrail(false);
		ToggleShadow(false);
	}

	public void ShowBall()
	{
		m_BallModel.gameObject.active = true;
		ToggleShadow(true);
	}

	/// <summary>
	/// Stops the ball and takes gravity off, so a flight leg or the hand moves it from rest. Held
	/// (in the hand, or removed) also stops its spin; a bounce keeps it.
	/// </summary>
	public void ResetBallRigidBodyProperties(bool a_bHeld)
	{
		Rigidbody l_Body = GetComponent<Rigidbody>();
		l_Body.velocity = Vector3.zero;
		l_Body.useGravity = false;
		if (a_bHeld)
		{
			l_Body.angularVelocity = Vector3.zero;
		}
	}
}
