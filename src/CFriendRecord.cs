/*
 * Fills one list row with a friend's name and level and, for Facebook friends, loads a profile
 * photo asynchronously. FillData sets the labels and starts the download coroutine, which swaps
 * the placeholder sprite for the photo when it arrives. A click reports the row's index and friend
 * type to the current game state.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;
/*
 *@description: Intialises friends data to friend record prefab.
 */
public class CFriendRecord : MonoBehaviour {
	#region Data
	public UILabel
			 m_strNameLabel;
	
	public UILabel
			m_strLevelValueLabel;
	
	
		public UIImageButton
				m_target;
	
	public CCustomUIButtonMessage m_targetMessage;
		public UISprite 
				m_friendimage;
		
		public UITexture
				m_friendsPhoto;

		public int
				m_iRecordId;
	
		public CGameFSM.ECustomFriendstype
				m_friendtype;
	
		public int
				RecordID
		{
	
				get
				{			
						return m_iRecordId;
				}
				
				set
				{						
						m_iRecordId = value;
				}
		}
		#endregion
	
		#region Data

		public void FillData(string a_name,
		                     string a_level,
		                     CGameFSM.ECustomFriendstype a_friendtype, string a_fbid = null)
		{
		CLog.Add ("a_name ; " + a_name + " --- " + a_friendtype);
		m_strNameLabel.text = a_name;										
		m_friendtype = a_friendtype;
		// Each fill overwrites this shared value, so after a list build it holds the type of the
		// last row filled.
		CGameFSM.GameFSM.CurrentSelectedFriendType = this. m_friendtype;
		m_strLevelValueLabel.text = a_level;	

		
				// A photo is requested only when an id is given and the row is a Facebook friend.
				if (null != a_fbid && a_friendtype == CGameFSM.ECustomFriendstype.FbFriends) {
						string url = "http://graph.facebook.com/" + a_fbid + "/picture?type=normal";
						WWW www = new WWW (url);
						StartCoroutine (WaitForImageLoad (www));
				}
		}
		
		private IEnumerator WaitForImageLoad(WWW a_www)
		{
	
		// Polls once per frame until the request finishes; the WWW is disposed whether it
		// succeeded or failed.
		while (true) {
				if (a_www.isDone) {
						if (a_www.error == null) {
								m_friendsPhoto.shader = Shader.Find ("Unlit/Transparent Colored");
								m_friendsPhoto.mainTexture = a_www.texture;
								NGUITools.SetActive(m_friendimage.gameObject,false);
						} else {
								CLog.Add ("Error: image not loaded :: " + a_www.error);
						}
		
						a_www.Dispose ();
						a_www = null;
			yield break;
				}
			
				yield return new WaitForEndOfFrame ();		
		}	
		}
		#endregion
		#region Data Methods
	
		#endregion
	
		#region Action Response Methods
		public void OnPlayButtonClicked ()
		{
		
		CLog.Add("  ` " + m_strNameLabel.text + " --- " + m_friendtype);
		// The current state must be a CNGUIFriendSelectionState for this cast to succeed. RecordID
		// is the row's index in the list it came from.
		CNGUIFriendSelectionState a_page = (CNGUIFriendSelectionState)CGameFSM.GameFSM.CurrentState;
				if (a_page != null) {
						a_page.OnRecordSelected (RecordID, m_friendtype);
				}
		}//end:OnPlayButtonClicked
		#endregion
}
