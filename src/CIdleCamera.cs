/*
 * Idle camera state: when a moving idle camera type is configured it hands straight over to that
 * state, otherwise it puts the camera at a fixed preset pose picked by the static
 * s_iCurrentCamera. Presets exist only for FSM camera type 0.
 */
using UnityEngine;
public class CIdleCamera : CCameraState 
{
  /// <summary>
  /// Static, so every instance shares the chosen preset and it is kept between entries; only 0, 1
  /// and 2 match a preset.
  /// </summary>
  public static int s_iCurrentCamera = 2;
  
  public override void Init() 
  {
    base.Init();
  }

  public override void OnEnter()
  {
    base.OnEnter();
    // The early return skips the pose writes below, so the moving state sets the pose itself.
    if (CGameData.s_IdleCameraType != CGameData.eIdleCameraType.None)
    {
      GetFSM().ChangeState(CCameraState.StateEvents.IdleMovingCamera);      
      return;
    }
    // These defaults remain when no case matches, leaving the camera at the world origin with
    // identity rotation and a field of view of 0.
    Vector3 vt = Vector3.zero;
    Quaternion q = Quaternion.identity;
    float fFOV = 0.0f;
    switch(GetFSM().m_iCameraType)
    {
    case 0:
      switch (s_iCurrentCamera)
      {
      case 0:
        vt = new Vector3(-0.6730985f, 2.182629f, 18.3469f);
        q = Quaternion.Euler(new Vector3(357.6556f, 180, 0));
        fFOV = 45.0f;
        break;
      case 1:
        vt = new Vector3(-0.4715189f, 4.550625f, 14.18408f);
        q = Quaternion.Euler(new Vector3(24.20205f, 180, 0));
        fFOV = 80.0f;
        break;
      case 2:
        vt = new Vector3(-0.4715188f, 2.3f, 15.45122f);
        q = Quaternion.Euler(new Vector3(357.6556f, 180, 0));
        fFOV = 60.0f;
        break;
      }
      break;
    }
    GetFSM().m_UCamera.gameObject.transform.position = vt;
    GetFSM().m_UCamera.gameObject.transform.rotation = q;
    GetFSM().m_UCamera.fov = fFOV;
  }

  public void UpdateCameraFOV(float a_fNewValue)
  {
    GetFSM().m_UCamera.fov = a_fNewValue;
  }

  public override void GameUpdate(float a_fDeltaTime)
  {
    base.GameUpdate(a_fDeltaTime);
  }

  public override void OnExit()
  {
    base.OnExit();
  }
}
