/*
 * Builds the scrolling list of opponent records for the friend selection screen.
 * CFriendSelectionPage passes in its panel, grid and record template by ref. Each Show method
 * stores them in fields, empties the grid with ResetGrid, reads one list from CGameFSM.GameFSM,
 * and adds one copy of the template per entry, filled with a name and a display level. A
 * no-records label is shown when the list is null or nothing was added. Each build ends by
 * resetting the panel, flagging the grid to reposition and setting arrow visibility from the child
 * count.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;
using System;

/*
 * @description : intializes friend list and instantiates friend record prefabs
 * and adds them to grid.
 */

public class CFriendList : MonoBehaviour
{
		#region Information
		/// <summary>
		/// Template record that is copied into the grid once per entry; each Show method replaces
		/// it with its argument.
		/// </summary>
		[HideInInspector]
		public CFriendRecord
				m_friendRecord;

		public UIDraggablePanel
				dragPanel;

		public UIGrid
				RootGrid;
		//grid in which records would be added.

		public UILabel
				m_noRecordsFoundLabel;

		public UIImageButton
				m_left;

		public UIImageButton
				m_right;

		/// <summary>
		/// The values are explicit ints because GetChallengeStateString compares a plain int
		/// against them.
		/// </summary>
		public enum EChallengeState : int
		{
				Win = 0,
				Lose = 1,
				Pending = 2,
				Waiting = 3,
				Expired = 4,
				Forfiet = 5,
				Progress = 6,
				Clear = 7,
				Draw = 8}
		;

		private CFriendList.EChallengeState
				m_challengeState;

		CGameUIManager
				m_GameUIManager;

		/// <summary>
		/// Looks the manager up on first read and caches it; while the lookup yields null, it is
		/// retried on every read.
		/// </summary>
		public			CGameUIManager GameUIManager {
				get {
						if (m_GameUIManager == null) {
								m_GameUIManager = CGameManager.GetInstance< CGameUIManager >();
						}
		
						return m_GameUIManager;
				}
		}
		#endregion

		#region Button Action Response Methods
		//Button Action Response Methods
		#endregion

		#region Screen Navigation methods

		/// <summary>
		/// Resets the grid by destroying all childs in grid.
		/// </summary>
		public void ResetGrid ()
		{
		// Walks from the last child down so the remaining indices stay valid as children go.
		// DestroyImmediate removes each child at once, so the childCount checks and ShowHideArrows
		// that run later in the same Show call see only the records just added.
		if (RootGrid) {
			int ChildCount = RootGrid.transform.childCount;		
			for (int i=ChildCount-1; i>=0; i--) {			
				Transform child = RootGrid.transform.GetChild (i);			
				DestroyImmediate (child.gameObject);		
				RootGrid.repositionNow = true;			
			}
			
		}
		}//end:resetGrid

		/// <summary>
		/// Maps a challenge state to a button caption: Win, Lose, Forfiet and Draw give "Open",
		/// Pending gives "Accept", Waiting gives "Poke" and Expired gives "Close". Any other value,
		/// such as 6 for Progress, returns an empty string.
		/// </summary>
		private string GetChallengeStateString (int state)
		{
		string ChallengevState = string.Empty;
		switch (state) {
		case (int)EChallengeState.Win:
		case (int)EChallengeState.Lose:
		case (int)EChallengeState.Forfiet:
		case (int)EChallengeState.Draw:
					ChallengevState = "Open";
					break;
		case (int)EChallengeState.Pending:
					ChallengevState = "Accept";
					break;
		case (int)EChallengeState.Waiting:
					ChallengevState = "Poke";
					break;
		case (int)EChallengeState.Expired:
					ChallengevState = "Close";
					break;
		}
		return ChallengevState;
		}
		#endregion
		#region Data Methods
		public void ShowFriendsList (ref UIDraggablePanel a_dragPanel, ref UIGrid a_rootGrid, ref CFriendRecord a_friendRecord)
		{
		RootGrid = a_rootGrid;
		dragPanel = a_dragPanel;	
		m_friendRecord = a_friendRecord;
				
		// This is the default text; the branches below mostly only toggle whether it is visible.
		m_noRecordsFoundLabel.text = "No Record Found";
		ResetGrid ();
		List<CRivalFriendsData>	FriendsList = CGameFSM.GameFSM.GetRivalFriendsList ();
		// A null list skips the build and leaves the label showing. An empty list shows the label
		// up front and again after the loop, since no children get added.
		if (FriendsList != null) {
				if (FriendsList.Count == 0) {
						m_noRecordsFoundLabel.text = "No Record Found";
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
				} else {
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, false);
				}
		
		
				CLog.Add ("Friends Count ....." + FriendsList.Count);
				for (int i = 0; i < FriendsList.Count; i++) {
						string FriendName = string.Empty;
						FriendName = FriendsList [i].strName;
				// The level shown is one more than the XP lookup, so a lookup result of 3 displays
				// "4".
				string FriendLevel = string.Empty + (CGameFSM.GameFSM.XPObject.GetUserLevelForXP(FriendsList [i].iXp) + 1).ToString();
						CLog.Add ("display list is of Hitoutfriends");
						GameObject friendInstance = NGUITools.AddChild (RootGrid.gameObject, m_friendRecord.gameObject);
						CFriendRecord tmpRecord = friendInstance.GetComponent< CFriendRecord > ();
						if (tmpRecord != null) {
								// This is the index into FriendsList; OnPlayButtonClicked reports
								// it back so the page can find the chosen entry.
								tmpRecord.RecordID = i;
								tmpRecord.FillData (FriendName, FriendLevel, CGameFSM.ECustomFriendstype.HitOutFriends);
						} else {
								CLog.Warn ("record is null");
						}
				}
		
				// Checked again after the loop from the grid's own children, which hold only this
				// build's records because ResetGrid destroyed the old ones immediately.
				if (RootGrid.transform.childCount == 0) {
						m_noRecordsFoundLabel.text = "No Record Found";
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
				} else {
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, false);
				}
		
				// Scrolls back to the start so a new list does not open at the previous list's
				// offset.
				if (dragPanel.verticalScrollBar) {
						dragPanel.verticalScrollBar.scrollValue = 0.0f;
				}
		} else { 
				NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
		}
		
		// Order matters here: the position reset and reposition flag come after all children
		// exist, and ShowHideArrows runs last so it counts the full set.
		dragPanel.ResetPosition ();
		RootGrid.repositionNow = true;
		dragPanel.UpdateScrollbars (true);
		ShowHideArrows ();
		}

		private void SetChallengeLogRecord (ref CChallengeLogData cChallengeLogData, int i)
		{
		// Stamps the index on the template itself, and on its message target, before adding a
		// copy, so the copy starts from those values.
		m_friendRecord.RecordID = i;
		m_friendRecord.m_targetMessage.m_iRecordID = i;
		NGUITools.AddChild (RootGrid.gameObject, m_friendRecord.gameObject);
		}

		/// <summary>
		/// Follows the same flow as ShowFriendsList, but reads the world list and tags records as
		/// WorldFriends; the level comes from each entry's iXP.
		/// </summary>
		public void ShowWorldBulkList (ref UIDraggablePanel a_dragPanel, ref UIGrid a_rootGrid, ref CFriendRecord a_friendRecord)
		{
		m_noRecordsFoundLabel.text = "No Record Found";
		RootGrid = a_rootGrid;
		dragPanel = a_dragPanel;	
		m_friendRecord = a_friendRecord;
		ResetGrid ();
		List<COpponentData>		FriendsList = CGameFSM.GameFSM.GetWorldBulkList ();
		if (FriendsList != null) {
				if (FriendsList.Count == 0) {
						m_noRecordsFoundLabel.text = "No Record Found";
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
				} else {
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, false);
				}
		
		
				CLog.Add ("Friends Count ....." + FriendsList.Count);
				for (int i = 0; i < FriendsList.Count; i++) {
						string FriendName = string.Empty;
						FriendName = FriendsList [i].strName;
			string FriendLevel = string.Empty + (CGameFSM.GameFSM.XPObject.GetUserLevelForXP(FriendsList[i].iXP) + 1).ToString();
						CLog.Add ("display list is of WorldFriends");
						GameObject friendInstance = NGUITools.AddChild (RootGrid.gameObject, m_friendRecord.gameObject);
						CFriendRecord tmpRecord = friendInstance.GetComponent< CFriendRecord > ();
						if (tmpRecord != null) {		
								tmpRecord.RecordID = i;
								tmpRecord.FillData (FriendName, FriendLevel, CGameFSM.ECustomFriendstype.WorldFriends);
						} else {
								CLog.Warn ("record is null");
						}
				}
		
				if (RootGrid.transform.childCount == 0) {
						m_noRecordsFoundLabel.text = "No Record Found";
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
				} else {
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, false);
				}
		
				if (dragPanel.verticalScrollBar) {
						dragPanel.verticalScrollBar.scrollValue = 0.0f;
				}
		} else {
				m_noRecordsFoundLabel.text = "No Record Found";
				NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
		}
		dragPanel.ResetPosition ();
		RootGrid.repositionNow = true;
		dragPanel.UpdateScrollbars (true);
		ShowHideArrows ();
		}

		public void SetRecordLabel (string message)
		{
		// A null message falls back to the default text. The label is shown in every case,
		// including an empty string.
		if (message == null)
				message = "No Record Found";
		m_noRecordsFoundLabel.text = message;
		NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
		}

		/// <summary>
		/// Follows the same flow for Facebook friends, with its own empty-list message. The display
		/// name comes from strFBName or strName depending on a game flag, and the Facebook id is
		/// passed so each record can load its photo.
		/// </summary>
		public void ShowFacebookFriendsList (ref UIDraggablePanel a_dragPanel, ref UIGrid a_rootGrid, ref CFriendRecord a_friendRecord)
		{
		
								
		RootGrid = a_rootGrid;
		dragPanel = a_dragPanel;	
		m_friendRecord = a_friendRecord;
				
		m_noRecordsFoundLabel.text = "No Record Found";
		ResetGrid ();
		List<COpponentData> FriendsList = CGameFSM.GameFSM.GetFacebookFriendsList ();
		if (FriendsList != null) {
				if (FriendsList.Count == 0) {
						m_noRecordsFoundLabel.text = "None of your friend\nplay HitoutHeroes";
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
				} else {
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, false);
				}
		
		
				for (int i=0; i<FriendsList.Count; i++) {
						string FriendName = string.Empty;
						if (CGameFSM.GameFSM.m_FriendsFacebookNameDisplay) {
								FriendName = FriendsList [i].strFBName;
						} else {
								FriendName = FriendsList [i].strName;
						}
			string FriendLevel = string.Empty + (CGameFSM.GameFSM.XPObject.GetUserLevelForXP(FriendsList[i].iXP) + 1).ToString(); 
						
						GameObject friendInstance = NGUITools.AddChild (RootGrid.gameObject, m_friendRecord.gameObject);
						CFriendRecord tmpRecord = friendInstance.GetComponent< CFriendRecord > ();
						if (tmpRecord != null) {
								
								tmpRecord.RecordID = i;
								tmpRecord.FillData (FriendName, FriendLevel, CGameFSM.ECustomFriendstype.FbFriends, FriendsList[i].strFBId);
						} else {
								CLog.Add ("record is null");
						}
				}
		
				if (RootGrid.transform.childCount == 0) {
						m_noRecordsFoundLabel.text = "None of your friend\nplay HitoutHeroes";
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
				} else {
						NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, false);
				}
		
				if (dragPanel.verticalScrollBar) {
						dragPanel.verticalScrollBar.scrollValue = 0.0f;
				}
		} else { 
				m_noRecordsFoundLabel.text = "None of your friend\nplay HitoutHeroes";
				NGUITools.SetActive (m_noRecordsFoundLabel.gameObject, true);
		}
		dragPanel.ResetPosition ();
		RootGrid.repositionNow = true;
				
		ShowHideArrows ();
		}

		#endregion
		#region Get/Set Routines

	/// <summary>
	/// Two or fewer records hide both arrows. With more, only the right arrow is turned on, and the
	/// left one keeps its state until CFriendSelectionPage.checkWalls sets it; for example, 3
	/// records show the right arrow.
	/// </summary>
	public void ShowHideArrows ()
		{
				int childCount = RootGrid.transform.childCount;
				if (childCount <= 2) {
						NGUITools.SetActive (m_left.gameObject, false);
						NGUITools.SetActive (m_right.gameObject, false);
				} else {
						NGUITools.SetActive (m_right.gameObject, true);
				}
		}
		#endregion
		
}
