/*
 * Asks the server for the user's Facebook friend list, up to m_limit entries, and times the
 * request as an analytics event. The reply is only logged, after which the state machine listener
 * is notified with no data. When offline, the call removes itself and sends no callback.
 */
using UnityEngine;
using System.Text;
using LitJson;
using LORROTEC;


public class CNetworkCallGetFbFriendList : CNetworkHandler 
{
	private CInAppManager InAppManager;
	protected override void OnStart ()
	{
		base.OnStart ();
		
		if (m_GameFSMListener == null) {
			m_GameFSMListener = CGameFSM.GameFSM;	
		}
		
		IsInternetAvailable (string.Empty);
	}
	
	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		
		base.IsInternetAvailableCallBack (a_internetAvialble);

		if (a_internetAvialble == true) {
			// With no connection the call is dropped, and no callback is ever sent.
			GetFBFriendList (NetworkManager.UserID, m_limit);
		} else {
			NetworkManager.DeleteNetworkCall (this);
		}
		
	}




	public void GetFBFriendList (int uid, int limit)
	{
		currentState = CNetworkHandler.NetworkState.GET_FB_FRIEND_LIST;
		
		string l_serviceName = "Player";
		string l_actionName = "GetFbFriendList";
		
		StringBuilder l_sb = new StringBuilder ();
		JsonWriter l_writer = new JsonWriter (l_sb);
		l_writer.WriteObjectStart ();
		// The body is {"uid":<uid>,"limit":<limit>}, so uid 42 with limit 20 gives
		// {"uid":42,"limit":20}.
		l_writer.WritePropertyName ("uid");
		l_writer.Write (uid);
		l_writer.WritePropertyName ("limit");
		l_writer.Write (limit);
		l_writer.WriteObjectEnd ();
		
		// The timed event is named after the enum value and is ended in ParseCallback when the
		// reply arrives.
		IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_CUST_FACEBOOK_FRIENDS.ToString(), true);
		LoadPostRequest (l_serviceName, l_actionName, uid, l_sb);
	}
	
	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}
	
	public override void ParseCallback (WWW www, CNetworkHandler a_object)
	{
		base.ParseCallback (www, a_object);

		IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_CUST_FACEBOOK_FRIENDS.ToString());

		CLog.Add ("ParseGetFBFriendList :: " + www.text.ToString ());
		
		// The reply's content is not passed on; the listener is only told that the call has
		// finished.
		m_GameFSMListener.GetFBFriendListCallBack();
	}
}
