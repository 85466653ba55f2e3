/*
 * Loads a range of the user's rivals with their head-to-head records and hands a list of
 * CRivalFriendsData to the game state machine. OnStart ensures a listener exists and runs a
 * connectivity check. When online, GetRivalList posts {uid, start, end}, taken from
 * NetworkManager's user id and rival limits, to the Player service's GetRivals action and starts a
 * timed analytics event. ParseCallback ends that event before reading the reply. A string
 * "response" yields a null callback, and an array is parsed row by row.
 */
using System;
using System.Text;

using UnityEngine;
using System.Collections.Generic;

public class CNetworkCallGetRivalList : CNetworkHandler
{
    public CNetworkCallGetRivalList()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
        {
            // Set here, before any request, because ParseCallback calls m_GameFSMListener
            // directly.
            m_GameFSMListener = CGameFSM.GameFSM;
        }
        IsInternetAvailable(string.Empty);
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            // start and end are read from shared NetworkManager fields, so they must be set before
            // this handler starts.
            GetRivalList(NetworkManager.UserID, NetworkManager.m_rivalStartLimit, NetworkManager.m_rivalEndLimit);

        }
        else
        {
            //Inform GameFSM that call back is finished with NULL value;
            CGameFSM.GameFSM.GetRivalListDataCallback(null);
        }
    }

    //------------------------------------------------------------------------------------------
    // Rival Data Service call Methods
    //------------------------------------------------------------------------------------------
    public void GetRivalList(int a_UserId, int a_StartLimit, int a_EndLimit)
    {
        currentState = NetworkState.GET_RIVAL_LIST;

        string serviceName = "Player";

        string actionName = "GetRivals";

        StringBuilder sb = new StringBuilder();

        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);

        writer.WriteObjectStart();

        writer.WritePropertyName("uid");

        // All three values are JSON numbers, for example {"uid":42,"start":0,"end":20}.
        writer.Write(a_UserId);	//input

        writer.WritePropertyName("start");

        writer.Write(a_StartLimit);	//input

        writer.WritePropertyName("end");

        writer.Write(a_EndLimit);	//input

        writer.WriteObjectEnd();

        // Started just before the post and ended at the top of ParseCallback, so the duration
        // spans the round trip.
        IXVANIAFlurryAnalyticsManager.LogTimedEvent(CGameData.s_eFlurryEvent.TIMED_CUST_HITOUT_HEROES.ToString(), true);

        LoadPostRequest(serviceName, actionName, a_UserId, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);
        {
            IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_CUST_HITOUT_HEROES.ToString());

            LORROTEC.CLog.Add("-------------------------------------- ParseGetRivalListData www: " + www.text);

            JSON j = new JSON(www.text.ToString());

            LORROTEC.CLog.Add("type: " + j["response"].Type);

            // A string response is reported as null, not as a list.
            if (j["response"].Type == JSONType.STRING)
            {
                m_GameFSMListener.GetRivalListDataCallback(null);
            }
            else if (j["response"].Type == JSONType.ARRAY)
            {
                LORROTEC.CLog.Add("Reading data : ");
                LORROTEC.CLog.Add("Count : " + j["response"].Count);

                List<CRivalFriendsData> rivalFriendDataList = new List<CRivalFriendsData>();

                for (int i = 0; i < j["response"].Count; ++i)
                {
                    CRivalFriendsData rivalFriendData = new CRivalFriendsData();

                    // id, xp and tot_challenge are read only as strings and parsed. win and oppwin
                    // below accept either a string or an integer.
                    rivalFriendData.iId = int.Parse((string)(j["response"][i]["id"]));
                    rivalFriendData.strFBId = (string)(j["response"][i]["fb_uid"]);
                    rivalFriendData.strName = (string)(j["response"][i]["name"]);
                    rivalFriendData.iXp = int.Parse((string)(j["response"][i]["xp"]));
                    rivalFriendData.iTotalChallenges = int.Parse((string)(j["response"][i]["tot_challenge"]));

                    // Wins default to 0 when the field is neither a string nor an integer; "3" and
                    // 3 both give 3.
                    rivalFriendData.iWins = 0;
                    if (j["response"][i]["win"].Type == JSONType.STRING)
                    {
                        rivalFriendData.iWins = int.Parse((string)(j["response"][i]["win"]));
                    }
                    else if (j["response"][i]["win"].Type == JSONType.INTEGER)
                    {
                        rivalFriendData.iWins = (int)j["response"][i]["win"];
                    }

                    // Same rule as wins: 0 unless the field is a string or an integer.
                    rivalFriendData.iOpponentWins = 0;
                    if (j["response"][i]["oppwin"].Type == JSONType.STRING)
                    {
                        rivalFriendData.iOpponentWins = int.Parse((string)(j["response"][i]["oppwin"]));
                    }
                    else if (j["response"][i]["oppwin"].Type == JSONType.INTEGER)
                    {
                        rivalFriendData.iOpponentWins = (int)j["response"][i]["oppwin"];
                    }

                    rivalFriendDataList.Add(rivalFriendData);
                }

                // An empty array is reported as an empty list; a response of any other type sends no
                // callback.
                m_GameFSMListener.GetRivalListDataCallback(rivalFriendDataList);
            }
        }
    }
}
