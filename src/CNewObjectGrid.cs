/*
 * Declares fields only: a UIGrid, a CStoreObject, child GameObjects, a child count, texture names
 * and a store manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class CNewObjectGrid : MonoBehaviour
{
    public UIGrid m_RootGrid;
    public CStoreObject m_GridObject;
    public List<GameObject> m_lstOfChild;
    public int m_iTotalNumberOfChild;
    public List<string> m_lstOfTexture;
    protected CStoreManager m_storeManager;
}
