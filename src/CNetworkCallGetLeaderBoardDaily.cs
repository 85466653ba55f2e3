/*
 * Fetches one of four leaderboards (all-time, daily, weekly or friends) for the current user, in
 * arcade or endless mode, and hands the parsed rows to the game state machine. OnStart asks for a
 * connectivity check. IsInternetAvailableCallBack then starts a timed analytics event for the
 * selected mode and sub-mode and picks a request builder from m_type, or reports null at once when
 * offline. Each builder sets currentState, builds an action name such as "DailyArcade", writes a
 * small JSON body and posts it through LoadPostRequest. ParseCallback ends the matching timed
 * event and turns the reply into a list of CLeaderBoardData, with the player's own row added last
 * when present, or reports null on any failure.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class CNetworkCallGetLeaderBoardDaily : CNetworkHandler
{
    public CNetworkCallGetLeaderBoardDaily()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        // Nothing is sent here; the request is issued from IsInternetAvailableCallBack once the
        // connectivity result comes back.
        IsInternetAvailable(string.Empty);
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        // The event name is keyed by m_selectedLeaderboardMode and m_selectedLeaderboardSubMode,
        // and EndFlurryTimedEvents in ParseCallback closes the same key. Both fields must stay
        // unchanged while the request is in flight, or a different event is ended than was
        // started.
        StartFlurryTimedEvents();

        if (a_internetAvialble)
        {
            // m_type chooses the request. A value outside these four cases sends nothing and
            // reports no callback. Daily and all-time take m_currentDate as a parameter, weekly
            // reads it itself, and the friends request sends no date.
            switch (m_type)
            {
                case NetworkCallType.NETWORK_CALL_TYPE_LEADERBOARD_ALLTIME:
                    GetLeaderBoardAlltime(NetworkManager.UserID, m_currentDate);
                    break;
                case NetworkCallType.NETWORK_CALL_TYPE_LEADERBOARD_DAILY:
                    GetLeaderBoardDaily(NetworkManager.UserID, m_currentDate);
                    break;
                case NetworkCallType.NETWORK_CALL_TYPE_LEADERBOARD_WEEKLY:
                    GetLeaderBoardWeekly(NetworkManager.UserID);
                    break;
                case NetworkCallType.NETWORK_CALL_TYPE_LEADERBOARD_FRIEND:
                    GetLeaderBoardFacebookFriends(NetworkManager.UserID);
                    break;
            }
        }
        else
        {
            //Inform GameFSM that call back is finished with NULL value;
            CGameFSM.GameFSM.GetLeaderBoardCallback(null);
        }
    }


    //------------------------------------------------------------------------------------------
    // Daily Leaderboard Web servies call method
    //------------------------------------------------------------------------------------------
    public void GetLeaderBoardDaily(int uid, string rankDate)
    {
        // Falls back to the global game state machine when no listener was assigned before the
        // call.
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        // Marks which leaderboard request is in flight on this handler.
        currentState = NetworkState.GET_LEADERBOARD_DAILY;

        string serviceName = "LeaderBoard";

        // The action name is the period plus the game mode: "Daily" + "Arcade" gives
        // "DailyArcade". Any mode other than Arcade yields the Endless variant.
        string actionName = "Daily";

        if (m_selectedLeaderboardMode == CNGUILeaderBoardState.ELeaderboardMode.Arcade)
        {
            actionName += "Arcade";
        }
        else
        {
            actionName += "Endless";
        }


        StringBuilder sb = new StringBuilder();
        // With uid 42 the body reads {"uid":42,"rank_date":<rankDate>}, with uid as a JSON number
        // and the date passed through unchanged.
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("uid");
        writer.Write(uid);	//input

        writer.WritePropertyName("rank_date");
        writer.Write(rankDate);	//input

        writer.WriteObjectEnd();

        LORROTEC.CLog.Add("NetworkHandler::GetLeaderBoardDaily");
        LORROTEC.CLog.Add(sb.ToString());

        // The uid goes both into the body and as a separate argument. The reply comes back through
        // ParseCallback.
        LoadPostRequest(serviceName, actionName, uid, sb);
    }



    /// <summary>
    /// Same shape as the daily request, but it takes no date argument and reads the rank date from
    /// m_currentDate. Here uid is written as a JSON string, so uid 42 becomes "42" in the body.
    /// </summary>
    public void GetLeaderBoardWeekly(int uid)
    {
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        currentState = NetworkState.GET_LEADERBOARD_WEEKLY;

        string serviceName = "LeaderBoard";
        string actionName = "Weekly";
        if (m_selectedLeaderboardMode == CNGUILeaderBoardState.ELeaderboardMode.Arcade)
        {
            actionName += "Arcade";
        }
        else
        {
            actionName += "Endless";
        }

        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("uid");
        writer.Write(uid.ToString());	//input

        writer.WritePropertyName("rank_date");
        writer.Write(m_currentDate);	//input

        writer.WriteObjectEnd();

        LORROTEC.CLog.Add("Weekly: " + sb.ToString());
        LoadPostRequest(serviceName, actionName, uid, sb);
    }



    /// <summary>
    /// The body carries only uid and no rank date. The action is "FriendArcade" or "FriendEndless".
    /// </summary>
    public void GetLeaderBoardFacebookFriends(int uid)
    {
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        currentState = NetworkState.GET_LEADERBOARD_MONTHLY;

        string serviceName = "LeaderBoard";
        string actionName = "Friend";
        if (m_selectedLeaderboardMode == CNGUILeaderBoardState.ELeaderboardMode.Arcade)
        {
            actionName += "Arcade";
        }
        else
        {
            actionName += "Endless";
        }

        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("uid");
        writer.Write(uid);	//input

        writer.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, sb);
    }


    /// <summary>
    /// The body is the same as the daily request ({uid, rank_date}); only the action name and
    /// currentState differ.
    /// </summary>
    public void GetLeaderBoardAlltime(int uid, string rankDate)
    {
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        currentState = NetworkState.GET_LEADERBOARD_ALL;

        string serviceName = "LeaderBoard";
        string actionName = "Alltime";
        if (m_selectedLeaderboardMode == CNGUILeaderBoardState.ELeaderboardMode.Arcade)
        {
            actionName += "Arcade";
        }
        else
        {
            actionName += "Endless";
        }

        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("uid");
        writer.Write(uid);	//input

        writer.WritePropertyName("rank_date");
        writer.Write(rankDate);	//input

        writer.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    /// <summary>
    /// Only forwards to the base implementation.
    /// </summary>
    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }


    /// <summary>
    /// Maps each of the eight Arcade/Endless × sub-mode pairs to its own timed event name. A mode
    /// or sub-mode not listed starts no event.
    /// </summary>
    private void StartFlurryTimedEvents()
    {
        switch (m_selectedLeaderboardMode)
        {
            case CNGUILeaderBoardState.ELeaderboardMode.Arcade:
                {
                    switch (m_selectedLeaderboardSubMode)
                    {
                        case CNGUILeaderBoardState.ELeaderboardSubMode.AllTime:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_ALLTIME.ToString(), true);
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Daily:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_DAILY.ToString(), true);
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Facebook:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_FACEBOOK.ToString(), true);
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Weekly:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_WEEKLY.ToString(), true);
                            break;
                    }
                }
                break;
            case CNGUILeaderBoardState.ELeaderboardMode.Endless:
                {
                    switch (m_selectedLeaderboardSubMode)
                    {
                        case CNGUILeaderBoardState.ELeaderboardSubMode.AllTime:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_ALLTIME.ToString(), true);
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Daily:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_DAILY.ToString(), true);
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Facebook:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_FACEBOOK.ToString(), true);
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Weekly:
                            IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_WEEKLY.ToString(), true);
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Uses the same mapping as StartFlurryTimedEvents, so the two must be edited together.
    /// Otherwise an event started under one name is ended under another.
    /// </summary>
    private void EndFlurryTimedEvents()
    {
        switch (m_selectedLeaderboardMode)
        {
            case CNGUILeaderBoardState.ELeaderboardMode.Arcade:
                {
                    switch (m_selectedLeaderboardSubMode)
                    {
                        case CNGUILeaderBoardState.ELeaderboardSubMode.AllTime:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_ALLTIME.ToString());
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Daily:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_DAILY.ToString());
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Facebook:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_FACEBOOK.ToString());
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Weekly:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_ARCADE_WEEKLY.ToString());
                            break;
                    }
                }
                break;
            case CNGUILeaderBoardState.ELeaderboardMode.Endless:
                {
                    switch (m_selectedLeaderboardSubMode)
                    {
                        case CNGUILeaderBoardState.ELeaderboardSubMode.AllTime:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_ALLTIME.ToString());
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Daily:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_DAILY.ToString());
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Facebook:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_FACEBOOK.ToString());
                            break;
                        case CNGUILeaderBoardState.ELeaderboardSubMode.Weekly:
                            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_SYNCH_INIFINITE_WEEKLY.ToString());
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Results are reported to CGameFSM.GameFSM directly, not through m_GameFSMListener.
    /// </summary>
    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        LORROTEC.CLog.Add("Leaderboard :: " + m_selectedLeaderboardMode + " :: " + m_selectedLeaderboardSubMode + " :: " + (www != null ? www.text : "null"));

        // Runs before parsing, so the timed event measures the request round trip and not the
        // parse.
        EndFlurryTimedEvents();

        // A null response skips parsing and reports null, just like the offline path.
        if (www != null)
        {
            List<CLeaderBoardData> leaderboardList = new List<CLeaderBoardData>();

            // An exception while reading any field, such as int.Parse rejecting a value, lands in
            // the catch and reports null. A partly built list is never delivered.
            try
            {
                JSON j = new JSON(www.text.ToString());
                string valueStr = string.Empty;


                // "ten" holds the ranked rows. When the server sends it as a string, no rows are
                // read and only the player row, if any, is returned.
                if (j["ten"].Type != JSONType.STRING)
                {
                    int count = j["ten"].Count;

                    for (int i = 0; i < count; i++)
                    {
                        CLeaderBoardData leaderBoardData = new CLeaderBoardData();

                        // uid may arrive as a numeric string or as a JSON integer. Any other type
                        // leaves iUID unset for this row.
                        if (j["ten"][i]["uid"].Type == JSONType.STRING)
                        {
                            valueStr = ((string)(j["ten"][i]["uid"]));
                            leaderBoardData.iUID = int.Parse(valueStr);
                        }
                        else if (j["ten"][i]["uid"].Type == JSONType.INTEGER)
                        {
                            leaderBoardData.iUID = (int)j["ten"][i]["uid"];
                        }


                        leaderBoardData.iFB_UID = ((string)(j["ten"][i]["fb_uid"]));

                        // A name that is not a string falls back to the uid as text, so uid 42
                        // gives the name "42".
                        if (j["ten"][i]["name"].Type == JSONType.STRING)
                        {
                            leaderBoardData.iNAME = ((string)(j["ten"][i]["name"]));
                        }
                        else
                        {
                            leaderBoardData.iNAME = string.Empty + leaderBoardData.iUID;
                        }



                        // score is read only as a string and parsed, unlike uid, rank and friend,
                        // which accept both forms.
                        valueStr = ((string)(j["ten"][i]["score"]));
                        leaderBoardData.iScore = int.Parse(valueStr);
                        // Defaults to 0 so that a rank that is neither a string nor an integer,
                        // for example null, still yields a defined value.
                        leaderBoardData.iRANK = 0;
                        if (j["ten"][i]["rank"].Type == JSONType.STRING)
                        {
                            valueStr = ((string)(j["ten"][i]["rank"]));
                            leaderBoardData.iRANK = int.Parse(valueStr);
                        }
                        else if (j["ten"][i]["rank"].Type == JSONType.INTEGER)
                        {
                            leaderBoardData.iRANK = (int)j["ten"][i]["rank"];
                        }

                        // The friend flag accepts a string or an integer. Other types leave
                        // iFRIEND unset.
                        if (j["ten"][i]["friend"].Type == JSONType.STRING)
                        {
                            valueStr = ((string)(j["ten"][i]["friend"]));
                            leaderBoardData.iFRIEND = int.Parse(valueStr);
                        }
                        else if (j["ten"][i]["friend"].Type == JSONType.INTEGER)
                        {
                            leaderBoardData.iFRIEND = (int)j["ten"][i]["friend"];
                        }

                        leaderBoardData.iLOCAtION = ((string)(j["ten"][i]["location"]));


                        leaderboardList.Add(leaderBoardData);
                    }
                }

                // Parse Player Data
                CLeaderBoardData playerLeaderBoardData = new CLeaderBoardData();
                // "player" holds the requesting user's own entry; a string value means there is
                // none to add.
                if (j["player"].Type != JSONType.STRING)
                {
                    if (j["player"]["uid"].Type == JSONType.STRING)
                    {
                        valueStr = ((string)(j["player"]["uid"]));
                        playerLeaderBoardData.iUID = int.Parse(valueStr);
                    }
                    else if (j["player"]["uid"].Type == JSONType.INTEGER)
                    {
                        playerLeaderBoardData.iUID = (int)j["player"]["uid"];
                    }

                    playerLeaderBoardData.iFB_UID = ((string)(j["player"]["fb_uid"]));
                    // Unlike the ranked rows, the name here has no uid fallback.
                    playerLeaderBoardData.iNAME = ((string)(j["player"]["name"]));

                    valueStr = ((string)(j["player"]["score"]));
                    playerLeaderBoardData.iScore = int.Parse(valueStr);
                    // A JSON null rank becomes 0. Any other type is cast to a string and parsed.
                    if (j["player"]["rank"].Type != JSONType.NULL)
                    {
                        valueStr = ((string)(j["player"]["rank"]));
                        playerLeaderBoardData.iRANK = int.Parse(valueStr);
                    }
                    else
                    {
                        playerLeaderBoardData.iRANK = 0;
                    }

                    if (j["player"]["friend"].Type == JSONType.STRING)
                    {
                        valueStr = ((string)(j["player"]["friend"]));
                        playerLeaderBoardData.iFRIEND = int.Parse(valueStr);
                    }
                    else if (j["player"]["friend"].Type == JSONType.INTEGER)
                    {
                        playerLeaderBoardData.iFRIEND = (int)j["player"]["friend"];
                    }

                    playerLeaderBoardData.iLOCAtION = ((string)(j["player"]["location"]));



                    // Added after the ranked rows, so with N rows the player entry sits at index
                    // N. Consumers find it as the last element when present.
                    leaderboardList.Add(playerLeaderBoardData);
                }

                // Success delivers the list even when it is empty.
                CGameFSM.GameFSM.GetLeaderBoardCallback(leaderboardList);
            }
            catch (Exception e)
            {
                LORROTEC.CLog.Add("Exception : " + e);
                CGameFSM.GameFSM.GetLeaderBoardCallback(null);
            }
        }
        else
        {
            //Inform GameFSM that call back is finished with NULL value;
            CGameFSM.GameFSM.GetLeaderBoardCallback(null);

        }
    }
}
