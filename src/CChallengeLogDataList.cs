/*
 * Wraps a list of challenge records for BinarySerializer. It writes a count first and writes the
 * list only when the count is above zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class CChallengeLogDataList : IBinarySerializable
{

    public int ChallangeDataCount;
    private List<CChallengeLogData> m_lstChallengeLogData;
    public List<CChallengeLogData> ChallengeLogDataList
    {
        get
        {
            // The list is created on first read, so Serialize can take its Count even when no list
            // was ever assigned.
            if (m_lstChallengeLogData == null)
            {
                m_lstChallengeLogData = new List<CChallengeLogData>();
            }
            return m_lstChallengeLogData;
        }
        set { m_lstChallengeLogData = value; }
    }

    // Serialize and Deserialise
    public void Serialize(BinarySerializer a_serializer)
    {
        ChallangeDataCount = ChallengeLogDataList.Count;
        a_serializer.SerializePrimitive<int>(ChallangeDataCount);
        if (ChallangeDataCount > 0)
        {
            a_serializer.SerializeObjectList<CChallengeLogData>(ChallengeLogDataList);
        }
    }

    public void Deserialize(BinarySerializer a_deserializer)
    {
        // With a count of 0 no list is read and the current list is kept, so a reused object may
        // still hold old records.
        ChallangeDataCount = a_deserializer.DeserializePrimitive<int>();
        if (ChallangeDataCount > 0)
        {
            ChallengeLogDataList = a_deserializer.DeserializeObjectList<CChallengeLogData>();
        }
    }


}
