/*
 * Ball state for the InHand event: the ball is made fully opaque, its rigid body is reset, and it
 * is parented to m_ParentGameObject at a tiny fixed local offset. Leaving the state tells the ball
 * FSM the ball has left the hand.
 */
using UnityEngine;

public class CBallInHandState : CBallState
{
    public GameObject m_ParentGameObject;

    public override void Init()
    {
        base.Init();
        TransitionEvent = StateEvents.InHand;
    }

    public override void OnEnter()
    {
        base.OnEnter();
        GetCurrentBall.ChangeBallMaterialAlpha(1);
        GetCurrentBall.ResetBallRigidBodyProperties(true);
        GetCurrentBall.transform.position = m_ParentGameObject.transform.position;
        GetCurrentBall.transform.parent = m_ParentGameObject.transform;
        GetCurrentBall.transform.localPosition = new Vector3(-0.0002485702f, 0.0005484557f, 0.0003234722f);
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);
    }
    public override void OnExit()
    {
        m_BallFSM.LeaveHand();
    }
}
