/*
 * Base behaviour for store items such as CStoreItem, holding a store manager reference.
 */
using UnityEngine;
using LORROTEC;

public class CStoreObject : MonoBehaviour
{
	public CStoreManager m_storeMgr;
}
