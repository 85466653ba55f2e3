/*
 * Wraps a list of CNetworkCallObject components behind a property that creates the list on first
 * read.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CNetworkCallObjectList : IBinarySerializable {

    #region Binary_Serialization
    /// <summary>
    /// A plain counter: nothing in this class updates it when the list changes.
    /// </summary>
    public int NetworkCallObjectDataCount = 0;

    private List<CNetworkCallObject> m_lstNetworkCallObject;

    public List<CNetworkCallObject> NetworkCallObjectList
    {
        get
        {
            if (m_lstNetworkCallObject == null) {
                m_lstNetworkCallObject = new List<CNetworkCallObject>();
            }
            return m_lstNetworkCallObject;
        }
        set
        {
            m_lstNetworkCallObject = value;
        }
    }

    /// <summary>
    /// Both serialization methods have no body, so neither the list nor the counter is written or
    /// restored.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer)
    {
    }

    public void Deserialize(BinarySerializer a_deserializer)
    {
    }
    #endregion
}
