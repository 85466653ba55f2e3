/*
 * Controls the camera in the store screen. OnEnter snaps the camera to a fixed pose at 40 degrees.
 * SwitchCamera eases position, rotation and field of view over one second toward a preset pose for
 * the chosen item, with UpdateCameraFOV as the tween's per-step callback. OnExit stops the tweens
 * on both this object and the camera, so no move continues into the next state.
 */
using System.Linq;
using UnityEngine;

public class CStoreCamera : CCameraState
{
    public enum eStoreCamera
    {
        Full,
        Head,
        Vest,
        Pant,
        Shoes,
        Hands,
        Bat,
        Skin
    }

    /// <summary>
    /// SwitchCamera takes its pose from its argument, not from this field.
    /// </summary>
    public eStoreCamera m_CameraPosition;

    //========================================================================================
    public override void Init()
    {
        base.Init();
    }


    //========================================================================================
    public override void OnEnter()
    {
        base.OnEnter();

        // The entry pose is fixed and differs slightly from the Full preset.
        GetFSM().m_UCamera.gameObject.transform.position = new Vector3(-1.4f, 1.97f, -6.21f);
        GetFSM().m_UCamera.gameObject.transform.rotation = Quaternion.Euler(new Vector3(3.1f, 30.38004f, 1.12f));
        GetFSM().m_UCamera.fov = 40;
    }

    //========================================================================================
    public void SwitchCamera(eStoreCamera a_StoreCamera)
    {
        // Stops coroutines started on this component before new tweens begin.
        StopAllCoroutinesOnCamera();
        Vector3 l_TargetPosition = Vector3.zero;
        Vector3 l_TargetRotation = Vector3.zero;
        // These zero defaults remain if the value matches no case. Full and Skin share one pose.
        float l_TargetFOV = 0.0f;

        switch (a_StoreCamera)
        {
            case eStoreCamera.Full:
                l_TargetPosition = new Vector3(-1.12253f, 1.795698f, -5.781768f);
                l_TargetRotation = new Vector3(3.1f, 30.38004f, 0);
                l_TargetFOV = 40;
                break;
            case eStoreCamera.Head:
                l_TargetPosition = new Vector3(-0.44f, 2.71f, -3.03f);
                l_TargetRotation = new Vector3(3.1f, 26.6f, 0);
                l_TargetFOV = 40;
                break;
            case eStoreCamera.Pant:
                l_TargetPosition = new Vector3(-0.1f, 0.84f, -2.2f);
                l_TargetRotation = new Vector3(3.1f, 25.85f, 0);
                l_TargetFOV = 50;
                break;
            case eStoreCamera.Shoes:
                l_TargetPosition = new Vector3(-0.1f, 0.84f, -3.05f);
                l_TargetRotation = new Vector3(3.1f, 25.39f, 0);
                l_TargetFOV = 50;
                break;
            case eStoreCamera.Vest:
                l_TargetPosition = new Vector3(-1.04f, 2.02f, -6.39f);
                l_TargetRotation = new Vector3(3.1f, 27.98f, 3.740734f);
                l_TargetFOV = 40;
                break;
            case eStoreCamera.Hands:
                l_TargetPosition = new Vector3(-0.1f, 0.84f, -3.05f);
                l_TargetRotation = new Vector3(3.8f, 26.3f, 0);
                l_TargetFOV = 50;
                break;
            case eStoreCamera.Bat:
                l_TargetPosition = new Vector3(-3.04084f, 1.445178f, -2.616464f);
                l_TargetRotation = new Vector3(3.1f, 73.3f, 0);
                l_TargetFOV = 50;
                break;
            case eStoreCamera.Skin:
                l_TargetPosition = new Vector3(-1.12253f, 1.795698f, -5.781768f);
                l_TargetRotation = new Vector3(3.1f, 30.38004f, 0f);
                l_TargetFOV = 40;
                break;
        }

        // All three tweens last one second with the same easing, so position, angle and zoom
        // arrive together.
        iTween.MoveTo(GetFSM().m_UCamera.gameObject, iTween.Hash("position", l_TargetPosition, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
        iTween.RotateTo(GetFSM().m_UCamera.gameObject, iTween.Hash("rotation", l_TargetRotation, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
        // The field-of-view tween starts from the camera's current value, for example 40 to 50
        // when moving from Head to Bat, and writes each step through UpdateCameraFOV.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", GetFSM().m_UCamera.fov, "to", l_TargetFOV, "time", 1, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateCameraFOV"));

    }

    //========================================================================================
    public void StopAllCoroutinesOnCamera()
    {
        StopAllCoroutines();
    }

    //========================================================================================
    public void UpdateCameraFOV(float a_fNewValue)
    {
        // Called by name as the onupdate callback of the ValueTo tween in SwitchCamera, and writes
        // each value straight to the camera.
        GetFSM().m_UCamera.fov = a_fNewValue;
    }

    //========================================================================================
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }


    //========================================================================================
    public override void OnExit()
    {
        // Stops the value tween on this object, and the move and rotate tweens on the camera.
        iTween.Stop(this.gameObject);
        iTween.Stop(GetFSM().m_UCamera.gameObject);
        StopAllCoroutinesOnCamera();
        base.OnExit();
    }
}
