/*
 * Fills one leaderboard row from strings and tints its background yellow when the user type is
 * "user", white otherwise.
 */
#region Using Directives
using UnityEngine;
using LORROTEC;
#endregion

public class CLeaderBoardBar : MonoBehaviour 
{
	public UILabel 			m_LeaderName;
	public UILabel 			m_LeaderLevel;
    public UISprite			m_background;
	public UILabel 			m_score;
	
	public void ShowLeaderData(string a_LeaderName,string a_LeaderLevel,string a_usertype,string a_score,int a_srnum )
	{
		CLog.Add("a_LeaderLevel : "+ a_LeaderLevel);
		m_LeaderName.text = a_LeaderName;
		m_LeaderLevel.text = a_LeaderLevel;
		m_score.text = a_score;

        // The comparison is exact and case-sensitive, so "User" gets the white background.
        if (a_usertype == "user")
        {
            m_background.color = new Color(1, 1, 0);
        }
        else
        {
            m_background.color = new Color(1, 1, 1);
        }
	}
}
