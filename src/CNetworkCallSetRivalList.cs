/*
 * Sends the current user's rival, the opponent held by CGameFSM, to the Player service's SetRivals
 * action as a JSON POST. OnStart starts a connectivity check. IsInternetAvailableCallBack, given
 * true, reads the user and opponent from CGameFSM.GameFSM and calls SetRivalList; given false, it
 * hands GetRivalListDataCallback a null. ParseCallback passes m_type to the listener's
 * SetRivalListDataCallBack and logs the reply text.
 */
using UnityEngine;
using LitJson;
using System.Text;


public class CNetworkCallSetRivalList : CNetworkHandler
{


    public CNetworkCallSetRivalList()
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
            CUserData a_userData = CGameFSM.GameFSM.GetUserData();
            COpponentData a_OpponentData = CGameFSM.GameFSM.GetOpponentData();

            LORROTEC.CLog.Warn("OppName: " + a_OpponentData.strName);

            SetRivalList(a_userData.Id, a_userData.StrName, a_OpponentData.iID, a_OpponentData.strName);
        }
        else
        {
            // With no connection nothing is sent, and null tells the game state machine that no
            // rival data came back.
            CGameFSM.GameFSM.GetRivalListDataCallback(null);
        }
    }





    public void SetRivalList(int a_UserId, string a_UserName, int a_OppId, string a_OppName)
    {
        // The listener is set lazily here because OnStart does not set it; ParseCallback skips its
        // report while it is still null.
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        currentState = NetworkState.SET_RIVAL_LIST;

        string serviceName = "Player";
        string actionName = "SetRivals";

        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jsonWriter = new JsonWriter(stringBuilder);

        jsonWriter.WriteObjectStart();

        jsonWriter.WritePropertyName("userId");
        jsonWriter.Write(a_UserId);

        // For user 12 against opponent 40 named "Sam", the body is
        // {"userId":12,"pid":40,"pname":"Sam","other_id":"0"}; other_id is always the string "0".
        jsonWriter.WritePropertyName("pid");
        jsonWriter.Write(a_OppId);

        jsonWriter.WritePropertyName("pname");
        jsonWriter.Write(a_OppName);

        jsonWriter.WritePropertyName("other_id");
        jsonWriter.Write("0");

        jsonWriter.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, a_UserId, stringBuilder);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www,CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        if (m_GameFSMListener != null)
        {
            m_GameFSMListener.SetRivalListDataCallBack(m_type);
        }
        LORROTEC.CLog.Add("ParseSetRivaleList: " + www.text.ToString());
    }
     




}
