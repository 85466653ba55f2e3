/*
 * Drives a camera state that places the unique camera at one of sixteen fixed offsets and then
 * keeps it tracking the ball. OnEnter takes the ball from the current game state if none is
 * assigned and reads the distance the ball will travel. It then picks an offset, either at random
 * when CGameData.s_CameraVariation is set or by distance band. It also sets a target field of view
 * and a camera name shown on screen. Each GameUpdate nudges the position upward, eases the field
 * of view toward the target and turns the camera toward the ball.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class CRightSecondCamera : CCameraState
{
    public GameObject m_Ball;

    private float m_DistanceToTravel = 0;

    /// <summary>
    /// Offsets are grouped in fours per distance band, and the names R_2xy in GetCameraEffect map
    /// to m_Distancexy. Several groups hold identical values.
    /// </summary>
    private Vector3 m_Distance11 = new Vector3(-20, 10, 20);
    private Vector3 m_Distance12 = new Vector3(-20, 25, 20);
    private Vector3 m_Distance13 = new Vector3(-20, 10, -20);
    private Vector3 m_Distance14 = new Vector3(-20, 25, -20);

    private Vector3 m_Distance21 = new Vector3(-20, 10, 20);
    private Vector3 m_Distance22 = new Vector3(-20, 25, 20);
    private Vector3 m_Distance23 = new Vector3(-20, 10, -20);
    private Vector3 m_Distance24 = new Vector3(-20, 25, -20);

    private Vector3 m_Distance31 = new Vector3(-45, 10, 20);
    private Vector3 m_Distance32 = new Vector3(-45, 10, 20);
    private Vector3 m_Distance33 = new Vector3(-45, 10, -20);
    private Vector3 m_Distance34 = new Vector3(-45, 25, -20);

    private Vector3 m_Distance41 = new Vector3(-57, 19, 25);
    private Vector3 m_Distance42 = new Vector3(-57, 29, 25);
    private Vector3 m_Distance43 = new Vector3(-57, 19, -25);
    private Vector3 m_Distance44 = new Vector3(-57, 29, -25);

    //Camera Follow variables
    private float m_TargetFOV = 70.0f;
    /// <summary>
    /// Turn speed passed to iTween.LookUpdate; every branch of OnEnter sets it to 20.
    /// </summary>
    private int m_CameraSpeed = 20;
    public string m_CameraName = string.Empty;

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
            // This is a direct cast, so a current state of any other type throws here.
            CGame superstarGameFSM = (CGame)SuperstarGameFSM.CurrentState;
            m_Ball = superstarGameFSM.m_BallFSM.CurrentBall.gameObject;
        }

        // The distance comes from the arcade game listener. Each band includes its upper bound, so
        // 30 uses the first offset and 30.5 the second.
        m_DistanceToTravel = GetFSM().ArcadeGameListener.GetDistanceToBeTravelled();
        // With variation on, the offset and name come from GetCameraEffect, and the field of view
        // starts at 70 and eases toward 60 instead of the 20 or 15 used by the bands.
        if (CGameData.s_CameraVariation == true)
        {
            GetFSM().UniqueCameraPosition = GetCameraEffect();
            m_TargetFOV = 60.0f;
            m_CameraSpeed = 20;
            GetFSM().m_UCamera.fov = 70;
        }
        else
        {
            if (m_DistanceToTravel <= 30)
            {
                GetFSM().UniqueCameraPosition = m_Distance11;
                m_CameraName = "R_211";
                m_CameraSpeed = 20;
                m_TargetFOV = 20.0f;
                GetFSM().m_UCamera.fov = 70;
            }
            else if (m_DistanceToTravel > 30 && m_DistanceToTravel <= 70)
            {
                GetFSM().UniqueCameraPosition = m_Distance21;
                m_CameraName = "R_221";
                m_CameraSpeed = 20;
                m_TargetFOV = 20.0f;
                GetFSM().m_UCamera.fov = 70;
            }
            else if (m_DistanceToTravel > 70 && m_DistanceToTravel <= 140)
            {
                GetFSM().UniqueCameraPosition = m_Distance31;
                m_CameraName = "R_231";
                m_CameraSpeed = 20;
                m_TargetFOV = 20.0f;
                GetFSM().m_UCamera.fov = 70;
            }
            else
            {
                // Every distance above 140 lands here, with the farthest offset and a tighter 15
                // degree target.
                GetFSM().UniqueCameraPosition = m_Distance41;
                m_CameraName = "R_241";
                m_CameraSpeed = 20;
                m_TargetFOV = 15.0f;
                GetFSM().m_UCamera.fov = 70;
            }
        }
        // Shows the chosen camera and distance on screen; for example, "Camera : R_221" followed
        // by "Dist : 50" when the distance is 50.
        GetFSM().ArcadeGameListener.SetCameraNameOnScreen("Camera : " + m_CameraName + "\nDist : " + m_DistanceToTravel + "\n");
        //Point Camera at the ball
        GetFSM().UniqueCameraGameObject.transform.LookAt(new Vector3(m_Ball.transform.position.x,m_Ball.transform.position.y,m_Ball.transform.position.z));
    }

    /// <summary>
    /// Picks one of sixteen offsets with Random.Range(1, 100), which returns 1 to 99. The buckets
    /// are six values wide except the first and last, which hold five, so 1-5 gives R_211, 6-11
    /// gives R_212 and so on up to 90-94 for R_244. The values 95 to 99 fall to the final branch
    /// and also give R_211, so R_211 comes up for ten of the 99 values.
    /// </summary>
    private Vector3 GetCameraEffect()
    {
        int RandomFactor = UnityEngine.Random.Range(1, 100);
        if (RandomFactor >= 1 && RandomFactor < 6)
        {
            m_CameraName = "R_211";
            return m_Distance11;
        }
        else if (RandomFactor >= 6 && RandomFactor < 12)
        {
            m_CameraName = "R_212";
            return m_Distance12;
        }
        else if (RandomFactor >= 12 && RandomFactor < 18)
        {
            m_CameraName = "R_213";
            return m_Distance13;
        }
        else if (RandomFactor >= 18 && RandomFactor < 24)
        {
            m_CameraName = "R_214";
            return m_Distance14;
        }
        else if (RandomFactor >= 24 && RandomFactor < 30)
        {
            m_CameraName = "R_221";
            return m_Distance21;
        }
        else if (RandomFactor >= 30 && RandomFactor < 36)
        {
            m_CameraName = "R_222";
            return m_Distance22;
        }
        else if (RandomFactor >= 36 && RandomFactor < 42)
        {
            m_CameraName = "R_223";
            return m_Distance23;
        }
        else if (RandomFactor >= 42 && RandomFactor < 48)
        {
            m_CameraName = "R_224";
            return m_Distance24;
        }
        else if (RandomFactor >= 48 && RandomFactor < 54)
        {
            m_CameraName = "R_231";
            return m_Distance31;
        }
        else if (RandomFactor >= 54 && RandomFactor < 60)
        {
            m_CameraName = "R_232";
            return m_Distance32;
        }
        else if (RandomFactor >= 60 && RandomFactor < 66)
        {
            m_CameraName = "R_233";
            return m_Distance33;
        }
        else if (RandomFactor >= 66 && RandomFactor < 72)
        {
            m_CameraName = "R_234";
            return m_Distance34;
        }
        else if (RandomFactor >= 72 && RandomFactor < 78)
        {
            m_CameraName = "R_241";
            return m_Distance41;
        }
        else if (RandomFactor >= 78 && RandomFactor < 84)
        {
            m_CameraName = "R_242";
            return m_Distance42;
        }
        else if (RandomFactor >= 84 && RandomFactor < 90)
        {
            m_CameraName = "R_243";
            return m_Distance43;
        }
        else if (RandomFactor >= 90 && RandomFactor < 95)
        {
            m_CameraName = "R_244";
            return m_Distance44;
        }
        else
        {
            m_CameraName = "R_211";
            return m_Distance11;
        }
    }


    //========================================================================================
    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);

        RegularCameraTweening();
    }


    /// <summary>
    /// Each call eases the stored position toward a point 0.2 units higher, so the camera keeps
    /// rising slowly for as long as the state lasts. The field of view eases toward m_TargetFOV,
    /// and the camera turns toward the ball at m_CameraSpeed. This needs m_Ball, which OnEnter
    /// sets.
    /// </summary>
    private void RegularCameraTweening()
    {
        Vector3 CamPos = iTween.Vector3Update(GetFSM().UniqueCameraPosition, new Vector3(GetFSM().UniqueCameraPosition.x, GetFSM().UniqueCameraPosition.y + 0.2f, GetFSM().UniqueCameraPosition.z), 2.0f);
        GetFSM().UniqueCameraPosition = CamPos;

        float fov = iTween.FloatUpdate(GetFSM().m_UCamera.fov, m_TargetFOV, 1.0f);
        GetFSM().m_UCamera.fov = fov;

        iTween.LookUpdate(GetFSM().UniqueCameraGameObject, m_Ball.transform.position, m_CameraSpeed);
    }


    //========================================================================================
    public override void OnExit()
    {
        base.OnExit();
    }
}
