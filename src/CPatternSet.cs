/*
 * Holds the loaded patterns and hands them out at random, avoiding the last five picks.
 * m_PreviousIndexArray is a history with the oldest index in slot 0 and the newest in slot 4,
 * where -1 marks an empty slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LORROTEC;


[Serializable]
public class CPatternSet
{
    public List<CPattern> m_ListOfPattern = new List<CPattern>();
    int [] m_PreviousIndexArray = { -1,-1,-1,-1,-1} ;
    public CPattern GetNextPattern()
    {
        int iTimOutCounter = 0;
        int iRandomIndex = -1;
        if (m_ListOfPattern.Count > 0)
        {
             
             // Up to 20 random draws are tried; a draw already in the history is rejected.
             while(iTimOutCounter < 20)
             {
                 iTimOutCounter++;
                 iRandomIndex = CGame.s_random.Next(m_ListOfPattern.Count);
                 if(IsItAlreadyPresent(iRandomIndex))
                 { 
                     continue;
                 }
                 AddNewIndex(iRandomIndex);
                 break;
             }
             if(iTimOutCounter >= 20)
             {
                 // After 20 draws, the oldest history entry is reused and removed; e.g. with three
                 // patterns and history [-1,-1,0,1,2], index 0 is returned and the history becomes
                 // [-1,0,1,2,-1].
                 iRandomIndex = FailedNewPatternProcurement();
                                  
             }
             return m_ListOfPattern[iRandomIndex];
        }
        CLog.Warn("Pattern Returned is null");
        return null;    
    }

    private int FailedNewPatternProcurement()
    {
        int iIndexInt = 0;
        iIndexInt = (m_PreviousIndexArray[0]);
        if(iIndexInt < 0)
        {
            iIndexInt = 0;
        }

       
        for (int i = 0; i < 4; ++i)
        {
            m_PreviousIndexArray[i] = m_PreviousIndexArray[i + 1];
        }
        m_PreviousIndexArray[4] = -1;
        return iIndexInt;
    }

    private void AddNewIndex(int aIndex)
    {
        for (int i = 0; i < 4; ++i)
        {
            m_PreviousIndexArray[i] = m_PreviousIndexArray[i + 1];
        }
        m_PreviousIndexArray[4] = aIndex;
    }

    private bool IsItAlreadyPresent(int aIndex)
    {
        for (int i = 0; i < 5; ++i)
        {
            if (m_PreviousIndexArray[i] == aIndex)
            {
                return true;
            }
        }
        return false;
    }

    public void ClearData()
    {
        m_ListOfPattern.Clear();
        // The history is reset too, so the next pick from a refilled list is unrestricted.
        m_PreviousIndexArray[0] = 
        m_PreviousIndexArray[1] =
        m_PreviousIndexArray[2] =
        m_PreviousIndexArray[3] =
        m_PreviousIndexArray[4] = -1;
    }
}
