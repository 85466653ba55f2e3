/*
 * Fetches the store items an opponent owns and records which item is equipped in each of seven
 * slots, then hands a COpponentStoreData to the listener. OnStart posts the request at once to the
 * Store service's GetUserStoreItems action with the opponent id and an item tag of 0.
 * IsInternetAvailableCallBack sends the same request when a connectivity check reports online, and
 * shows an error popup otherwise. ParseCallback walks the "items" array and keeps only equipped
 * entries.
 */
using System;
using UnityEngine;
using System.Text;

public class CNetworkCallGetOpponetStoreItemsWithOwned : CNetworkHandler
{
    public CNetworkCallGetOpponetStoreItemsWithOwned()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Sent straight away, without waiting for IsInternetAvailable as the other handlers in
        // this document do.
        GetOpponetStoreItemsWithOwned(m_opponentID);
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            GetOpponetStoreItemsWithOwned(m_opponentID);
        }
        else
        {

            ShowErrorPopup(true, this);
        }
    }

    //------------------------------------------------------------------------------------------
    // Opponent Store Data Service call Methods
    //------------------------------------------------------------------------------------------
    public void GetOpponetStoreItemsWithOwned(int oppid)
    {
        currentState = NetworkState.GET_OPPONENT_STORE_ITEM_WITH_OWNED;

        string serviceName = "Store";
        string actionName = "GetUserStoreItems";

        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("userId");
        // Both values are written as JSON strings, so opponent 42 gives
        // {"userId":"42","itemTag":"0"}.
        writer.Write(oppid.ToString());	//input

        int itemTag = 0;
        writer.WritePropertyName("itemTag");	//input
        writer.Write(itemTag.ToString());

        writer.WriteObjectEnd();

        LORROTEC.CLog.Add("oppid: " + oppid);

        LoadPostRequest(serviceName, actionName, oppid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        {



            LORROTEC.CLog.Add("ParseOppoenentStore :: " + www.text.ToString());

            JSON j = new JSON(www.text.ToString());

            if (j != null)
            {
                COpponentStoreData storeData = new COpponentStoreData();


                // The id comes from m_opponentID, not from the reply.
                storeData.m_OpponentID = m_opponentID;

                string key = "items";
                string valueStr;

                for (int i = 0; i < j[key].Count; ++i)
                {
                    CCustmizeObject customObject = new CCustmizeObject();
                    // populate it from the JSON String
                    valueStr = ((string)(j[key][i]["itemId"]));
                    customObject.m_iID = int.Parse(valueStr);


                    // The thousands part of the item id selects the slot. For example, itemId 3042
                    // gives 3042 / 1000 = 3, the torso slot below, because integer division drops
                    // the remainder.
                    int tag = customObject.m_iID / 1000;



                    valueStr = ((string)(j[key][i]["equipped"]));
                    customObject.m_iEquip = int.Parse(valueStr);

                    // Only items with equipped equal to 1 change storeData; all others are parsed
                    // and discarded. If two equipped items share a tag, the later one in the array
                    // wins.
                    if (customObject.m_iEquip == 1)
                    {
                        // Tags outside 1–7 set no slot, so id 999 (tag 0) or 8123 (tag 8) leaves
                        // every slot at its default.
                        switch (tag)
                        {
                            case 1:
                                storeData.m_iEquipHeadID = customObject.m_iID;
                                break;
                            case 2:
                                storeData.m_iEquipBatID = customObject.m_iID;
                                break;
                            case 3:
                                storeData.m_iEquipTorsoID = customObject.m_iID;
                                break;
                            case 4:
                                storeData.m_iEquipSkinID = customObject.m_iID;
                                break;
                            case 5:
                                storeData.m_iEquipPantID = customObject.m_iID;
                                break;
                            case 6:
                                storeData.m_iEquipShoeID = customObject.m_iID;
                                break;
                            case 7:
                                storeData.m_iEquipPackagesID = customObject.m_iID;
                                break;
                        }
                    }
                    customObject = null;
                }

                // Called even when nothing is equipped; the object then carries only m_OpponentID
                // and default slot values.
                m_GameFSMListener.GetWorldPlayerStoreCallback(storeData);
            }
        }
    }


}
