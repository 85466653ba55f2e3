using System.Text;
using UnityEngine;
using LitJson;
using LORROTEC;

/// <summary>
/// Posts the player's score for the current challenge, identified by CurrentChallengeData.MatchID.
/// </summary>
public class CNetworkCallSetChallengeResult : CNetworkHandler
{
    protected override void OnStart()
    {
        base.OnStart();
        // Posts straight away with no internet check, as in CNetworkCallSendChallenge; the score
        // goes in "runs" and the other stats are 0.
        SetChallengeResult(NetworkManager.UserID, NetworkManager.CurrentChallengeData.MatchID, CGameData.s_iTotalScore, 0, 0, 0, 0, 0, 0, m_mode);
    }

    // Overriding base class to get the callback of IsInternetAvailableCheck
    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            CLog.Warn("GetWorld: " + NetworkManager.UserID);
            SetChallengeResult(NetworkManager.UserID, NetworkManager.CurrentChallengeData.MatchID, CGameData.s_iTotalScore, 0, 0, 0, 0, 0, 0, m_mode);
        }
        else
        {
            CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
            // Unlike the challenge request, an offline state is reported through
            // InternetNotAvailableError.
            InternetNotAvailableError();
        }
    }

    public CNetworkCallSetChallengeResult()
        : base()
    {

    }

    /*
	 * userid – USer id of the user
	 * challenge id – id of challenge object on server for which result is being set.
	 * runs – Runs scored for the batting challenge or total wickets won the bowling challenge
	 * wickets – No of wickets lost by the player for batting challenge. This field has no logical meaning for bowling challenge
	 * balls – no of balls played for the batting challenge. This filed has no logical meaning in case of bowling challenge.
	 * c4 – Challenger’s (player playing this challenge) no of 4s sunk for all over batting Challenge
	 * c6 – Challenger’s (player playing this challenge) no of 6s sunk for all overBatting Challenge
	 * t4 – target number of 4s the player needs to achieve to win the challenge
	 * t6 – target no of 6s the player needs to achieve to win the challenge.
	 * platform - device identifier
	 * mode - Batting = 0, Bowling = 1
	 */
    public void SetChallengeResult(int uid, int challengeid, int runs, int wickets, int balls, int c4, int c6, int t4, int t6, int mode)
    {
        currentState = NetworkState.SET_CHALLENGE_RESULT_STATE;
        string serviceName = "Challenges";
        string actionName = "SetChallengeResult";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userId"); writer.Write(uid);
        writer.WritePropertyName("challengeId"); writer.Write(challengeid);
        // The server expects these three keys capitalised, while c4 to t6 are lower case.
        writer.WritePropertyName("Runs"); writer.Write(runs);
        writer.WritePropertyName("Wickets"); writer.Write(wickets);
        writer.WritePropertyName("Balls"); writer.Write(balls);
        writer.WritePropertyName("c4"); writer.Write(c4);
        writer.WritePropertyName("c6"); writer.Write(c6);
        writer.WritePropertyName("t4"); writer.Write(t4);
        writer.WritePropertyName("t6"); writer.Write(t6);
        writer.WritePropertyName("platform"); writer.Write(PLATFORM);
        writer.WritePropertyName("mode"); writer.Write(mode);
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
        // Any reply is treated as success, because the response body is never checked.
        m_GameFSMListener.SetChallengeResultSuccess();
    }
}
