/*
 * Adds a reference to the game state machine to the base character. OnStart runs the base start,
 * which sets up animations, and then stores CGameFSM.GameFSM, so SuperstarGameFSM is null until
 * OnStart has run.
 */
using UnityEngine;
using LORROTEC;

public class CSuperstarCharacter : CCharacter
{
    #region Variables

    private CGameFSM m_GameFSM = null;

    #endregion
    //========================================================================================
    #region Batsman_Properties

    public CGameFSM SuperstarGameFSM
    {
        set
        {
            m_GameFSM = value;
        }

        get
        {
            return m_GameFSM;
        }
    }
    #endregion
    //========================================================================================
    #region Core_Function

    protected override void OnStart()
    {
        base.OnStart();
        SuperstarGameFSM = CGameFSM.GameFSM;
    }
    #endregion

}
