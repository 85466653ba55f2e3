/*
 * Ball state entered on the BatHit event; it adds nothing beyond the base state's behaviour, and
 * leaving it does nothing.
 */
using UnityEngine;

public class CBallHitByBatsmanState : CBallState
{
    public override void Init()
    {
        base.Init();
        TransitionEvent = StateEvents.BatHit;
    }

    public override void OnEnter()
    {
        base.OnEnter();        
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }

    public override void OnExit()
    {       
    }
}
