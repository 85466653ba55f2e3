using UnityEngine;

/// <summary>
/// A game manager that, on start, stores the global CGameFSM instance and exposes it through
/// SuperstarGameFSM.
/// </summary>
public class CSuperstarGameManager : LORROTEC.CGameManager 
{
	private CGameFSM m_GameFSM;

	public CSuperstarGameManager()
    {

    }

	public CGameFSM SuperstarGameFSM
    {
        get { return m_GameFSM; }
        set { m_GameFSM = value; }
    }
	
	protected override void OnStart () 
	{
		base.OnStart();
		SuperstarGameFSM = CGameFSM.GameFSM;
	}
   
}
