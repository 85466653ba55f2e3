/*
 * Fetches the store catalogue for the current user and item category and turns the reply into
 * CCustmizeObject entries for the game state machine. OnStart asks for a connectivity check. The
 * callback then either posts the request or, when offline, removes this call from NetworkManager
 * and falls back to populateStoreManagerList. The request goes out through the base
 * LoadPostRequest. ParseCallback builds one object per entry of the "items" array, passes the
 * whole list to CGameFSM.GameFSM.AddStoreList and then asks the daily bonus manager for its data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;
using System.IO;
using LORROTEC;

public class CNetworkCallGetStoreWithOwned : CNetworkHandler {
	protected override void OnStart (){
		base.OnStart ();
		IsInternetAvailable(string.Empty);
	}

	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		if(a_internetAvialble){
			// Both arguments are read from NetworkManager, so the user id and m_itemCategory must
			// be set there before this handler starts.
			GetStoreItemsWithOwned(NetworkManager.UserID,NetworkManager.m_itemCategory);
		}else{
			// Offline, the call is removed from NetworkManager first and no request is sent; the
			// store list is then filled by populateStoreManagerList rather than by ParseCallback.
			NetworkManager.DeleteNetworkCall(this);
			populateStoreManagerList();
		}
	}
	public void GetStoreItemsWithOwned(int uid, int itemTag)
	{
		// The listener is assigned here because OnStart in this class does not set it.
		if(m_GameFSMListener == null)
		{
			m_GameFSMListener = CGameFSM.GameFSM;
		}

		currentState = NetworkState.GET_ALL_STORE_ITEMS;
		string serviceName =  "Store";
		string actionName = "GetUserStoreItems";
		
		// The postdata body is an object with userId and itemTag; for example uid 42 and tag 3
		// give {"userId":42,"itemTag":3}.
		StringBuilder sbJSONLines = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(sbJSONLines);
		jsonWriter.WriteObjectStart();
		jsonWriter.WritePropertyName("userId");
		jsonWriter.Write(uid);
		jsonWriter.WritePropertyName("itemTag");
		jsonWriter.Write(itemTag);
		jsonWriter.WriteObjectEnd();	
		
		LoadPostRequest(serviceName,actionName,uid,sbJSONLines);		
	}

	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}

	void CreateABFile(string a_text)
	{
		CLog.Warn(Application.dataPath + " : text : " + a_text);
		StreamWriter writer = new StreamWriter( Application.dataPath + "/ABStore.txt");
		writer.WriteLine(a_text);
		writer.Close();
	}

	public override void ParseCallback (WWW www ,CNetworkHandler a_object )
	{
		base.ParseCallback (www,a_object);
		CLog.Warn("***********************************************************************: ");
		CLog.Warn("ParseGetSpecificStoreItemWithOwned::www: " + www.text);
		JSON jsonObject = new JSON (www.text.ToString());
		// When "items" is null the method does nothing more: no list reaches the state machine and
		// the daily bonus data is not requested.
		if(jsonObject["items"].Type != JSONType.NULL){
			string tempString;
			List<CCustmizeObject> lstOfCustomizeObjects = new List<CCustmizeObject>();
			string items = "items";
			for (int index = 0; index < jsonObject[items].Count; index++)
			{ 
				CCustmizeObject customizeObject = new CCustmizeObject();
				// Numeric fields arrive as JSON strings and go through int.Parse; a non-numeric
				// value throws, and with no try here the exception leaves ParseCallback before
				// AddStoreList is reached.
				tempString =(string)jsonObject[items][index]["itemId"];			
				customizeObject.m_iID = int.Parse(tempString);

				int packageIdCount = jsonObject[items][index]["package_ids"].Count;
				if(packageIdCount > 0)
				{
					for(int packageIdIndex  = 0; packageIdIndex < packageIdCount; packageIdIndex++)
					{
						// Only string entries are parsed and only positive ids are kept: for
						// ["12","0",5] the id 12 is added, "0" is dropped and 5 is only logged.
						if(jsonObject[items][index]["package_ids"][packageIdIndex].Type == JSONType.STRING)
						{
							tempString = (string)jsonObject[items][index]["package_ids"][packageIdIndex];
							int packageID = int.Parse(tempString);
							if(packageID > 0)
							{
								customizeObject.PackageID.Add(packageID);
							}
						}else
						{
							CLog.Warn("Current Value is require string Type. Now it's contain a type " + jsonObject[items][index]["package_ids"][packageIdIndex].Type);
						}
					}
				}
				
				customizeObject.m_strName=(string)jsonObject[items][index]["name"];
				// The category is the thousands part of the id by integer division: 3025 gives 3
				// (Torso) and 16004 gives 16 (Bundle); a result with no case, such as 10 or 0,
				// leaves m_StoreObjectType at its default.
				int objType = customizeObject.m_iID/1000;
				
				switch (objType) 
				{
				case 1:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Hat;
					break;
				case 2:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Bat;
					break;
				case 3:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Torso;
					break;
				case 4:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Skin;
					break;
				case 5:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Leg;
					break;
				case 6:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.shoe;
					break;
				case 7:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Packages;
					break;
				case 8:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Stadium;
					break;
				case 9:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Powerups;
					break;
				case 16:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Bundle;
					break;
				case 17:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.Gacha;
					break;
				case 18:
					customizeObject.m_StoreObjectType = CCustmizeObject.EStoreObjectType.PermentModifier;
					break;
				}
				customizeObject.m_strIconImage = (string)jsonObject[items][index]["pic"];
				customizeObject.m_strAssetBundle = string.Empty;
				
				tempString = (string)jsonObject[items][index]["owned"];
				customizeObject.m_iOwned = int.Parse(tempString);
				
				tempString =(string)jsonObject[items][index]["cash"];
				int m_Cash = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["coins"];
				int m_Coin = int.Parse(tempString);
				
				//If Cash Is Zero then it will purchase with coin;
				if(m_Cash > 0 || m_Coin > 0)
				{
					// If both prices are positive, the coin check runs second and wins, so cash 50
					// with coins 200 ends as Soft with cost 200; cash 50 with coins 0 gives Hard
					// with cost 50.
					if(m_Cash > 0)
					{
						customizeObject.m_iCost = m_Cash;
						customizeObject.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Hard;
					}
					if(m_Coin > 0)
					{
						customizeObject.m_iCost = m_Coin;
						customizeObject.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Soft;
					}
				} else{
					// Reached when neither price is positive: the coin value becomes a Soft cost,
					// so 0 and 0 give a Soft item costing 0.
					customizeObject.m_iCost = m_Coin;
					customizeObject.m_CurrencyType = CCustmizeObject.EStoreCurrencyType.Soft;
				}
				
				customizeObject.m_iCount=0; 
				
				tempString=(string)jsonObject[items][index]["display_order"];
				customizeObject.m_iOrederOfDisplay= int.Parse(tempString);
				
				customizeObject.m_iDisplayItem=0; 
				customizeObject.m_iAchievement=0; 
				
				tempString=(string)jsonObject[items][index]["power"];
				customizeObject.m_iPower = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["timing"];
				customizeObject.m_iTiming = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["accuracy"];
				customizeObject.m_iAccuracy = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["level"];
				customizeObject.m_iRequireLevel = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["equipped"];
				customizeObject.m_iEquip = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["discount"];
				customizeObject.m_iDiscount = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["update"];
				customizeObject.m_iUpdate = int.Parse(tempString);
				
				customizeObject.m_strPowerUpDesription=(string)jsonObject[items][index]["description"];
				
				tempString=(string)jsonObject[items][index]["xp_x"];
				customizeObject.m_iXpMultiplier=int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["coins_x"];
				customizeObject.m_iSoftCurrencyMultiplier =int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["speed"];
				customizeObject.m_iSpeedOfball = int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["balltype"];
				// The parsed number is cast straight to the enum, so a value with no matching
				// member is still stored.
				customizeObject.m_WackyballType = (CCustmizeObject.EWackyballType) int.Parse(tempString);
				
				tempString=(string)jsonObject[items][index]["featured"];
				customizeObject.m_iFeatured= int.Parse(tempString);
				
				customizeObject.m_strAssetBundle =(string)jsonObject[items][index]["mesh_asset"];

				lstOfCustomizeObjects.Add(customizeObject);
			}
				if(lstOfCustomizeObjects != null)
				{
					CLog.Warn("lstOfCustomizeObjects Count =========================== " + lstOfCustomizeObjects.Count);
					// The daily bonus manager is asked for its data only after AddStoreList
					// returns, and only if the manager instance exists.
					CGameFSM.GameFSM.AddStoreList(lstOfCustomizeObjects);
					CDailyBonusManager dailyBonusManager = CGameManager.GetInstance<CDailyBonusManager>();
					if(dailyBonusManager != null)
					{
						dailyBonusManager.GetData();
					}
				}
		}
	}
}
