/*
 * Base for game objects. On Awake, an object adds itself to the object manager's list, which
 * drives its per-frame updates, takes that manager's listener and calls DoStart. OnStart then
 * replaces the listener with the game FSM's current game mode.
 */
using UnityEngine;

public class CObject : CGameBehaviour {

    public int m_iObjectID;

    public CObjectManager m_objMgr;
    public IObjectListener m_ObjectListener;

    public IObjectListener ObjectListener {
        get {
            return m_ObjectListener;
        }

        set {
            m_ObjectListener = value;
        }
    }

    protected override void OnStart() {
        base.OnStart();
        CGame game = CGameFSM.GameFSM.GetCurrentGameMode();
        ObjectListener = game;
    }

    void Awake() {
        AddIntoList();
    }

    public virtual void AddIntoList() {
        m_objMgr = LORROTEC.CGameManager.GetInstance<CObjectManager>();
        if(m_objMgr != null) {
            m_objMgr.m_ListOfObject.Add(this);
            ObjectListener = m_objMgr.Listener;
            DoStart();
        }
        else {
            // Without a manager the object is never updated by it, and DoStart is not called from
            // here.
            LORROTEC.CLog.Warn("Object Manager is NULL");
        }
    }
}
