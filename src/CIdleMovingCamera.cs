/*
 * Idle camera state that puts the camera at a high or low preset pose, then on each update swings
 * it around a fixed pivot about the world up axis to follow the FSM's shared m_CameraAngle. The
 * input angle is mapped from -90..90 into m_leastAngle..m_maxAngle. The applied angle then moves
 * toward that target by at most m_Speed degrees per update, so the swing rate depends on the
 * update rate.
 */
using UnityEngine;
public class CIdleMovingCamera : CCameraState 
{
  
  private float m_curentAngle;
  private float m_intrimAngle;
  /// <summary>
  /// The pivot that RotateAround swings the camera around.
  /// </summary>
  private Vector3 m_UpVectorLocation = new Vector3(-0.4f, 0, 11.3f);

  public float m_leastAngle = -35f;
  public float m_maxAngle = 35f;
  private float m_MinAngle = -90f;
  private float m_MaxAngle = 90f;

  public float m_Speed = 1f;
  
  public override void Init() 
  {
    base.Init();
  }
  
  public override void OnEnter()
  {
    base.OnEnter();
    
    GetFSM().m_CameraAngle = 0f;
    
    Vector3 vt = Vector3.zero;
    Quaternion q = Quaternion.identity;
    float fFOV = 0.0f;
    
    if(CGameData.s_IdleCameraType == CGameData.eIdleCameraType.MovingCameraHigh)
    {
      vt = new Vector3(-0.4715188f, 5.506233f, 21.0013f);
      q = Quaternion.Euler(new Vector3(5.266811f, 180, 0));
      fFOV = 50.0f;
    }
    else
    {
      vt = new Vector3(-0.4715188f, 3.798936f, 21.0013f);
      q = Quaternion.Euler(new Vector3(358.0706f, 180, 0));
      fFOV = 50.0f;      
    }
    GetFSM().m_UCamera.gameObject.transform.position = vt;
    GetFSM().m_UCamera.gameObject.transform.rotation = q;
    GetFSM().m_UCamera.fov = fFOV;
    // The shared angle 0 maps to 0 degrees, so resetting both tracked angles here keeps them
    // matched to the new pose and avoids a jump on the first update.
    m_curentAngle = 0;
    m_intrimAngle = 0;
    
    m_Speed = CGameData.s_IdleMovingCameraSpeed;
  }

  public override void GameUpdate(float a_fDeltaTime)
  {
    base.GameUpdate(a_fDeltaTime);
    SetCameraRotation();
  }

  void SetCameraRotation()
  {
    GetChangeAngle(GetFSM().m_CameraAngle);
    RotateCamera();
  }

  void RotateCamera()
  {
    float changeAngle = 0f;
    // When the gap is within one step it is closed exactly, with no overshoot: with speed 1,
    // target 17.5 and interim 17.0, the move is 0.5.
    if (Mathf.Abs(m_curentAngle - m_intrimAngle) <= m_Speed)
    {      
      changeAngle = (m_curentAngle - m_intrimAngle);
    }
    else
    {
      if (m_curentAngle > m_intrimAngle)
      {
        changeAngle = m_Speed;
      }
      else
      {
        changeAngle = -1 * m_Speed;
      }
    }
    m_intrimAngle += changeAngle;
    GetFSM().m_UCamera.gameObject.transform.RotateAround(m_UpVectorLocation, Vector3.up, -1 * changeAngle);
  }

  void GetChangeAngle(float m_value)
  {
    // Linear remap: input 45 gives (45+90)/180 = 0.75, then 0.75*70-35 = 17.5 degrees. Inputs
    // outside -90..90 are not clamped.
    float m_Angle = (((m_value - m_MinAngle) / (m_MaxAngle - m_MinAngle)) * (m_maxAngle - m_leastAngle)) + m_leastAngle;
    m_curentAngle = m_Angle;
  }

  public override void OnExit()
  {
    base.OnExit();
  }
}
