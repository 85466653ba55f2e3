/*
 * Ball state for the OnGround event; what a ground contact means depends on the FSM's projectile
 * phase.
 */
using UnityEngine;

public class CBallOnGroundState : CBallState
{
    public override void Init()
    {
        base.Init();
        TransitionEvent = StateEvents.OnGround;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        switch (GetBallFSM.GetProjectileState())
        {
            // The first contact is the pitch. The rigid body is reset, the phase becomes
            // AfterBounce, the ball re-enters the projectile state for its second leg, and the
            // pitch sound plays.
            case CBallProjectileState.BallProjectileState.BeforeBounce:
                GetCurrentBall.ResetBallRigidBodyProperties(    false);
                GetBallFSM.SetProjectileState(CBallProjectileState.BallProjectileState.AfterBounce);
                GetBallFSM.TransitionTo(CBallState.StateEvents.Projectile);
                CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.ball_pitch);
            break;

            // Touching ground again in the after-bounce leg pauses the ball and reports a miss.
            case CBallProjectileState.BallProjectileState.AfterBounce:
                GetBallFSM.TransitionTo(CBallState.StateEvents.BallPause);
                GetBallFSM.BallMissed();
            break;

            // Both fielding phases hand the contact to the FSM's fielding handler.
            case CBallProjectileState.BallProjectileState.Fielding:
            case CBallProjectileState.BallProjectileState.InvalidFeilding:
                GetBallFSM.BallOnFieldingState();
            break;

            // Contact in any other phase is ignored.
            default:
            break;
        }
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }
    public override void OnExit()
    {       
    }
}
