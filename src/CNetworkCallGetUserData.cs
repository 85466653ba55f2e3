/*
 * Loads the guest player's profile and statistics from the server and hands a filled CUserData to
 * the game state machine. OnStart sets the listener and asks for a connectivity check. When
 * online, GetGuestUser posts the uid to the Player service. ParseCallback reads the reply into a
 * CUserData and carries FBId and FBName over from the locally saved ProfileData.DAT when that file
 * exists. Offline, the call is removed from NetworkManager and populateStoreManagerList is called
 * instead.
 */
using UnityEngine;
using System.Text;
using LitJson;
using LORROTEC;

public class CNetworkCallGetUserData : CNetworkHandler {
	protected override void OnStart (){
		base.OnStart ();
			if(m_GameFSMListener == null)
			{
				m_GameFSMListener = CGameFSM.GameFSM;
			}
			IsInternetAvailable(string.Empty);
	}

	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		if(a_internetAvialble){
			GetGuestUser(NetworkManager.UserID);
		}else{
			NetworkManager.DeleteNetworkCall(this);
			populateStoreManagerList();
		}
	}

	public void GetGuestUser(int uid)
	{
		currentState = NetworkState.GET_GUEST_LOGIN_STATE;
		string serviceName =  "Player";
		string actionName = "GetGuestUser";
		
		StringBuilder sbJSONLines = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(sbJSONLines);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("uid");
		jsonWriter.Write(uid);
		jsonWriter.WriteObjectEnd();		
		
		CLog.Add("sb: " + sbJSONLines.ToString());
		LoadPostRequest(serviceName,actionName,uid,sbJSONLines);		
	}

	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}

	public override void ParseCallback (WWW www ,CNetworkHandler a_object )
	{
		base.ParseCallback (www,a_object);
		if(www != null)
		{
			CLog.Add("GetUserData: " + www.text.ToString());
			
			CUserData userData = new CUserData ();
			
			JSON jsonObject = new JSON (www.text.ToString());
			
			// Id is taken from the state machine, not from the reply.
			userData.Id = CGameFSM.GameFSM.UserID;
			
			userData.StrName=(string)jsonObject["name"];
			
			// coins and cash accept either a string or an integer; any other JSON type leaves the
			// CUserData default in place.
			if(jsonObject["coins"].Type == JSONType.STRING)
			{
				string data = (string)jsonObject["coins"];
				userData.Coins = int.Parse(data);
			}else if(jsonObject["coins"].Type == JSONType.INTEGER){
				userData.Coins = (int)jsonObject["coins"];
			}
			
			if(jsonObject["cash"].Type == JSONType.STRING)
			{
				string data = (string)jsonObject["cash"];
				userData.Cash = int.Parse(data);
			} else if(jsonObject["cash"].Type == JSONType.INTEGER){
				userData.Cash =(int)jsonObject["cash"];
			}
			// The remaining fields have no integer branch: each must be a numeric string, or
			// int.Parse throws out of ParseCallback before the listener is called.
			string stringData = (string)jsonObject["xp"];
			userData.Xp=int.Parse(stringData);
			
			stringData = (string)jsonObject["level"];
			userData.Level=int.Parse(stringData);
			
			stringData = (string)jsonObject["energy"];
			userData.Energy=int.Parse(stringData);
			
			stringData = (string)jsonObject["wins"];
			userData.Wins= int.Parse(stringData);
			
			stringData = (string)jsonObject["losses"];
			userData.Losses=int.Parse(stringData);
			
			stringData = (string)jsonObject["draws"];
			userData.Draws=int.Parse(stringData);
			
			stringData = (string)jsonObject["popularity"];
			userData.Popularity= int.Parse(stringData);
			
			stringData = (string)jsonObject["powershots"];
			userData.Powershots=int.Parse(stringData);
			
			stringData = (string)jsonObject["total_four"];
			userData.T4=int.Parse(stringData);
			
			stringData = (string)jsonObject["total_six"];
			userData.T6=int.Parse(stringData);
			
			stringData = (string)jsonObject["total_wc"];
			userData.Wickets=int.Parse(stringData);
			
			stringData = (string)jsonObject["hundreds"];
			userData.Hundreads=int.Parse(stringData);
			
			stringData = (string)jsonObject["fifties"];
			userData.Fifties=int.Parse(stringData);
			
			stringData = (string)jsonObject["total_runs"];
			userData.Runs=int.Parse(stringData);

			// Only FBId and FBName are taken from the saved profile; every other field keeps the
			// value from the reply.
			if(Serializer.Instance.FileExists("ProfileData.DAT"))
			{
				CUserData singleUserData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
				userData.FBId = singleUserData.FBId;
				userData.FBName = singleUserData.FBName;
			}
			
			// The listener is the one set in OnStart, which is CGameFSM.GameFSM when nothing was
			// assigned before.
			m_GameFSMListener.GetGuestUserCallBack (userData);
			userData = null;
			
		}
	}
}
