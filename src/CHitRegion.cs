/*
 * Models one timing zone of the pitch as a box trigger. The region manager sets only the box's z
 * centre and z depth. The zone's m_eType decides what it reports. A LateMiss zone tells the
 * listener when the ball leaves it. A Perfect zone tells the listener when the ball enters during
 * the first bowling tutorial screen.
 */
using UnityEngine;

public class CHitRegion : CHitObjects {
    public BoxCollider m_BoxColliderTrigger;
    public enum HitRegionKind {
        Perfect,
        EarlyGood,
        LateGood,
        EarlyMiss,
        LateMiss,
        Early,
        Late,
        /// <summary>
        /// Perfect, EarlyGood and LateGood taken together, as the camera choice names them; no zone
        /// has this kind.
        /// </summary>
        INNER_REGION
    }

    public HitRegionKind m_eType;

    public Vector3 Size {
        get {
            return m_BoxColliderTrigger.size;
        }
        set {
            m_BoxColliderTrigger.size = value;
        }
    }

    public Vector3 Position {
        get {
            return m_BoxColliderTrigger.transform.position;
        }
        set {
            m_BoxColliderTrigger.transform.position = value;
        }
    }

    /// <summary>
    /// Fraction of this zone's saved size that the manager adds when it applies modifiers; a
    /// negative value shrinks the zone.
    /// </summary>
    public float m_fChangeModifier;

    public override void AddIntoList() {
        base.AddIntoList();
    }

    protected override void OnStart() {
        base.OnStart();
        // Falls back to the object manager's listener when start left none assigned.
        if(m_ObjectListener == null) {
            ObjectListener = m_objMgr.Listener;
            LORROTEC.CLog.Warn("Object Listener is NULL");
        }
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime) {
        base.OnLateGameUpdate(a_fDeltaTime);
    }

    /// <summary>
    /// Changes only z, so the box keeps its scene x and y for both position and size.
    /// </summary>
    public void SetPositionNSize(float a_Position, float a_Size) {
        Vector3 v3Pos = m_BoxColliderTrigger.transform.position;
        v3Pos.z = a_Position;
        m_BoxColliderTrigger.transform.position = v3Pos;

        v3Pos = m_BoxColliderTrigger.size;
        v3Pos.z = a_Size;
        m_BoxColliderTrigger.size = v3Pos;
    }

    /// <summary>
    /// Returns the zone's low-z edge: the centre minus half the depth. For example, centre 12 and
    /// depth 4 give 10. The manager chains zones from this edge.
    /// </summary>
    public float GetPositionFromBowlerPerspective() {
        float regniPos = m_BoxColliderTrigger.transform.position.z;
        regniPos = regniPos - (m_BoxColliderTrigger.size.z / 2.0f);
        return regniPos;
    }

    public float GetSize() {
        return m_BoxColliderTrigger.size.z;
    }

    public override void OnTriggerExit(Collider a_Object) {
        base.OnTriggerExit(a_Object);

        if(m_BallCollider == a_Object) {
            if(m_eType == HitRegionKind.LateMiss) {
                ObjectListener.LateMissBallExit();
            }
        }
    }

    public override void OnTriggerEnter(Collider a_Object) {
        base.OnTriggerEnter(a_Object);
        if(m_BallCollider == a_Object) {
            if(m_eType == HitRegionKind.Perfect) {
                if(CGameData.TutorialMode) {
                    if(CGameData.LastTutorialScreen == CGameData.eTutorialScreens.FirstBowlingState) {
                        ObjectListener.TutorialBallHitInGoodRegion();
                    }
                }
            }
        }
    }
}
