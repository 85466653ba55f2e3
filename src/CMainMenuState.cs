/*
 * Main menu match state. Before the shared CMatchState entry it initialises the camera FSM, and
 * after UI setup it fetches the UI manager if none is set.
 */
using LORROTEC;
using UnityEngine;

/// <summary>
/// Game MainMenu state
/// </summary>
public class CMainMenuState : CMatchState
{
    CGameSoundManager soundMgr;

    ///------------------------------------------Interface Functions
    public CMainMenuState()
    {
        // Empty constructor
    }

    public override void OnEnter()
    {
        // The camera FSM is used here without a null check, so it must be assigned for this state.
        // It is initialised before base.OnEnter sets its listener and runs setup.
        m_CameraFSM.Init();
        base.OnEnter();
        CLog.Warn("Main Menu State");
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void SetupWorld()
    {
        base.SetupWorld();
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

    public override void SetupUI()
    {
        base.SetupUI();

        // CMatchState.OnEnter already sets this before SetupUI runs. The fallback only matters
        // when SetupUI is called another way.
        if (m_GameUIManager == null)
        {
            m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
        }
    }

}
