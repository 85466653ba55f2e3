/*
 * Base class for ball FSM states. It holds the owning CBallFSM, reaches the current ball through
 * it, logs each enter and exit, forwards transition requests to the FSM, and looks up the UI
 * manager lazily.
 */
using LORROTEC;
using UnityEngine;

// a base state
// mostly gives quick access to fsm mechanisms
public class CBallState : CSuperstarState
{
    // =============================
    // declarations
    // =============================                
    public enum StateEvents
    {
        Idle,
        OnGround,
        Projectile,
        BallPause,
        InHand,
        BatHit,
    }

    public StateEvents m_stateEvent;
    public CBallFSM m_BallFSM;
    private CGameUIManager m_GameUIManager;
    // =============================
    // accessors / properties
    // =============================
    public StateEvents TransitionEvent
    {
        // Only subclasses can set it. CBallProjectileState sets Projectile in its Init.
        protected set { m_stateEvent = value; }
        get { return m_stateEvent; }
    }

    /// <summary>
    /// The FSM is stored before the parameterless Init runs, so overrides can already reach it.
    /// </summary>
    public void Init(CBallFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }

    public void SetFSM(CBallFSM a_fsm)
    {
        m_BallFSM = a_fsm;
    }
    public CBallFSM GetBallFSM { get { return m_BallFSM; } }

    public CBall GetCurrentBall
    {
        // Both getter and setter do nothing useful without an FSM: the getter returns null and the
        // setter drops the value.
        get { if (m_BallFSM != null) { return m_BallFSM.CurrentBall; } return null; }
        set { if (m_BallFSM != null) { m_BallFSM.CurrentBall = value; } }
    }
    // =============================
    // virtual enter / exit
    // =============================    
    public override void OnEnter()
    {
        base.OnEnter();

        // debug
        CLog.Add("State OnEnter : " + m_stateEvent + " For FSM : " + m_BallFSM.ToString());
    }
    public override void OnExit()
    {
        base.OnExit();

        CLog.Add("State OnExit : " + m_stateEvent + " For FSM : " + m_BallFSM.ToString());
    }

    public void TransitionTo(StateEvents a_stateEvent)
    {
        // Asserts that an FSM is set before the request is handed to it.
        LORROTEC.CUtility.NullAssert(m_BallFSM, "null base fsm");
        m_BallFSM.TransitionTo(a_stateEvent);
    }


    public CGameUIManager GameUIManager
    {
        get
        {
            // The manager is looked up on first use and cached after that.
            if (m_GameUIManager == null)
            {
                m_GameUIManager = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
            }
            return m_GameUIManager;
        }
    }
}
