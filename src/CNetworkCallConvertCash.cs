/*
 * Posts the user's cash value from NetworkManager to Player/ConvertCash once the internet check
 * passes. OnStart sets the FSM listener if it is missing and then starts the check. When offline
 * nothing is sent and no popup is shown. The response goes only to the base handler.
 */
using UnityEngine;
using System.Text;
using LitJson;

public class CNetworkCallConvertCash : CNetworkHandler
{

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
            ConvertCash(NetworkManager.UserID, NetworkManager.m_cash);
        }
    }

    public void ConvertCash(int uid, int cash)
    {
        currentState = NetworkState.CONVERT_CASH;

        string serviceName = "Player";
        string actionName = "ConvertCash";

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);
        // For user 5 with cash 100 the body is {"userId":5,"cash":100}.
        jw.WriteObjectStart();
        jw.WritePropertyName("userId");
        jw.Write(uid);
        jw.WritePropertyName("cash");
        jw.Write(cash);
        jw.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);
    }
}
