/*
 * Plays a randomly chosen camera animation during a shot pause, scrubbing it by hand instead of
 * letting it run. OnEnter disables pausing, attaches the ball to the bat hit point when there is
 * one and picks the clip. It sets the clip's speed to 0 and starts an iTween value tween from 0 to
 * the clip length, lasting that many seconds and ignoring time scale. Each update sets the clip
 * time to the tweened value, plays impact sounds at set times and derives the field of view from
 * the bone's scale. DelayedEffect restores the ball's parent and resets the camera transform, and
 * OnExit re-enables pausing.
 */
using System;
using System.Linq;
using UnityEngine;

public class CShotPauseRotateCamera : CCameraState
{
    public enum CameraAnimations
    {
        camera_bt_box_1_a,
        camera_bt_box_3_a,
        camera_bt_box_8_a,
        bt_camera_box_6_cuts,
        camera_bt_box_8_c
    }

    public GameObject m_Ball;

    /// <summary>
    /// Counts the impact sounds played so far, so each timed sound fires once per entry; OnEnter
    /// resets it.
    /// </summary>
    private int m_SoundCounter = 0;

    private Animation m_CameraAnimationComponent;
    private AnimationState m_CurrentAnimation;
    private Transform m_BonePosition;
    private string m_AnimationSelected;

    //========================================================================================
    public override void Init()
    {
        base.Init();
    }

    //========================================================================================
    public override void OnEnter()
    {
        base.OnEnter();

        CGameData.s_bDisablePause = true;
        m_SoundCounter = 0;
        //find ball
        if (null == m_Ball)
        {
            CGame superstarGameFSM = (CGame)SuperstarGameFSM.CurrentState;
            m_Ball = superstarGameFSM.m_BallFSM.CurrentBall.gameObject;
        }

        if (null == m_CameraAnimationComponent)
        {
            // The Animation component sits on the camera's great-grandparent, and the lookup is
            // cached across entries.
            m_CameraAnimationComponent = GetFSM().m_UCamera.transform.parent.transform.parent.transform.parent.GetComponent<Animation>();
        }

        if (null != GetFSM().ArcadeGameListener.m_StrikerBatsmanFSM.m_currentBatsman.m_BatHitPoint)
            GetFSM().ArcadeGameListener.m_BallFSM.m_currentBall.transform.parent = GetFSM().ArcadeGameListener.m_StrikerBatsmanFSM.m_currentBatsman.m_BatHitPoint.transform;

        GetFSM().ArcadeGameListener.m_BallFSM.m_currentBall.transform.localPosition = Vector3.zero;

        // The camera's parent is the animated bone whose x scale drives the field of view.
        m_BonePosition = GetFSM().m_UCamera.transform.parent.transform;
        m_AnimationSelected = GetCameraEffect();
        m_CurrentAnimation = m_CameraAnimationComponent.animation[m_AnimationSelected];
        // Speed 0 holds the clip still, so only the time writes in oniTweenUpdate move it.
        m_CurrentAnimation.speed = 0;
        GetFSM().m_UCamera.transform.localPosition = Vector3.zero;
        GetFSM().m_UCamera.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        GetFSM().ArcadeGameListener.DisableSlingUI();
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", m_CurrentAnimation.length, "time", m_CurrentAnimation.length, "easetype", iTween.EaseType.linear, "onstart", "oniTweenStart", "oncomplete", "DelayedEffect", "onupdate", "oniTweenUpdate", "ignoretimescale", true));
    }

    //========================================================================================
    private void DelayedEffect()
    {
        GetFSM().ArcadeGameListener.m_BallFSM.m_currentBall.transform.parent = GetFSM().ArcadeGameListener.m_BallFSM.transform;

        GetFSM().m_UCamera.transform.position = new Vector3(0, 0, 0);
        GetFSM().m_UCamera.transform.rotation = new Quaternion(0, 0, 0, 0);
        GetFSM().m_UCamera.transform.localScale = new Vector3(1, 1, 1);

        GetFSM().ArcadeGameListener.DelayedEffect();
    }

    //========================================================================================
    private void oniTweenUpdate(float a_Timer)
    {
        m_CurrentAnimation.time = a_Timer;

        // The first sound plays on the first update under 0.2 seconds. Only the
        // bt_camera_box_6_cuts clip adds two more, after 1 and 2 seconds, and the counter makes
        // each one fire once.
        if (m_CurrentAnimation.time < 0.2f && m_SoundCounter == 0)
        {
            m_SoundCounter++;
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.camera_still_impact);
        }
        else if (m_CurrentAnimation.time > 1f && m_SoundCounter == 1 && m_AnimationSelected == CameraAnimations.bt_camera_box_6_cuts.ToString())
        {
            m_SoundCounter++;
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.camera_still_impact);
        }
        else if (m_CurrentAnimation.time > 2f && m_SoundCounter == 2 && m_AnimationSelected == CameraAnimations.bt_camera_box_6_cuts.ToString())
        {
            m_SoundCounter++;
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.camera_still_impact);
        }



        // The field of view is the bone's x scale minus 8, so a scale of 48 gives 40 degrees.
        GetFSM().m_UCamera.fov = (m_BonePosition.localScale.x - 8);
    }

    private void oniTweenStart()
    {
        m_CameraAnimationComponent.Play(m_AnimationSelected);
    }

    //========================================================================================
    private string GetCameraEffect()
    {
        // Random.Range(1, 100) returns 1 to 99, so 1 to 49 picks bt_camera_box_6_cuts and 50 to 99
        // picks camera_bt_box_8_c.
        int RandomFactor = UnityEngine.Random.Range(1, 100);
        if (RandomFactor >= 1 && RandomFactor < 50)
        {
            return CameraAnimations.bt_camera_box_6_cuts.ToString();
        }
        else if (RandomFactor >= 50 && RandomFactor < 100)
        {
            return CameraAnimations.camera_bt_box_8_c.ToString();
        }
        else
        {
            return CameraAnimations.camera_bt_box_8_c.ToString();
        }

    }


    //========================================================================================
    public override void OnExit()
    {
        CGameData.s_bDisablePause = false;
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.camera_big_impact);
        base.OnExit();
    }
}
