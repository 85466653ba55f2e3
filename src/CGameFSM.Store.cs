using System;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// The store and economy part of the game FSM: store lists from the server, the results of buying,
/// equipping and consuming items, the offline queues that keep those changes (and profile changes,
/// scores, daily bonuses, operator billing and match records) until they are replayed to the
/// server, the daily bonus and level-up checks, and the energy and settings cheats.
/// The replay (OfflineSyncData) runs the queues one after another, each queue entry by entry,
/// every reply starting the next entry: purchases, equips, consumes, scores, daily bonus, profile
/// additions, profile subtractions, operator billing, match records. Then the profile and the
/// store list are fetched again, which (online or not) ends in the equipped items being loaded and
/// CheckForDownloading, which checks the daily bonus and leads to the bonus wheel or the main menu.
/// </summary>
public partial class CGameFSM
{
	private const string c_strPurchaseQueueFile = "OfflineStorePurchaseData.DAT";
	private const string c_strEquipQueueFile = "OfflineStoreEquipData.DAT";
	private const string c_strConsumeQueueFile = "OfflineStoreConsumeData.DAT";
	private const string c_strScoreQueueFile = "OfflineScoreData.DAT";
	private const string c_strDailyBonusQueueFile = "DailyBonusOffline.DAT";
	private const string c_strAddProfileQueueFile = "AddProfileOfflineData.DAT";
	private const string c_strSubtractProfileQueueFile = "SubtractProfileOfflineData.DAT";
	private const string c_strOperatorBillingQueueFile = "OfflineOperatorBillingData.DAT";
	private const string c_strMatchDataQueueFile = "MatchData.DAT";

	#region Store list

	/// <summary>
	/// The store list from the server replaces the catalogue, is saved and the equipped items are
	/// loaded.
	/// </summary>
	public void AddStoreList(List<CCustmizeObject> a_lstOfObject)
	{
		CLog.Add("Store list received: " + (a_lstOfObject == null ? 0 : a_lstOfObject.Count) + " items");
		CGameManager.GetInstance<CStoreManager>().AddStoreNetworkObject(a_lstOfObject);
	}

	#endregion

	#region Buying, equipping, consuming

	/// <summary>
	/// Buys a_object: the price is taken from the saved profile and the purchase queued for the
	/// server (CNetworkManager.SetOwnedItemProperty), which then calls SetPurchaseCallback.
	/// </summary>
	public void SetOwnedItemProperty(CCustmizeObject a_object)
	{
		NetworkManager.SetOwnedItemProperty(a_object, false);
	}

	/// <summary>
	/// Equips a_object (or, for a power-up, uses it): SetEquippedCallback marks it and the change is
	/// queued for the server.
	/// </summary>
	public void SetEquippedItemProperty(CCustmizeObject a_object)
	{
		NetworkManager.SetEquippedItemProperty(a_object);
	}

	/// <summary>
	/// A purchase has been paid (the new balances come as text). The balances are copied into the
	/// profile in memory (the saved one already has them, and the next save would otherwise give the
	/// money back); the item, and a gacha's extra reward, become owned (a power-up's count goes up; a
	/// gacha card stays buyable), the store is saved and the current state is told the new balances.
	/// The buy page stays open: the bought popup, the tutorial's next step and the power-up count
	/// are shown over it.
	/// </summary>
	public void SetPurchaseCallback(string a_strcoins, string a_strcash, int a_iID, int a_extraid)
	{
		CUserData l_userData = GetUserData();
		l_userData.Coins = int.Parse(a_strcoins);
		l_userData.Cash = int.Parse(a_strcash);

		CStoreManager l_storeManager = CGameManager.GetInstance<CStoreManager>();
		SetItemOwned(l_storeManager, a_iID);
		if (a_extraid > 0)
		{
			SetItemOwned(l_storeManager, a_extraid);
		}

		CStore l_store = l_storeManager.m_Store;
		if (l_store.m_SoftCurrency != null)
		{
			l_store.m_SoftCurrency.TotalCurrency = l_userData.Coins;
		}
		if (l_store.m_HardCurrency != null)
		{
			l_store.m_HardCurrency.TotalCurrency = l_userData.Cash;
		}
		Serializer.Instance.SaveData(l_store, "StoreData.DAT");

		CGameUIManager l_gameUIManager = CGameManager.GetInstance<CGameUIManager>();
		if (l_gameUIManager != null)
		{
			l_gameUIManager.m_extraid = a_extraid;
		}

		CLog.Add("Purchased " + a_iID + (a_extraid > 0 ? " with " + a_extraid : string.Empty) + "; coins " + l_userData.Coins + ", cash " + l_userData.Cash);

		FillUpdatedCoinsCashData();
	}

	/// <summary>
	/// Marks a bought item owned and lists it in the owned view (stadiums stay out of it).
	/// </summary>
	private void SetItemOwned(CStoreManager a_storeManager, int a_iID)
	{
		CCustmizeObject l_object = a_storeManager.m_Store.GetObjectByID(a_iID);
		if (l_object == null)
		{
			CLog.Warn("Bought item " + a_iID + " is not in the store");
			return;
		}

		switch (l_object.m_StoreObjectType)
		{
			case CCustmizeObject.EStoreObjectType.Powerups:
				l_object.m_iOwned++;
				break;
			case CCustmizeObject.EStoreObjectType.Gacha:
				return;
			default:
				l_object.m_iOwned = 1;
				break;
		}

		if (l_object.m_StoreObjectType != CCustmizeObject.EStoreObjectType.Stadium)
		{
			a_storeManager.AddItemintoOwnList(a_iID);
		}
	}

	/// <summary>
	/// Marks the item equipped in its slot (the others of the slot are taken off) and saves the
	/// store.
	/// </summary>
	public void SetEquippedCallback(int a_iID, bool a_bEquip)
	{
		if (!a_bEquip)
		{
			return;
		}

		CStoreManager l_storeManager = CGameManager.GetInstance<CStoreManager>();
		CCustmizeObject l_object = l_storeManager.m_Store.GetObjectByID(a_iID);
		if (l_object == null)
		{
			CLog.Warn("Equipped item " + a_iID + " is not in the store");
			return;
		}
		l_storeManager.EquippedTheItem(l_object);
	}

	/// <summary>
	/// A power-up has been used in a match: one fewer is owned; at none it leaves the owned view.
	/// </summary>
	public void SetConsumeCallback(int a_iID)
	{
		CStoreManager l_storeManager = CGameManager.GetInstance<CStoreManager>();
		CCustmizeObject l_object = l_storeManager.m_Store.GetObjectByID(a_iID);
		if (l_object == null || l_object.m_iOwned <= 0)
		{
			return;
		}

		l_object.m_iOwned--;
		if (l_object.m_iOwned == 0)
		{
			l_storeManager.m_Store.m_lstOfStoreOwnedItem.Remove(l_object);
		}
		Serializer.Instance.SaveData(l_storeManager.m_Store, "StoreData.DAT");
	}

	#endregion

	#region Offline queues

	/// <summary>
	/// Queues a purchase for the server.
	/// </summary>
	public void UpdateOwnedFileForOfflineSync(COfflineStoreData a_storeData)
	{
		AddToStoreQueue(c_strPurchaseQueueFile, a_storeData);
	}

	/// <summary>
	/// Queues a used power-up for the server.
	/// </summary>
	public void UpdateConsumeFileForOfflineSync(COfflineStoreData a_storeData)
	{
		AddToStoreQueue(c_strConsumeQueueFile, a_storeData);
	}

	/// <summary>
	/// The server is sent the whole equipped set at once, so the equip queue is rewritten with
	/// every equipped item (power-ups are consumed, not equipped).
	/// </summary>
	public void UpdateEquipFileForOfflineSync()
	{
		COfflineStoreDataList l_queue = new COfflineStoreDataList();
		l_queue.OfflineStoreDataList = new List<COfflineStoreData>();

		CStore l_store = CGameManager.GetInstance<CStoreManager>().m_Store;
		if (l_store.m_lstOfNetworkStoreObject != null)
		{
			foreach (CCustmizeObject l_object in l_store.m_lstOfNetworkStoreObject)
			{
				if (l_object != null && l_object.m_iEquip == 1 && l_object.m_StoreObjectType != CCustmizeObject.EStoreObjectType.Powerups)
				{
					COfflineStoreData l_data = new COfflineStoreData();
					l_data.ItemID = l_object.m_iID;
					l_data.ItemType = "equip";
					l_data.PurchaseFlag = string.Empty;
					l_queue.OfflineStoreDataList.Add(l_data);
				}
			}
		}
		l_queue.OfflineStoreDataCount = l_queue.OfflineStoreDataList.Count;
		Serializer.Instance.SaveData(l_queue, c_strEquipQueueFile);
	}

	/// <summary>
	/// Keeps the claimed daily bonus until the server has it; only the last claim is kept.
	/// </summary>
	public void UpdatedailyBonusFileForOfflineSync(CDailyBonusOffline a_dailyBonus)
	{
		Serializer.Instance.SaveData(a_dailyBonus, c_strDailyBonusQueueFile);
	}

	/// <summary>
	/// Queues a profile change: additions (action type 1) and costs (type 2) have a queue each.
	/// </summary>
	public void SaveOfflineProfileData_OfflineSync(COfflineProfileData a_profileData)
	{
		string l_strFile = a_profileData.ActionType == 2 ? c_strSubtractProfileQueueFile : c_strAddProfileQueueFile;

		COfflineProfileDataList l_queue = null;
		if (Serializer.Instance.FileExists(l_strFile))
		{
			l_queue = Serializer.Instance.LoadData<COfflineProfileDataList>(l_strFile);
		}
		if (l_queue == null)
		{
			l_queue = new COfflineProfileDataList();
		}
		if (l_queue.OfflineProfileDataList == null)
		{
			l_queue.OfflineProfileDataList = new List<COfflineProfileData>();
		}
		l_queue.OfflineProfileDataList.Add(a_profileData);
		l_queue.OfflineProfileDataCount = l_queue.OfflineProfileDataList.Count;
		Serializer.Instance.SaveData(l_queue, l_strFile);
	}

	/// <summary>
	/// Appends a_storeData to the store queue saved in a_strFile.
	/// </summary>
	private void AddToStoreQueue(string a_strFile, COfflineStoreData a_storeData)
	{
		COfflineStoreDataList l_queue = LoadStoreQueue(a_strFile);
		if (l_queue == null)
		{
			l_queue = new COfflineStoreDataList();
		}
		if (l_queue.OfflineStoreDataList == null)
		{
			l_queue.OfflineStoreDataList = new List<COfflineStoreData>();
		}
		l_queue.OfflineStoreDataList.Add(a_storeData);
		l_queue.OfflineStoreDataCount = l_queue.OfflineStoreDataList.Count;
		Serializer.Instance.SaveData(l_queue, a_strFile);
	}

	/// <summary>
	/// The store queue saved in a_strFile, or null when there is none.
	/// </summary>
	private COfflineStoreDataList LoadStoreQueue(string a_strFile)
	{
		if (Serializer.Instance.FileExists(a_strFile))
		{
			return Serializer.Instance.LoadData<COfflineStoreDataList>(a_strFile);
		}
		return null;
	}

	/// <summary>
	/// The list of item ids in a store queue file, or null when the file is missing or empty (an
	/// empty file is deleted).
	/// </summary>
	private List<int> LoadQueuedItemIds(string a_strFile)
	{
		COfflineStoreDataList l_queue = LoadStoreQueue(a_strFile);
		if (l_queue == null)
		{
			return null;
		}

		List<int> l_lstIds = new List<int>();
		if (l_queue.OfflineStoreDataList != null)
		{
			foreach (COfflineStoreData l_data in l_queue.OfflineStoreDataList)
			{
				l_lstIds.Add(l_data.ItemID);
			}
		}
		if (l_lstIds.Count == 0)
		{
			Serializer.Instance.DeleteFile(a_strFile);
			return null;
		}
		return l_lstIds;
	}

	#endregion

	#region Offline sync (replay to the server)

	/// <summary>
	/// Replays every offline queue to the server, then fetches the store list again.
	/// </summary>
	public void OfflineSyncData()
	{
		CLog.Add("Offline sync started");
		OfflinePurchasesSync();
	}

	/// <summary>
	/// Sends the oldest queued purchase; its reply removes it and calls this again.
	/// </summary>
	public void OfflinePurchasesSync()
	{
		COfflineStoreDataList l_queue = LoadStoreQueue(c_strPurchaseQueueFile);
		if (l_queue != null && l_queue.OfflineStoreDataCount > 0 && l_queue.OfflineStoreDataList != null)
		{
			NetworkManager.PurchaseItem(l_queue.OfflineStoreDataList[0]);
			return;
		}
		if (l_queue != null)
		{
			Serializer.Instance.DeleteFile(c_strPurchaseQueueFile);
		}
		OfflinePurchasesSyncCallBack();
	}

	/// <summary>
	/// The purchases are replayed; the equipped set follows.
	/// </summary>
	public void OfflinePurchasesSyncCallBack()
	{
		OfflineEquipSync();
	}

	/// <summary>
	/// Sends the equipped set in one request; the reply deletes the queue and calls this again.
	/// </summary>
	public void OfflineEquipSync()
	{
		List<int> l_lstIds = LoadQueuedItemIds(c_strEquipQueueFile);
		if (l_lstIds != null)
		{
			NetworkManager.EquippedItemBulk(l_lstIds);
			return;
		}
		OfflineEquipSyncCallBack();
	}

	/// <summary>
	/// The equipped set is sent; the used power-ups follow.
	/// </summary>
	public void OfflineEquipSyncCallBack()
	{
		OfflineConsumeSync();
	}

	/// <summary>
	/// Sends every used power-up (an id per use) in one request; the reply deletes the queue and
	/// calls this again.
	/// </summary>
	public void OfflineConsumeSync()
	{
		List<int> l_lstIds = LoadQueuedItemIds(c_strConsumeQueueFile);
		if (l_lstIds != null)
		{
			NetworkManager.ConsumeItemBulk(l_lstIds);
			return;
		}
		OfflineConsumeSyncCallBack();
	}

	/// <summary>
	/// The used power-ups are sent; the scores follow.
	/// </summary>
	public void OfflineConsumeSyncCallBack()
	{
		OfflineScoreSync();
	}

	/// <summary>
	/// Sends the oldest queued score; its reply removes it and calls this again.
	/// </summary>
	public void OfflineScoreSync()
	{
		if (Serializer.Instance.FileExists(c_strScoreQueueFile))
		{
			COfflineScoreDataList l_queue = Serializer.Instance.LoadData<COfflineScoreDataList>(c_strScoreQueueFile);
			if (l_queue != null && l_queue.OfflineScoreDataCount > 0 && l_queue.OfflineScoreDataList != null)
			{
				NetworkManager.SetScoreSync(l_queue.OfflineScoreDataList[0].Score, l_queue.OfflineScoreDataList[0].Mode);
				return;
			}
			Serializer.Instance.DeleteFile(c_strScoreQueueFile);
		}
		OfflineScoreSyncCallBack();
	}

	/// <summary>
	/// The scores are sent; the daily bonus follows.
	/// </summary>
	public void OfflineScoreSyncCallBack()
	{
		OfflineSetDailyBonusSynch();
	}

	/// <summary>
	/// Sends the claimed daily bonus (its item id and claim time); the reply deletes it and calls
	/// this again.
	/// </summary>
	public void OfflineSetDailyBonusSynch()
	{
		if (Serializer.Instance.FileExists(c_strDailyBonusQueueFile))
		{
			CDailyBonusOffline l_dailyBonus = Serializer.Instance.LoadData<CDailyBonusOffline>(c_strDailyBonusQueueFile);
			if (l_dailyBonus != null)
			{
				List<int> l_lstIds = new List<int>();
				l_lstIds.Add(l_dailyBonus.ItemId);
				NetworkManager.SetDailyBonus(l_lstIds, DateTimeToUnixTimestamp(l_dailyBonus.DailyBonusDateTime).ToString());
				return;
			}
			Serializer.Instance.DeleteFile(c_strDailyBonusQueueFile);
		}
		OfflineSetDailyBonusSyncCallBack();
	}

	/// <summary>
	/// The daily bonus is sent; the profile changes follow.
	/// </summary>
	public void OfflineSetDailyBonusSyncCallBack()
	{
		OfflineProfileData_AddSync();
	}

	/// <summary>
	/// Sends the oldest queued profile addition; its reply removes it and calls this again.
	/// </summary>
	public void OfflineProfileData_AddSync()
	{
		if (SendOldestProfileChange(c_strAddProfileQueueFile))
		{
			return;
		}
		OfflineProfileData_SubtractSync();
	}

	/// <summary>
	/// Sends the oldest queued profile cost; its reply removes it and calls this again.
	/// </summary>
	public void OfflineProfileData_SubtractSync()
	{
		if (SendOldestProfileChange(c_strSubtractProfileQueueFile))
		{
			return;
		}
		OfflineProfileSyncCallBack();
	}

	/// <summary>
	/// The profile changes are sent; operator billing follows.
	/// </summary>
	public void OfflineProfileSyncCallBack()
	{
		OperatorBillingDataSync();
	}

	/// <summary>
	/// The profile on this device already has the change, so only the server is told.
	/// </summary>
	private bool SendOldestProfileChange(string a_strFile)
	{
		if (!Serializer.Instance.FileExists(a_strFile))
		{
			return false;
		}

		COfflineProfileDataList l_queue = Serializer.Instance.LoadData<COfflineProfileDataList>(a_strFile);
		if (l_queue != null && l_queue.OfflineProfileDataCount > 0 && l_queue.OfflineProfileDataList != null)
		{
			COfflineProfileData l_change = l_queue.OfflineProfileDataList[0];
			NetworkManager.UpdateProfileDataSyncCall(l_change.Coins, l_change.Cash, l_change.XP, l_change.Energy, false);
			return true;
		}
		Serializer.Instance.DeleteFile(a_strFile);
		return false;
	}

	/// <summary>
	/// Sends every queued operator billing record in one request; a successful reply deletes them
	/// and calls this again.
	/// </summary>
	public void OperatorBillingDataSync()
	{
		if (Serializer.Instance.FileExists(c_strOperatorBillingQueueFile))
		{
			COfflineOperatorBillingDataList l_queue = Serializer.Instance.LoadData<COfflineOperatorBillingDataList>(c_strOperatorBillingQueueFile);
			if (l_queue != null && l_queue.OfflineOperatorBillingDataCount > 0 && l_queue.OfflineOperatorBillingDataList != null)
			{
				NetworkManager.OperatingBillingDataSync(l_queue.OfflineOperatorBillingDataList);
				return;
			}
			Serializer.Instance.DeleteFile(c_strOperatorBillingQueueFile);
		}
		OperatorBillingDataSyncCallback();
	}

	/// <summary>
	/// Operator billing is done (or refused, and kept for the next time): the match records follow.
	/// </summary>
	public void OperatorBillingDataSyncCallback()
	{
		MatchDataSync();
	}

	/// <summary>
	/// Sends the oldest recorded match; its reply removes it and calls this again. With none left,
	/// the replay is over.
	/// </summary>
	public void MatchDataSync()
	{
		if (Serializer.Instance.FileExists(c_strMatchDataQueueFile))
		{
			CMISData l_matches = Serializer.Instance.LoadData<CMISData>(c_strMatchDataQueueFile);
			if (l_matches != null && l_matches.m_ListOfMatches != null && l_matches.m_ListOfMatches.Count > 0)
			{
				NetworkManager.SetMatchData(l_matches.m_ListOfMatches[0]);
				return;
			}
			Serializer.Instance.DeleteFile(c_strMatchDataQueueFile);
		}
		OfflineSyncCompleted();
	}

	/// <summary>
	/// Once per visit of the main menu the server's profile, which now has every replayed change,
	/// is fetched, and then the store list (GetGuestUserCallBack; its items then load and
	/// CheckForDownloading follows; offline, both give way to the saved store). When they were
	/// fetched already, the equipped items are loaded again right away.
	/// </summary>
	private void OfflineSyncCompleted()
	{
		CLog.Add("Offline sync done");
		if (!m_fetchStoreOnlyOnce)
		{
			m_fetchStoreOnlyOnce = true;
			NetworkManager.GetGuestUser();
		}
		else
		{
			CGameManager.GetInstance<CStoreManager>().CheckForEquipItemAssets();
		}
	}

	#endregion

	#region Daily bonus

	/// <summary>
	/// The equipped items for the main menu are loaded: the daily bonus is checked, which leads to
	/// the bonus wheel or to the main menu.
	/// </summary>
	public void CheckForDownloading()
	{
		NetworkManager.GetDailyBonus();
	}

	/// <summary>
	/// True: a bonus is due, the wheel is shown. False: none today, on to the main menu.
	/// </summary>
	public void GetDailyBonusCallBack(bool a_bool)
	{
		if (a_bool)
		{
			GetOfflineDailyBonusCallback();
			return;
		}

		CLog.Add("No daily bonus today");
		CGameManager.GetInstance<CGameUIManager>().DailyBonusToMainMenu();
	}

	/// <summary>
	/// A bonus is due for day CGameData.s_DailyBonusDay: the wheel's table is made sure of and the
	/// loading screen gives way to the daily bonus page.
	/// </summary>
	public void GetOfflineDailyBonusCallback()
	{
		if (CGameData.s_DailyBonusData.Count < CGameData.s_DailyBonusDay)
		{
			CDailyBonusManager l_dailyBonusManager = CGameManager.GetInstance<CDailyBonusManager>();
			if (l_dailyBonusManager != null)
			{
				l_dailyBonusManager.GetData();
			}
		}

		CLog.Add("Daily bonus due for day " + CGameData.s_DailyBonusDay);
		if (m_currentState is CNGUILoadingState)
		{
			((CNGUILoadingState)m_currentState).DailyBonusSynchingCompleted();
		}
		else if (m_currentState is CNGUISplashLoaderState)
		{
			((CNGUISplashLoaderState)m_currentState).DailyBonusSynchingCompleted();
		}
		else
		{
			TransitionTo(CGameState.StateEvents.NGUIDailyBonus);
		}
	}

	#endregion

	#region In-app purchase

	/// <summary>
	/// The server's answer to a purchase receipt, passed to the current state (which passes it to
	/// CInAppManager, the only one that may grant it).
	/// </summary>
	public void ServerInAppRequestCallback(string a_userID, string a_productID, string a_TransactionID)
	{
		IInAppEventListener l_listener = m_currentState as IInAppEventListener;
		if (l_listener != null)
		{
			l_listener.ServerInAppResponseDataCallback(a_userID, a_productID, a_TransactionID);
		}
		else
		{
			CGameManager.GetInstance<CInAppManager>().ServerInAppResponseDataCallback(a_userID, a_productID, a_TransactionID);
		}
	}

	/// <summary>
	/// The in-app offers have arrived; the current state opens the purchase page.
	/// </summary>
	public void GetCashCallBack()
	{
		IInAppEventListener l_listener = m_currentState as IInAppEventListener;
		if (l_listener != null)
		{
			l_listener.GetCashCallBack();
		}
		else
		{
			CGameManager.GetInstance<CInAppManager>().GetCashCallBack();
		}
	}

	#endregion

	#region Level

	/// <summary>
	/// After XP was added: each level gained is added to the pending level-ups (CGameUIManager.
	/// LevelUp, kept in PlayerPrefs), whose reward the level-up page gives on the main menu; the
	/// profile takes the new level.
	/// </summary>
	public void CheckForLevelUp()
	{
		if (!XPObject.GetIsLevelUp())
		{
			return;
		}

		int l_iLevelsGained = XPObject.GetIncreasedLevel();
		CLog.Add("Level up to " + XPObject.GetCurrentLevel() + " (+" + l_iLevelsGained + ")");
		GetUserData().Level = XPObject.GetCurrentLevel();
		CGameUIManager l_gameUIManager = CGameManager.GetInstance<CGameUIManager>();
		if (l_gameUIManager != null)
		{
			l_gameUIManager.LevelUp += l_iLevelsGained;
		}
		XPObject.ResetLevelUp();
	}

	/// <summary>
	/// Settings cheat: grants the XP still missing to the next level. Nothing at the last level.
	/// </summary>
	public void LevelUpClicked()
	{
		int l_iNextLevel = XPObject.GetCurrentLevel();
		if (XPObject.m_lstOfXPObject == null || l_iNextLevel >= XPObject.m_lstOfXPObject.Count)
		{
			return;
		}
		int l_iMissingXP = XPObject.m_lstOfXPObject[l_iNextLevel].GetTotalXpToBeInThisLvl() - XPObject.GetXP();
		if (l_iMissingXP > 0)
		{
			UpdateProfileData(0, 0, l_iMissingXP, 0, false);
		}
	}

	#endregion

	#region Energy and cheats

	/// <summary>
	/// A match costs one energy while the energy system is on.
	/// </summary>
	public void RemoveEnergy()
	{
		if (m_isEnergySystemOn)
		{
			UpdateProfileData(0, 0, 0, -1, false);
		}
	}

	/// <summary>
	/// Settings cheat: energy back to full and the regeneration countdown restarted.
	/// </summary>
	public void ResetEnergy()
	{
		CEnergyManager l_energyManager = CGameManager.GetInstance<CEnergyManager>();
		if (l_energyManager == null)
		{
			return;
		}
		int l_iMissing = l_energyManager.m_iEnergyMaxLimit - GetUserData().Energy;
		if (l_iMissing != 0)
		{
			UpdateProfileData(0, 0, 0, l_iMissing, false);
		}
		l_energyManager.m_dRemainingTimeToRegenerateEnergy = l_energyManager.m_dEnergyTimeRegeneration;
	}

	/// <summary>
	/// Settings cheat: coins and diamond balls to zero, on this device and (queued) on the server.
	/// </summary>
	public void NullifyAllCashCoins()
	{
		CUserData l_userData = GetUserData();
		UpdateProfileData(-l_userData.Coins, -l_userData.Cash, 0, 0, false);
	}

	/// <summary>
	/// The store's tip screen was closed; the customisation state is told.
	/// </summary>
	public void StoreTipScreen()
	{
		CCharacterCustmState l_state = m_currentState as CCharacterCustmState;
		if (l_state != null)
		{
			l_state.StoreTipHideCallBack();
		}
	}

	#endregion

	#region Saved profile

	/// <summary>
	/// Makes the saved profile (ProfileData.DAT) the player's. On the first run there is none, and
	/// the guest profile of the offline data is saved first. XP saved before its own file existed is
	/// taken from the profile. Init runs it once at start, after the managers have started and
	/// before the first state.
	/// </summary>
	public void LoadSavedProfile()
	{
		if (!Serializer.Instance.FileExists("ProfileData.DAT") && m_offlineData != null)
		{
			m_offlineData.WriteProfileFile();
		}

		CUserData l_userData = null;
		if (Serializer.Instance.FileExists("ProfileData.DAT"))
		{
			l_userData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
		}
		if (l_userData == null)
		{
			CLog.Warn("No saved profile");
			return;
		}

		NetworkManager.UserData = l_userData;
		if (!Serializer.Instance.FileExists("XPData.DAT"))
		{
			XPObject.SetInititalXP(l_userData.Xp);
		}
		CLog.Add("Profile loaded: coins " + l_userData.Coins + ", cash " + l_userData.Cash + ", xp " + l_userData.Xp);
	}

	#endregion
}
