/*
 * Sends a poke push notification for an opponent to the challenges service and tells the game FSM
 * when a reply arrives. OnStart runs an internet check. The callback posts uid and opp_uid or,
 * offline, only removes this call from the NetworkManager and fires no FSM callback.
 */
using System.Text;
using UnityEngine;
using LitJson;
using LORROTEC;

public class CNetworkCallSetPokePushNotification : CNetworkHandler
{
    protected override void OnStart()
    {
        base.OnStart();
        IsInternetAvailable(string.Empty);
    }

    // Overriding base class to get the callback of IsInternetAvailableCheck
    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            SetPokePushNotification(NetworkManager.UserID, m_opponentID);
        }
        else
        {
            NetworkManager.DeleteNetworkCall(this);
        }
    }

    public CNetworkCallSetPokePushNotification()
        : base()
    {

    }

    public void SetPokePushNotification(int uid, int opp_id)
    {
        // The listener is set here rather than in OnStart, so it is ready before ParseCallback
        // uses it. When offline this method is never reached.
        if (m_GameFSMListener == null)
            m_GameFSMListener = CGameFSM.GameFSM;

        currentState = NetworkState.SET_POKE_PUSH_NOTIFICATION;
        string serviceName = "Challenges";
        string actionName = "PokePushNotification";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("uid"); writer.Write(uid);
        writer.WritePropertyName("opp_uid"); writer.Write(opp_id);
        writer.WriteObjectEnd();
        CLog.Warn("PokePushNotification :: sb: " + sb.ToString());
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        CLog.Add("ParsePokePushNotification :: " + www.text.ToString());
        
        // The reply is only logged; any response counts as done and the FSM callback fires.
        m_GameFSMListener.SetPokePushNotificationCallBack();
    }
}
