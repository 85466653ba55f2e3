/*
 * Ball FSM for a delivery's see-through second ball. Init rebuilds the state table from m_actions,
 * and CreateBall spawns the ball once. StartBallBowling or SetIntoAfterHitState then place the
 * ball and enter the projectile state in a before-bounce or fielding phase. Updates tick the
 * nested InvalidBallFSM before this FSM's own state and ball, and RemoveAllReferences destroys
 * both.
 */
using System.Collections.Generic;

using UnityEngine;



/// <summary>
/// Invalid ball FSM 
/// </summary>
public class CInvalidBallFSM : CBallFSM
{
    public override void Init()
    {
        // Each call builds a fresh table, so earlier states are dropped.
        m_currentState = null;
        m_lstBallStates = new System.Collections.Generic.Dictionary<CBallState.StateEvents, CBallState>();
        LORROTEC.CLog.Add("FSM Invalid Ball Base Inited");

        if (m_actions == null)
            m_actions = new List<CBallState>();
        // Null entries are skipped; each state is bound to this FSM and keyed by its own event.
        if (m_actions != null && m_actions.Count > 0)
        {
            for (int i = 0; i < m_actions.Count; i++)
            {
                if (m_actions[i] != null)
                {
                    m_actions[i].Init(this);
                    AddTransition(m_actions[i], m_actions[i].TransitionEvent);
                }
            }
        }
    }

    /// <summary>
    /// A ball is spawned only when none exists; it is parented beside this object and linked back
    /// to this FSM.
    /// </summary>
    public void CreateBall()
    {
        if (m_currentBall == null)
        {
            GameObject gObj = CGameFSM.InstantiateGameObject(BallPrefab);
            gObj.transform.parent = transform.parent.transform;
            m_currentBall = (CBall)gObj.GetComponent("CBall");
            m_currentBall.DoStart();
            m_currentBall.m_BallFSM = this;
            m_currentBall.ToggleTrail(false);
            m_currentBall.m_BallTransform = m_currentBall.gameObject.transform;
        }
    }


    /// <summary>
    /// CreateBall must run first, because m_currentBall is used here without a check.
    /// </summary>
    internal void StartBallBowling(Vector3 a_pos, CDeliveryData aData)
    {
        m_currentBall.transform.position = a_pos;
        m_currentBall.m_BallPosition = a_pos;

        CurrentDeliveryData = aData;
        
        m_currentBall.m_BallModel.OnStart();
        m_currentBall.m_BallModel.SetBallModel(CDeliveryData.BallType.TwoDeliveries);
        m_currentBall.m_BallModel.ChangeBallMaterialAlpha(0.65f);
        CurrentBall.ToggleShadow(true);


        // The phase is set first, so the ball enters the projectile state on its pre-pitch leg.
        SetProjectileState(CBallProjectileState.BallProjectileState.BeforeBounce);
        TransitionTo(CBallState.StateEvents.Projectile);
    }

    public override void GameUpdate(float a_fDeltaTime)
    {
        // The state and the ball tick only when both exist.
        if (InvalidBallFSM != null)
            InvalidBallFSM.GameUpdate(a_fDeltaTime);

        if (m_currentState != null && m_currentBall != null)
        {
            m_currentState.GameUpdate(a_fDeltaTime);
            m_currentBall.GameUpdate(a_fDeltaTime);
        }
    }

    public override void LateGameUpdate(float a_fDeltaTime)
    {
        if (InvalidBallFSM != null)
            InvalidBallFSM.LateGameUpdate(a_fDeltaTime);

        if (m_currentState != null && m_currentBall != null)
        {
            m_currentState.LateGameUpdate(a_fDeltaTime);
            m_currentBall.LateGameUpdate(a_fDeltaTime);
        }
    }

    internal void RemoveAllReferences()
    {
        // The nested FSM clears its own references before its object is destroyed.
        if (InvalidBallFSM != null)
        {
            InvalidBallFSM.RemoveAllReferences();
            GameObject.Destroy(InvalidBallFSM.gameObject);
            InvalidBallFSM = null;
        }

        if (CurrentBall != null)
        {
            CurrentBall.ResetBallRigidBodyProperties(true);
            GameObject.Destroy(CurrentBall.gameObject);
            CurrentBall = null;
        }
    }

    /// <summary>
    /// This only logs; the base miss handling does not run.
    /// </summary>
    public override void BallMissed()
    {
        LORROTEC.CLog.Warn("Invalid Ball Missed!!!!!!!!!!!!!!!!!!!!!!!!");
    }

    internal void SetIntoAfterHitState(Vector2 a_newDirection, Vector3 a_ballPos, float a_time, float a_trajectory)
    {
        m_currentBall.transform.position = a_ballPos;
        m_currentBall.m_BallPosition = a_ballPos;

        m_currentBall.m_BallModel.OnStart();
        m_currentBall.m_BallModel.SetBallModel(CDeliveryData.BallType.Normal);
        CurrentBall.m_BallModel.ChangeBallMaterialAlpha(0.65f);
        CurrentBall.ToggleShadow(false);
        CurrentBall.ToggleTrail(true);

        CBallProjectileState projectileState = GetStateByTransitionEvent<CBallProjectileState>(CBallState.StateEvents.Projectile);
        projectileState.m_eProjectileState = CBallProjectileState.BallProjectileState.InvalidFeilding;
        // Direction x maps to world x and direction y maps to world z on the ground; for example,
        // (3, 4) from (1, 2, 5) ends at (4, 0, 9).
        projectileState.m_vecEndPosForInvaildBalls = new Vector3(a_newDirection.x + a_ballPos.x, 0, a_newDirection.y + a_ballPos.z);
        projectileState.m_Time = a_time;
        projectileState.m_TrajectoryFactor = a_trajectory;
        // There is no swing after the hit. The InvalidFeilding phase sends later ground contacts
        // to BallOnFieldingState.
        projectileState.m_SwingTrajectoryFactor = 0;
        TransitionTo(CBallState.StateEvents.Projectile);
    }

    public override void BallOnFieldingState()
    {        
        ReduceBallVelocity();      
    }

    //This was introduced because when, if the ball is hit with to much speed. All the speed is transfered
    //and if the ball hits one of the rigid body fielders/Bounds. Ball gets a lot of velocity and then flys off
    //with to much velocity. To solve that this is introduced. When ball is in the flding state, ball omentum is simply reduced.
    private void ReduceBallVelocity()
    {
        if (CurrentBall != null)
        {
            // Horizontal speed is scaled by m_SpeedReduction and vertical speed by
            // m_BounceReduction; for example, with 0.5 and 0.8, (10, 5, 20) becomes (5, 4, 10).
            // Each call scales the velocity again.
            Vector3 ballVelocity = CurrentBall.rigidbody.velocity;
            ballVelocity.x *= m_SpeedReduction;
            ballVelocity.z *= m_SpeedReduction;
            ballVelocity.y *= m_BounceReduction;
         
            CurrentBall.rigidbody.velocity = ballVelocity;
        }
    }

    /// <summary>
    /// The check is empty, so it does nothing for this ball.
    /// </summary>
    internal override void CheckForMagneticPowers(float a_Time, Vector3 a_FinalPos)
    {
    }
}
