using UnityEngine;
using System;
using System.Collections.Generic;
using LORROTEC;

/// <summary>
/// Deliveries of one difficulty or one special kind, sorted out of the ball FSM's delivery list.
/// Like the pattern sets, the next delivery is drawn at random, but never the one drawn just before
/// while the set holds another.
/// </summary>
[Serializable]
public class CDeliverySet
{
    public List<CDeliveryData> m_ListOfDeliverys = new List<CDeliveryData>();

    /// <summary>
    /// Index of the last delivery drawn; -1 before the first draw.
    /// </summary>
    private int m_iPreviousIndex = -1;

    /// <summary>
    /// Returns null, with a warning, when the set is empty.
    /// </summary>
    public CDeliveryData GetNextDelivery()
    {
        if (m_ListOfDeliverys.Count == 0)
        {
            CLog.Warn("Delivery Returned is null");
            return null;
        }

        int l_iIndex = CGame.s_random.Next(m_ListOfDeliverys.Count);
        if (m_ListOfDeliverys.Count > 1 && l_iIndex == m_iPreviousIndex)
        {
            // The neighbour is taken instead, so a repeat never needs another draw.
            l_iIndex = (l_iIndex + 1) % m_ListOfDeliverys.Count;
        }

        m_iPreviousIndex = l_iIndex;
        return m_ListOfDeliverys[l_iIndex];
    }
}
