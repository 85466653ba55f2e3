/*
 * Spawns a list of Resources prefabs one at a time, spaced by game updates, and tells its listener
 * when the list is done. OnGameUpdate counts calls, and every m_TimerToWait calls it instantiates
 * the next name under m_BaseLocation. One interval after the last item it sets m_AllComplete and
 * calls GameplayInstantiationComplete, so m_Listener must be set by then. OnStop destroys every
 * spawned object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CGameplayInstantiator : CGameBehaviour
{
    internal IGameplayInstantiatorListener  m_Listener;

    private int                             m_CurrentTimer;

    private int                             m_CountOfObjects;

    private bool                            m_AllComplete;

    public List<string>                     m_InstantiationItems;

    public string                           m_BaseLocation;

    public List<GameObject>                 m_lstOfInstantiatedGameObjects                  =           new List<GameObject>();

    public int                              m_TimerToWait                                   =           3;

    #region Gamebehaviour
    protected override void OnStart()
    {
        base.OnStart();
        // m_CurrentTimer is not reset here, so a leftover count carries into the next start.
        m_CountOfObjects            =       0;
        m_AllComplete               =       false;
    }

    protected override void OnStop()
    {
        DestoryAllInstantiatedObjects();
        base.OnStop();
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        if (m_AllComplete)
            return;

        // The wait is counted in update calls, not seconds: with m_TimerToWait 3 and two items,
        // spawns happen on calls 3 and 6 and completion on call 9.
        m_CurrentTimer++;

        if (m_TimerToWait <= m_CurrentTimer)
        {
            m_CurrentTimer = 0;

            if (m_CountOfObjects < m_InstantiationItems.Count)
            {
                InstantiateGameObject(m_InstantiationItems[m_CountOfObjects]);
                m_CountOfObjects ++;
            }
            else
            {
                m_AllComplete =     true;
                m_Listener.GameplayInstantiationComplete();
            }
        }
    }
    #endregion

    public void InstantiateGameObject (String aStr)
    {
        UnityEngine.Object l_Prefab =       Resources.Load(m_BaseLocation + aStr);
        // A missing prefab still adds a null entry, keeping the list aligned with
        // m_InstantiationItems.
        GameObject l_GameObject     =       l_Prefab != null ? GameObject.Instantiate(l_Prefab) as GameObject : null;
        m_lstOfInstantiatedGameObjects.Add(l_GameObject);
    }

    public void DestoryAllInstantiatedObjects()
    {
        for (int i = m_lstOfInstantiatedGameObjects.Count -1; i >= 0; i--)
        {
            GameObject.DestroyImmediate(m_lstOfInstantiatedGameObjects[i]);
        }

        m_lstOfInstantiatedGameObjects.Clear();
    }
}
