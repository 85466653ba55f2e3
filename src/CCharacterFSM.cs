/*
 * A character state-machine base that only forwards Init to CFSM and offers PlayAnimation as an
 * empty virtual hook for subclasses to override.
 */
using UnityEngine;

public class CCharacterFSM:CFSM
{
    #region Core_FSM

    //========================================================================================
    public override void Init()
    {
        base.Init();
    }

    #endregion
    #region Batsman_Bowler_FSM
    //========================================================================================

    public virtual void PlayAnimation(CAnimationHandler.CharacterAnimation a_eAnimation)
    {

    }

    #endregion
}
