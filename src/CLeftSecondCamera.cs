/*
 * Camera state that moves the FSM's shared unique camera to one of sixteen positive-x offsets,
 * labelled L_2xx, and keeps it tracking the ball. Entry picks the offset at random when
 * CGameData.s_CameraVariation is set, and otherwise by the band of the listener's travel distance;
 * it then reports the name and distance on screen. On each update the stored position creeps
 * upward, the field of view eases from 70 toward the target chosen on entry, and the camera turns
 * toward the ball. GameUpdate relies on OnEnter having set m_Ball.
 */
using System;
using UnityEngine;
public class CLeftSecondCamera : CCameraState 
{
  /// <summary>
  /// Fetched from the current game only while null, so the first ball found stays in use on later
  /// entries.
  /// </summary>
  public GameObject m_Ball;
  private float m_DistanceToTravel;
  
  /// <summary>
  /// Four bands of four offsets. In each band the first two sit at positive z and the last two at
  /// negative z, and the pairs differ only in height.
  /// </summary>
  Vector3 m_Distance11 = new Vector3(20, 10, 20);
  Vector3 m_Distance12 = new Vector3(20, 25, 20);
  Vector3 m_Distance13 = new Vector3(20, 10, -20);
  Vector3 m_Distance14 = new Vector3(20, 25, -20);
  
  Vector3 m_Distance21 = new Vector3(20, 10, 30);
  Vector3 m_Distance22 = new Vector3(20, 30, 30);
  Vector3 m_Distance23 = new Vector3(20, 14, -30);
  Vector3 m_Distance24 = new Vector3(20, 30, -30);
  
  Vector3 m_Distance31 = new Vector3(45, 10, 20);
  Vector3 m_Distance32 = new Vector3(45, 30, 20);
  Vector3 m_Distance33 = new Vector3(45, 10, -20);
  Vector3 m_Distance34 = new Vector3(45, 30, -20);
  
  Vector3 m_Distance41= new Vector3(57, 19, 25);
  Vector3 m_Distance42= new Vector3(57, 35, 25);
  Vector3 m_Distance43= new Vector3(57, 19, -25);
  Vector3 m_Distance44= new Vector3(57, 35, -25);
  
  private float m_TargetFOV = 70;
  /// <summary>
  /// LookUpdate turn speed; all entry branches set it to 20.
  /// </summary>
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
      // Upper bounds are inclusive: 30 selects band 1, 70 band 2 and 140 band 3. Beyond 140, band
      // 4 also lowers the target FOV to 15.
      if(m_DistanceToTravel <= 30.0f)
      {
        GetFSM().UniqueCameraPosition = m_Distance11;      
        m_CameraName = "L_211";
        m_CameraSpeed = 20;
        m_TargetFOV = 20;
        GetFSM().m_UCamera.fov = 70f;
      }
      else if(m_DistanceToTravel > 30 && m_DistanceToTravel <= 70.0f)
      {
        GetFSM().UniqueCameraPosition = m_Distance21;
        m_CameraName = "L_221";
        m_CameraSpeed = 20;
        m_TargetFOV = 20;
        GetFSM().m_UCamera.fov = 70f;
      }
      else if(m_DistanceToTravel > 70 && m_DistanceToTravel <= 140.0f)
      {
        GetFSM().UniqueCameraPosition = m_Distance31;
        m_CameraName = "L_231";
        m_CameraSpeed = 20;
        m_TargetFOV = 20;
        GetFSM().m_UCamera.fov = 70f;
      }
      else 
      {
        GetFSM().UniqueCameraPosition = m_Distance41;
        m_CameraName = "L_241";
        m_CameraSpeed = 20;
        m_TargetFOV = 15;
        GetFSM().m_UCamera.fov = 70f;
      }
    }
    
    
    
    GetFSM().ArcadeGameListener.SetCameraNameOnScreen("Camera : " + m_CameraName + "\nDist : " + m_DistanceToTravel +"\n");
    // Immediate LookAt, so the camera faces the ball before the per-update easing starts.
    GetFSM().UniqueCameraGameObject.transform.LookAt(new Vector3(m_Ball.transform.position.x, m_Ball.transform.position.y, m_Ball.transform.position.z));
  }
  
  private Vector3 GetCameraEffect()
  {
    // Range(1, 100) returns 1 to 99. Most buckets are 6 wide, while 1-5 and 90-94 are 5 wide.
    // Values 95 to 99 reach the fallback, which gives L_211 10 of the 99 outcomes.
    int iRandomValue = UnityEngine.Random.Range(1, 100);  
    
    if(iRandomValue >= 1 && iRandomValue < 6)
    {
      m_CameraName = "L_211";
      return m_Distance11;
    }      
    else if (iRandomValue >= 6 && iRandomValue < 12)
    {
      m_CameraName = "L_212";
      return m_Distance12;
    }
    else if (iRandomValue >= 12 && iRandomValue < 18)
    {
      m_CameraName = "L_213";
      return m_Distance13;
    }
    else if (iRandomValue >= 18 && iRandomValue < 24)
    {
      m_CameraName = "L_214";
      return m_Distance14;
    }
    else if (iRandomValue >= 24 && iRandomValue < 30)
    {
      m_CameraName = "L_221";
      return m_Distance21;
    }      
    else if (iRandomValue >= 30 && iRandomValue < 36)
    {
      m_CameraName = "L_222";
      return m_Distance22;
    }      
    else if (iRandomValue >= 36 && iRandomValue < 42)
    {
      m_CameraName = "L_223";
      return m_Distance23;
    }      
    else if (iRandomValue >= 42 && iRandomValue < 48)
    {
      m_CameraName = "L_224";
      return m_Distance24;
    }      
    else if (iRandomValue >= 48 && iRandomValue < 54)
    {
      m_CameraName = "L_231";
      return m_Distance31;
    }      
    else if (iRandomValue >= 54 && iRandomValue < 60)
    {
      m_CameraName = "L_232";
      return m_Distance32;
    }      
    else if (iRandomValue >= 60 && iRandomValue < 66)
    {
      m_CameraName = "L_233";
      return m_Distance33;
    }      
    else if (iRandomValue >= 66 && iRandomValue < 72)
    {
      m_CameraName = "L_234";
      return m_Distance34;
    }      
    else if (iRandomValue >= 72 && iRandomValue < 78)
    {
      m_CameraName = "L_241";
      return m_Distance41;
    }      
    else if (iRandomValue >= 78 && iRandomValue < 84)
    {
      m_CameraName = "L_242";
      return m_Distance42;
    }      
    else if (iRandomValue >= 84 && iRandomValue < 90)
    {
      m_CameraName = "L_243";
      return m_Distance43;
    }      
    else if (iRandomValue >= 90 && iRandomValue < 95)
    {
      m_CameraName = "L_244";
      return m_Distance44;
    }      
    
    m_CameraName = "L_211";
    return m_Distance11;
  }
  
  public override void GameUpdate(float a_fDeltaTime)
  {
    base.GameUpdate(a_fDeltaTime);
    
    RegularCameraTweening();
  }
  
  private void RegularCameraTweening()
  {    
    // The target is rebuilt 0.2 above the latest stored position on every update, so the position
    // climbs without limit while the state is active.
    Vector3 m_Position = iTween.Vector3Update(GetFSM().UniqueCameraPosition, new Vector3(GetFSM().UniqueCameraPosition.x, GetFSM().UniqueCameraPosition.y + 0.2f, 
                                                                                          GetFSM().UniqueCameraPosition.z), 2f);
    
    GetFSM().UniqueCameraPosition = m_Position;
    
    // Eases the FOV from its current value toward m_TargetFOV, such as 70 toward 60 in variation
    // mode.
    float m_NewFOV = iTween.FloatUpdate(GetFSM().m_UCamera.fov, m_TargetFOV, 1f);
    GetFSM().m_UCamera.fov = m_NewFOV;
    
    iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position, m_CameraSpeed);
  }
  
  public override void OnExit()
  {
    base.OnExit();
  }
}
