/*
 * Holds an inspector-editable list of Unity objects and has no behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCreateAssetBundle : MonoBehaviour {

    public List<Object> m_lstOfObject;

}
