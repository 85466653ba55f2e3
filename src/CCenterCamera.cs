/*
 * Camera state that, on entry, puts the camera at one of eight fixed positions. The ring is chosen
 * by the distance the ball is expected to travel and the side is chosen at random; the choice and
 * distance are then shown on screen. When CGameData.s_CameraVariation is set, a random position is
 * picked instead and distance is ignored. Every frame the camera drifts upward, its FOV eases
 * toward m_TargetFOV, and it turns to follow the ball.
 */
using UnityEngine;

public class CCenterCamera : CCameraState
{
	public GameObject m_Ball;
	float m_DistanceToTravel;

	/// <summary>
	/// These are used as absolute camera positions. L entries have negative x and R entries
	/// positive x, and rings 1 to 4 move farther back and higher.
	/// </summary>
	Vector3 m_DistanceL1 = new Vector3(-20, 20, -5);
	Vector3 m_DistanceL2 = new Vector3(-35, 20, -10);
	Vector3 m_DistanceL3 = new Vector3(-55, 35, -35);
	Vector3 m_DistanceL4 = new Vector3(-55, 45, -65);

	Vector3 m_DistanceR1 = new Vector3(20, 20, -5);
	Vector3 m_DistanceR2 = new Vector3(35, 20, -10);
	Vector3 m_DistanceR3 = new Vector3(55, 35, -35);
	Vector3 m_DistanceR4 = new Vector3(55, 45, -65);

	/// <summary>
	/// Both fields are overwritten on every entry. Each distance branch targets 40, and the
	/// variation branch targets 60.
	/// </summary>
	float m_TargetFOV = 70;
	int m_CameraSpeed = 20;

	public string m_CameraName = string.Empty;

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
			m_Ball = _game.m_BallFSM.CurrentBall.gameObject;
		}

		// The distance is read once per entry; the placement does not change while the state
		// lasts.
		m_DistanceToTravel = GetFSM().ArcadeGameListener.GetDistanceToBeTravelled();

		// For Testing Camera Changes
		if(CGameData.s_CameraVariation == true)
		{
			GetFSM().UniqueCameraPosition = GetCameraEffect();
			m_TargetFOV = 60;
			m_CameraSpeed = 20;
			GetFSM().m_UCamera.fov = 70;
		}
		else
		{
			// Distance bands are: up to 30 uses ring 1, (30,70] ring 2, (70,140] ring 3, and above
			// 140 ring 4. For example, a distance of 85 with a left pick places the camera at
			// m_DistanceL3 and names it C_L3.
			if(m_DistanceToTravel <= 30)
			{
				if(GetCameraPos() == 1)
				{
					GetFSM().UniqueCameraPosition = m_DistanceL1;
					m_CameraName = "C_L1";
				}
				else
				{
					GetFSM().UniqueCameraPosition = m_DistanceR1;
					m_CameraName = "C_R1";
				}

				m_CameraSpeed = 20;
				m_TargetFOV = 40;
				GetFSM().m_UCamera.fov = 70;

			}
			else if(m_DistanceToTravel > 30 && m_DistanceToTravel <= 70)
			{
				if(GetCameraPos() == 1)
				{
					GetFSM().UniqueCameraPosition = m_DistanceL2;
					m_CameraName = "C_L2";
				}
				else
				{
					GetFSM().UniqueCameraPosition = m_DistanceR2;
					m_CameraName = "C_R2";
				}

				m_CameraSpeed = 20;
				m_TargetFOV = 40;
				GetFSM().m_UCamera.fov = 70;

			}
			else if(m_DistanceToTravel > 70 && m_DistanceToTravel <= 140)
			{
				if(GetCameraPos() == 1)
				{
					GetFSM().UniqueCameraPosition = m_DistanceL3;
					m_CameraName = "C_L3";
				}
				else
				{
					GetFSM().UniqueCameraPosition = m_DistanceR3;
					m_CameraName = "C_R3";
				}

				m_CameraSpeed = 20;
				m_TargetFOV = 40;
				GetFSM().m_UCamera.fov = 70;

			}
			else // beyond 140
			{
				if(GetCameraPos() == 1)
				{
					GetFSM().UniqueCameraPosition = m_DistanceL4;
					m_CameraName = "C_L4";
				}
				else
				{
					GetFSM().UniqueCameraPosition = m_DistanceR4;
					m_CameraName = "C_R4";
				}

				m_CameraSpeed = 20;
				m_TargetFOV = 40;
				GetFSM().m_UCamera.fov = 70;

			}
		}

		GetFSM().ArcadeGameListener.SetCameraNameOnScreen("Camera : " + m_CameraName + "\nDist : " + m_DistanceToTravel + "\n");

		// Snaps to face the ball; GameUpdate then eases the turn from here.
		GetFSM().UniqueCameraGameObject.transform.LookAt( new Vector3( m_Ball.transform.position.x, m_Ball.transform.position.y, m_Ball.transform.position.z ) );
	}

	Vector3 GetCameraEffect()
	{
		// Integer Random.Range excludes the maximum, so _rand is 1..49. L1 gets 5 values, L2
		// through R3 get six each, and R4 gets the remaining eight (42..49).
		int _rand = Random.Range(1, 50);
		
		if(_rand >= 1 && _rand < 6)
		{
			m_CameraName = "C_L1";
			return m_DistanceL1;
		}
		else if(_rand >= 6 && _rand < 12)
		{
			m_CameraName = "C_L2";
			return m_DistanceL2;
		}
		else if(_rand >= 12 && _rand < 18)
		{
			m_CameraName = "C_L3";
			return m_DistanceL3;
		}
		else if(_rand >= 18 && _rand < 24)
		{
			m_CameraName = "C_L4";
			return m_DistanceL4;
		}
		else if(_rand >= 24 && _rand < 30)
		{
			m_CameraName = "C_R1";
			return m_DistanceR1;
		}
		else if(_rand >= 30 && _rand < 36)
		{
			m_CameraName = "C_R2";
			return m_DistanceR2;
		}
		else if(_rand >= 36 && _rand < 42)
		{
			m_CameraName = "C_R3";
			return m_DistanceR3;
		}
		else
		{
			m_CameraName = "C_R4";
			return m_DistanceR4;
		}
	}
	
	int GetCameraPos()
	{
		// _rand is 1..9. Values 1–4 return the left side (1) and 5–9 the right (2), so right is
		// chosen 5 times in 9.
		int _rand = Random.Range(1, 10);

		if(_rand >= 1 && _rand < 5)
			return 1;
		else
		   return 2;
    }
	
	public override void GameUpdate(float _deltaTime)
	{
		base.GameUpdate(_deltaTime);

		// Eases toward a point 0.2 above the current position every frame, so the camera keeps
		// rising for as long as the state lasts.
		Vector3 _newPosition = iTween.Vector3Update( GetFSM().UniqueCameraPosition,  new Vector3( GetFSM().UniqueCameraPosition.x,GetFSM().UniqueCameraPosition.y + 0.2f,GetFSM().UniqueCameraPosition.z ), 2f);

		GetFSM().UniqueCameraPosition = _newPosition;

		// FOV starts at 70 on entry and eases toward m_TargetFOV at speed 1.
		float _OfFOV = iTween.FloatUpdate(GetFSM().m_UCamera.fov,m_TargetFOV,1.0f);
		GetFSM().m_UCamera.fov = _OfFOV;

		iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position,m_CameraSpeed);
	}
	
	
	public override void OnExit ()
	{
		base.OnExit();
	}
}
