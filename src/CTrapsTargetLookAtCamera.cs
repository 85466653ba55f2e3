/*
 * A camera state that, on each update, eases the field of view toward 22 and turns the camera
 * toward the listener's current traps target position at speed 10. It has no exit condition of its
 * own and stays active until the camera FSM changes state. OnEnter only resolves m_Ball from the
 * current game state, and the update does not read it.
 */
using UnityEngine;

public class CTrapsTargetLookAtCamera : CCameraState
{
    public GameObject m_Ball;

    private float m_TargetFOV = 22.0f;

    //========================================================================================
    public override void Init()
    {
        base.Init();
    }

    //========================================================================================
    public override void OnEnter()
    {
        base.OnEnter();

        //find ball
        if (null == m_Ball)
        {
            CGame superstarGameFSM = (CGame)SuperstarGameFSM.CurrentState;
            m_Ball = superstarGameFSM.m_BallFSM.CurrentBall.gameObject;
        }

    }

    //========================================================================================
    private void UpdateTween()
    {

    }


    //========================================================================================
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);

        float fov = iTween.FloatUpdate(GetFSM().m_UCamera.fov, m_TargetFOV, 1.0f);
        GetFSM().m_UCamera.fov = fov;
        iTween.LookUpdate(GetFSM().UniqueCameraGameObject, GetFSM().ArcadeGameListener.m_CurrentTrapsTargetPosition, 10);
        
    }


    //========================================================================================
    public override void OnExit()
    {
        base.OnExit();
    }
}
