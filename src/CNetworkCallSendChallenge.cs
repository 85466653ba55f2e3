using System.Text;
using UnityEngine;
using LitJson;
using LORROTEC;

/// <summary>
/// Opens a new challenge against the current opponent, with the total score as its target.
/// </summary>
public class CNetworkCallSendChallenge : CNetworkHandler
{
	/// <summary>
	/// start function of Unity3D
	/// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        // Posts straight away with no internet check; only target and mode vary, and every other
        // condition is sent as 0.
        StartNewChallenge(NetworkManager.UserID, NetworkManager.OpponentData.iID, CGameData.s_iTotalScore, 0, 0, 0, 0, 0, 0, m_mode);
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
            CLog.Warn("GetWorld: " + NetworkManager.UserID);
            StartNewChallenge(NetworkManager.UserID, NetworkManager.OpponentData.iID, CGameData.s_iTotalScore, 0, 0, 0, 0, 0, 0, m_mode);
        }
        else
        {
            // Offline, nothing is sent and the FSM gets no callback.
            CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public CNetworkCallSendChallenge()
        : base()
    {

    }
	
    /// <summary>
    /// Starts the new challenge.
    /// </summary>
    /// <param name="uid">User ID</param>
    /// <param name=" oppid">Opponent id if the opponent is specified otherwise 0 for public challenge</param>
    /// <param name="target">Target score for the game i.e. the excitement level for the game</param>
    /// <param name="wickets">no of wickets which will be displayed as the target condition “Get at most <no of wickets> in all over Batting” for the batting challenge</param>
    /// <param name="balls">no of balls which will be used as the target condition “Play at most <no of wickets> in all over Batting” for the batting challenge</param>
    /// <param name="c4">Challenger’s no of 4s sunk for all over batting Challenge</param>
    /// <param name="c6">Challenger’s no of 6s sunk for all overBatting Challenge</param>
    /// <param name="t4">target number of 4s for targeted over challenges</param>
    /// <param name="t6">target no of 6s for targeted over challenges</param>
    /// <param name="mode">batting or bowling mode(Batting = 0, Bowling = 1)</param>
	public void StartNewChallenge(int uid, int oppid, int target, int wickets, int balls, int c4, int c6, int t4, int t6, int mode)
    {
        currentState = NetworkState.START_NEW_CHALLENGE_STATE;
        string serviceName = "Challenges";
        string actionName = "StartNewChallenge";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("userid"); writer.Write(uid);
        writer.WritePropertyName("oppid"); writer.Write(oppid);
        writer.WritePropertyName("target"); writer.Write(target);
        writer.WritePropertyName("wickets"); writer.Write(wickets);
        writer.WritePropertyName("balls"); writer.Write(balls);
        writer.WritePropertyName("c4"); writer.Write(c4);
        writer.WritePropertyName("c6"); writer.Write(c6);
        writer.WritePropertyName("t4"); writer.Write(t4);
        writer.WritePropertyName("t6"); writer.Write(t6);
        writer.WritePropertyName("platform"); writer.Write(PLATFORM);
        // The challenge type is always "g" and the ball trace is always "0" for challenges started
        // from here.
        writer.WritePropertyName("clngType"); writer.Write("g");
        writer.WritePropertyName("balltrace"); writer.Write("0");
        writer.WritePropertyName("mode"); writer.Write(mode);
        writer.WriteObjectEnd();
        LoadPostRequest(serviceName, actionName, uid, sb);
    }
	
	/// <summary>
	/// Loads the post request.
	/// </summary>
	/// <param name="a_serviceName">A_service name</param>
	/// <param name="a_actionName">A_action name</param>
	/// <param name="a_uid">A_uid</param>
	/// <param name="a_sb">A_sb</param>
	public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }
	
	/// <summary>
	/// Raises the www callback event.
	/// </summary>
	/// <param name="www">Www</param>
	/// <param name="a_object">A_object</param>
	public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);
        CLog.Add("ParseSendCHallenge: " + www.text.ToString());
        // A refused challenge is neither recorded nor reported as sent: the error popup shows.
        if (!new JSON(www.text)["r"].ToString().Contains("success"))
        {
            ShowErrorPopup(true, this);
            return;
        }
        // The challenge is recorded locally before the FSM is told, so the listener already sees
        // the new record.
        AddChallengeRecordManually();
        m_GameFSMListener.SendChallengeResponseSuccess();
    }
}
