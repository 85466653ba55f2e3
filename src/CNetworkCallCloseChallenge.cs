/*
 * Asks the server to close the current challenge for the current user and tells the game FSM when
 * a response arrives. OnStart fills in the FSM listener if it is unset and then starts an internet
 * check. The check's callback either posts the JSON body or shows an error popup. The response
 * handler removes the record and reports success to the listener.
 */
using UnityEngine;
using System.Text;
using LitJson;

public class CNetworkCallCloseChallenge : CNetworkHandler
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
            LORROTEC.CLog.Warn("GetWorld: " + NetworkManager.UserID);
            
            CloseChallenge(NetworkManager.UserID, NetworkManager.CurrentChallengeData.MatchID);
        }
        else
        {
            // When offline, nothing is sent and the retryable error popup is shown.
            LORROTEC.CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
            ShowErrorPopup(true, this);
        }
    }

    public void CloseChallenge(int uid, int challengeid)
    {
        currentState = NetworkState.CLOSE_CHALLENGE_STATE;

        string serviceName = "Challenges";
        string actionName = "CloseChallenge";

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);
        // For user 5 and challenge 12 the body is {"userId":5,"challengeId":12}, posted to
        // Challenges/CloseChallenge.
        jw.WriteObjectStart();
        jw.WritePropertyName("userId");
        jw.Write(uid);
        jw.WritePropertyName("challengeId");
        jw.Write(challengeid);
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

        // This override never reads the response body; reaching it counts as success.
        RemoveRecordManually();
        m_GameFSMListener.CloseChallengeSuccess();
    }
}
