/*
 * Reports equipped items to the inventory service and clears the local offline equip file once the
 * server answers. OnStart sets the FSM listener if it is unset and starts an internet check. The
 * callback picks the single or the bulk request, or, offline, drops this call and rebuilds the
 * store list. Both requests use type "equipe" and the EQUIPPED_ITEM state; they differ in whether
 * itemId is a number or an array.
 */
using System.Text;
using System.Collections.Generic;
using LORROTEC;
using LitJson;
using UnityEngine;

/// <summary>
/// Sends the equipped item ids after an internet check: the queued list in one bulk request, or the
/// single m_itemID when no list was given.
/// </summary>
public class CNetworkCallSetItemAsEquipped : CNetworkHandler
{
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
                SetItemAsEquipped(NetworkManager.UserID, m_itemID);
            }
            else
            {
                SetItemAsEquippedBulk(NetworkManager.UserID, m_listOfItemIDs);
            }
        }
        else
        {
            // Offline, the request is abandoned and the call is removed from the manager.
            NetworkManager.DeleteNetworkCall(this);
            populateStoreManagerList();
        }
    }

    public CNetworkCallSetItemAsEquipped()
        : base()
    {

    }

    /// <summary>
    /// Body example: uid 5 and item 12 give {"userId":5,"itemId":12,"type":"equipe"}.
    /// </summary>
    public void SetItemAsEquipped(int uid, int itemid)
    {
        currentState = NetworkState.EQUIPPED_ITEM;
        string serviceName = "Inventory";
        string actionName = "UseItem";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(uid);
        writer.WritePropertyName("itemId"); writer.Write(itemid);
        writer.WritePropertyName("type"); writer.Write("equipe");
        writer.WriteObjectEnd();
        CLog.Add("set item Equip : Item ID : " + sb.ToString());
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    /// <summary>
    /// Same as the single call, but itemId becomes an array; for example, ids 3 and 7 give
    /// "itemId":[3,7]. The internet callback never passes an empty list here, because it sends an
    /// empty list through the single call instead.
    /// </summary>
    public void SetItemAsEquippedBulk(int uid, List<int> listOfItemIDs)
    {
        currentState = NetworkState.EQUIPPED_ITEM;
        string serviceName = "Inventory";
        string actionName = "UseItemBulk";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(uid);
        writer.WritePropertyName("itemId"); writer.WriteArrayStart();
        foreach (int id in listOfItemIDs)
        {
            writer.Write(id);
        }
        writer.WriteArrayEnd();
        writer.WritePropertyName("type"); writer.Write("equipe");
        writer.WriteObjectEnd();
        CLog.Add("set item Equip : Item ID : " + sb.ToString());
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    /// <summary>
    /// The reply is logged but not checked. OfflineStoreEquipData.DAT is deleted without an
    /// existence check, and the FSM's offline equip sync then resumes.
    /// </summary>
    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        CLog.Warn("parseEquipResponse: " + www.text.ToString());
        Serializer.Instance.DeleteFile("OfflineStoreEquipData.DAT");
        CGameFSM.GameFSM.OfflineEquipSync();
    }
}
