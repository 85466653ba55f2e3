/*
 * Requests a batch of world players from the Player service and gives the state machine either a
 * list of COpponentData or null. OnStart posts the request straight away, without a connectivity
 * check. IsInternetAvailableCallBack sends the request again when a check reports online, and only
 * logs when offline. A timed analytics event runs from sending the request to the start of
 * ParseCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;
using LORROTEC;

public class CNetworkCallGetWorldBulk : CNetworkHandler {

	protected override void OnStart (){
		base.OnStart ();
		if(m_GameFSMListener == null)
		{
			m_GameFSMListener = CGameFSM.GameFSM;
		}
		GetWorldBulk(NetworkManager.UserID);		
	}
	
	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		if(a_internetAvialble){
			GetWorldBulk(NetworkManager.UserID);
		} else{
			CLog.Add("No internet Connection!  Go to main menu in SinglePlayer Mode");
		}
	}
	
	public void GetWorldBulk(int uid)
	{
		currentState = NetworkState.GET_WORLD_BULK;
		string serviceName =  "Player";
		string actionName = "GetWorldBulk";
		
		StringBuilder sbJSONLines = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(sbJSONLines);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("uid");
		jsonWriter.Write(uid);
		jsonWriter.WritePropertyName("limit");
		// m_limit is not set in this class, so the batch size comes from the base handler.
		jsonWriter.Write(m_limit);		
		jsonWriter.WriteObjectEnd();		
		
		CLog.Add("sb: " + sbJSONLines.ToString());

		// The event is ended at the top of ParseCallback, before parsing, so the timing covers the
		// network round trip.
		IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_CUST_WORLD_PLAYER.ToString(),true);
		LoadPostRequest(serviceName,actionName,uid,sbJSONLines);		
	}
	
	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}
	
	public override void ParseCallback (WWW www ,CNetworkHandler a_object )
	{
		base.ParseCallback (www,a_object);
		CLog.Add("WorldPlayerCallBack: " + www.text.ToString());
		IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_CUST_WORLD_PLAYER.ToString());
		try{
			JSON jsonObject = new JSON (www.text.ToString());
			// A missing or null "r" reports null, and so does the catch for a malformed entry.
			if(jsonObject["r"].Type != JSONType.NULL)
			{
				CLog.Add("no of world friends: " + jsonObject["r"].Count);
				string tempString;
				List<COpponentData> lstOdOpponentArray = new System.Collections.Generic.List<COpponentData>();
				// Each entry needs string "id" and "xp" values that parse as integers; one bad
				// entry sends the whole batch to the catch, so the listener gets null rather than
				// a partial list.
				for (int index=0;index<jsonObject["r"].Count;index++)
				{
					COpponentData opponentData = new COpponentData();
					opponentData.strName = (string)jsonObject["r"][index]["name"];
					tempString = (string)jsonObject["r"][index]["id"];
					opponentData.iID = int.Parse(tempString);
					tempString = (string)jsonObject["r"][index]["xp"];
					opponentData.iXP = int.Parse(tempString);
					opponentData.strFBId =(string) jsonObject["r"][index]["fb_uid"];
					lstOdOpponentArray.Add(opponentData);
				}
				m_GameFSMListener.GetWorldBulkCallBack(lstOdOpponentArray);
			}else{
				m_GameFSMListener.GetWorldBulkCallBack(null);
			}
		}
		catch(System.Exception e)
		{
			CLog.Warn("Exception:: " + e.Message);
			m_GameFSMListener.GetWorldBulkCallBack(null);
		}
	}
}
