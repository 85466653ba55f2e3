/*
 * Holds a reference to a bat hit-point object set in the inspector.
 */
using UnityEngine;

public class CBatsmanBatHitPoint : MonoBehaviour {

	public GameObject m_BatHitPoint;
}
