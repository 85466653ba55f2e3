/*
 * A page base that keeps a reference to the UI manager and passes each lifecycle hook straight
 * through to the base behaviour.
 */
using UnityEngine;

public class CBaseGuiPage : CGameBehaviour
{
    public CGameUIManager m_GameUIManager;
    
    protected override void OnStart()
    {
        base.OnStart();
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
