/*
 * Posts the day's bonus item ids and time to the store service, then clears the offline
 * daily-bonus file. After an internet check, the callback either sends the ids and time held on
 * the NetworkManager, or drops this call and rebuilds the store list. ParseCallback deletes
 * DailyBonusOffline.DAT if it is present and tells the game FSM to continue its offline
 * daily-bonus sync.
 */
using System.Text;
using System.Collections.Generic;
using LORROTEC;
using LitJson;
using UnityEngine;

public class CNetworkCallSetDailyBonus : CNetworkHandler
{
    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
            m_GameFSMListener = CGameFSM.GameFSM;

        IsInternetAvailable(string.Empty);
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            SetDailyBonus(NetworkManager.UserID, NetworkManager.m_listOfItemIds, NetworkManager.m_time);
        }
        else
        {
            // Offline, nothing is saved here; the call is only removed from the manager.
            CLog.Warn("No internet Connection!");
            NetworkManager.DeleteNetworkCall(this);
            populateStoreManagerList();
        }
    }
	
    public CNetworkCallSetDailyBonus()
        : base()
    {

    }
	
	/// <summary>
	/// This function will call for add multiple item in user bag list.
	/// </summary>
	/// <param name="uid"> User id</param>
	/// <param name="a_listOfItemIds">a integer list of ids.</param>
    public void SetDailyBonus(int uid, List<int> a_listOfItemIds, string a_time)
    {
        currentState = NetworkState.SET_DAILY_BONUS;
        string serviceName = "Store";
        string actionName = "SetDailyBonus";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(uid);
        writer.WritePropertyName("itemIds"); writer.WriteArrayStart();
        // The ids are written in list order as a JSON array, so an empty list sends "itemIds":[].
        for (int i = 0; i < a_listOfItemIds.Count; i++)
        {
            writer.Write(a_listOfItemIds[i]);
        }
        writer.WriteArrayEnd();
        writer.WritePropertyName("time"); writer.Write(a_time); writer.WriteObjectEnd();
        CLog.Add("Set daily bonus data : :  --------------------- "+sb.ToString());        
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        // The reply body is not inspected. Any response that reaches this callback counts as
        // success and removes the offline file.
        base.ParseCallback(www, a_object);
        {
            if (Serializer.Instance.FileExists("DailyBonusOffline.DAT"))
            {
                Serializer.Instance.DeleteFile("DailyBonusOffline.DAT");
            }
                
            CGameFSM.GameFSM.OfflineSetDailyBonusSynch();
        }
    }
}
