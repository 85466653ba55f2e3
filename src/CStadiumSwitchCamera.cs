/*
 * Plays the bt_camera_box_6_cuts camera clip once, scrubbed by an iTween value tween in the same
 * way as the shot-pause rotate camera, and fires two stadium-switch triggers partway through.
 * m_State steps from 0 to 1 to 2 as the tweened time passes m_Trigger1 and then m_Trigger2. Each
 * step calls StadiumSwitchTrigger1 or StadiumSwitchTrigger2 on the listener once per entry. On
 * completion, DelayedEffect sets the time scale back to 1 and resets the game state.
 */
using System.Linq;
using UnityEngine;

public class CStadiumSwitchCamera : CCameraState
{
    private Animation m_CameraAnimationComponent;
    private AnimationState m_CurrentAnimation;
    private Transform m_BonePosition;
    private string m_AnimationSelected;

    /// <summary>
    /// OnEnter resets this to 0 so the triggers fire again on each entry. Once it reaches 2, no
    /// case matches and only the clip keeps scrubbing.
    /// </summary>
    private int m_State = 0;

    private float m_Trigger1 = 1.0f;
    private float m_Trigger2 = 2.0f;
    private float m_Trigger3 = 0.0f;

    //========================================================================================
    public override void Init()
    {
        base.Init();
    }

    //========================================================================================
    public override void OnEnter()
    {
        base.OnEnter();

        if (null == m_CameraAnimationComponent)
        {
            m_CameraAnimationComponent = GetFSM().m_UCamera.transform.parent.transform.parent.transform.parent.GetComponent<Animation>();
        }

        m_AnimationSelected = GetCameraEffect();
        m_CurrentAnimation = m_CameraAnimationComponent.animation[m_AnimationSelected];
        m_CurrentAnimation.speed = 0;
        m_State = 0;
        GetFSM().m_UCamera.transform.localPosition = Vector3.zero;
        GetFSM().m_UCamera.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        
        m_BonePosition = GetFSM().m_UCamera.transform.parent.transform;

        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0f, "to", m_CurrentAnimation.length, "time", m_CurrentAnimation.length, "easetype", iTween.EaseType.linear, "onstart", "oniTweenStart", "oncomplete", "DelayedEffect", "onupdate", "oniTweenUpdate", "ignoretimescale", true));
    }

    //========================================================================================
    private void DelayedEffect()
    {
        Time.timeScale = 1;
        GetFSM().ArcadeGameListener.ResetGameState();
    }

    //========================================================================================
    private void oniTweenUpdate(float a_Timer)
    {
        // The trigger checks run before the clip time is set, and one update advances at most one
        // state. So if a single update jumps past both thresholds, the second trigger fires on the
        // following update.
        switch (m_State)
        {
            case 0:
                if (a_Timer > m_Trigger1)
                {
                    m_State = 1;
                    GetFSM().ArcadeGameListener.StadiumSwitchTrigger1();
                }
                break;
            case 1:
                if (a_Timer > m_Trigger2)
                {
                    m_State = 2;
                    GetFSM().ArcadeGameListener.StadiumSwitchTrigger2();
                }
                break;
        }

        m_CurrentAnimation.time = a_Timer;

        // Uses the same rule as the shot-pause camera: the field of view is the bone's x scale
        // minus 8.
        GetFSM().m_UCamera.fov = (m_BonePosition.localScale.x - 8);
    }

    private void oniTweenStart()
    {
        m_CameraAnimationComponent.Play(m_AnimationSelected);
    }

    //========================================================================================
    private string GetCameraEffect()
    {
        return CShotPauseRotateCamera.CameraAnimations.bt_camera_box_6_cuts.ToString();

    }


    //========================================================================================
    public override void OnExit()
    {
        base.OnExit();
    }
}
