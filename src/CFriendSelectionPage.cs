/*
 * Drives the friend selection screen, which has three tabs and a horizontally scrolling list. A
 * tab click logs an analytics event, sets the header and selected tab, clears the grid and shows
 * the loader, then forwards to the callback. The Show methods hide the loader and have the
 * CFriendList build the grid from this page's widgets. Arrow clicks and finished drags pass a
 * target x to checkWalls, which clamps it between two borders, toggles the arrows and springs the
 * panel there.
 */
using UnityEngine;
using LORROTEC;


/*
 * @description: Friend Selection page and manages friend list.
 */

public class CFriendSelectionPage : CNguiPage,INGUIFriendSelectionStateCallBack {
		#region
		public INGUIFriendSelectionStateCallBack	m_INGUIFriendSelectionStateCallBack;
		public CFriendList							m_CFriendListRef;
		public UIDraggablePanel						dragPanel;
		public UIGrid								RootGrid;
		public CFriendRecord						m_friendRecord;
		public UIImageButton						m_left;
		public UIImageButton m_right;
		/// <summary>
		/// This is the left border x for the list panel, set in OnStart; checkWalls never lets the
		/// panel go past it.
		/// </summary>
		public float ox;

		/// <summary>
		/// This is the number of records moved per arrow click; the step is RootGrid.cellWidth
		/// times this value.
		/// </summary>
		public int m_friendsNum = 2;

		public SelectFriends m_selectedFriends;

		public enum SelectFriends : int
		{
				HitOutHeroes = 0,
				Facebook = 1,
				WorldPlayers =2
		}

		public GameObject m_loader;
		public UILabel m_header;
		public UISprite m_swipe;

		
		/// <summary>
		/// True while the loader is shown; ShowLoader sets it and HideLoader clears it.
		/// </summary>
		public bool m_loading;


		#endregion

		#region Methods

		/**
		* This will be called at very first during start up.
		* Initialises the values and callbacks.
		*/
		protected override void OnStart()
		{
				base.OnStart();
				m_swipe.alpha = 0.0f;
		m_header.text = "HITOUT FRIENDS";

		
				CLog.Add("onStart CFriendSelectionPage ...");
				ox = -78.99993f;
		m_selectedFriends = SelectFriends.HitOutHeroes;
				// Manual drags also end in checkWalls, so they are clamped and the arrows are
				// updated the same way as for arrow clicks.
				dragPanel.onDragFinished = new UIDraggablePanel.OnDragFinished (onDragFinished);
		}//end:OnStart


		/**
		 * For arrow buttons movement.
		 */
		void onDragFinished ()
		{
				checkWalls (dragPanel.transform.localPosition.x);
		}

		/**
		* show loader of friends is loading.
		*/
		public void ShowLoader (bool a_bool)
		{	
				// Both arrows are hidden here whatever the argument is; a later list build or
				// checkWalls turns them back on.
				m_loading = a_bool;
				NGUITools.SetActive (m_loader, a_bool);		
				NGUITools.SetActive (m_left.gameObject, false);
				NGUITools.SetActive (m_right.gameObject, false);
		}//end:ShowLoader


		/**
		* showing hitout friends.
		* calls corresponding list with refrences of compoments.
		*/
		public void ShowFriendsList ()
		{
				ShowLoader (false);
				// These are passed by ref, but CFriendList only reads them and keeps them in its
				// own fields.
				m_CFriendListRef.ShowFriendsList (ref dragPanel, ref RootGrid, ref m_friendRecord);
		}//end:ShowFriendsList

		/**
		* showing world players.
		* calls corresponding list with refrences of compoments.
		*/

		public void showWorldBulkList ()
		{
				ShowLoader (false);
				m_CFriendListRef.ShowWorldBulkList (ref dragPanel, ref RootGrid, ref m_friendRecord);
		}//end:showWorldBulkList

		/**
		* showing facebook friends.
		* calls corresponding list with refrences of compoments.
		*/
		public void showFacebookFriendsList ()
		{
				ShowLoader (false);
				m_CFriendListRef.ShowFacebookFriendsList (ref dragPanel, ref RootGrid, ref m_friendRecord);
		}//end:showFacebookFriendsList

		public void SetRecordLabel (string message)
		{
				if (m_CFriendListRef != null) {
						m_CFriendListRef.SetRecordLabel (message);
						// Runs only when the list reference is set; otherwise the loader is left
						// as it was.
						HideLoader ();
				}
		}

		#endregion

		#region Action Response Methods
		public void SetParameter ()
		{
		CLog.Add ("Set Parameter ");
		}//end:SetParameter
	
		public void OnHitOutFriendsClick ()
		{
		CLog.Add ("OnHitOutFriendsClick:");
		IXVANIAFlurryAnalyticsManager.LogEvent (CGameData.s_eFlurryEvent.MULTI_CUS_HITOUT.ToString(), true);
						
		// Without a callback, the click does nothing beyond logging, so the header and grid stay
		// unchanged.
		if (m_INGUIFriendSelectionStateCallBack != null) {
			m_header.text = "HITOUT FRIENDS";
			CLog.Add ("OnHitOutFriendsClick11:");
			m_selectedFriends = SelectFriends.HitOutHeroes;
			
			OnChangeTabColor();
			
				m_INGUIFriendSelectionStateCallBack.OnHitOutFriendsClick ();
		}
		}//end:OnHitOutFriendsClick
	
		public void OnFbFriendsClick ()
		{
		CLog.Add ("OnFbFriendsClick:");
		IXVANIAFlurryAnalyticsManager.LogEvent (CGameData.s_eFlurryEvent.MULTI_CUS_FACEBOOK.ToString(), true);
						
		if (m_INGUIFriendSelectionStateCallBack != null) {
			m_header.text = "FACEBOOK FRIENDS";
			m_selectedFriends = SelectFriends.Facebook;
			
			OnChangeTabColor();

				m_INGUIFriendSelectionStateCallBack.OnFbFriendsClick ();
			
		}
		}//end:OnFbFriendsClick
	
		public void OnWorldFriendsClick ()
		{
		CLog.Add ("OnWorldFriendsClick:");
		IXVANIAFlurryAnalyticsManager.LogEvent (CGameData.s_eFlurryEvent.MULTI_CUS_WORLD.ToString(), true);
						
		if (m_INGUIFriendSelectionStateCallBack != null) {
			CLog.Add ("OnWorldFriendsClick11:");
			m_header.text = "WORLD PLAYERS";
			m_selectedFriends = SelectFriends.WorldPlayers;
			
			OnChangeTabColor();
			
				m_INGUIFriendSelectionStateCallBack.OnWorldFriendsClick ();
		}
		}//end:OnWorldFriendsClick

		/**
		 * @description: passes the back button on to the callback.
		 */
		public void OnBackButtonClicked ()
		{
				CLog.Add("OnBackButtonClicked");

				if (m_INGUIFriendSelectionStateCallBack != null) {
						m_INGUIFriendSelectionStateCallBack.OnBackButtonClicked ();
				}
		}//end:OnBackButtonClicked

		public void OnRecordSelected (int a_recordID)
		{
	
		}//end:OnRecordSelected
	
	
	
		public void OnRightArrowButtonClick ()
		{
		CGameSoundManager.GetSoundManagerInstance ().PlayDefaultSecondaryMenuButtonSound ();
		CLog.Add ("right");
				
		// Moves the content left to reveal later records. For example, at x -79 with cellWidth 160
		// and two records per step, the target is -399 before clamping.
		float newx = dragPanel.transform.localPosition.x - (RootGrid.cellWidth * m_friendsNum);
		checkWalls (newx);
										
		}
		public void OnLeftArrowButtonClick ()
		{
				CGameSoundManager.GetSoundManagerInstance ().PlayDefaultSecondaryMenuButtonSound ();
				CLog.Add ("left ");
																		
				float newx = dragPanel.transform.localPosition.x + (RootGrid.cellWidth * m_friendsNum);
				checkWalls (newx);
				
		}
		#endregion
		//For panners arrow show hide.
		public void checkWalls (float newx)
		{
				// Both arrows start visible, and at most one is hidden below, only when a border
				// is hit.
				NGUITools.SetActive (m_right.gameObject, true);
				NGUITools.SetActive (m_left.gameObject, true);
				float count = Mathf.Floor (RootGrid.transform.childCount);
				// The right border is minus the total grid width plus 200. For example, five
				// records of width 160 give -800 + 200 = -600.
				float bottomX = -(count * RootGrid.cellWidth);
				bottomX += 200f;
				CLog.Add (newx + " bottomX : " + bottomX);
				// Past the left border, the target is clamped to ox and the left arrow is hidden.
				// Past the right border, it is clamped to bottomX and the right arrow is hidden.
				if (newx >= ox) {
			CLog.Add("Left Border is getting restricted");
			CLog.Add("Cant go left anymore " + ox);
			
						newx = ox;
			NGUITools.SetActive(m_left.gameObject,false);
				} else if (newx <= bottomX) {
						
			CLog.Add("right border is getting restricted");
			CLog.Add("Cant go right anymore " + bottomX);
			
						newx = bottomX;
			NGUITools.SetActive(m_right.gameObject,false);
				}
		
				// Keeps the current y and springs the panel to the clamped x instead of jumping
				// there.
				Vector3 Temp = new Vector3 (newx, dragPanel.transform.localPosition.y, -11);
				SpringPanel.Begin (dragPanel.gameObject, Temp, 8f);
		}// end checkWalls

		//Shows the loader and clears the list when a tab changes.
		public void OnChangeTabColor ()
		{
		// Every tab handler calls this before forwarding, so the old tab's records and message
		// vanish while the new list loads.
		ShowLoader(true);
		m_CFriendListRef.m_noRecordsFoundLabel.text = string.Empty;
		m_CFriendListRef.ResetGrid();
		}

		//Hide loader.
		public void HideLoader ()
		{	
		m_loading = false;
				NGUITools.SetActive (m_loader.gameObject, false);
		}

		#region INGUIFriendSelectionStateCallBack Calls
		public void UserRegisteredCallBack ()
		{
				if (m_INGUIFriendSelectionStateCallBack != null) {
						// Forwards as a Facebook tab click, without the header change or grid
						// clearing that OnFbFriendsClick does.
						m_INGUIFriendSelectionStateCallBack.OnFbFriendsClick ();
				}
		}
		#endregion
}//end:CFriendSelectionPage
