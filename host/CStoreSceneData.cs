// The store's inspector data of the first scene (no scene file ships with the scripts), read from the plain data
// files in the game's Data/Store folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LORROTEC;

/// <summary>
/// Sets the store's part of the first scene's inspector data.
/// </summary>
public static class CStoreSceneData
{
	/// <summary>
	/// Sets the store's inspector data as the first scene holds it, from the files in
	/// a_strDataFolder (src/Data/Store, copied beside the game): the offline catalogue and guest
	/// profile (COfflineData), the 15 store categories and a new CStore (CStoreManager), the XP
	/// table (XPObject), the daily bonus wheel (CDailyBonusManager) and the SMS price list
	/// (CInAppManager). CFirstScene calls it once the root's components exist and before their
	/// first frame. Missing components are skipped.
	/// </summary>
	public static void Set(CGameFSM a_fsm, string a_strDataFolder)
	{
		CStoreManager l_storeManager = CGameManager.GetInstance<CStoreManager>();
		CDailyBonusManager l_dailyBonusManager = CGameManager.GetInstance<CDailyBonusManager>();
		CInAppManager l_inAppManager = CGameManager.GetInstance<CInAppManager>();

		if (a_fsm.m_offlineData != null)
		{
			a_fsm.m_offlineData.m_strStoreData = File.ReadAllText(Path.Combine(a_strDataFolder, "OfflineStore.json"));
			a_fsm.m_offlineData.m_strProfileData = File.ReadAllText(Path.Combine(a_strDataFolder, "GuestProfile.json"));
			a_fsm.m_offlineData.m_storeMgr = l_storeManager;
			a_fsm.m_offlineData.m_DailyBonusManager = l_dailyBonusManager;
		}

		if (l_storeManager != null)
		{
			if (l_storeManager.m_Store == null)
			{
				l_storeManager.m_Store = NewSceneStore();
			}
			if (l_storeManager.m_lstOfNetworkStoreObject == null)
			{
				l_storeManager.m_lstOfNetworkStoreObject = new List<CCustmizeObject>();
			}
			if (l_storeManager.m_lstOfAPKData == null)
			{
				l_storeManager.m_lstOfAPKData = new List<CAPKData>();
			}
			l_storeManager.m_lstOfStoreItem = ReadStoreCategories(Path.Combine(a_strDataFolder, "StoreCategories.json"));
		}

		if (a_fsm.XPObject != null)
		{
			a_fsm.XPObject.m_lstOfXPObject = ReadXPTable(Path.Combine(a_strDataFolder, "XPTable.json"));
		}

		if (l_dailyBonusManager != null)
		{
			JSON l_days = new JSON(File.ReadAllText(Path.Combine(a_strDataFolder, "DailyBonusWheel.json")))["days"];
			l_dailyBonusManager.m_lstOfDay1Bonus = ReadDailyBonusDay(l_days[0]);
			l_dailyBonusManager.m_lstOfDay2Bonus = ReadDailyBonusDay(l_days[1]);
			l_dailyBonusManager.m_lstOfDay3Bonus = ReadDailyBonusDay(l_days[2]);
			l_dailyBonusManager.m_lstOfDay4Bonus = ReadDailyBonusDay(l_days[3]);
			l_dailyBonusManager.m_lstOfDay5Bonus = ReadDailyBonusDay(l_days[4]);
		}

		if (l_inAppManager != null)
		{
			l_inAppManager.m_SmsBillingData = ReadSmsPrices(Path.Combine(a_strDataFolder, "SmsPrices.json"));
		}
	}

	/// <summary>
	/// A store as the scene's serializer makes it: every list empty and both currencies present.
	/// </summary>
	private static CStore NewSceneStore()
	{
		CStore l_store = new CStore();
		l_store.m_SoftCurrency = new CCurrency();
		l_store.m_SoftCurrency.m_currencyType = CCustmizeObject.EStoreCurrencyType.Soft;
		l_store.m_HardCurrency = new CCurrency();
		l_store.m_HardCurrency.m_currencyType = CCustmizeObject.EStoreCurrencyType.Hard;
		l_store.m_lstOfStoreHeadGear = new List<CCustmizeObject>();
		l_store.m_lstOfStoreBat = new List<CCustmizeObject>();
		l_store.m_lstOfStoreTroso = new List<CCustmizeObject>();
		l_store.m_lstOfStoreLeg = new List<CCustmizeObject>();
		l_store.m_lstOfStoreShoe = new List<CCustmizeObject>();
		l_store.m_lstOfStoreSkin = new List<CCustmizeObject>();
		l_store.m_lstOfStorePackages = new List<CCustmizeObject>();
		l_store.m_lstOfStorePowerUps = new List<CCustmizeObject>();
		l_store.m_lstOfStoreStadium = new List<CCustmizeObject>();
		l_store.m_lstOfStoreSaleItem = new List<CCustmizeObject>();
		l_store.m_lstOfStoreFeaturedItem = new List<CCustmizeObject>();
		l_store.m_lstOfStoreBundleItem = new List<CCustmizeObject>();
		l_store.m_lstOfStoreOwnedItem = new List<CCustmizeObject>();
		l_store.m_lstOfStoreEquippedItem = new List<CCustmizeObject>();
		l_store.m_lstOfGachaItem = new List<CCustmizeObject>();
		l_store.m_lstOfPermentModifierItem = new List<CCustmizeObject>();
		l_store.m_lstOfSpecialItem = new List<CCustmizeObject>();
		l_store.m_lstOfNetworkStoreObject = new List<CCustmizeObject>();
		return l_store;
	}

	/// <summary>
	/// The store categories of a_strFile: {"categories": [{"type", "texture", "name"}, ...]}.
	/// </summary>
	private static List<CStoreItemType> ReadStoreCategories(string a_strFile)
	{
		JSON l_rows = new JSON(File.ReadAllText(a_strFile))["categories"];
		List<CStoreItemType> l_lstCategories = new List<CStoreItemType>();
		for (int i = 0; i < l_rows.Count; i++)
		{
			CStoreItemType l_category = new CStoreItemType();
			l_category.m_StoreObjectType = (CCustmizeObject.EStoreObjectType)Enum.Parse(typeof(CCustmizeObject.EStoreObjectType), (string)l_rows[i]["type"]);
			l_category.m_TextureName = (string)l_rows[i]["texture"];
			l_category.m_strCategoryName = (string)l_rows[i]["name"];
			l_category.m_CustmizeObjectList = new List<CCustmizeObject>();
			l_lstCategories.Add(l_category);
		}
		return l_lstCategories;
	}

	/// <summary>
	/// The XP table of a_strFile: {"levels": [{"id", "levelXP", "totalXP", "win", "lose", "tie",
	/// "challenge", "winCoins", "tieCoins", "loseCoins"}, ...]}.
	/// </summary>
	private static List<CXPPoints> ReadXPTable(string a_strFile)
	{
		JSON l_rows = new JSON(File.ReadAllText(a_strFile))["levels"];
		List<CXPPoints> l_lstLevels = new List<CXPPoints>();
		for (int i = 0; i < l_rows.Count; i++)
		{
			CXPPoints l_level = new CXPPoints(ReadInt(l_rows[i], "levelXP"), ReadInt(l_rows[i], "win"), ReadInt(l_rows[i], "lose"),
				ReadInt(l_rows[i], "tie"), ReadInt(l_rows[i], "challenge"), ReadInt(l_rows[i], "winCoins"), ReadInt(l_rows[i], "tieCoins"),
				ReadInt(l_rows[i], "loseCoins"));
			l_level.m_iLevelID = ReadInt(l_rows[i], "id");
			l_level.m_iTotalXP = ReadInt(l_rows[i], "totalXP");
			l_lstLevels.Add(l_level);
		}
		return l_lstLevels;
	}

	/// <summary>
	/// One day of the wheel: [{"sprite", "count", "type", "item", "percent"}, ...], in table order.
	/// </summary>
	private static List<CDailyBonusDataVO> ReadDailyBonusDay(JSON a_regions)
	{
		List<CDailyBonusDataVO> l_lstRegions = new List<CDailyBonusDataVO>();
		for (int i = 0; i < a_regions.Count; i++)
		{
			CDailyBonusDataVO l_region = new CDailyBonusDataVO();
			l_region.m_SpriteId = (string)a_regions[i]["sprite"];
			l_region.m_Count = ReadInt(a_regions[i], "count");
			l_region.m_BonusType = (CGameData.eDailyBonusType)Enum.Parse(typeof(CGameData.eDailyBonusType), (string)a_regions[i]["type"]);
			l_region.m_InventoryId = ReadInt(a_regions[i], "item");
			l_region.m_Percentage = ReadInt(a_regions[i], "percent");
			l_lstRegions.Add(l_region);
		}
		return l_lstRegions;
	}

	/// <summary>
	/// The SMS price list of a_strFile: {"products": [{"id", "diamondballs", "inr", "coins", "name",
	/// "discount", "sprite"}, ...]}.
	/// </summary>
	private static List<CSmsBillingData> ReadSmsPrices(string a_strFile)
	{
		JSON l_rows = new JSON(File.ReadAllText(a_strFile))["products"];
		List<CSmsBillingData> l_lstProducts = new List<CSmsBillingData>();
		for (int i = 0; i < l_rows.Count; i++)
		{
			CSmsBillingData l_product = new CSmsBillingData();
			l_product.m_id = ReadInt(l_rows[i], "id");
			l_product.m_diamondballs = ReadInt(l_rows[i], "diamondballs");
			l_product.m_inr = ReadFloat(l_rows[i], "inr");
			l_product.m_coins = ReadFloat(l_rows[i], "coins");
			l_product.m_itemname = (string)l_rows[i]["name"];
			l_product.m_discount = ReadFloat(l_rows[i], "discount");
			l_product.m_spritename = (string)l_rows[i]["sprite"];
			l_lstProducts.Add(l_product);
		}
		return l_lstProducts;
	}

	/// <summary>
	/// Data file values are text, as in the game's own JSON.
	/// </summary>
	private static int ReadInt(JSON a_node, string a_strKey)
	{
		return int.Parse((string)a_node[a_strKey], CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Data file values are text, as in the game's own JSON.
	/// </summary>
	private static float ReadFloat(JSON a_node, string a_strKey)
	{
		return float.Parse((string)a_node[a_strKey], CultureInfo.InvariantCulture);
	}

}
