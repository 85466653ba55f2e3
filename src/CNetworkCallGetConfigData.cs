/*
 * Asks the server for the current user's store configuration and turns the reply into store items
 * for the game state machine. OnStart caches the state machine and checks for a connection. When
 * online, GetConfigData builds a JSON body, and LoadPostRequestUsingHttp sends it as a GET query
 * through a coroutine rather than through LoadPostRequest. ParseStore then reads the owned,
 * equipped and store arrays, builds one item per store entry, marks ownership and equipment from
 * the two id lists, and hands the list to AddStoreList. The call removes itself from the network
 * manager after parsing, or straight away when offline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LitJson;
using LORROTEC;
using System;


public class CNetworkCallGetConfigData : CNetworkHandler 
{
	protected override void OnStart ()
	{
		base.OnStart ();

		// The listener is only looked up when no earlier step has set it.
		if (m_GameFSMListener == null) {
			m_GameFSMListener = CGameFSM.GameFSM;	
		}
		
		// The result of this check is handled by IsInternetAvailableCallBack below.
		IsInternetAvailable (string.Empty);
	}

	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		
		if (a_internetAvialble == true) {
			GetConfigData (NetworkManager.UserID);
		} else {
			// With no connection no request is made; the call is removed and
			// populateStoreManagerList is run in place of server data.
			NetworkManager.DeleteNetworkCall (this);
			populateStoreManagerList ();
		}
	}

	public void GetConfigData (int uid)
	{
		currentState = CNetworkHandler.NetworkState.GET_CONFIG_DATA;

		string l_serviceName = "Store";
		string l_actionName = "GetConfigData";

		// The body is a one-property object, so uid 42 gives {"userId":42}.
		StringBuilder l_sb = new StringBuilder ();
		JsonWriter l_writer = new JsonWriter (l_sb);
		l_writer.WriteObjectStart ();
		l_writer.WritePropertyName ("userId");
		l_writer.Write (uid);
		l_writer.WriteObjectEnd ();
		CLog.Add ("sb: " + l_sb.ToString ());

		LoadPostRequestUsingHttp (l_serviceName, l_actionName, uid, l_sb);
	}

	public void LoadPostRequestUsingHttp (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		string l_url;

		// For uid 42 the query part reads
		// ?class=Store&method=GetConfigData&uid=42&platform=4&postdata={"userId":42}, and the JSON
		// text is appended as it stands.
		l_url = url + "?class=" + a_serviceName + "&method=" + a_actionName + "&uid=" + a_uid.ToString () + "&platform=4&postdata=" + a_sb.ToString ();

		StartCoroutine (WaitForHttpReponse (l_url));
	}

	IEnumerator WaitForHttpReponse (string a_url)
	{
		HTTP.Request l_request = new HTTP.Request ("GET", a_url);
		l_request.Send ();

		// Polls the request once per frame and leaves the loop only after isDone is true.
		while (true) {
			if (l_request.isDone) {
				
				CLog.Add ("Data: " + l_request.response.Text);
			
				// Parsing runs before the call removes itself from the network manager.
				ParseStore (l_request.response.Text);
				NetworkManager.DeleteNetworkCall (this);
				yield break;
			}
			yield return new WaitForEndOfFrame ();
		}
	}

	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}

	public override void ParseCallback (WWW www, CNetworkHandler a_object)
	{
		base.ParseCallback (www, a_object);

		// This override only logs the reply; store data from the coroutine request is parsed in
		// ParseStore.
		CLog.Add ("ConfigResponse: " + www.text.ToString ());
	}

	/// <summary>
	/// Each entry has the form id_count. The first part is compared with the item id and the second
	/// is stored as the owned count; "1003_2" gives item 1003 an m_iOwned of 2. Only the first
	/// match is used, and a non-numeric part makes int.Parse throw.
	/// </summary>
	private void SetOwned (CCustmizeObject cco, List<string> a_list)
	{
		for (int i = 0; i < a_list.Count; i++) {
			string[] splitArray = a_list [i].ToString ().Split (new char[]{ '_' });
			int itemID = int.Parse (splitArray [0]);
			if (cco.m_iID == itemID) {
				cco.m_iOwned = int.Parse (splitArray [1]);
				break;
			}
		}
	}

	/// <summary>
	/// Only the id part of each entry is read. A match sets m_iEquip to 1, and an item with no
	/// matching entry keeps its current value.
	/// </summary>
	private void SetEquip (CCustmizeObject cco, List<string> a_list)
	{
		for (int i = 0; i < a_list.Count; i++) {
			string[] splitArray = a_list [i].ToString ().Split (new char[]{ '_' });
			int itemID = int.Parse (splitArray [0]);
			if (cco.m_iID == itemID) {
				cco.m_iEquip = 1;
				break;
			}
		}
	}

	private void ParseStore (string a_store)
	{
		// The reply must have owned and equipped arrays whose entries are strings, since each one
		// is cast to string below.
		JSON l_jsonObject = new JSON(a_store);

		LORROTEC.CLog.Add("ParseStore:: " + l_jsonObject["owned"].ToString());
		LORROTEC.CLog.Add("ParseStore:: " + l_jsonObject["equipped"].ToString());

		List<string> l_ownedItemList = new List<string>();
		List<string> l_equippedItemList = new List<string>();
		
		for (int i = 0; i <	l_jsonObject["owned"].Count; i++) {
			l_ownedItemList.Add((string)l_jsonObject["owned"][i]);
		}

		for (int i = 0; i < l_jsonObject["equipped"].Count; i++) {
			l_equippedItemList.Add((string)l_jsonObject["equipped"][i]);
		}

		// If store is null, no items are built and AddStoreList is not called.
		if ((int)l_jsonObject["store"].Type != (int)JSONType.NULL) {
			List<CCustmizeObject> l_storeList = new List<CCustmizeObject>();

			string l_strTemp;
			string l_strKeyName = "store";
			for (int i = 0; i < l_jsonObject[l_strKeyName].Count; i++) {

				CCustmizeObject l_cco = new CCustmizeObject();

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["itemId"];
				
				l_cco.m_iID = int.Parse(l_strTemp);
				// Only string entries are parsed as package ids, and values of zero or less are
				// dropped. Entries of any other type are logged as a warning and skipped.
				int l_iDivLen = l_jsonObject[l_strKeyName][i]["package_ids"].Count;
				if(l_iDivLen > 0)
				{
					for(int j=0; j<l_iDivLen; ++j) 
					{
						if ((int) l_jsonObject[l_strKeyName] [i] ["package_ids"] [j].Type == (int) JSONType.STRING) {
							l_strTemp = (string)l_jsonObject[l_strKeyName][i]["package_ids"][j];
							int l_iTemp = int.Parse(l_strTemp);
							if(l_iTemp > 0)
							{
								l_cco.PackageID.Add(l_iTemp);
							}
						} else {
							CLog.Warn("Current Value is require string Type. Now it's contain a type "+ l_jsonObject[l_strKeyName][i]["package_ids"][j].Type);
						}
					}
				}

				l_cco.m_strName = (string)l_jsonObject[l_strKeyName][i]["name"];


				// The thousands part of the id picks the category: 2005 / 1000 = 2 gives Bat. Ids
				// from 11000 to 15999 map to End. Any quotient with no case, such as 0 or 10,
				// leaves the type unchanged.
				int id = l_cco.m_iID / 1000;
				switch (id) {
				case 1:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Hat;
					break;
				case 2: 
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Bat;
					break;
				case 3:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Torso;
					break;
				case 4:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Skin;
					break;
				case 5:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Leg;
					break;
				case 6:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.shoe;
					break;
				case 7:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Packages;
					break;
				case 8:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Stadium;
					break;
				case 9:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Powerups;
					break;
				case 11:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.End;
					break;
				case 12:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.End;
					break;
				case 13:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.End;
					break;
				case 14:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.End;
					break;
				case 15:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.End;
					break;
				case 16:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Bundle;
					break;
				case 17:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Gacha;
					break;
				case 18:
					l_cco.m_StoreObjectType = CCustmizeObject.EStoreObjectType.PermentModifier;
					break;
				default:
					break;
				}
				l_cco.m_strIconImage = (string)l_jsonObject[l_strKeyName][i]["pic"];
				// Cleared here and set again from mesh_asset once the other fields are read.
				l_cco.m_strAssetBundle = string.Empty;

				// cash must be a numeric string, while coins below may be a string or an integer;
				// any other coins type leaves it at 0.
				int l_iCash = Int32.Parse((string)l_jsonObject[l_strKeyName][i]["cash"]);

				int l_iCoins = 0;
				if((int)l_jsonObject["store"][i]["coins"].Type == (int)JSONType.STRING)
				{
					l_strTemp = (string)l_jsonObject[l_strKeyName][i]["coins"];
					l_iCoins = int.Parse(l_strTemp);
				}
				else if((int)l_jsonObject["store"][i]["coins"].Type == (int)JSONType.INTEGER)
				{
					l_iCoins = (int)l_jsonObject["store"][i]["coins"];
				}

				// If both prices are positive, coins wins: cash 5 and coins 100 give a cost of 100
				// in Soft currency. Cash alone gives Hard, and if both are zero the cost is 0
				// Soft.
				if(l_iCash > 0 || l_iCoins > 0)
				{
					if(l_iCash > 0)
					{
						l_cco.m_iCost = l_iCash;
						l_cco.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Hard;
					}

					if(l_iCoins > 0)
					{
						l_cco.m_iCost = l_iCoins;
						l_cco.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Soft;
					}
				}
				else{
					l_cco.m_iCost = l_iCoins;
					l_cco.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Soft;
				}

				l_cco.m_iCount = 0;

				// This field and each numeric field after it must be a numeric string, or
				// int.Parse throws and stops the whole parse.
				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["display_order"];
				l_cco.m_iOrederOfDisplay = int.Parse(l_strTemp);
				l_cco.m_iDisplayItem = 0;
				l_cco.m_iAchievement = 0;

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["power"];
				l_cco.m_iPower = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["timing"];
				l_cco.m_iTiming = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["accuracy"];
				l_cco.m_iAccuracy = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["level"];
				l_cco.m_iRequireLevel = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["discount"];
				l_cco.m_iDiscount = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["update"];
				l_cco.m_iUpdate = int.Parse(l_strTemp);
				
				l_cco.m_strPowerUpDesription = (string)l_jsonObject[l_strKeyName][i]["description"];

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["xp_x"];
				l_cco.m_iXpMultiplier = int.Parse(l_strTemp);
				
				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["coins_x"];
				l_cco.m_iSoftCurrencyMultiplier = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["speed"];
				l_cco.m_iSpeedOfball = int.Parse(l_strTemp);

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["balltype"];
				// The parsed number is cast straight to the enum, so any integer is accepted.
				l_cco.m_WackyballType = (CCustmizeObject.EWackyballType)(int.Parse(l_strTemp));

				l_strTemp = (string)l_jsonObject[l_strKeyName][i]["featured"];
				l_cco.m_iFeatured = int.Parse(l_strTemp);

				l_cco.m_strAssetBundle = (string)l_jsonObject[l_strKeyName][i]["mesh_asset"];
				
				l_storeList.Add (l_cco);
			}

			if(l_storeList != null)
			{
				// Ownership and equipment are applied only after every store entry has been built.
				foreach(CCustmizeObject l_obj in l_storeList)
				{
					SetOwned(l_obj, l_ownedItemList);
					SetEquip(l_obj, l_equippedItemList);
				}
			
				CGameFSM.GameFSM.AddStoreList(l_storeList);
			}
		}
	}
}
