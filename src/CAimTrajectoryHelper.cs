/*
 * Draws an aiming arc whose rotation, size and color follow the aim direction and shot distance,
 * and reports which layer-11 collider the arc crosses. Awake records the rotation, samples points
 * from the arc mesh and hides that mesh object. SetNewDirectionNPower shows the model and sets
 * rotation, scale and material colors. While the model is active, Update walks the sampled points
 * with raycasts, sending TrajectoryIntersecting to a newly hit object and
 * TrajectoryNotIntersecting to the one it leaves. ResetDirectionNPower and DisableMesh restore a
 * fixed pose, hide the model and send the exit message.
 */
using LORROTEC;
using UnityEngine;


public class CAimTrajectoryHelper : MonoBehaviour
{
    public GameObject m_mesh;
    public GameObject m_meshModel;
    public float m_fMinModelWidth;
    public float m_fMaxModelWidth;

    public float m_fMinTransparency;
    public float m_fMaxTransparency;

    private Vector3 m_baseRotation;
    private Vector3[] m_arcVerticies;
    private Transform m_transform;
    private Transform m_meshTransform;

    /// <summary>
    /// These four scale fields, with m_MinDist and m_MaxDist, are linear endpoints: a distance of
    /// m_MinDist maps to the Min values and m_MaxDist to the Max values.
    /// </summary>
    public float m_MaxWidthScaleFor350Distance;
    public float m_MinWidthScaleFor30Distance;

    public float m_MaxHeightScaleFor350Distance;
    public float m_MinHeightScaleFor30Distance;

    public float m_MaxDist;
    public float m_MinDist;

    private Vector2 m_vecDirection;
    /// <summary>
    /// Holds the collider the arc last reported as hit, so the enter message goes out once per new
    /// collider and the exit message reaches the previous one.
    /// </summary>
    private Collider m_colliderObject;

    public Color m_Normal;
    public Color m_Max;

    private float m_power;

    private void Awake()
    {
        CGame lGameobject = CGameFSM.GameFSM.GetCurrentGameMode();

        if (lGameobject != null)
            lGameobject.m_AimTrajectoryHelper = this;

        m_baseRotation = transform.localRotation.eulerAngles;
        m_vecDirection = Vector2.zero;

        Vector3[] meshVertices = m_mesh.GetComponent<MeshFilter>().mesh.vertices;
        // Every fourth mesh vertex is taken as a point along the arc.
        m_arcVerticies = new Vector3[(meshVertices.Length + 3) / 4];

        int currentCount = 0;
        for (int i = 0; i < meshVertices.Length; i++)
        {
            if (i % 4 == 0)
            {
                m_arcVerticies[currentCount] = meshVertices[i];
                currentCount++;
            }
        }

        m_transform = transform;
        m_meshTransform = m_mesh.transform;

        // The vertex data is read first; Update still uses this object's transform to place the
        // sample points in world space.
        m_mesh.active = false;

    }

    public void SetNewDirectionNPower(Vector2 a_direction, float a_dist)
    {
        // Rotation is recomputed only when the direction changes; scale and colors below are
        // refreshed on every call.
        if (m_vecDirection != a_direction)
        {
            float l_angleDiffRad = Mathf.Atan2(a_direction.y, a_direction.x) - Mathf.PI / 2;

            if (l_angleDiffRad < 0)
                l_angleDiffRad += 2 * Mathf.PI;

            // For some reason after the conversion 0 is facing back and 90 is right, 180 front and 270 left. lets fix that...
            float l_angleDiff = 180 + (Mathf.Rad2Deg * l_angleDiffRad) + m_baseRotation.y;
            m_transform.localRotation = Quaternion.Euler(new Vector3(m_baseRotation.x,
                                                                        l_angleDiff,
                                                                        m_baseRotation.z));
            m_vecDirection = a_direction;
        }

        ShowMesh();

        float l_ScaleHeight = 0;
        float l_ScaleWidth = 0;

        float l_MeshWidth = 0;

        float l_transparency = 0f;

        // This value is not clamped. With m_MinDist 30, m_MaxDist 350 and a_dist 190 it is 0.5,
        // which puts each value midway between its Min and Max. A distance outside the range
        // extrapolates past the endpoints, and equal Min and Max divide by zero.
        float l_DistanceInPercent = (a_dist - m_MinDist) / (m_MaxDist - m_MinDist);
        l_ScaleHeight = l_DistanceInPercent * (m_MaxHeightScaleFor350Distance - m_MinHeightScaleFor30Distance) + m_MinHeightScaleFor30Distance;
        l_ScaleWidth = l_DistanceInPercent * (m_MaxWidthScaleFor350Distance - m_MinWidthScaleFor30Distance) + m_MinWidthScaleFor30Distance;

        l_MeshWidth = l_DistanceInPercent * (m_fMaxModelWidth - m_fMinModelWidth) + m_fMinModelWidth;

        l_transparency = l_DistanceInPercent * (m_fMaxTransparency - m_fMinTransparency) + m_fMinTransparency;



        // Only an exact zero is replaced by 0.1; negative or very small results are kept as
        // computed.
        if (l_MeshWidth == 0)
        {
            l_MeshWidth = 0.1f;
        }

        if (l_ScaleHeight == 0)
        {
            l_ScaleHeight = 0.1f;
        }

        if (l_ScaleWidth == 0)
        {
            l_ScaleWidth = 0.1f;
        }

        // With the trajectory option off, the arc is flattened to 0.1 height here and made fully
        // transparent below, but rotation, width and raycasting still run.
        if(!CGameData.s_Trajectory)
        {   
            l_ScaleHeight = 0.1f;
        }
        // The model width goes on x, the height scale on y and the width scale on z.
        m_transform.localScale = new Vector3(l_MeshWidth, l_ScaleHeight, l_ScaleWidth);

        float l_ColorTransitionParam = 0;

        l_ColorTransitionParam = l_DistanceInPercent;

        // Color.Lerp clamps its parameter to 0..1, so the emission stays between m_Normal and
        // m_Max even when the distance percent does not; the alpha uses the unclamped
        // transparency.
        Color l_emission = Color.Lerp(m_Normal, m_Max, l_ColorTransitionParam);
        Color l_color = new Color(l_emission.r, l_emission.g, l_emission.b, l_transparency);

        if (!CGameData.s_Trajectory)
        {
            l_color = new Color(l_emission.r, l_emission.g, l_emission.b,  0f);
        }

        // Accessing renderer.material gives this renderer its own material instance, so these
        // colors don't change other objects that share the asset.
        m_meshModel.renderer.material.SetColor("_Emission", l_emission);
        m_meshModel.renderer.material.SetColor("_Color", l_color);


    }

    public void ResetDirectionNPower()
    {
        m_transform.localRotation = Quaternion.Euler(m_baseRotation);
        // This is a fixed idle pose, not the scale from the scene.
        m_transform.localScale = new Vector3(1, 0.2f, 0.4f);

        DisableMesh();
    }

    private void Update()
    {
        // Hit tracking runs only while the model is shown, so ShowMesh and DisableMesh decide when
        // messages can be sent.
        if (m_meshModel != null && m_meshModel.active == true)
        {
            Vector3 l_prevPosition = Vector3.zero;
            bool l_intersecting = false;
            for (int i = 0; i < m_arcVerticies.Length; i++)
            {
                if (i == 0)
                {
                    // The first sample point only seeds the start of the first segment.
                    l_prevPosition = m_meshTransform.TransformPoint(m_arcVerticies[i]);
                    continue;
                }

                Vector3 l_curPosition = m_meshTransform.TransformPoint(m_arcVerticies[i]);

                Vector3 l_vecRayDir = l_curPosition - l_prevPosition;
                float l_distRayDir = l_vecRayDir.magnitude;
                l_vecRayDir.Normalize();

                int l_CatchMask = 1 << 11;

                RaycastHit l_raycastHit;

                // Each segment is cast one unit past its length, so a collider just beyond the
                // next sample point still counts.
                if (Physics.Raycast(l_prevPosition, l_vecRayDir, out l_raycastHit, l_distRayDir + 1, l_CatchMask))
                {
                    l_intersecting = true;
                    Debug.DrawLine(l_prevPosition, l_raycastHit.point, Color.white);
                    if (m_colliderObject != null)
                    {
                        // If it is the same collider as before, nothing is resent and the walk
                        // stops.
                        if (m_colliderObject == l_raycastHit.collider)
                            break;

                        //EXIT operation goes here...
                        m_colliderObject.gameObject.SendMessage("TrajectoryNotIntersecting", SendMessageOptions.DontRequireReceiver);
                    }
                    m_colliderObject = l_raycastHit.collider;
                    //ENTER operation goes here...
                    m_colliderObject.gameObject.SendMessage("TrajectoryIntersecting", SendMessageOptions.DontRequireReceiver);

                    // The walk stops at the first hit, so later segments are not tested and at
                    // most one collider is tracked.
                    break;
                }
                else
                {
                    Debug.DrawLine(l_prevPosition, l_curPosition, Color.cyan);
                    l_prevPosition = l_curPosition;
                }
            }

            // If no segment hit anything this frame, the tracked collider gets the exit message
            // and is forgotten.
            if (!l_intersecting && m_colliderObject != null)
            {
                //EXIT operation goes here...
                m_colliderObject.gameObject.SendMessage("TrajectoryNotIntersecting", SendMessageOptions.DontRequireReceiver);
                m_colliderObject = null;
            }
        }
    }

    public void ShowMesh()
    {
        if (m_meshModel != null)
            m_meshModel.active = true;
    }

    public void DisableMesh()
    {
        if (m_meshModel != null)
            m_meshModel.active = false;

        // Hiding the arc ends any current intersection the same way Update does when nothing is
        // hit.
        if (m_colliderObject != null)
        {
            //EXIT operation goes here...
            m_colliderObject.gameObject.SendMessage("TrajectoryNotIntersecting", SendMessageOptions.DontRequireReceiver);
            m_colliderObject = null;
        }
    }

    public void SetPower(float a_power)
    {
        if (a_power != m_power)
        {
            m_power = a_power;
        }

    }

    public void OnDestroy()
    {
        //Un-Register itself from the GameUIManager
        CGame lGameobject = CGameManager.GetInstance<CGameUIManager>().ArcadeGameListener;

        if (lGameobject != null)
            lGameobject.m_AimTrajectoryHelper = null;
    }
}
