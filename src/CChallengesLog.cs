/*
 * Builds the scrolling challenge list for one tab. ShowChallenges clears the grid, then goes
 * through each log entry whose state fits the tab: it sets the row template's RecordID, clones the
 * template into the grid and fills the clone. The sent tab shows Waiting entries, the results tab
 * shows finished ones, and the received tab shows Pending ones. A row whose time has already run
 * out flips to Forfiet and calls RefreshChallengeLog. m_isBuilding defers that call until the
 * current build ends, then replays it once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CChallengesLog : MonoBehaviour, IChallengeLogCallBack 
{
	/// <summary>
	/// Entries store these as ints, so the values follow declaration order (Win 0 up to Draw 8),
	/// and reordering would change how stored states are read.
	/// </summary>
	public enum EChallengeState
	{
		Win,
		Lose,
		Pending,
		Waiting,
		Expired,
		Forfiet,
		Progress,
		Clear,
		Draw
	}

	[HideInInspector]
	public 		CChallengeRecord		m_challengeRecord = null;
	
	public 		UIDraggablePanel		dragPanel;
	public 		UIGrid 					RootGrid;
	public 		UILabel					m_noRecordsFoundLabel;

	private     CGameUIManager      	m_GameUIManager;

	public 	GameObject m_Loader;

	private  EChallengeState  m_challengeState = EChallengeState.Pending;

	/// <summary>
	/// Set while ShowChallenges runs, so that rebuild requests raised during it by expiring rows
	/// are queued instead of re-entering.
	/// </summary>
	private  bool  m_isBuilding = false;
	private  bool  m_refreshPending = false;
	/// <summary>
	/// Tab type of the last queued rebuild; several requests during one build collapse into one
	/// that uses the latest type.
	/// </summary>
	private  int   m_pendingType = 0;
	
	public CGameUIManager GameUIManager
	{
		get
		{
	        if (m_GameUIManager == null)
			{
	            m_GameUIManager = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
	        }

	        return m_GameUIManager;
	    }
	}
	
	public void ResetChallengeLog()
	{	
		if(RootGrid)
		{
		int _total = RootGrid.transform.childCount;
			
			// Children are walked from last to first because DestroyImmediate removes each one at
			// once and shifts the indices of the rest.
			for(int _c = _total-1; _c >= 0; _c--)
			{
				Transform  _child = RootGrid.transform.GetChild(_c);
				DestroyImmediate(_child.gameObject);
					
				RootGrid.repositionNow= true;
			}
		}
	}		
	
	/// <summary>
	/// Gives the button label CChallengeRecord.FillData uses to pick sprites. Progress and Clear
	/// give an empty string, and "Close" has no branch there, so those rows keep the template's
	/// sprites.
	/// </summary>
	string GetChallengeStateString(int state)
	{
		string challengeState = string.Empty;

		switch(state)
		{
		case (int) CChallengesLog.EChallengeState.Win:
		case (int) CChallengesLog.EChallengeState.Lose:
		case (int) CChallengesLog.EChallengeState.Forfiet:
		case (int)CChallengesLog.EChallengeState.Draw:
			challengeState = "Open";
			break;
		case (int) CChallengesLog.EChallengeState.Pending:
			challengeState = "Accept";
			break;
		case (int) CChallengesLog.EChallengeState.Waiting:
			challengeState = "Poke";
			break;
		case (int) CChallengesLog.EChallengeState.Expired:
			challengeState = "Close";
			break;
		};

		return challengeState;
	}

	/// <summary>
	/// Expiry is checked again here because a record that ran out while the screen was closed would
	/// otherwise show as active. It may ask through the callback for the tab to be rebuilt, which
	/// waits until the build in progress ends.
	/// </summary>
	void FillData(GameObject go,CChallengeLogData a_challenge, string a_name, string a_buttonLabel, bool a_bool, bool a_showtick, int a_score, int a_level, int a_type)
	{	
		CChallengeRecord record = go.GetComponent<CChallengeRecord>();
		// The row's own FillData runs first; the callback and type are set before the expiry
		// check, because DisableRecordWhenTimeIsZero needs both.
		record.FillData( a_name, a_buttonLabel, a_bool, a_showtick, a_score, a_level);
		record.m_IChallengeLogCallBackRef = this;
		record.m_currentType = a_type;

		double startTime = a_challenge.StartTime;
		string currentTimeStampStr = CGameFSM.GameFSM.DateTimeToUnixTimestamp(System.DateTime.Now).ToString();
		double currentTimeStamp = double.Parse(currentTimeStampStr);
		double timeDifference = System.Math.Round(currentTimeStamp - startTime);
		double totalSecondsOfDay = 24 * 60 * 60;
		// Same 86400-second window as CChallengeRecord.Init, so an entry that started 90000
		// seconds ago gets -3600 and expires right away.
		double remainingTime = totalSecondsOfDay - timeDifference;

		if (a_challenge.state == (int)CChallengesLog.EChallengeState.Pending || a_challenge.state == (int)CChallengesLog.EChallengeState.Waiting)
		{
			if (remainingTime <= 0)
			{
				record.DisableRecordWhenTimeIsZero();
			}
		}
	}
	
	// For populating list.
	public void ShowChallenges(int a_type, ref UIDraggablePanel a_dragPanel, ref UIGrid a_rootGrid, ref CChallengeRecord a_challengeRecord )
	{
		LORROTEC.CLog.Warn("inside ShowChallenges: " + a_type);
		// Stays true until the end of this method; see RefreshChallengeLog.
		m_isBuilding = true;
	
		RootGrid = a_rootGrid;
		dragPanel = a_dragPanel;
		m_challengeRecord = a_challengeRecord;
		m_challengeRecord.m_IChallengeLogCallBackRef = this;
		ResetChallengeLog();

		List<CChallengeLogData> challengeList = CGameFSM.GameFSM.GetChallengeLogList();
		
		if (challengeList != null)
		{
			if(challengeList.Count == 0)
			{
				NGUITools.SetActive(m_noRecordsFoundLabel.gameObject,true);
				NGUITools.SetActive(m_Loader, false);
			}
			else
			{
				NGUITools.SetActive(m_noRecordsFoundLabel.gameObject,false);
				NGUITools.SetActive(m_Loader, false);
			}
			
			for(int _i=0; _i<challengeList.Count; _i++ )
            {
				int state = challengeList[_i].state;
				string name = string.Empty;
				
				if (a_type == (int)iFacebookPage.EType.CHALLENGES_SENT && state == (int)CChallengesLog.EChallengeState.Waiting)
				{
					name = challengeList[_i].strOppName;
					// RecordID is set on the template before NGUITools.AddChild clones it, so the
					// clone carries the index when its FillData reads the log list.
					m_challengeRecord.RecordID = _i;
					
					m_challengeRecord.m_targetMessage.m_iRecordID = _i;
					
					// Shown level is the opponent's XP turned into a level plus one; the row's
					// score is the entry's iTarget.
					int userLevel = CGameFSM.GameFSM.XPObject.GetUserLevelForXP(challengeList[_i].OpponentXP) + 1;
					int Score = challengeList[_i].iTarget;
					
					GameObject obj = NGUITools.AddChild(RootGrid.gameObject,m_challengeRecord.gameObject);
					
					FillData(obj, challengeList[_i], name, GetChallengeStateString(challengeList[_i].state), true, false, Score, userLevel, a_type);

				}
				else if (a_type == (int)iFacebookPage.EType.CHALLENGES_RESULTS)
				{
					// Finished entries show OpponentName and OpponentTarget, with the timer
					// hidden.
					if (state == (int)CChallengesLog.EChallengeState.Win || state == (int)CChallengesLog.EChallengeState.Lose || state == (int)CChallengesLog.EChallengeState.Draw || state == (int)CChallengesLog.EChallengeState.Forfiet)
					{
						name = challengeList[_i].OpponentName;
						m_challengeRecord.RecordID = _i;
						
						m_challengeRecord.m_targetMessage.m_iRecordID = _i;
						
						LORROTEC.CLog.Add("UserXP: " + CGameFSM.GameFSM.GetUserData().Xp + ", OpponentXP: " + challengeList[_i].OpponentXP);
						LORROTEC.CLog.Add("UserLevel: " + (CGameFSM.GameFSM.XPObject.GetUserLevelForXP(CGameFSM.GameFSM.GetUserData().Xp) + 1) + ", OpponentLevel: " + (CGameFSM.GameFSM.XPObject.GetUserLevelForXP(challengeList[_i].OpponentXP) + 1));
						int userLevel = CGameFSM.GameFSM.XPObject.GetUserLevelForXP(challengeList[_i].OpponentXP) + 1;
						int Score = challengeList[_i].OpponentTarget;
					
						GameObject obj = NGUITools.AddChild(RootGrid.gameObject,m_challengeRecord.gameObject);
						FillData(obj, challengeList[_i], name, GetChallengeStateString(challengeList[_i].state), false, false, Score, userLevel, a_type);
					}
				}
			}

			// A second pass over the list adds Pending entries for the received tab.
			for(int _i=0; _i<challengeList.Count; _i++ )
			{
				int state = challengeList[_i].state;
				string name = string.Empty;
				
				if (a_type == (int)iFacebookPage.EType.CHALLENGES_RECEIVED && state == (int)CChallengesLog.EChallengeState.Pending)
				{
					name = challengeList[_i].OpponentName;
					m_challengeRecord.RecordID = _i;
					
					m_challengeRecord.m_targetMessage.m_iRecordID = _i;
					
					int userLevel = CGameFSM.GameFSM.XPObject.GetUserLevelForXP(challengeList[_i].OpponentXP) + 1;
					int Score =  challengeList[_i].iOppTarget;
					
					GameObject obj = NGUITools.AddChild(RootGrid.gameObject,m_challengeRecord.gameObject);
					FillData(obj, challengeList[_i], name, GetChallengeStateString(challengeList[_i].state), true, false, Score, userLevel, a_type);
				}
			}

			// The no-records label is decided from the final child count, so it is shown when
			// entries exist but none match the tab.
			if (RootGrid.transform.childCount == 0)
			{
				NGUITools.SetActive(m_noRecordsFoundLabel.gameObject,true);
				NGUITools.SetActive(m_Loader, false);
			}
			else
			{
				NGUITools.SetActive(m_noRecordsFoundLabel.gameObject,false);
				NGUITools.SetActive(m_Loader, false);
			}
			if(dragPanel.verticalScrollBar)
			{
				dragPanel.verticalScrollBar.scrollValue=0f;
			}
		}	
		else
		{
			NGUITools.SetActive(m_noRecordsFoundLabel.gameObject,true);
			NGUITools.SetActive(m_Loader, false);
		}
		
		dragPanel.ResetPosition();
		RootGrid.repositionNow= true;
		m_isBuilding = false;
		// Clearing the flag before the nested call lets the replay itself queue another rebuild.
		// In the replay, an expired entry is now Forfiet and is not added again to the sent tab.
		if (m_refreshPending)
		{
			m_refreshPending = false;
			ShowChallenges(m_pendingType, ref dragPanel, ref RootGrid, ref m_challengeRecord);
		}
    }

    /// <summary>
    /// Example: 90061 seconds gives "01d:01h:01m"; seconds are dropped by the format.
    /// </summary>
    string TimeSinceChallengeCreted(double a_time)
	{
		
		TimeSpan timeSpan = TimeSpan.FromSeconds(a_time);
		string timerStr = string.Format("{0:D2}d:{1:D2}h:{2:D2}m",
			timeSpan.Days,
			timeSpan.Hours,
			timeSpan.Minutes,
			timeSpan.Seconds);
		
		return timerStr;
	}
	
	/// <summary>
	/// Callback from rows. During a build it only records the type; otherwise it rebuilds at once
	/// through the same grid, panel and template.
	/// </summary>
	public void RefreshChallengeLog(int a_type) {
		if (m_isBuilding)
		{
			m_refreshPending = true;
			m_pendingType = a_type;
			return;
		}
		ShowChallenges(a_type, ref dragPanel, ref RootGrid, ref m_challengeRecord);
	}
	
}
