/*
 * Ball state for the Idle event: if a ball exists, it is parked at a fixed spot with gravity off,
 * motion zeroed and shadow and trail hidden, and the ball FSM drops the invalid ball.
 */
using UnityEngine;

public class CBallIdleState : CBallState
{
    public override void Init()
    {
        base.Init();
        TransitionEvent = StateEvents.Idle;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        
        if (GetCurrentBall != null)
        {
            GetCurrentBall.rigidbody.useGravity = false;
            ResetPosition();

            GetCurrentBall.ToggleShadow(false);
            GetCurrentBall.ToggleTrail(false);
            GetCurrentBall.transform.position = new Vector3(0f, 2.5f, 82f);

            GetBallFSM.RemoveInvalidBall();
        }

        // This runs even when there is no current ball.
        GetBallFSM.ResetCoroutineBool();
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
