/*
 * Fetches a single world opponent for multiplayer and passes it to the state machine as a
 * COpponentData. OnStart sets the listener and asks for a connectivity check. When online,
 * GetWorld posts the user id and platform to the Player service; when offline, ShowErrorPopup is
 * raised and the call is not deleted. ParseCallback reads name, id and xp from the reply.
 */
using UnityEngine;
using System.Text;
using LitJson;
using LORROTEC;

public class CNetworkCallGetWorldPlayer : CNetworkHandler {
	protected override void OnStart (){
		base.OnStart ();
		if(m_GameFSMListener == null){
			m_GameFSMListener = CGameFSM.GameFSM;
		}
		IsInternetAvailable (string.Empty);
	}
	
	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		if(a_internetAvialble){
			CLog.Warn("GetWorld: " + NetworkManager.UserID);
			GetWorld(NetworkManager.UserID);
		} else{
			CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
			ShowErrorPopup(true,this);
		}
	}
	
	public void GetWorld(int uid)
	{
		currentState = NetworkState.GET_WORLD_STATE;
		string serviceName =  "Player";
		string actionName = "GetWorld";
		
		StringBuilder sbJSONLines = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(sbJSONLines);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("uid");
		jsonWriter.Write(uid);
		jsonWriter.WritePropertyName("platform");
		// PLATFORM is not declared in this class, so its value comes from the base handler.
		jsonWriter.Write(PLATFORM);
		jsonWriter.WriteObjectEnd();		

		IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_MULTIPLAYER_WORLD_PLAYER.ToString(),true);
		LoadPostRequest(serviceName,actionName,uid,sbJSONLines);		
	}
	
	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}
	
	public override void ParseCallback (WWW www ,CNetworkHandler a_object )
	{
		base.ParseCallback (www,a_object);
		IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_MULTIPLAYER_WORLD_PLAYER.ToString());
		CLog.Add("WorldPlayerCallBack: " + www.text.ToString());
		
		// There is no try here, unlike the bulk request: a non-numeric "id" or "xp" makes
		// int.Parse throw, and the listener is never called.
		JSON jsonObject = new JSON (www.text.ToString());
		
		COpponentData opponentData = new COpponentData();
		string tempString = string.Empty;
		
		opponentData.strName = (string)jsonObject["name"];
		
		opponentData.iID = int.Parse((string)jsonObject["id"]);
		
		tempString = (string)jsonObject["xp"];
		opponentData.iXP = int.Parse(tempString);
		
		m_GameFSMListener.GetWorldPlayerCallBack(opponentData);

	}
}
