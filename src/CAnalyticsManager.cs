/*
 * Records per-ball play statistics for the current match, sums them into match totals, and keeps a
 * history of matches on disk through Serializer. MatchData.DAT holds the history in
 * m_EveryMatchData. CurrentMatchData.DAT holds one summarised match until it is appended to the
 * history, the history is saved, and the file is deleted. That fold runs at start-up, in
 * StartMatch and in AfterMatchEnd, so a summary left behind by an interrupted session is still
 * added. Balls are collected between StartMatch and EndMatch; MakeCurrentMatchData must run before
 * EndMatch, which drops the match data.
 */
using LORROTEC;
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class CAnalyticsManager : CSuperstarGameManager
{
    /// <summary>
    /// Match being recorded. StartMatch sets it, MakeCurrentMatchData summarises and saves it, and
    /// EndMatch sets it to null. Ball recording dereferences it and its per-ball list, so both must
    /// exist while balls are added.
    /// </summary>
    public CMatchData m_matchData = null;
    
    /// <summary>
    /// Ball in progress. NewBall and PerBallData create it only when it is null, and EndBall hands
    /// it to the match list and clears it.
    /// </summary>
    private CBallData m_balldata = null;
    
    /// <summary>
    /// History of matches saved as MatchData.DAT. OnStart and every fold use it without a null
    /// check, so it must be assigned before OnStart runs.
    /// </summary>
    public CMISData m_EveryMatchData = null;
    
    /// <summary>
    /// Returns and replaces the same instance held in m_matchData, not a copy.
    /// </summary>
    public CMatchData MatchData
    {
        get{ return m_matchData;}
        set{ m_matchData = value;}
    }

    protected override void OnStart()
    {
        base.OnStart();
        CLog.Add("AnalyticsManager");

        if (Serializer.Instance.FileExists("MatchData.DAT"))
        {
            // Clearing before the load keeps a reload from adding the stored matches a second time
            // to whatever the history already held.
            m_EveryMatchData.m_ListOfMatches.Clear();
            LoadMatchData();
        }

        // Runs after the load, so a leftover summary is appended after the stored matches and
        // saved with them.
        CheckForCurrentMatchData();
    }

    /// <summary>
    /// Moves a pending summary into the history: load, append, save the whole history, then delete
    /// the file. The file is deleted even when it loads as null, so an unreadable summary is
    /// dropped rather than retried on the next call.
    /// </summary>
    public void CheckForCurrentMatchData() 
    {
        if (Serializer.Instance.FileExists("CurrentMatchData.DAT"))
        {
            CMatchData tempmatchData = Serializer.Instance.LoadData<CMatchData>("CurrentMatchData.DAT");
            if (tempmatchData != null)
            {
                m_EveryMatchData.AddData(tempmatchData);
                Serializer.Instance.SaveData<CMISData>(m_EveryMatchData, "MatchData.DAT");
            }
                    
            Serializer.Instance.DeleteFile("CurrentMatchData.DAT");
        }
    }
    /// <summary>
    /// Creates the fresh match first, then folds any summary still pending from an earlier match by
    /// the same steps as CheckForCurrentMatchData. The new match is not part of that fold.
    /// </summary>
    public void StartMatch()
    {
        m_matchData = new CMatchData();
        m_matchData.init();

        if (Serializer.Instance.FileExists("CurrentMatchData.DAT"))
        {
            CMatchData tempmatchData = Serializer.Instance.LoadData<CMatchData>("CurrentMatchData.DAT");
            if (tempmatchData != null)
            {
                m_EveryMatchData.AddData(tempmatchData);
                Serializer.Instance.SaveData<CMISData>(m_EveryMatchData, "MatchData.DAT");
            }
                    
            Serializer.Instance.DeleteFile("CurrentMatchData.DAT");
        }
    }

    /// <summary>
    /// Summarises the current match from its ball list and writes it to CurrentMatchData.DAT, where
    /// it waits for one of the fold methods.
    /// </summary>
    public void MakeCurrentMatchData()
    {
        float totalslingpower = 0f;
        float perballoverpitchdistance = 0f;

        if (m_matchData != null)
        {
            // The loop below only adds to the counters, so whatever this reset leaves is the
            // starting point for every count.
            m_matchData.ResetMatchData();

            if (m_matchData.m_listOfPerBallData != null)
            {
                foreach (CBallData t_BallData in m_matchData.m_listOfPerBallData)
                {   
                    // Null entries, such as the one EndBall adds when no ball was started, are
                    // skipped here but still counted by Count in the averages below.
                    if (t_BallData != null)
                    {
                        if (t_BallData.combo == true)
                            m_matchData.TotalCombo = m_matchData.TotalCombo + 1;

                        if (t_BallData.overtheboundary == true)
                            m_matchData.TotalOverTheBoundary = m_matchData.TotalOverTheBoundary + 1;
                    
                        if (t_BallData.powerups == true)
                            m_matchData.TotalPowerUpsUse = m_matchData.TotalPowerUpsUse + 1;

                        // Each ball adds one to the total for its region; a value without a case
                        // here is not counted anywhere.
                        switch (t_BallData.regionofshot)
                        {
                        case CBallData.EShotRegions.None:
                            m_matchData.RegionNone = m_matchData.RegionNone + 1;
                            break;
                        case CBallData.EShotRegions.Leg:
                            m_matchData.RegionLeg = m_matchData.RegionLeg + 1;
                            break;
                        case CBallData.EShotRegions.Off:
                            m_matchData.RegionOff = m_matchData.RegionOff + 1;
                            break;
                        case CBallData.EShotRegions.Straight:
                            m_matchData.RegionStraight = m_matchData.RegionStraight + 1;
                            break;
                        case CBallData.EShotRegions.StraightLeg:
                            m_matchData.RegionStraightLeg = m_matchData.RegionStraightLeg + 1;
                            break;
                        case CBallData.EShotRegions.StraightOff:
                            m_matchData.RegionStraightOff = m_matchData.RegionStraightOff + 1;
                            break;
                        }

                        totalslingpower = totalslingpower + t_BallData.slingpower;
                        perballoverpitchdistance = perballoverpitchdistance + t_BallData.DistanceTravel;

                        // Each ball adds one to the total for its timing kind; a kind without a
                        // case here is not counted.
                        switch (t_BallData.Timing)
                        {
                        case CHitRegion.HitRegionKind.Early:
                            m_matchData.Early = m_matchData.Early + 1;
                            break;
                        case CHitRegion.HitRegionKind.EarlyGood:
                            m_matchData.EarlyGood = m_matchData.EarlyGood + 1;
                            break;
                        case CHitRegion.HitRegionKind.EarlyMiss:
                            m_matchData.EarlyMiss = m_matchData.EarlyMiss + 1;
                            break;
                        case CHitRegion.HitRegionKind.Late:
                            m_matchData.Late = m_matchData.Late + 1;
                            break;
                        case CHitRegion.HitRegionKind.LateGood:
                            m_matchData.LateGood = m_matchData.LateGood + 1;
                            break;
                        case CHitRegion.HitRegionKind.LateMiss:
                            m_matchData.LateMiss = m_matchData.LateMiss + 1;
                            break;
                        case CHitRegion.HitRegionKind.Perfect:
                            m_matchData.Perfect = m_matchData.Perfect + 1;
                            break;
                        }
                    }
                }
                            
                // The count check keeps an empty list from dividing by zero; both averages are
                // then set to 0.
                if (m_matchData.m_listOfPerBallData.Count > 0)
                {
                    // Mean sling power over all list entries. For example, two balls of 0.6 and
                    // one null entry give 1.2 / 3 = 0.4.
                    m_matchData.SlingPower = totalslingpower/ (float)m_matchData.m_listOfPerBallData.Count;
                    // The cast applies to the sum only, so the average is integer division. For
                    // example, distances summing to 250.7 over 3 balls give 250 / 3 = 83.
                    m_matchData.DistanceTravel = (int)perballoverpitchdistance / m_matchData.m_listOfPerBallData.Count;
                }
                else
                {
                    m_matchData.SlingPower = 0;
                    m_matchData.DistanceTravel= 0;
                }
            }
        }
        // Overwrites any earlier summary. The file stays until CheckForCurrentMatchData,
        // StartMatch or AfterMatchEnd appends it to the history and deletes it.
        Serializer.Instance.SaveData<CMatchData>(m_matchData,"CurrentMatchData.DAT");
    }

    /// <summary>
    /// Rebuilds each stored match field by field, the computed totals included. Anything not
    /// copied here, such as ball id, difficulty and type, is not carried into the history. A
    /// per-ball list is made only where the stored match has one, so a ball count read from the
    /// file stays when the history is saved again. Null matches and balls are logged and skipped.
    /// </summary>
    private void LoadMatchData() 
    {
        CLog.Warn("Load Match Data");
        CMISData t_loadData = Serializer.Instance.LoadData<CMISData>("MatchData.DAT");
        // A null load leaves the history as OnStart left it, empty, and only a warning is logged.
        if(t_loadData != null)
            foreach (CMatchData t_matchData in t_loadData.m_ListOfMatches) 
            {
                if (t_matchData != null)
                {
                    CMatchData t_TempMatchData = new CMatchData();

                    t_TempMatchData.TypeOfMatch = t_matchData.TypeOfMatch;
                    t_TempMatchData.GameMode = t_matchData.GameMode;
                    t_TempMatchData.MatchState = t_matchData.MatchState;
                    t_TempMatchData.HeadGear = t_matchData.HeadGear;
                    t_TempMatchData.Torso = t_matchData.Torso;
                    t_TempMatchData.Pant = t_matchData.Pant;
                    t_TempMatchData.Shoes = t_matchData.Shoes;
                    t_TempMatchData.Bat = t_matchData.Bat;
                    t_TempMatchData.Skin = t_matchData.Skin;
                    t_TempMatchData.PackageCharacterID = t_matchData.PackageCharacterID;
                    t_TempMatchData.Coins = t_matchData.Coins;
                    t_TempMatchData.Xp = t_matchData.Xp;
                    t_TempMatchData.Score = t_matchData.Score;
                    t_TempMatchData.LifeUsed = t_matchData.LifeUsed;
                    t_TempMatchData.TimeSpent = t_matchData.TimeSpent;
                    t_TempMatchData.BallFaced = t_matchData.BallFaced;
                    t_TempMatchData.TotalCombo = t_matchData.TotalCombo;
                    t_TempMatchData.TotalOverTheBoundary = t_matchData.TotalOverTheBoundary;
                    t_TempMatchData.TotalPowerUpsUse = t_matchData.TotalPowerUpsUse;
                    t_TempMatchData.RegionNone = t_matchData.RegionNone;
                    t_TempMatchData.RegionLeg = t_matchData.RegionLeg;
                    t_TempMatchData.RegionOff = t_matchData.RegionOff;
                    t_TempMatchData.RegionStraight = t_matchData.RegionStraight;
                    t_TempMatchData.RegionStraightLeg = t_matchData.RegionStraightLeg;
                    t_TempMatchData.RegionStraightOff = t_matchData.RegionStraightOff;
                    t_TempMatchData.SlingPower = t_matchData.SlingPower;
                    t_TempMatchData.DistanceTravel = t_matchData.DistanceTravel;
                    t_TempMatchData.Early = t_matchData.Early;
                    t_TempMatchData.EarlyGood = t_matchData.EarlyGood;
                    t_TempMatchData.EarlyMiss = t_matchData.EarlyMiss;
                    t_TempMatchData.Late = t_matchData.Late;
                    t_TempMatchData.LateGood = t_matchData.LateGood;
                    t_TempMatchData.LateMiss = t_matchData.LateMiss;
                    t_TempMatchData.Perfect = t_matchData.Perfect;
                    
                    if (t_matchData.m_listOfPerBallData != null)
                    {
                        t_TempMatchData.m_listOfPerBallData = new List<CBallData>();
                    }
                    
                    if (t_matchData.m_listOfPerBallData != null)
                    {
                        foreach (CBallData t_tbalDdata in t_matchData.m_listOfPerBallData) 
                        {
                            if(t_tbalDdata != null)
                            {
                                CBallData t_TempBallData = new CBallData();
                                
                                t_TempBallData.RegionOfShot = t_tbalDdata.RegionOfShot;
                                t_TempBallData.SlingPower = t_tbalDdata.SlingPower;
                                t_TempBallData.PowerUps = t_tbalDdata.PowerUps;
                                t_TempBallData.Timing = t_tbalDdata.Timing;
                                t_TempBallData.DistanceTravel = t_tbalDdata.DistanceTravel; 
                                t_TempBallData.OverTheBoundary = t_tbalDdata.OverTheBoundary;
                                t_TempBallData.Combo = t_tbalDdata.Combo;
                                
                                t_TempMatchData.m_listOfPerBallData.Add(t_TempBallData);
                            }
                            else
                            {
                                CLog.Add("Ball Data is NULL");
                            }
                        }
                    }
                    // Appends the rebuilt copy, not the loaded object.
                    m_EveryMatchData.AddData(t_TempMatchData);
                }
                else
                {
                    CLog.Add("Match Data is NULL");
                }
            }
        else
            CLog.Warn("File DATA is NULL");
    }

    /// <summary>
    /// Logs the id, difficulty and type of each ball, the fields the history copy does not keep,
    /// then drops the match. Nothing is saved here, so MakeCurrentMatchData must run first.
    /// m_matchData and its list must be non-null.
    /// </summary>
    public void EndMatch()
    {
        CLog.Add("Analytics EndMatch");
        for (int i=0; i < m_matchData.m_listOfPerBallData.Count; i++)
        {
            CLog.Add("Per ball data of " + i + " : " + m_matchData.m_listOfPerBallData[i].BallId + " :: " + 
                     m_matchData.m_listOfPerBallData[i].Difficulty + " :: " + m_matchData.m_listOfPerBallData[i].Type);
        }

        m_matchData.m_listOfPerBallData = null;
        m_matchData = null;
        
    }

    /// <summary>
    /// Keeps a ball already in progress instead of replacing it, so values set by an earlier
    /// PerBallData call are not lost.
    /// </summary>
    public void NewBall()
    {
        CLog.Add("Analytics NewBall");
        if (m_balldata == null)
        {
            m_balldata = null;
            m_balldata = new CBallData();
        }
    }

    /// <summary>
    /// Adds the ball even if none was started, which puts a null entry in the list. Clearing it
    /// afterwards lets the next NewBall or PerBallData start a new ball.
    /// </summary>
    public void EndBall()
    {
        CLog.Add("Analytics EndBall");
        AddBallData(m_balldata);
        m_balldata = null;
    }

    /// <summary>
    /// Needs a match from StartMatch whose per-ball list exists. After EndMatch this throws until
    /// StartMatch runs again.
    /// </summary>
    private void AddBallData(CBallData a_ballData)
    {
        m_matchData.m_listOfPerBallData.Add(a_ballData);
    }

    /// <summary>
    /// Starts a ball if none is in progress, then sets its id, difficulty and type. Calling it
    /// twice before EndBall overwrites the same ball.
    /// </summary>
    public void PerBallData(int a_ballid, string a_difficulty, string a_type)
    {
        if (m_balldata == null)
        {
            NewBall();
        }

        CLog.Add("Analytics PerBallData");
        m_balldata.BallId = a_ballid;
        m_balldata.Difficulty = a_difficulty;
        m_balldata.Type = a_type;

    }

    /// <summary>
    /// Same fold as CheckForCurrentMatchData, run after a match so the summary written by
    /// MakeCurrentMatchData reaches MatchData.DAT within the same session.
    /// </summary>
    public void AfterMatchEnd()
    {
        if (Serializer.Instance.FileExists("CurrentMatchData.DAT"))
        {
            CMatchData tempmatchData = Serializer.Instance.LoadData<CMatchData>("CurrentMatchData.DAT");
            if (tempmatchData != null)
            {
                m_EveryMatchData.AddData(tempmatchData);
                Serializer.Instance.SaveData<CMISData>(m_EveryMatchData, "MatchData.DAT");
            }
                    
            Serializer.Instance.DeleteFile("CurrentMatchData.DAT");
        }
    }
}
