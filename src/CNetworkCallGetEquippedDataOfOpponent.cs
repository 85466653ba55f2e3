/*
 * Fetches the items another player has equipped and turns them into a COpponentStoreData sent to
 * the state machine's GetWorldPlayerStoreCallback. With a connection, GetEquippedDataOfOpponent
 * posts the id in m_opponentID; without one, an error popup is shown. ParseCallback collects the
 * item ids whose equipped flag is 1 and places each into a slot by its thousands value. A null r
 * field, or any exception while reading, falls back to DefaultCharacter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;
using LORROTEC;
using System;


public class CNetworkCallGetEquippedDataOfOpponent : CNetworkHandler 
{
	protected override void OnStart ()
	{
		base.OnStart ();

		if (m_GameFSMListener == null) {
			m_GameFSMListener = CGameFSM.GameFSM;	
		}
		
		IsInternetAvailable (string.Empty);
	}

	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		
		base.IsInternetAvailableCallBack (a_internetAvialble);
		
		if (a_internetAvialble == true) {
			GetEquippedDataOfOpponent(m_opponentID);

		} else {
			ShowErrorPopup(true, this);
		}
		
	}

	public void GetEquippedDataOfOpponent (int oppid)
	{
		// The opponent's id is sent under the key uid and is also passed as the request's user id.
		currentState = CNetworkHandler.NetworkState.GET_EQUIPPED_DATA_OF_OPPONENT;

		string l_serviceName = "Inventory";
		string l_actionName = "GetEquipData";

		StringBuilder l_sb = new StringBuilder ();
		JsonWriter l_writer = new JsonWriter (l_sb);
		l_writer.WriteObjectStart ();
		l_writer.WritePropertyName ("uid");
		l_writer.Write (oppid);
		l_writer.WriteObjectEnd ();
		CLog.Add ("GetEquippedDataOfOpponent sb: " + l_sb.ToString () + "oppid : " + oppid);
		LoadPostRequest (l_serviceName, l_actionName, oppid, l_sb);
	}

	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}
	/// <summary>
	/// Sends the x001 item of each category from 1 to 7 as the opponent's outfit.
	/// </summary>
	private void DefaultCharacter()
	{
					COpponentStoreData l_data = new COpponentStoreData();
					l_data.m_OpponentID = m_opponentID;
					l_data.m_iEquipHeadID = 1001;
					l_data.m_iEquipBatID = 2001;
					l_data.m_iEquipTorsoID = 3001;
					l_data.m_iEquipSkinID = 4001;
					l_data.m_iEquipPantID = 5001;
					l_data.m_iEquipShoeID = 6001;
					l_data.m_iEquipPackagesID = 7001;

					m_GameFSMListener.GetWorldPlayerStoreCallback (l_data);
		
	}
	public override void ParseCallback (WWW www, CNetworkHandler a_object)
	{
		base.ParseCallback (www, a_object);

		// A null response is only logged, and no callback is sent.
		if (www != null) {
			CLog.Add ("ParseGetEquippedDataOfOpponent: " + www.text.ToString ());
			
			JSON l_jsonObject = new JSON (www.text.ToString ());

				if ((int)l_jsonObject["r"].Type != (int)JSONType.NULL) {
				
				COpponentStoreData l_data = new COpponentStoreData();
							l_data.m_OpponentID = m_opponentID;

				CLog.Add("item count: " + l_jsonObject["r"].Count);
				try{

				List<int> l_listOfItemIds = new List<int>();
				for (int i = 0; i < l_jsonObject["r"].Count; i++) {
					// equipped may be a string or an integer, and both branches do the same work;
					// entries of any other type are skipped. An itemId of another type stays 0 and
					// fits no slot below.
					if((int)l_jsonObject["r"][i]["equipped"].Type == (int)JSONType.STRING)
					{
						string l_temp = (string)l_jsonObject["r"][i]["equipped"];
						int l_dupEquipped = int.Parse(l_temp);
						if (l_dupEquipped == 1) {
							int l_itemID = 0;
							if((int)l_jsonObject["r"][i]["itemId"].Type == (int)JSONType.STRING)
							{
								string l_tempID = (string)l_jsonObject["r"][i]["itemId"];
								l_itemID = int.Parse(l_tempID);
							}
							else if((int)l_jsonObject["r"][i]["itemId"].Type == (int)JSONType.INTEGER)
							{
								l_itemID = (int)l_jsonObject["r"][i]["itemId"];
							}
							CLog.Add("itemID: " + l_itemID);
							l_listOfItemIds.Add (l_itemID);
						}
					}
					else if((int)l_jsonObject["r"][i]["equipped"].Type == (int)JSONType.INTEGER)
					{
						int l_dupEquipped = (int)l_jsonObject["r"][i]["equipped"];
						if (l_dupEquipped == 1) {
							int l_itemID = 0;
							if((int)l_jsonObject["r"][i]["itemId"].Type == (int)JSONType.STRING)
							{
								string l_tempID = (string)l_jsonObject["r"][i]["itemId"];
								l_itemID = int.Parse(l_tempID);
							}
							else if((int)l_jsonObject["r"][i]["itemId"].Type == (int)JSONType.INTEGER)
							{
								l_itemID = (int)l_jsonObject["r"][i]["itemId"];
							}
							CLog.Add("itemID: " + l_itemID);
							l_listOfItemIds.Add (l_itemID);
						}
					}

				}
				

				for (int i = 0; i < l_listOfItemIds.Count; i++) {
					// The slot comes from id / 1000, so 3002 fills the torso slot. A later id in
					// the same slot overwrites an earlier one, and slots with no id keep their
					// initial values.
					int l_iTypeItem = l_listOfItemIds [i] / 1000;
					int itemID = l_listOfItemIds [i];
					switch (l_iTypeItem) {
						case 1:
							l_data.m_iEquipHeadID = itemID;
							break;
						case 2: 
							l_data.m_iEquipBatID = itemID;
							break;
						case 3:
							l_data.m_iEquipTorsoID = itemID;
							break;
						case 4:
							l_data.m_iEquipSkinID = itemID;
							break;
						case 5:
							l_data.m_iEquipPantID = itemID;
							break;
						case 6:
							l_data.m_iEquipShoeID = itemID;
							break;
						case 7:
							l_data.m_iEquipPackagesID = itemID;
							break;	
						default:
							break;
					}
				}
				m_GameFSMListener.GetWorldPlayerStoreCallback (l_data);
			}catch(Exception ex)
				{
					// This also catches int.Parse failures on malformed ids.
					CLog.Add("Error: opponent store data is not correct, setting default character !!! " + ex.ToString());
					DefaultCharacter();
				}
			} else {
				DefaultCharacter();
			}
		} else {
			CLog.Add ("ParseOpponentEquippedData :: www is malform");
		}
	}
}
