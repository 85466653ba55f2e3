using System.Collections.Generic;
using LORROTEC;

/// <summary>
/// Holds the daily bonus wheel for each of the five streak days (inspector data) and hands it to
/// CGameData.s_DailyBonusData, where the bonus page and the wheel read it by day - 1.
/// </summary>
public class CDailyBonusManager : CSuperstarGameManager
{
    public List<CDailyBonusDataVO> m_lstOfDay1Bonus = new List<CDailyBonusDataVO>();
    public List<CDailyBonusDataVO> m_lstOfDay2Bonus = new List<CDailyBonusDataVO>();
    public List<CDailyBonusDataVO> m_lstOfDay3Bonus = new List<CDailyBonusDataVO>();
    public List<CDailyBonusDataVO> m_lstOfDay4Bonus = new List<CDailyBonusDataVO>();
    public List<CDailyBonusDataVO> m_lstOfDay5Bonus = new List<CDailyBonusDataVO>();

    /// <summary>
    /// Replaces CGameData.s_DailyBonusData with the five day lists, day 1 first. The wheel needs
    /// five regions a day.
    /// </summary>
    public void GetData()
    {
        CGameData.s_DailyBonusData.Clear();
        CGameData.s_DailyBonusData.Add(m_lstOfDay1Bonus);
        CGameData.s_DailyBonusData.Add(m_lstOfDay2Bonus);
        CGameData.s_DailyBonusData.Add(m_lstOfDay3Bonus);
        CGameData.s_DailyBonusData.Add(m_lstOfDay4Bonus);
        CGameData.s_DailyBonusData.Add(m_lstOfDay5Bonus);
        CLog.Add("Daily bonus data set for " + CGameData.s_DailyBonusData.Count + " days");
    }
}
