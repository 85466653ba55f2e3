/*
 * Uploads one match's statistics to the challenges service and removes the oldest entry from the
 * locally stored match queue once the server replies. After an internet check, the callback posts
 * m_matchDataObj or, offline, drops this call and rebuilds the store list. SetMatchData writes
 * every value as a string and nests the stats in a data object. ParseCallback removes the head of
 * MatchData.DAT, copies the remaining list into the analytics manager, saves or deletes the file,
 * and asks the game FSM to send the next match.
 */
using System.Text;
using UnityEngine;
using LitJson;
using LORROTEC;

public class CNetworkCallSetMatchData : CNetworkHandler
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
            CLog.Warn("SetMatchData: " + NetworkManager.UserID);
            SetMatchData(NetworkManager.UserID, m_matchDataObj);
        }
        else
        {
            CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
            // In this class only a successful reply removes a match from MatchData.DAT, so being
            // offline here leaves the queued match in the file.
            NetworkManager.DeleteNetworkCall(this);
            populateStoreManagerList();
        }
    }

    public CNetworkCallSetMatchData()
        : base()
    {

    }

    public void SetMatchData(int uid, CMatchData matchData)
    {
        currentState = NetworkState.SET_MATCH_DATA;
        string serviceName = "Challenges";
        string actionName = "SetMatchData";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        // uid and platform appear both at the top level and inside data. The outer uid comes from
        // the argument and the inner one from NetworkManager.UserID, so the two differ if a caller
        // passes another id.
        writer.WritePropertyName("uid"); writer.Write(uid.ToString());
        writer.WritePropertyName("platform"); writer.Write(PLATFORM.ToString());
        writer.WritePropertyName("data");
        {
            writer.WriteObjectStart();
            writer.WritePropertyName("uid"); writer.Write(NetworkManager.UserID.ToString());
            writer.WritePropertyName("platform"); writer.Write(PLATFORM.ToString());
            // Enums are sent as their integer value in text form; for example, a mode whose value
            // is 1 is written as "1", not as its name.
            writer.WritePropertyName("gamemode"); writer.Write(((int)matchData.GameMode).ToString());
            writer.WritePropertyName("matchstate"); writer.Write(((int)matchData.MatchState).ToString());
            writer.WritePropertyName("type"); writer.Write(((int)matchData.TypeOfMatch).ToString());
            // The remaining fields use each property's ToString(), so numbers go out as JSON
            // strings such as "250" rather than 250.
            writer.WritePropertyName("head"); writer.Write(matchData.HeadGear.ToString());
            writer.WritePropertyName("torso"); writer.Write(matchData.Torso.ToString());
            writer.WritePropertyName("pant"); writer.Write(matchData.Pant.ToString());
            writer.WritePropertyName("shoes"); writer.Write(matchData.Shoes.ToString());
            writer.WritePropertyName("bat"); writer.Write(matchData.Bat.ToString());
            writer.WritePropertyName("skin"); writer.Write(matchData.Skin.ToString());
            writer.WritePropertyName("characterid"); writer.Write(matchData.PackageCharacterID.ToString());
            writer.WritePropertyName("coins"); writer.Write(matchData.Coins.ToString());
            writer.WritePropertyName("xp"); writer.Write(matchData.Xp.ToString());
            writer.WritePropertyName("score"); writer.Write(matchData.Score.ToString());
            writer.WritePropertyName("lifeused"); writer.Write(matchData.LifeUsed.ToString());
            writer.WritePropertyName("timespent"); writer.Write(matchData.TimeSpent.ToString());
            writer.WritePropertyName("ballfaced"); writer.Write(matchData.BallFaced.ToString());
            writer.WritePropertyName("RegionNone"); writer.Write(matchData.RegionNone.ToString());
            writer.WritePropertyName("RegionOff"); writer.Write(matchData.RegionOff.ToString());
            writer.WritePropertyName("RegionStraightOff"); writer.Write(matchData.RegionStraightOff.ToString());
            writer.WritePropertyName("RegionStraight"); writer.Write(matchData.RegionStraight.ToString());
            writer.WritePropertyName("RegionStraightLeg"); writer.Write(matchData.RegionStraightLeg.ToString());
            writer.WritePropertyName("RegionLeg"); writer.Write(matchData.RegionLeg.ToString());
            writer.WritePropertyName("SlingPower"); writer.Write(matchData.SlingPower.ToString());
            writer.WritePropertyName("TotalPowerUpsUse"); writer.Write(matchData.TotalPowerUpsUse.ToString());
            writer.WritePropertyName("DistanceTravel"); writer.Write(matchData.DistanceTravel.ToString());
            writer.WritePropertyName("TotalOverTheBoundary"); writer.Write(matchData.TotalOverTheBoundary.ToString());
            writer.WritePropertyName("TotalCombo"); writer.Write(matchData.TotalCombo.ToString());
            writer.WritePropertyName("Perfect"); writer.Write(matchData.Perfect.ToString());
            writer.WritePropertyName("EarlyGood"); writer.Write(matchData.EarlyGood.ToString());
            writer.WritePropertyName("LateGood"); writer.Write(matchData.LateGood.ToString());
            writer.WritePropertyName("EarlyMiss"); writer.Write(matchData.EarlyMiss.ToString());
            writer.WritePropertyName("LateMiss"); writer.Write(matchData.LateMiss.ToString());
            writer.WritePropertyName("Early"); writer.Write(matchData.Early.ToString());
            writer.WritePropertyName("Late"); writer.Write(matchData.Late.ToString());
            writer.WriteObjectEnd();
        }
        writer.WriteObjectEnd();
        CLog.Add("SetMatchData :: sb: " + sb.ToString());
        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        // Any exception in this block is only logged, and MatchDataSync is then not reached.
        try
        {
            CLog.Add("ParseMatchData :: " + www.text.ToString());

            // Each successful reply removes the first queued match (index 0), not one named by the
            // reply, so replies move the queue forward oldest first.
            if (Serializer.Instance.FileExists("MatchData.DAT"))
            {
                CMISData dataList = Serializer.Instance.LoadData<CMISData>("MatchData.DAT");
                if (dataList.m_ListOfMatches.Count > 0)
                {
                    dataList.m_ListOfMatches.RemoveAt(0);
                    if (dataList.m_ListOfMatches.Count <= 0)
                    {
                        // The analytics manager's copy is replaced with the shortened list before
                        // the file changes, keeping the two in step. A missing manager is skipped.
                        CAnalyticsManager l_object = CGameManager.GetInstance<CAnalyticsManager>();
                        if (l_object != null)
                        {
                            l_object.m_EveryMatchData = dataList;
                        }
                        Serializer.Instance.DeleteFile("MatchData.DAT");
                    }
                    else
                    {
                        CAnalyticsManager l_object = CGameManager.GetInstance<CAnalyticsManager>();
                        if (l_object != null)
                        {
                            l_object.m_EveryMatchData = dataList;
                        }
                        Serializer.Instance.SaveData<CMISData>(dataList, "MatchData.DAT");
                    }
                }
                // MatchDataSync runs whenever the file existed, even when its list was already
                // empty. If the file is absent, nothing further happens.
                CGameFSM.GameFSM.MatchDataSync();
            }
        }
        catch (System.Exception e)
        {
            CLog.Warn("Error: Invalid response : " + e.ToString());
        }
    }
}
