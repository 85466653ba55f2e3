/*
 * Runs a timed close-up at the moment of the shot. OnEnter parents the current ball to the striker
 * batsman's bat hit point, zeroes its local position and hides the sling UI. It then moves the
 * camera to a focus-in point and starts a three-second iTween value tween from 0 to 10 that
 * ignores time scale. Each tween update changes the field of view, position and aim in phases. On
 * completion, DelayedEffect hands the ball back to the ball FSM and calls the listener's
 * DelayedEffect.
 */
using System;
using System.Linq;
using UnityEngine;

public class CShotPauseCustomizedCamera : CCameraState
{
    private enum CameraAnimations
    {
        Type1,
        Type2,
        Type3
    }

    public GameObject m_Ball;

    /// <summary>
    /// A running sum of tweened values, not elapsed time; oniTweenUpdate uses it to choose a phase.
    /// OnEnter resets it to 0.
    /// </summary>
    private float m_DeltaTime = 0.0f;
    private float m_prevTime = 0.0f;
    private float m_currTime = 0.0f;

    private Transform m_BallTransform;
    private Transform m_BonePosition;

    private Vector3 m_vecCameraFocusInPosition = new Vector3(0.08f, 1.85f, -1.36f);
    private float m_FOVFocusInPosition = 10;

    private Vector3 m_vecCameraFocusOutPosition = new Vector3(4.093f, 0.094f, 1.404f);
    private float m_FOVFocusOutPosition = 30;

    private float m_FOVBallLookAt = 10;

    private float m_TotalTime = 3.0f;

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

        m_DeltaTime = 0.0f;
        m_prevTime = 0.0f;

        // Parenting the ball to the bat hit point makes it follow the bat during the close-up
        // until DelayedEffect restores its parent.
        GetFSM().ArcadeGameListener.m_BallFSM.m_currentBall.transform.parent = GetFSM().ArcadeGameListener.m_StrikerBatsmanFSM.m_currentBatsman.m_BatHitPoint.transform;
        GetFSM().ArcadeGameListener.m_BallFSM.m_currentBall.transform.localPosition = Vector3.zero;
        GetFSM().ArcadeGameListener.DisableSlingUI();

        GetFSM().UniqueCameraPosition = m_vecCameraFocusInPosition;
        iTween.LookTo(GetFSM().m_UCamera.gameObject, GetFSM().ArcadeGameListener.m_StrikerBatsmanFSM.transform.position, 1.0f);
        GetFSM().m_UCamera.fov = 70;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", 10.0f, "time", m_TotalTime, "easetype", iTween.EaseType.linear, "onstart", "oniTweenStart", "oncomplete", "DelayedEffect", "onupdate", "oniTweenUpdate", "ignoretimescale", true));
    }


    //========================================================================================
    private void DelayedEffect()
    {
        GetFSM().ArcadeGameListener.m_BallFSM.m_currentBall.transform.parent = GetFSM().ArcadeGameListener.m_BallFSM.transform;
        GetFSM().ArcadeGameListener.DelayedEffect();
    }

    //========================================================================================
    public float FloatUpdate(float currentValue, float targetValue, float speed, float a_Timer)
    {
        float difference = targetValue - currentValue;
        currentValue += difference * speed * a_Timer;
        return currentValue;
    }

    /// <summary>
    /// a_Timer is the tweened value, rising from 0 to 10. m_currTime is its change since the
    /// previous update, while m_DeltaTime sums the values themselves. The thresholds of 100 and 200
    /// on that sum split the tween into three phases. The first zooms toward 10 degrees. The second
    /// moves toward the focus-out point, widens toward 30 and aims at the ball. The last zooms back
    /// toward 10 while still aiming at the ball.
    /// </summary>
    private void oniTweenUpdate(float a_Timer)
    {
        m_currTime = a_Timer - m_prevTime;
        m_DeltaTime += a_Timer;

        if (m_DeltaTime >= 0.0f && m_DeltaTime <= 100.0f)
        {
            float fov = FloatUpdate(GetFSM().m_UCamera.fov, m_FOVFocusInPosition, 2.0f, m_currTime);
            GetFSM().m_UCamera.fov = fov;
        }
        else if (m_DeltaTime > 100.0f && m_DeltaTime <= 200.0f)
        {
            Vector3 CamPos = iTween.Vector3Update(GetFSM().UniqueCameraPosition, m_vecCameraFocusOutPosition, 10.0f);
            GetFSM().UniqueCameraPosition = CamPos;

            float fov = FloatUpdate(GetFSM().m_UCamera.fov, m_FOVFocusOutPosition, 2.0f, m_currTime);
            GetFSM().m_UCamera.fov = fov;
            iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position, 10);
        }
        else
        {
            iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position, 10);
            float fov = FloatUpdate(GetFSM().m_UCamera.fov, m_FOVBallLookAt, 2.0f, m_currTime);
            GetFSM().m_UCamera.fov = fov;
        }

        // Stored so that the next update's m_currTime is a difference rather than the raw tweened
        // value.
        m_prevTime = a_Timer;
    }

    private void oniTweenStart()
    {

    }

    //========================================================================================
    private string GetCameraEffect()
    {
        int RandomFactor = UnityEngine.Random.Range(1, 100);

        if (RandomFactor >= 1 && RandomFactor < 33)
        {
            return CameraAnimations.Type1.ToString();
        }
        else if (RandomFactor >= 33 && RandomFactor < 66)
        {
            return CameraAnimations.Type1.ToString();
        }
        else
        {
            return CameraAnimations.Type1.ToString();
        }

    }


    //========================================================================================
    public override void OnExit()
    {
        base.OnExit();
    }
}
