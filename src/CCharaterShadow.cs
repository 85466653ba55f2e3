/*
 * Pins this object's height to m_posf in every LateUpdate, after other scripts have moved it,
 * while keeping its x and z.
 */
using UnityEngine;

public class CCharaterShadow : MonoBehaviour {

    private Transform m_SelfTransform;
    private Vector3 m_position;
    public float m_posf = 0.01f;

    void Start()
    {
        m_SelfTransform = gameObject.transform;
    }

    void LateUpdate()
    {
        m_position = m_SelfTransform.position;
        m_position.y = m_posf;
        m_SelfTransform.position = m_position;
    }
}
