/*
 * Requests the store items for one item tag for the current user from the Store service's
 * GetStoreItems action. OnStart runs a connectivity check. When online, GetStoreItems posts
 * {userId, itemTag} taken from NetworkManager.UserID and NetworkManager.m_itemID; when offline,
 * the call is removed from NetworkManager and no callback is made. ParseCallback adds nothing to
 * the base handling.
 */
using UnityEngine;

using System.Text;

public class CNetworkCallGetStoreItems : CNetworkHandler
{
    public CNetworkCallGetStoreItems()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        IsInternetAvailable(string.Empty);
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            // m_itemID is a shared NetworkManager field, so it must hold the wanted tag before
            // this handler starts.
            GetStoreItems(NetworkManager.UserID, NetworkManager.m_itemID);
        }
        else
        {
            NetworkManager.DeleteNetworkCall(this);
        }
    }

    //------------------------------------------------------------------------------------------
    // GetStoreItems Service call Methods
    //------------------------------------------------------------------------------------------
    public void GetStoreItems(int uid, int itemTag)
    {
        if (m_GameFSMListener == null)
        {
            // Falls back to the global game state machine when no listener was assigned
            // beforehand.
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        currentState = NetworkState.GET_SPECIFIC_STORE_ITEM;

        string serviceName = "Store";
        string actionName = "GetStoreItems";

        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("userId");
        // Both values are JSON numbers, for example {"userId":42,"itemTag":3}.
        writer.Write(uid);	//input

        writer.WritePropertyName("itemTag");
        writer.Write(itemTag);	//input

        writer.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        // Only the base handling runs for the reply; nothing is parsed in this class.
        base.ParseCallback(www, a_object);

    }
}
