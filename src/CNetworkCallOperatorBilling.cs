/*
 * Uploads stored offline operator billing records to the Player service and reports the outcome to
 * the state machine. After an online check, OperatorBilling writes the user id, the device id and
 * one object per record into the body. Offline, the call is removed from NetworkManager and
 * populateStoreManagerList is called. ParseCallback deletes the saved
 * OfflineOperatorBillingData.DAT on success and otherwise reports back through
 * OperatorBillingDataSyncCallback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;
using LORROTEC;

public class CNetworkCallOperatorBilling : CNetworkHandler {
	protected override void OnStart ()
	{
		base.OnStart();
		IsInternetAvailable(string.Empty);
	}
	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		if(a_internetAvialble){
			// m_listOfOfflineOperatingBillingData comes from the base handler; a null list makes
			// the foreach throw, and an empty one sends "values":[].
			OperatorBilling(NetworkManager.UserID, m_listOfOfflineOperatingBillingData);
		}else{
			CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
			NetworkManager.DeleteNetworkCall (this);
			populateStoreManagerList();
		}
	}

	public void OperatorBilling(int uid, List<COfflineOperatorBillingData> a_operatorBillingDataList)
	{
		currentState = NetworkState.OPERATING_BILLING;
		string serviceName =  "Player";
		string actionName = "OperatorBilling";
		
		StringBuilder sbJSONLines = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(sbJSONLines);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("uid");
		// The uid is written into the body as a JSON string, while LoadPostRequest receives it as
		// an integer.
		jsonWriter.Write(uid.ToString());
		jsonWriter.WritePropertyName("device_id");
		jsonWriter.Write(SystemInfo.deviceUniqueIdentifier);
		jsonWriter.WritePropertyName("values");
		jsonWriter.WriteArrayStart();
		foreach(COfflineOperatorBillingData data in a_operatorBillingDataList)
		{
				jsonWriter.WriteObjectStart();
				jsonWriter.WritePropertyName("cash");
				jsonWriter.Write(data.Cash);
				jsonWriter.WritePropertyName("money");
				jsonWriter.Write(data.Money);
				jsonWriter.WritePropertyName("trans_id");
				jsonWriter.Write(data.TransactionID);
				jsonWriter.WritePropertyName("product_id");
				jsonWriter.Write(data.ProductID);
				jsonWriter.WritePropertyName("status");
				jsonWriter.Write(data.Status);
				jsonWriter.WriteObjectEnd();
		}
		jsonWriter.WriteArrayEnd();
		jsonWriter.WriteObjectEnd();	
		
		
		CLog.Add("OperatorBillingData :: sb: " + sbJSONLines.ToString());
		LoadPostRequest(serviceName,actionName,uid,sbJSONLines);		
	}
	
	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}

	public override void ParseCallback (WWW www ,CNetworkHandler a_object )
	{
		base.ParseCallback (www,a_object);
		try {
					CLog.Add("ParseOperatorBillingData :: " + www.text.ToString());
					JSON jsonObject = new JSON (www.text.ToString());
					string response =  jsonObject["response"].ToString();
					// On success the file is deleted before OperatorBillingDataSync runs; if the
					// file is already gone, neither sync method is called.
					if(response.Contains("success"))
					{
						if(Serializer.Instance.FileExists("OfflineOperatorBillingData.DAT")){
							Serializer.Instance.DeleteFile("OfflineOperatorBillingData.DAT");
							CGameFSM.GameFSM.OperatorBillingDataSync();
						}
					}else{
						CGameFSM.GameFSM.OperatorBillingDataSyncCallback();
					}
				}
		catch(Exception e)
		{
					CLog.Warn("Error: Invalid response : " + e.ToString());
					CGameFSM.GameFSM.OperatorBillingDataSyncCallback();
				}
	}
}
