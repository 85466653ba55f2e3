/*
 * Sends one store purchase to the server and, on success, moves the locally stored queue of
 * offline purchases forward. OnStart sets the FSM listener if it is unset and starts an internet
 * check. The check's callback either posts the purchase built from m_itemID, m_extrasItemID,
 * m_purchaseFlag, m_cash and m_coins, or removes this call from the NetworkManager and rebuilds
 * the store list. ParseCallback reads the returned itemId, logs an analytics event for it, drops
 * the head of the offline purchase file and asks the game FSM to continue syncing offline
 * purchases.
 */
using System.Text;
using System.Collections.Generic;
using LORROTEC;
using LitJson;
using UnityEngine;

public class CNetworkCallPurchaseItem : CNetworkHandler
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
            PurchaseItem(NetworkManager.UserID, m_itemID, m_extrasItemID, m_purchaseFlag, m_cash, m_coins);
        }
        else
        {
            // Offline, the request is abandoned rather than retried here: the call is removed from
            // the manager and the store list is rebuilt.
            NetworkManager.DeleteNetworkCall(this);

            populateStoreManagerList();
        }
    }

    public CNetworkCallPurchaseItem()
        : base()
    {

    }

    public void PurchaseItem(int a_uid, int a_itemid, int a_extraItemid, string a_flag, int a_cash, int a_coins)
    {
        currentState = NetworkState.PURCHASE_ITEM;
        string serviceName = "Store";
        string actionName = "Purchase";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(a_uid);
        writer.WritePropertyName("itemId"); writer.Write(a_itemid);
        // The extra item is sent as itemId1 only when its id is 0 or more. For example,
        // m_extrasItemID = -1 gives a body with only itemId.
        if(a_extraItemid > -1)
        {
            writer.WritePropertyName("itemId1"); writer.Write(a_extraItemid);
        }
        writer.WritePropertyName("flag"); writer.Write(a_flag);
        writer.WritePropertyName("cash"); writer.Write(a_cash);
        writer.WritePropertyName("coins"); writer.Write(a_coins);
        writer.WriteObjectEnd();
        CLog.Add("Purchase Item: " + sb.ToString());
        LoadPostRequest(serviceName, actionName, a_uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);
        CLog.Add("ParsePurcaseItem :: " + www.text.ToString());

        // Any exception in this block is caught and only logged, so OfflinePurchasesSync, the
        // block's last step, is not reached.
        try
        {
            JSON jsonObj = new JSON(www.text.ToString());
            int itemid = 0;
            // The server may return itemId as a JSON string or as an integer. A string such as
            // "12" is parsed to 12, and any other type leaves itemid at 0.
            if (jsonObj["itemId"].Type == JSONType.STRING)
            {
                itemid = int.Parse((string)jsonObj["itemId"]);
            }
            else if (jsonObj["itemId"].Type == JSONType.INTEGER)
            {
                itemid = (int)jsonObj["itemId"];
            }
            
            CLog.Add("________________ itemD: " + itemid);
            SetFlurryMappedEventForPurchase(itemid);

            // Each successful reply removes the oldest queued offline purchase (index 0),
            // whichever item the reply names. The file is deleted when the list becomes empty and
            // rewritten otherwise. OfflinePurchasesSync runs whenever the file existed, even if
            // its list was already empty.
            if (Serializer.Instance.FileExists("OfflineStorePurchaseData.DAT"))
            {
                COfflineStoreDataList dataList = Serializer.Instance.LoadData<COfflineStoreDataList>("OfflineStorePurchaseData.DAT");
                if (dataList.OfflineStoreDataCount > 0)
                {
                    dataList.OfflineStoreDataList.RemoveAt(0);
                    dataList.OfflineStoreDataCount = dataList.OfflineStoreDataList.Count;
                    if (dataList.OfflineStoreDataCount <= 0)
                    {
                        Serializer.Instance.DeleteFile("OfflineStorePurchaseData.DAT");
                    }
                    else
                    {
                        Serializer.Instance.SaveData<COfflineStoreDataList>(dataList, "OfflineStorePurchaseData.DAT");
                    }
                }
                CGameFSM.GameFSM.OfflinePurchasesSync();
            }
        }
        catch (System.Exception e)
        {
            CLog.Warn("Error: Invalid response : " + e);
        }
    }

    private void SetFlurryMappedEventForPurchase(int a_itemid)
    {
        // The UI manager is fetched on first use and cached in the field.
        if (GameUIManager == null)
            GameUIManager = CGameManager.GetInstance<CGameUIManager>();

        CCustmizeObject a_obj = GameUIManager.StoreManager.Store.GetObjectByID(a_itemid);
        CLog.Add(" (((((((SetFlurryMappedEventForPurchase (((( : " + a_obj.m_strName);
        CLog.Add(" (((((((a_obj.m_StoreObjectType.ToString() (((( : " + a_obj.m_StoreObjectType.ToString());
        CLog.Add(" (((((((a_obj.StoreObjectName.ToString() (((( : " + a_obj.StoreObjectName.ToString());
        // Spaces become underscores and the text is upper-cased, so a type string such as "Head
        // Gear" would become the key "HEAD_GEAR".
        string StoreObjectType = CUtility.GetReplaceSpacesWithUnderScore(a_obj.m_StoreObjectType.ToString()).ToUpper();
        string StoreObjectName = CUtility.GetReplaceSpacesWithUnderScore(a_obj.StoreObjectName.ToString()).ToUpper();
        string l_event = string.Empty;

        l_event = CGameData.s_eFlurryEvent.STORE_PURCHASE_CALL_SUCCESS.ToString();

        CLog.Add("FLURRY EVENT : " + l_event + " : " + StoreObjectType + " Item Name : " + StoreObjectName);

        Dictionary<string, string> l_dataDictionary = new Dictionary<string, string>();
        l_dataDictionary.Add(StoreObjectType, StoreObjectName);
        // The mapped event is sent only on Android. On other platforms the lookup and logging
        // still run, but nothing is reported.
        if (CPlatform.GetAndroidPlatform())
        {
            IXVANIAFlurryAnalyticsManager.SendMappedLogEvent(l_event, l_dataDictionary, true, false);
            l_dataDictionary.Clear();
            l_dataDictionary = null;
        }
    }
}
