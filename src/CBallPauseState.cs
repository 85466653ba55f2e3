/*
 * Ball state for the BallPause event; entering it zeroes the ball's linear and angular velocity
 * and leaves its position and gravity as they are.
 */
using UnityEngine;

public class CBallPauseState : CBallState
{
    public float BallDistanceTravel;

    public override void Init()
    {
        base.Init();
        TransitionEvent = StateEvents.BallPause;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        ResetPosition();
    }

    void ResetPosition()
    {
        GetCurrentBall.rigidbody.velocity = Vector3.zero;
        GetCurrentBall.rigidbody.angularVelocity = Vector3.zero;
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }
    public override void OnExit()
    {      
    }
}
