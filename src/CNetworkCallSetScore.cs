/*
 * Uploads match scores to the Challenges service and trims the on-disk queue in
 * OfflineScoreData.DAT as the server accepts them. It sends either one score through SetScore or a
 * queued offline list through SetScoreBulk. After OnStart's connectivity check,
 * IsInternetAvailableCallBack chooses bulk when m_listOfOfflineScoreData holds entries and
 * otherwise sends m_score and m_mode. When offline, it unregisters the call from NetworkManager
 * and calls populateStoreManagerList. ParseCallback tests the same list again to route the reply,
 * so the list must not change between the send and the reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Text;


public class CNetworkCallSetScore : CNetworkHandler
{


    public CNetworkCallSetScore()
    {
    }



    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }
        IsInternetAvailable(string.Empty);
    }


    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            // A queued list goes up as one bulk request; otherwise the single score and mode.
            if (m_listOfOfflineScoreData != null && m_listOfOfflineScoreData.Count > 0)
            {
                SetScoreBulk(NetworkManager.UserID, m_listOfOfflineScoreData);
            }
            else
            {
                SetScore(NetworkManager.UserID, m_score, m_mode);
            }
        }
        else
        {
            // Offline, the call removes itself from NetworkManager first and makes no request.
            NetworkManager.DeleteNetworkCall(this);

            populateStoreManagerList();
        }
    }



    /// <summary>
    /// Numbers go out as JSON integers, e.g. {"uid":7,"score":120,"mode":2}.
    /// </summary>
    public void SetScore(int uid, int score, int mode)
    {
        currentState = NetworkState.SET_SCORE;


        string serviceName = "Challenges";
        string actionName = "SetScore";

        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jsonWriter = new JsonWriter(stringBuilder);

        jsonWriter.WriteObjectStart();

        jsonWriter.WritePropertyName("uid");
        jsonWriter.Write(uid);

        jsonWriter.WritePropertyName("score");
        jsonWriter.Write(score);

        jsonWriter.WritePropertyName("mode");
        jsonWriter.Write(mode);

        jsonWriter.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, stringBuilder);
    }


    /// <summary>
    /// Unlike SetScore, uid and each score and mode are written as strings, and each entry becomes
    /// a three-element array [score, mode, timestamp]. For example, two queued scores give
    /// {"uid":"7","data":[["120","2",t1],["95","1",t2]]}, and an empty list yields "data":[].
    /// </summary>
    public void SetScoreBulk(int uid, List<COfflineScoreData> a_listOfOfflineScoreData)
    {
        currentState = NetworkState.SET_SCORE;

        string serviceName = "Challenges";
        string actionName = "SetScoreBulk";

        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jsonWriter = new JsonWriter(stringBuilder);

        jsonWriter.WriteObjectStart();

        jsonWriter.WritePropertyName("uid");
        jsonWriter.Write(uid.ToString());

        jsonWriter.WritePropertyName("data");
        jsonWriter.WriteArrayStart();

        foreach(COfflineScoreData a_ScoreData in a_listOfOfflineScoreData)
        {
            jsonWriter.WriteArrayStart();

            jsonWriter.Write(a_ScoreData.Score.ToString());
            jsonWriter.Write(a_ScoreData.Mode.ToString());
            jsonWriter.Write(a_ScoreData.TimeStamp);

            jsonWriter.WriteArrayEnd();
        }

        jsonWriter.WriteArrayEnd();


        jsonWriter.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, stringBuilder);
    }




    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        // A reply to SetScoreBulk goes to ParseSetScoreBulk, any other to ParseSetScore.
        if (m_listOfOfflineScoreData != null && m_listOfOfflineScoreData.Count > 0)
        {
            ParseSetScoreBulk(www, a_object);
        }
        else
        {
            ParseSetScore(www, a_object);
        }
    }


    private void ParseSetScoreBulk(WWW www, CNetworkHandler a_object)
    {
        LORROTEC.CLog.Add("ParseSetScoreBulk :: " + www.text.ToString());

        JSON jsonResult = new JSON(www.text.ToString());


        // A reply without "r" does nothing: the queue file stays and no sync callback fires.
        if (jsonResult["r"].Type != JSONType.NULL)
        {
            // Success drops the entire queue file at once, rather than one entry at a time as
            // ParseSetScore does; OfflineScoreSync then runs whether or not "r" said success.
            if (jsonResult["r"].ToString().Contains("success"))
            {
                Serializer.Instance.DeleteFile("OfflineScoreData.DAT");
            }

            CGameFSM.GameFSM.OfflineScoreSync();
        }
    }

    private void ParseSetScore(WWW www, CNetworkHandler a_object)
    {
        LORROTEC.CLog.Add("ParseSetScore :: " + www.text.ToString());

        try
        {
            JSON jsonResult = new JSON(www.text.ToString());

            if (jsonResult["r"].Type == JSONType.NULL || !jsonResult["r"].ToString().Contains("success"))
            {
                // Refused: the score stays queued for the next sync, and the replay goes on.
                CGameFSM.GameFSM.OfflineScoreSyncCallBack();
            }
            else if (Serializer.Instance.FileExists("OfflineScoreData.DAT"))
            {
                // Success removes the head of the queue, taking entry 0 to be the score just sent,
                // and saves the file with the count kept equal to the list size; e.g. 3 queued
                // become 2. Without the file nothing further happens and no sync is called.
                COfflineScoreDataList l_OfflineScoreData = Serializer.Instance.LoadData<COfflineScoreDataList>("OfflineScoreData.DAT");

                l_OfflineScoreData.OfflineScoreDataList.RemoveAt(0);

                l_OfflineScoreData.OfflineScoreDataCount = l_OfflineScoreData.OfflineScoreDataList.Count;

                Serializer.Instance.SaveData<COfflineScoreDataList>(l_OfflineScoreData, "OfflineScoreData.DAT");

                // After the last entry is removed the file is deleted, and OfflineScoreSync is
                // still called.
                if (l_OfflineScoreData.OfflineScoreDataCount <= 0)
                {
                    Serializer.Instance.DeleteFile("OfflineScoreData.DAT");
                }

                CGameFSM.GameFSM.OfflineScoreSync();
            }
        }
        catch (Exception e)
        {
            // Any parse or file error is only logged, and no sync callback is made from this path.
            LORROTEC.CLog.Warn("Error: Invalid response : " + e.ToString());
        }

    }

}
