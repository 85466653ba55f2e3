/*
 * Keeps the registered CObjects and forwards each game update and late update to them in
 * registration order, logging null entries. It publishes itself through a static once OnStart
 * runs. It also holds the hit region manager, which registers itself at its own start.
 */
using UnityEngine;
using System.Collections.Generic;

public class CObjectManager : CSuperstarGameManager {
    private static CObjectManager s_ObjectManager;
    public List<CObject> m_ListOfObject;
    private CHitRegionManager m_RegionManager;
	public CGame Listener;
    
	public CBallFSM m_BallFSM;
	
    
    public static CObjectManager GetObjectManagerInstance() {
        return s_ObjectManager;
    }

    protected override void OnStart() {
        base.OnStart();
        // Until this runs, GetObjectManagerInstance returns null.
        s_ObjectManager = this;
        init();
    }

    protected override void OnGameUpdate(float a_fDeltaTime) {
        base.OnGameUpdate(a_fDeltaTime);
        if(m_ListOfObject != null && m_ListOfObject.Count > 0) {
            // An object that registers while this loop is running changes the list, and foreach
            // then throws.
            foreach(CObject obj in m_ListOfObject) {
                if(obj != null) {
                    obj.GameUpdate(a_fDeltaTime);
                }
                else {
                    LORROTEC.CLog.Warn("Object is NULL");
                }
            }
        }
    }

    protected override void OnLateGameUpdate(float a_fDeltaTime) {
        base.OnLateGameUpdate(a_fDeltaTime);
        if(m_ListOfObject != null && m_ListOfObject.Count > 0) {
            foreach(CObject obj in m_ListOfObject) {
                if(obj != null) {
                    obj.LateGameUpdate(a_fDeltaTime);
                }
                else {
                    LORROTEC.CLog.Warn("Object is NULL");
                }
            }
        }
    }

    public virtual void init() {
        // Keeps an existing list, so objects that registered before start stay in it.
        if(m_ListOfObject == null) {
            m_ListOfObject = new List<CObject>();
        }
    }
    
    public void SetRegionManager(CHitRegionManager a_mgr) {
        m_RegionManager = a_mgr;
    }

    public CHitRegionManager GetRegionManager {
        get {
            return m_RegionManager;
        }
    }
    
    /// <summary>
    /// Requires SetRegionManager to have run first, or m_RegionManager is null.
    /// </summary>
    public void SetPowerFactor( float a_power) {
        m_RegionManager.SetAccuracyFactor(a_power);
    }
}
