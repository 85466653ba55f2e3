/*
 * Registers a scene's NGUI pages with the game UI manager when this object wakes and removes them
 * when it is destroyed. After registering, it asks a match state to collect pages. A Normal load
 * uses AddAllPagesToUIManagerList; an Additive load uses AddAllAdditivePagesToUIManagerList with
 * the configured page type. When no manager or state is set in the inspector, it falls back to the
 * CGameManager instance and the FSM's current state.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CNGUIPageHandler : MonoBehaviour
{
    public CNGUIPageHandler.SceneLoadType m_sceneLoadType;
    public CNguiPage.ENguiPageType m_nguiPageType;
    public List<CNguiPage> m_lstOfPages;
    public CGameUIManager m_GameUIManager;
    public CMatchState m_PageState;


    public enum SceneLoadType
    {
        Normal,
        Additive
    }

    void Awake()
    {
        if(m_GameUIManager == null)
        {
            // If this lookup also yields null, page registration is skipped but the state calls
            // below still run.
            m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
        }
        
        if (m_lstOfPages != null)
        {
            foreach (CNguiPage nguiPageClass in m_lstOfPages)
            {
                if (m_GameUIManager != null)
                {
                    m_GameUIManager.AddPage(nguiPageClass);
                }
            }
        }

        if (m_sceneLoadType == SceneLoadType.Normal)
        {
            CLog.Add("Normal scene is loading!! " + m_PageState);
            AllPagsAdded();
        }
        else
        {
            CLog.Add("Additive scene is loading!! " + m_PageState);
            AllAdditivePagsAdded(m_nguiPageType);
        }

        // Reads m_PageState after the helpers have filled it from the FSM when it was unset.
        CLog.Add("m_PageState.m_stateEvent : " + m_PageState.m_stateEvent.ToString());
    }

	void OnDestroy()
	{
		//Unregister the nguiPage classes from the UI manager
		if (m_lstOfPages != null)
		{
			foreach (CNguiPage nguiPageClass in m_lstOfPages)
			{
				if (m_GameUIManager != null)
				{
					// Uses the same manager reference as Awake, so the pages registered there are
					// the ones removed.
					m_GameUIManager.RemovePage(nguiPageClass);
				}
			}
		}
	}

    // This functions adds all NGUI Pages to the NGUIPageManager class.
    void AllPagsAdded()
    {
        //if m_PageState is NULL then update to current state.
        if(m_PageState == null)
        {
            // The cast throws if the FSM's current state is not a CMatchState.
            m_PageState = (CMatchState)CGameFSM.GameFSM.CurrentState;
        }

        m_PageState.AddAllPagesToUIManagerList();
    }

    void AllAdditivePagsAdded(CNguiPage.ENguiPageType a_nguiPageType)
    {
        //if m_PageState is NULL then update to current state.
        if(m_PageState == null)
        {
            m_PageState = (CMatchState)CGameFSM.GameFSM.CurrentState;
        }

        CLog.Add("m_PageState for Additive : " + m_PageState);
        m_PageState.AddAllAdditivePagesToUIManagerList(a_nguiPageType);
    }
}
