using System.Text;
using System.Collections.Generic;
using LORROTEC;
using LitJson;
using UnityEngine;

/// <summary>
/// PURPOSE OF THIS CLASS IS TO MAKE AN ITEM AS CONSUME
/// </summary>
public class CNetworkCallSetItemAsConsume : CNetworkHandler
{

    /// <summary>
    /// Sends the consumed item ids after an internet check: the queued list in one bulk request, or
    /// the single m_itemID when no list was given.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
            m_GameFSMListener = CGameFSM.GameFSM;

        IsInternetAvailable(string.Empty);
    }

    /// <summary>
    /// Is the internet available call back.
    /// </summary>
    /// <param name="a_internetAvialble">If set to <c>true</c> a_internet avialble.</param>
    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            // A single item (m_itemID) is sent when no list was given.
            if (m_listOfItemIDs == null || m_listOfItemIDs.Count == 0)
            {
                SetItemAsConsume(NetworkManager.UserID, m_itemID);
            }
            else
            {
                SetItemAsConsumeBulk(NetworkManager.UserID, m_listOfItemIDs);
            }
        }
        else
        {
            NetworkManager.DeleteNetworkCall(this);
            populateStoreManagerList();
        }
    }

    public CNetworkCallSetItemAsConsume()
        : base()
    {

    }

    public void SetItemAsConsume(int uid, int itemid)
    {
        currentState = NetworkState.CONSUME_ITEM;
        string serviceName = "Inventory";
        string actionName = "UseItem";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(uid);
        writer.WritePropertyName("itemId"); writer.Write(itemid);
        // The server tells consume apart from equip only by this "type" value.
        writer.WritePropertyName("type"); writer.Write("consume");
        writer.WriteObjectEnd();
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public void SetItemAsConsumeBulk(int uid, List<int> listOfItemIDs)
    {
        currentState = NetworkState.CONSUME_ITEM;
        string serviceName = "Inventory";
        string actionName = "UseItemBulk";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(uid);
        // In the bulk request, "itemId" holds an array instead of a single number.
        writer.WritePropertyName("itemId"); writer.WriteArrayStart();
        foreach (int id in listOfItemIDs)
        {
            writer.Write(id);
        }
        writer.WriteArrayEnd();
        writer.WritePropertyName("type"); writer.Write("consume");
        writer.WriteObjectEnd();
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        CLog.Add("parseConsumeResponse: " + www.text.ToString());
        // The whole consume queue file is deleted after any reply, since the bulk request sent
        // every queued id.
        Serializer.Instance.DeleteFile("OfflineStoreConsumeData.DAT");
        CGameFSM.GameFSM.OfflineConsumeSync();
    }
}
