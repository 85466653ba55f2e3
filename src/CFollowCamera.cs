/*
 * Camera state that moves the camera after the current ball and keeps it turned toward the ball.
 * Once the camera is more than 200 units from the origin horizontally, it hands over to
 * LookAtCamera. If no ball can be found on entry, it goes back to Idle.
 */
using UnityEngine;

public class CFollowCamera : CCameraState
{
	public GameObject m_Ball;
	private Transform m_BallTransform;

	
	
	public override void Init ()
	{
		base.Init();
	}
	
	public override void OnEnter ()
	{
		base.OnEnter();
		if(m_Ball==null)
		{
			CGame _game = (CGame)SuperstarGameFSM.CurrentState;
			if(_game.m_BallFSM != null && _game.m_BallFSM.CurrentBall != null )
			{
				m_Ball = _game.m_BallFSM.CurrentBall.gameObject;
				m_BallTransform = m_Ball.transform;
			}
			else
			{
				// Idle becomes current before this OnEnter returns, and m_BallTransform is left
				// unset.
				TransitionTo(CCameraState.StateEvents.Idle);
			}
		}
		else
		{
			m_BallTransform = m_Ball.transform;
		}
	}
	
	public override void GameUpdate(float _deltaTime)
	{
		base.GameUpdate(_deltaTime);
		// Moves part of the way toward the ball each frame at iTween speed 1.
		Vector3 _newPosition = iTween.Vector3Update( GetFSM().UniqueCameraPosition, m_BallTransform.position, 1f);
		GetFSM().UniqueCameraPosition = _newPosition;
		// y is zeroed only in the copy, after the camera has been moved, so only horizontal
		// distance from the origin is tested.
		_newPosition.y= 0;
		if(_newPosition.magnitude>200)
		{
			GetFSM().ChangeState(CCameraState.StateEvents.LookAtCamera);
		}
		iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position,20);
	}
		
	
	public override void OnExit ()
	{
		base.OnExit();
	}
}
