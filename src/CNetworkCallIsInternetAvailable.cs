/*
 * Runs a connectivity check on start and forwards the result to the game state machine, removing
 * itself from NetworkManager before the listener is told.
 */
using UnityEngine;


public class CNetworkCallIsInternetAvailable : CNetworkHandler {
	
	protected override void OnStart ()
	{
		base.OnStart();
		if(m_GameFSMListener == null)
		{
			m_GameFSMListener = CGameFSM.GameFSM;
		}
		IsInternetAvailable(string.Empty);
	}
	
	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		
		base.IsInternetAvailableCallBack (a_internetAvialble);
		
		NetworkManager.DeleteNetworkCall(this);
		if(a_internetAvialble){
			m_GameFSMListener.IsInternetAvailable(true);
		} else{
			m_GameFSMListener.IsInternetAvailable(false);
		}

	}
}
