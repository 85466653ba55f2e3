/*
 * Base for the NGUI pages that gives them cached access to the game UI manager. Its stop and
 * update overrides only call through to the base behaviour.
 */
using UnityEngine;
using LORROTEC;

public class CNguiBasePage : CGameBehaviour
{
    private CGameUIManager m_GameUIManager;

    public CGameUIManager GameUIManager
    {
        get
        {
            // Resolved on first use and then cached, so subclasses can use GameUIManager before
            // OnStart has run. A null result is looked up again on the next access.
            if (m_GameUIManager == null)
            {
                m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
            }
            return m_GameUIManager;
        }
    }

    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameUIManager == null)
        {
            m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
        }
    }

    protected override void OnStop()
    {
        base.OnStop();
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);
    }
}
