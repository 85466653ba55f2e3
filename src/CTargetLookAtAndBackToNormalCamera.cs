/*
 * A camera state that, on each update, eases the field of view toward 35 and turns the camera
 * toward the listener's current traps target position. It returns the camera FSM to Idle once the
 * summed delta time passes five seconds. OnEnter resets that timer and finds the ball if none is
 * assigned.
 */
using UnityEngine;

public class CTargetLookAtAndBackToNormalCamera : CCameraState
{
    public GameObject m_Ball;

    private float m_TargetFOV = 35.0f;
    private float m_TotalTime;

    //========================================================================================
    public override void Init()
    {
        base.Init();
    }

    //========================================================================================
    public override void OnEnter()
    {
        base.OnEnter();

        //init values here
        m_TotalTime = 0;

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

        m_TotalTime += a_fDeltaTime;

        float fov = iTween.FloatUpdate(GetFSM().m_UCamera.fov, m_TargetFOV, 2.0f);
        GetFSM().m_UCamera.fov = fov;
        iTween.LookUpdate(GetFSM().UniqueCameraGameObject, GetFSM().ArcadeGameListener.m_CurrentTrapsTargetPosition, 10);

        // The check is strict, so a total of exactly 5 does not switch; the state ends on the
        // first update that pushes the total past 5.
        if (m_TotalTime > 5)
        {
            GetFSM().ChangeState(CCameraState.StateEvents.Idle);
        }
    }


    //========================================================================================
    public override void OnExit()
    {
        base.OnExit();
    }
}
