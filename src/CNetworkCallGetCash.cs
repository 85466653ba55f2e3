/*
 * Fetches the server's item list from Player/GetCash and loads it into the in-app manager. After
 * the internet check passes, a post with no body is sent for the current user. When offline an
 * error popup is shown. ParseCallback turns each entry of the response array into a
 * CServerInAppResponseData and replaces the manager's server list and product IDs with these
 * entries. It then calls the FSM's GetCashCallBack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class CNetworkCallGetCash : CNetworkHandler {

	private CInAppManager InAppManager;

    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        IsInternetAvailable();
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            GetCash(NetworkManager.UserID);
        }
        else
        {
            ShowErrorPopup(true, this);
        }
    }

    public void GetCash(int uid)
    {
        currentState = NetworkState.GET_CASH;

        string serviceName = "Player";
        string actionName = "GetCash";

        // Uses the overload without a StringBuilder, so no JSON body is built for this call.
        LoadPostRequest(serviceName, actionName, uid);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

		LORROTEC.CLog.Add ("ParseGetCash :: " + www.text);
		JSON json = new JSON(www.text.ToString());

		// If the response has no "response" field, nothing is parsed and no callback is made.
		if (json ["response"] != null)
		{
			// The manager is looked up again on every response and is not cached from start.
			InAppManager = LORROTEC.CGameManager.GetInstance<CInAppManager>() as CInAppManager;


			//Create List Of Items from Server Side
			List<CServerInAppResponseData> listOfServerInAppResponseData = new List<CServerInAppResponseData>();
			for(int index = 0; index < json ["response"].Count; index++)
			{
                CServerInAppResponseData _tempServerInAppResponseData = new CServerInAppResponseData();
				// Every field is stored as a string, even values that look numeric such as cash
				// and usd.
				_tempServerInAppResponseData.id = (string)json ["response"][index]["id"];
				_tempServerInAppResponseData.cash = (string)json ["response"][index]["cash"];
                _tempServerInAppResponseData.free_cash = (string)json["response"][index]["free_cash"];

				_tempServerInAppResponseData.usd = (string)json ["response"][index]["usd"];
				_tempServerInAppResponseData.coins = (string)json ["response"][index]["coins"];
				_tempServerInAppResponseData.ct = (string)json ["response"][index]["ct"];

				_tempServerInAppResponseData.ItemName = (string)json ["response"][index]["item_name"];

				listOfServerInAppResponseData.Add(_tempServerInAppResponseData);
			}

			LORROTEC.CLog.Warn ("_listOfServerInAppResponseData.Count: " + listOfServerInAppResponseData.Count);

			//Create Dictionary from List
			if (InAppManager != null) 
			{
				// A missing list is created. An existing list is cleared together with ProductID,
				// so entries from an earlier call are not kept.
				if(InAppManager.m_listOfServerInAppResponseData == null)
				{
					InAppManager.m_listOfServerInAppResponseData = new List<CServerInAppResponseData>();
				}
				else
				{
					InAppManager.m_listOfServerInAppResponseData.Clear();
					InAppManager.ProductID.Clear();
				}
				foreach(CServerInAppResponseData _ServerInAppResponseData in listOfServerInAppResponseData)
				{
					// Entries are added through AddIntoProductIDList in the order the server sent
					// them.
					InAppManager.AddIntoProductIDList(_ServerInAppResponseData);
				}
			} else {
				LORROTEC.CLog.Warn ("InAppManager is null");
			}
            // This runs whether or not the manager was found.
            GameFSM.GetCashCallBack();

		}

        
    }

}
