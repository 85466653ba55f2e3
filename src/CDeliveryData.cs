using System;
using System.Collections.Generic;

using UnityEngine;
using LORROTEC;

//Holds all infromation that is related to a proper delivery or scentric

[System.Serializable]
public class CDeliveryData
{
    /// <summary>
    /// Kind of ball; every kind but Normal is a special delivery the HUD announces.
    /// </summary>
    public enum BallType
    {
        Normal,
        FullToss,
        Invisible,
        Spiky,
        TwoDeliveries,
        Trick,
        Fast,
        Slow,
        Elastic,
        Gravity
    }

    /// <summary>
    /// Which timing zones m_HitRegionModifier resizes while this delivery is bowled.
    /// </summary>
    public enum eHitRegionToModify
    {
        All,
        None,
        PerfectOnly
    }

    public int m_iDeliveryID;
    public string m_strDeliveryName;

    public BallType m_eBallType = BallType.Normal;
    public CGameData.eDifficultySet m_eDifficultySet = CGameData.eDifficultySet.VeryEasy;

    /// <summary>
    /// Fraction of the saved zone size added to the zones named by m_HitRegionToModify; -0.2 makes
    /// them a fifth smaller.
    /// </summary>
    public float m_HitRegionModifier;
    public eHitRegionToModify m_HitRegionToModify = eHitRegionToModify.None;

    /// <summary>
    /// Index in the ball FSM's delivery list of the see-through second ball a TwoDeliveries ball
    /// brings.
    /// </summary>
    public int m_InvalidDeliveryIndex;

    /// <summary>
    /// Percent added to the batted distance and to the batted loft.
    /// </summary>
    public float m_PowerModifier;
    public float m_TrajectoryModifier;

    /// <summary>
    /// 1-based index of the ball FSM's box transform the batted ball starts from.
    /// </summary>
    public int m_iBoxID = 1;

    public ProjectileData m_BeforeBounce;
    public ProjectileData m_AfterBounce;
    
    public GameObject BeforeBounceMainObject;
    public GameObject AfterBounceMainObject;

    [HideInInspector]
    public InvisibleBallParameters m_InvisibleBallParameters;
    public bool m_bShowPath = true;

    /// <summary>
    /// Where the ball pitches: the before-bounce marker object placed for this delivery.
    /// </summary>
    public Vector3 BouncePosition
    {
        get { return BeforeBounceMainObject.transform.position; }
    }

    /// <summary>
    /// Where the unhit ball ends its after-bounce leg: the after-bounce marker object.
    /// </summary>
    public Vector3 EndPosition
    {
        get { return AfterBounceMainObject.transform.position; }
    }
}

//Holds all the information that is required to through the ball from a point to another.
[System.Serializable]
public class ProjectileData
{
    public float m_Time;
    public float m_TrajectoryFactor;
    public float m_SwingTrajectoryFactor;
    public float m_TimeIntervalOfGizmoDrawing = 0.01f; 
    
    Vector3 m_Acceleration = Vector3.zero;
    Vector3 m_Velocity = Vector3.zero;
    
    public List<Vector3> m_lstOfPos = new List<Vector3>();
    public List<DeliveryPoints> m_LstOfPoint = new List<DeliveryPoints>();

    public ProjectileData()
    {
        m_TimeIntervalOfGizmoDrawing = 0.01f;
    }

    public ProjectileData(float a_Time, float a_TrajectoryFactor, float a_SwingTrajectoryFactor)
    {
        m_Time = a_Time; m_TrajectoryFactor = a_TrajectoryFactor; m_SwingTrajectoryFactor = a_SwingTrajectoryFactor;
        m_TimeIntervalOfGizmoDrawing = 0.01f;    
    }

    /// <summary>
    /// Fits constant-acceleration motion so the ball leaves m_StartPos and lands exactly on
    /// m_EndPos after m_Time seconds. m_Time must be non-zero, since every step divides by it.
    /// </summary>
    public void SetProjectileVariables(Vector3 m_StartPos, Vector3 m_EndPos)
    {
        Vector3 a = m_EndPos - m_StartPos;
        a /= m_Time;
        float y = a.y; float x = a.x; float z = a.z;

        a = m_EndPos - m_StartPos;
        a.y = 0;
        a /= m_Time;
        // Vertical launch speed is the horizontal (x,z) speed scaled by m_TrajectoryFactor. The
        // acceleration is then solved from end = start + v*t + a*t*t/2. Example: 10 units flat in
        // 1 s with factor 0.5 gives y = 5. With no height change, acceleration.y = 2*(0 - 5*1)/1 =
        // -10.
        y = a.magnitude * m_TrajectoryFactor;
        m_Acceleration.y = 2 * (m_EndPos.y - m_StartPos.y - y * m_Time) / (m_Time * m_Time);

        a = m_EndPos - m_StartPos;
        a.x = 0;
        a /= m_Time;
        // Sideways speed adds the (y,z) speed times m_SwingTrajectoryFactor to the straight-line x
        // speed. The x acceleration then bends the path back onto m_EndPos.x.
        x += a.magnitude * m_SwingTrajectoryFactor;
        m_Acceleration.x = 2 * (m_EndPos.x - m_StartPos.x - x * m_Time) / (m_Time * m_Time);
        // Here a holds only y and z, so a.z equals the straight-line z speed and acceleration.z
        // works out to zero.
        m_Acceleration.z = 2 * (m_EndPos.z - m_StartPos.z - a.z * m_Time) / (m_Time * m_Time);

        m_Velocity.y = y;
        m_Velocity.x = x;
        m_Velocity.z = z;
    }

    /// <summary>
    /// Samples the curve every m_TimeIntervalOfGizmoDrawing seconds, using the values from the last
    /// SetProjectileVariables call. The exact start and end points are always added, so even a
    /// zero-length flight returns two points. A zero or negative interval never leaves the loop.
    /// </summary>
    public List<Vector3> GetProjectilePositions(Vector3 m_StartPos, Vector3 m_EndPos)
    {
        // The same list instance is reused and returned, so callers holding an earlier result see
        // it overwritten.
        m_lstOfPos.Clear();        
        float loop = m_TimeIntervalOfGizmoDrawing;

        m_lstOfPos.Add(m_StartPos);

        while (loop < m_Time)
        {
            Vector3 Pos =  m_StartPos + m_Velocity * loop + m_Acceleration * 0.5f * loop * loop;
            m_lstOfPos.Add(Pos);
            loop = loop + m_TimeIntervalOfGizmoDrawing;
        }

        m_lstOfPos.Add(m_EndPos);
        return m_lstOfPos;
    }


    public ProjectileData DeepCopy()
    {
        // MemberwiseClone is shallow, so the copy shares both position lists with the original.
        return (ProjectileData)this.MemberwiseClone();
    }

}

/// <summary>
/// These are the points which are used to draw Gizmos ball in Editor
/// </summary>
[System.Serializable]
public class DeliveryPoints
{
    public Vector3 m_VecPosition;
    public GameObject m_Object;
    public MeshRenderer m_Reneder;
}

//This class is used to hold all the parameters which set the transparency values of ball
//depending upon the Time.
[System.Serializable]
public class InvisibleBallParameters
{
    public InvisibleBallParameters()
    {
        // The first stage defaults to 100 time and 100 alpha. Every other stage starts at zero.
        OneTime = 100;OneAlpha = 100;
    }
    public int OneTime;
    public int OneAlpha;
    public int TwoTime;
    public int TwoAlpha;
    public int ThreeTime;
    public int ThreeAlpha;

    public InvisibleBallParameters DeepCopy()
    {
        
        return (InvisibleBallParameters)this.MemberwiseClone();
    }
}
