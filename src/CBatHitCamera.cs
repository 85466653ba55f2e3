/*
 * Camera state that finds the current ball on entry if none is assigned, puts the camera at a
 * fixed point aimed at the ball, and then turns the camera toward the ball every frame. On entry
 * it reads the FSM's m_fAngleHit to choose where the camera goes, so that value must be set before
 * this state is entered. On exit it stops iTween on both this object and the camera.
 */
using UnityEngine;

public class CBatHitCamera : CCameraState
{
	public GameObject m_Ball;

	Vector3 m_vecCameraPos1 = new Vector3(0,19,50);
	Vector3 m_vecCameraPosRightStatic = new Vector3(-50,8,4);

	public override void Init ()
	{
		base.Init();
	}
	
	public override void OnEnter ()
	{
		base.OnEnter();
		// The ball is fetched from the current game state only when m_Ball is empty, so later
		// entries reuse the ball found first.
		if(m_Ball==null)
		{
			CGame _game = (CGame)SuperstarGameFSM.CurrentState;
			m_Ball = _game.m_BallFSM.CurrentBall.gameObject;
		}

		GetFSM().UniqueCameraPosition = m_vecCameraPos1;
		
		GetFSM().UniqueCameraGameObject.transform.LookAt( new Vector3( m_Ball.transform.position.x, m_Ball.transform.position.y, m_Ball.transform.position.z ) );
		GetFSM().m_UCamera.fov = 45;
		float _Angle=GetFSM().m_fAngleHit;

		// Both angle ranges, (0,180] and (180,360], choose the same static point. An angle of 0,
		// or one outside 0..360, keeps m_vecCameraPos1.
		if(_Angle>0 && _Angle<=180)
		{
			GetFSM().UniqueCameraPosition = m_vecCameraPosRightStatic;
			GetFSM().UniqueCameraGameObject.transform.LookAt( new Vector3( m_Ball.transform.position.x, m_Ball.transform.position.y, m_Ball.transform.position.z ) );
		}
		else if(_Angle>180 && _Angle<=360)
		{
			GetFSM().UniqueCameraPosition = m_vecCameraPosRightStatic;
			GetFSM().UniqueCameraGameObject.transform.LookAt( new Vector3( m_Ball.transform.position.x, m_Ball.transform.position.y, m_Ball.transform.position.z ) );
		}
	}
	
	public override void GameUpdate(float _deltaTime)
	{
		base.GameUpdate(_deltaTime);

		// Eases the camera's facing toward the ball at iTween speed 5. This relies on m_Ball
		// having been set in OnEnter.
		iTween.LookUpdate(GetFSM().UniqueCameraGameObject, new Vector3( m_Ball.transform.position.x, m_Ball.transform.position.y, m_Ball.transform.position.z ),5 );

	}
	
	
	public override void OnExit ()
	{
		iTween.Stop(gameObject);
		iTween.Stop(GetFSM().UniqueCameraGameObject);
		base.OnExit();
	}

	public void UpdateCameraFOV(float _FOV)
	{
		GetFSM().m_UCamera.fov=_FOV;
	}

}
