/*
 * Camera state that moves the FSM's shared unique camera to one of sixteen negative-x offsets,
 * labelled R_1xx, then keeps it aimed at the ball. On entry the offset is chosen at random if
 * CGameData.s_CameraVariation is set, and otherwise by the band of the listener's travel distance;
 * the name and distance go to the on-screen label. On each update the position drifts upward, the
 * field of view eases from 70 toward the entry target, and the camera turns toward the ball.
 * OnEnter must precede GameUpdate, which uses m_Ball.
 */
using System;
using UnityEngine;
public class CRightFirstCamera : CCameraState 
{
  /// <summary>
  /// Set from the current game's ball only while null, and kept across later entries.
  /// </summary>
  public GameObject m_Ball;
  private float m_DistanceToTravel;
  
  /// <summary>
  /// Four bands of four offsets. Bands 1 and 2 hold identical vectors in the same order, so a band
  /// 2 pick gives the same position as band 1.
  /// </summary>
  Vector3 m_Distance11 = new Vector3(-20,10,25);
  Vector3 m_Distance12 = new Vector3(-20,25,25);
  Vector3 m_Distance13 = new Vector3(-20,10,-25);
  Vector3 m_Distance14 = new Vector3(-20,25,-25);
  
  Vector3 m_Distance21 = new Vector3(-20,10,25);
  Vector3 m_Distance22 = new Vector3(-20,25,25);
  Vector3 m_Distance23 = new Vector3(-20,10,-25);
  Vector3 m_Distance24 = new Vector3(-20,25,-25);
  
  Vector3 m_Distance31 = new Vector3(-45,10,50);
  Vector3 m_Distance32 = new Vector3(-45,25,50);
  Vector3 m_Distance33 = new Vector3(-45,10,-50);
  Vector3 m_Distance34 = new Vector3(-45,25,-50);
  
  Vector3 m_Distance41= new Vector3(-57,19,60);
  Vector3 m_Distance42= new Vector3(-57,35,60);
  Vector3 m_Distance43= new Vector3(-57,19,-60);
  Vector3 m_Distance44= new Vector3(-57,35,-60);
  
  private float m_TargetFOV = 70;
  private int m_CameraSpeed = 20;
  public string m_CameraName = string.Empty;
  public override void Init() 
  {
    base.Init();
  }
  
  
  public override void OnEnter()
  {
    base.OnEnter();
  
    if (m_Ball == null)
    {
      // The cast throws if the current game FSM state is not a CGame.
      CGame game = (CGame)SuperstarGameFSM.CurrentState;
      m_Ball = game.m_BallFSM.CurrentBall.gameObject;
    }
    
    
    m_DistanceToTravel = GetFSM().ArcadeGameListener.GetDistanceToBeTravelled();
    
    if(CGameData.s_CameraVariation)
    {
      GetFSM().UniqueCameraPosition = GetCameraEffect();
      m_TargetFOV = 60;
      m_CameraSpeed = 20;
      GetFSM().m_UCamera.fov = 70f;
    }
    else 
    {
      // Inclusive upper edges: 30 selects band 1, 70 band 2 and 140 band 3. Greater distances use
      // band 4 with a target FOV of 15.
      if(m_DistanceToTravel <= 30.0f)
      {
        GetFSM().UniqueCameraPosition = m_Distance11;      
        m_CameraName = "R_111";
        m_CameraSpeed = 20;
        m_TargetFOV = 20;
        GetFSM().m_UCamera.fov = 70f;
      }
      else if(m_DistanceToTravel > 30 && m_DistanceToTravel <= 70.0f)
      {
        GetFSM().UniqueCameraPosition = m_Distance21;
        m_CameraName = "R_121";
        m_CameraSpeed = 20;
        m_TargetFOV = 20;
        GetFSM().m_UCamera.fov = 70f;
      }
      else if(m_DistanceToTravel > 70 && m_DistanceToTravel <= 140.0f)
      {
        GetFSM().UniqueCameraPosition = m_Distance31;
        m_CameraName = "R_131";
        m_CameraSpeed = 20;
        m_TargetFOV = 20;
        GetFSM().m_UCamera.fov = 70f;
      }
      else 
      {
        GetFSM().UniqueCameraPosition = m_Distance41;
        m_CameraName = "R_141";
        m_CameraSpeed = 20;
        m_TargetFOV = 15;
        GetFSM().m_UCamera.fov = 70f;
      }
    }
    
    
    GetFSM().ArcadeGameListener.SetCameraNameOnScreen("Camera : " + m_CameraName + "\nDist : " + m_DistanceToTravel +"\n");
    // Snaps the aim onto the ball at once, before the eased LookUpdate takes over.
    GetFSM().UniqueCameraGameObject.transform.LookAt(m_Ball.transform.position);
  }
  
  private Vector3 GetCameraEffect()
  {
    // Range(1, 100) gives 1 to 99. The buckets are 6 wide, except 1-5 and 90-94 at 5 wide. Values
    // 95-99 use the fallback, so R_111 has 10 of the 99 outcomes.
    int iRandomValue = UnityEngine.Random.Range(1, 100);  
    
    if(iRandomValue >= 1 && iRandomValue < 6)
    {
      m_CameraName = "R_111";
      return m_Distance11;
    }      
    else if (iRandomValue >= 6 && iRandomValue < 12)
    {
      m_CameraName = "R_112";
      return m_Distance12;
    }
    else if (iRandomValue >= 12 && iRandomValue < 18)
    {
      m_CameraName = "R_113";
      return m_Distance13;
    }
    else if (iRandomValue >= 18 && iRandomValue < 24)
    {
      m_CameraName = "R_114";
      return m_Distance14;
    }
    else if (iRandomValue >= 24 && iRandomValue < 30)
    {
      m_CameraName = "R_121";
      return m_Distance21;
    }      
    else if (iRandomValue >= 30 && iRandomValue < 36)
    {
      m_CameraName = "R_122";
      return m_Distance22;
    }      
    else if (iRandomValue >= 36 && iRandomValue < 42)
    {
      m_CameraName = "R_123";
      return m_Distance23;
    }      
    else if (iRandomValue >= 42 && iRandomValue < 48)
    {
      m_CameraName = "R_124";
      return m_Distance24;
    }      
    else if (iRandomValue >= 48 && iRandomValue < 54)
    {
      m_CameraName = "R_131";
      return m_Distance31;
    }      
    else if (iRandomValue >= 54 && iRandomValue < 60)
    {
      m_CameraName = "R_132";
      return m_Distance32;
    }      
    else if (iRandomValue >= 60 && iRandomValue < 66)
    {
      m_CameraName = "R_133";
      return m_Distance33;
    }      
    else if (iRandomValue >= 66 && iRandomValue < 72)
    {
      m_CameraName = "R_134";
      return m_Distance34;
    }      
    else if (iRandomValue >= 72 && iRandomValue < 78)
    {
      m_CameraName = "R_141";
      return m_Distance41;
    }      
    else if (iRandomValue >= 78 && iRandomValue < 84)
    {
      m_CameraName = "R_142";
      return m_Distance42;
    }      
    else if (iRandomValue >= 84 && iRandomValue < 90)
    {
      m_CameraName = "R_143";
      return m_Distance43;
    }      
    else if (iRandomValue >= 90 && iRandomValue < 95)
    {
      m_CameraName = "R_144";
      return m_Distance44;
    }      
    
    m_CameraName = "R_111";
    return m_Distance11;
  }
  
  public override void GameUpdate(float a_fDeltaTime)
  {
    base.GameUpdate(a_fDeltaTime);
    
    RegularCameraTweening();
  }
  
  private void RegularCameraTweening()
  {    
    // The target sits 0.2 above the stored position and is recomputed on each call, so the camera
    // rises steadily while this state lasts.
    Vector3 m_Position = iTween.Vector3Update(GetFSM().UniqueCameraPosition, new Vector3(GetFSM().UniqueCameraPosition.x, GetFSM().UniqueCameraPosition.y + 0.2f, 
                                                                                          GetFSM().UniqueCameraPosition.z), 2f);
    
    GetFSM().UniqueCameraPosition = m_Position;
    
    // Eases the FOV toward m_TargetFOV, for example from 70 down to 20 for a short distance.
    float m_NewFOV = iTween.FloatUpdate(GetFSM().m_UCamera.fov, m_TargetFOV, 1f);
    GetFSM().m_UCamera.fov = m_NewFOV;
    
    // Turns toward the ball at m_CameraSpeed, which every entry branch sets to 20.
    iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position, m_CameraSpeed);
  }
  
  public override void OnExit()
  {
    base.OnExit();
  }
}
