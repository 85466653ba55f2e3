// J16 to J26 of the jobs (store, economy and saving) through CGameFSM and the states as the program
// joins them, and the rules a real fault could hide in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
	private static CGameFSM FSM
	{
		get { return CGameFSM.GameFSM; }
	}

	private static CCharacterCustmState StoreState
	{
		get { return FSM.GetStateByTransitionEvent<CCharacterCustmState>(CGameState.StateEvents.CharacterCustm); }
	}

	[Fact]
	public void J16_TheOfflineCatalogueIsSortedSavedAndTheSavedStoreIsReadOnTheNextStart()
	{
		string l_strFolder = CTestSaveFolder.New("j16");
		using (CStoreTestGame.Start("j16", false, l_strFolder))
		{
			CStore l_store = CStoreTestGame.StoreManager.m_Store;
			Assert.True(CStoreTestGame.Saved("StoreData.DAT"));
			Assert.Equal(new[] { 2001, 2002 }, l_store.m_lstOfStoreBat.Select(a_item => a_item.m_iID));
			Assert.Equal(4, l_store.m_lstOfStorePowerUps.Count);
			Assert.Equal(15, CStoreTestGame.StoreManager.m_lstOfStoreItem.Count);
			Assert.Same(l_store.m_lstOfStoreHeadGear, CStoreTestGame.StoreManager.GetItemListByType(CCustmizeObject.EStoreObjectType.Hat));
			Assert.Equal(2001, l_store.EquipBatGearID);
			Assert.Equal(7001, l_store.EquipPackagesID);

			// The server's list (here the catalogue without the Porker) replaces it and is saved.
			List<CCustmizeObject> l_lstFromServer = l_store.m_lstOfNetworkStoreObject.Where(a_item => a_item.m_iID != 18001).ToList();
			FSM.AddStoreList(l_lstFromServer);
		}

		using (CStoreTestGame.Start("j16", false, l_strFolder))
		{
			Assert.Null(CStoreTestGame.Item(18001));
			Assert.Equal("Long Bat", CStoreTestGame.Item(2002).m_strName);
			Assert.Equal(2001, CStoreTestGame.StoreManager.m_Store.EquipBatGearID);
		}
	}

	[Fact]
	public void J17_EquippedTotalsAndThePreviewDifference()
	{
		using (CStoreTestGame.Start("j17", false))
		{
			CStoreManager l_manager = CStoreTestGame.StoreManager;
			l_manager.GetValueOfAllEquippedItems();
			// Bat 5 + cap 2 + shirt 2 + trousers 2 + shoes 2 + skin 0 on the default batsman.
			Assert.Equal(13, l_manager.EquippedItemPowerValue);

			l_manager.m_Store.SelectedBatGearID = 2002;
			Assert.Equal(12 - 5, l_manager.m_Store.GetPowerDifference());
		}
	}

	[Fact]
	public void J18_BuyingPaysFromTheProfileQueuesThePurchaseAndRefusesWhatCannotBePaid()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j18", false))
		{
			l_game.GameFSM.m_BatsmanPerfab = new GameObject("BatsmanPrefab");
			CCustmizeObject l_splitter = CStoreTestGame.Item(9004);

			StoreState.onBuyButtonClick(l_splitter);
			StoreState.onBuyButtonClick(l_splitter);

			Assert.Equal(800, FSM.GetUserData().Coins);
			Assert.Equal(800, CStoreTestGame.Load<CUserData>("ProfileData.DAT").Coins);
			Assert.Equal(2, l_splitter.m_iOwned);
			Assert.Contains(l_splitter, CStoreTestGame.StoreManager.m_Store.m_lstOfStoreOwnedItem);
			COfflineStoreDataList l_queue = CStoreTestGame.Load<COfflineStoreDataList>("OfflineStorePurchaseData.DAT");
			Assert.Equal(new[] { 9004, 9004 }, l_queue.OfflineStoreDataList.Select(a_data => a_data.ItemID));

			// 100 diamond balls with 20: refused, nothing paid or queued.
			StoreState.onBuyButtonClick(CStoreTestGame.Item(7002));

			Assert.Equal(20, FSM.GetUserData().Cash);
			Assert.Equal(0, CStoreTestGame.Item(7002).m_iOwned);
			Assert.Equal(CCustmizeObject.EStoreCurrencyType.Hard, CStoreTestGame.GameUIManager.m_NotEnoughMoneyPageCheckCurrency);
			Assert.Equal(2, CStoreTestGame.Load<COfflineStoreDataList>("OfflineStorePurchaseData.DAT").OfflineStoreDataCount);
		}
	}

	[Fact]
	public void J19_EquippingAnOwnedItemTakesTheOtherOffItsSlotAndIsSaved()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j19", false))
		{
			CCustmizeObject l_helmet = CStoreTestGame.Item(1002);
			StoreState.onBuyButtonClick(l_helmet);
			StoreState.onBuyButtonClick(l_helmet);

			Assert.Equal(1, l_helmet.m_iEquip);
			Assert.Equal(0, CStoreTestGame.Item(1001).m_iEquip);
			Assert.Equal(1002, CStoreTestGame.Load<CStore>("StoreData.DAT").EquipHeadGearID);
			List<int> l_lstEquipped = CStoreTestGame.Load<COfflineStoreDataList>("OfflineStoreEquipData.DAT").OfflineStoreDataList.Select(a_data => a_data.ItemID).ToList();
			Assert.Contains(1002, l_lstEquipped);
			Assert.DoesNotContain(1001, l_lstEquipped);
		}
	}

	[Fact]
	public void J20_ABillingPurchaseEndsUnpaidAndGrantsNothing()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j20"))
		{
			l_game.GameFSM.SetGuestUser();
			Assert.True(l_game.RunUntil(() => FSM.UserID != 0, 20f));
			CInAppManager l_inApp = LORROTEC.CGameManager.GetInstance<CInAppManager>();

			CStoreTestGame.GameUIManager.ShowInAppPurchasePage();
			Assert.True(l_game.RunUntil(() => l_inApp.ProductID.Count == 6, 20f));
			Assert.Equal(100, l_inApp.ProductID[0].GameCash);

			// As the page's row does: the billing stand-in answers "not paid".
			l_inApp.purchaseProduct(l_inApp.ProductID[0].ProductId, "payload");
			// A purchase the plug-in reports paid goes to the server, which never confirms it.
			GoogleIABManager.RaisePurchaseSucceededForTest(new GooglePurchase { productId = "90002", orderId = "GPA.1" });
			l_game.Wait(1f);

			Assert.Equal(20, FSM.GetUserData().Cash);
			Assert.False(CStoreTestGame.Saved("AddProfileOfflineData.DAT"));
		}
	}

	[Fact]
	public void J21_SmsBillingFailsToSendAndACouponIsInvalid()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j21", false))
		{
			CSmsBillingData l_product = LORROTEC.CGameManager.GetInstance<CInAppManager>().m_SmsBillingData[0];
			CGameState l_state = l_game.GameFSM.CurrentState;

			l_state.OnSmsItemClicked(l_product.m_id.ToString(), l_product.m_inr.ToString(), l_product.m_diamondballs.ToString());
			l_state.OnSmsPaymentConfirmation();

			Assert.Equal(CGameData.eNotEnoughMoneyType.SmsError, CStoreTestGame.GameUIManager.m_NotEnoughMoneyPageCheck);
			Assert.Equal(20, FSM.GetUserData().Cash);
			Assert.False(CStoreTestGame.Saved("OfflineOperatorBillingData.DAT"));

			// A coupon typed into the redeem page's field and sent with its OK is invalid.
			CStoreTestGame.GameUIManager.ShowSmsRedeem();
			l_game.Step();
			CSmsRedeem l_redeem = (CSmsRedeem)CStoreTestGame.GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SmsRedeem);
			l_redeem.m_input.SendMessage("OnInput", "ABCD1234");
			l_redeem.OnOkButtonClicked();
			Assert.Equal("ENTER VALID CODE", l_redeem.m_code.text);
		}
	}

	[Fact]
	public void J22_TheNextDaysBonusIsOfferedGrantedSavedAndSynced()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j22"))
		{
			CDailyBonus l_yesterday = new CDailyBonus();
			l_yesterday.BonusDay = 2;
			l_yesterday.DailyBonusDateTime = DateTime.UtcNow.AddHours(-30);
			Serializer.Instance.SaveData(l_yesterday, "DailyBonusData.DAT");

			l_game.GameFSM.CheckForDownloading();
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 20f));
			Assert.Equal(3, CGameData.s_DailyBonusDay);

			// The wheel stops on table entry 2 of day 3: 300 coins.
			CDailyBonusPage l_page = CStoreTestGame.NewPage<CDailyBonusPage>(CNguiPage.ENguiPageType.DailyBonus);
			CStoreTestGame.GameUIManager.m_listOfActiveNguiPages.Add(l_page);
			CStoreTestGame.GameUIManager.DisplayOfflineDailyBonusCongratsScreen(2);

			Assert.Equal(1300, FSM.GetUserData().Coins);
			CDailyBonus l_saved = CStoreTestGame.Load<CDailyBonus>("DailyBonusData.DAT");
			Assert.Equal(3, l_saved.BonusDay);
			Assert.Equal(300, l_saved.Day3Count);
			Assert.True(CStoreTestGame.Saved("DailyBonusOffline.DAT"));

			l_game.GameFSM.SetGuestUser();
			Assert.True(l_game.RunUntil(() => !CStoreTestGame.Saved("DailyBonusOffline.DAT"), 20f));
		}
	}

	[Fact]
	public void J23_XPRaisesTheLevelAndEachLevelGainedAwaitsItsReward()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j23", false))
		{
			// Levels start at 0, 100, 300, 600 XP.
			l_game.GameFSM.UpdateProfileData(0, 0, 350, 0, false);

			Assert.Equal(3, FSM.XPObject.GetCurrentLevel());
			Assert.Equal(3, FSM.GetUserData().Level);
			Assert.Equal(2, CStoreTestGame.GameUIManager.LevelUp);

			l_game.GameFSM.LevelUpClicked();

			Assert.Equal(600, FSM.XPObject.GetXP());
			Assert.Equal(4, FSM.XPObject.GetCurrentLevel());
			Assert.Equal(3, CStoreTestGame.GameUIManager.LevelUp);
			Assert.Equal(600, CStoreTestGame.Load<CExperiencePoints>("XPData.DAT").m_iXP);
		}
	}

	[Fact]
	public void J24_TheProfileIsSavedAndTheOfflineQueuesAreReplayedToTheServer()
	{
		string l_strFolder = CTestSaveFolder.New("j24");
		using (Bootstrap l_game = CStoreTestGame.Start("j24", true, l_strFolder))
		{
			StoreState.onBuyButtonClick(CStoreTestGame.Item(9004));
			l_game.GameFSM.UpdateProfileData(50, 0, 0, 0, false);
			Assert.True(CStoreTestGame.Saved("OfflineStorePurchaseData.DAT"));
			Assert.True(CStoreTestGame.Saved("AddProfileOfflineData.DAT"));

			// Registering the guest starts the replay.
			l_game.GameFSM.SetGuestUser();
			Assert.True(l_game.RunUntil(() => !CStoreTestGame.Saved("OfflineStorePurchaseData.DAT") && !CStoreTestGame.Saved("AddProfileOfflineData.DAT"), 30f));

			GameServer.ServerUser l_user = l_game.Server.User(FSM.UserID);
			Assert.Equal(1, l_user.Owned[9004]);
			Assert.Equal(1000 - 100 + 50, l_user.Coins);
		}

		using (Bootstrap l_game = CStoreTestGame.Start("j24", false, l_strFolder))
		{
			Assert.Equal(950, FSM.GetUserData().Coins);
			Assert.Equal(1, CStoreTestGame.Item(9004).m_iOwned);
		}
	}

	[Fact]
	public void J25_TheEquippedBundlesLoadBeforeTheLoadingScreenGoesOn()
	{
		string l_strBundles = CTestSaveFolder.New("j25-bundles");
		File.WriteAllText(Path.Combine(l_strBundles, "bat"), "bundle");
		File.WriteAllText(Path.Combine(l_strBundles, "batsman"), "bundle");
		using (Bootstrap l_game = CStoreTestGame.Start("j25"))
		{
			CDownloadManager l_downloads = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
			l_downloads.m_strBundleURL = new Uri(l_strBundles + Path.DirectorySeparatorChar).AbsoluteUri;

			// As the mode screen's single player button does.
			CStoreTestGame.GameUIManager.StartSinglePlayerMode();

			// A new player has a bonus due, which the loading screen goes on to.
			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIDailyBonus, 20f));
			Assert.NotNull(l_downloads.getAssetBundle(l_downloads.GetPathForAssetBundle("bat", 0), 0));
			Assert.NotNull(l_downloads.getAssetBundle(l_downloads.GetPathForAssetBundle("batsman", 0), 0));
			Assert.Null(l_downloads.getAssetBundle(l_downloads.GetPathForAssetBundle("cap", 0), 0));
			Assert.Empty(l_downloads.m_lstOfDownloadObject);
		}
	}

	[Fact]
	public void J26_LoadoutButtonsToggleTheBattingPowerUps()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j26", false))
		{
			CLoadoutPage l_page = CStoreTestGame.NewPage<CLoadoutPage>(CNguiPage.ENguiPageType.Loadout);
			l_page.m_INGUILoadoutStateCallBack = l_game.GameFSM.GetStateByTransitionEvent<CNGUILoadoutState>(CGameState.StateEvents.NGUILoadout);

			l_page.OnLast20SecButtonClicked();
			l_page.OnPowerAddButtonClicked();
			l_page.OnPowerAddButtonClicked();

			Assert.True(FSM.UserBatting.GetBattingPowerUp(CBatting.eBattingPowerUp.Last20Sec));
			Assert.False(FSM.UserBatting.GetBattingPowerUp(CBatting.eBattingPowerUp.PowerAdd));
			Assert.False(FSM.UserBatting.GetBattingPowerUp(CBatting.eBattingPowerUp.AccuracyAdd));
		}
	}
}

public class StoreRuleTests
{
	[Fact]
	public void NoBonusWithin24HoursGoesOnToTheMainMenu()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("bonus-24h"))
		{
			CDailyBonus l_today = new CDailyBonus();
			l_today.BonusDay = 2;
			l_today.DailyBonusDateTime = DateTime.UtcNow.AddHours(-3);
			Serializer.Instance.SaveData(l_today, "DailyBonusData.DAT");

			l_game.GameFSM.CheckForDownloading();

			Assert.True(l_game.RunUntilState(CGameState.StateEvents.NGUIMainMenu, 20f));
			Assert.Equal(2, CGameData.s_DailyBonusDay);
		}
	}

	[Fact]
	public void OnlyTheServersAnswerToAReceiptSentForCheckingGrantsDiamondBalls()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("inapp-grant"))
		{
			l_game.GameFSM.SetGuestUser();
			Assert.True(l_game.RunUntil(() => CGameFSM.GameFSM.UserID != 0, 20f));
			CInAppManager l_inApp = LORROTEC.CGameManager.GetInstance<CInAppManager>();
			l_inApp.AddIntoProductIDList(new CServerInAppResponseData { id = "90001", cash = "100", free_cash = "0", usd = "0.99", ItemName = "100 Diamond Balls" });
			string l_strUser = CGameFSM.GameFSM.UserID.ToString();

			// An answer for a purchase that was never paid.
			CGameFSM.GameFSM.ServerInAppRequestCallback(l_strUser, "90001", "GPA.7");
			Assert.Equal(20, CGameFSM.GameFSM.GetUserData().Cash);

			// Paid, its receipt sent: the server's answer for it (and only once) grants the product.
			l_inApp.purchaseSucceededEvent(new GooglePurchase { productId = "90001", orderId = "GPA.7" });
			CGameFSM.GameFSM.ServerInAppRequestCallback(l_strUser, "90001", "GPA.8");
			CGameFSM.GameFSM.ServerInAppRequestCallback(l_strUser, "90001", "GPA.7");
			CGameFSM.GameFSM.ServerInAppRequestCallback(l_strUser, "90001", "GPA.7");
			Assert.Equal(120, CGameFSM.GameFSM.GetUserData().Cash);
		}
	}

	[Fact]
	public void AProfileWithoutANameReadsBackWhole()
	{
		using (CStoreTestGame.Start("null-string", false))
		{
			CUserData l_profile = new CUserData();
			l_profile.StrName = null;
			l_profile.Xp = 250;
			l_profile.FBName = "Name";
			Serializer.Instance.SaveData(l_profile, "ProfileData.DAT");

			CUserData l_read = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");

			Assert.Equal(250, l_read.Xp);
			Assert.Equal("Name", l_read.FBName);
		}
	}

	[Fact]
	public void SavingLeavesAFileOfTheSameNameInTheWorkingFolderAlone()
	{
		using (CStoreTestGame.Start("working-folder", false))
		{
			string l_strOwn = Path.Combine(Environment.CurrentDirectory, "StoreData.DAT");
			bool l_bExisted = File.Exists(l_strOwn);
			if (!l_bExisted)
			{
				File.WriteAllText(l_strOwn, "not the game's");
			}
			try
			{
				Serializer.Instance.SaveData(CStoreTestGame.StoreManager.m_Store, "StoreData.DAT");
				Assert.True(File.Exists(l_strOwn));
			}
			finally
			{
				if (!l_bExisted)
				{
					File.Delete(l_strOwn);
				}
			}
		}
	}

	[Fact]
	public void AScratchCardStaysBuyableAndItsExtraRewardIsOwned()
	{
		using (CStoreTestGame.Start("gacha", false))
		{
			CCustmizeObject l_card = CStoreTestGame.Item(17001);
			CGameFSM.GameFSM.SetOwnedItemProperty(l_card);

			int l_iExtra = CStoreTestGame.GameUIManager.m_extraid;
			Assert.Equal(0, l_card.m_iOwned);
			Assert.True(CStoreTestGame.Item(l_iExtra).m_iOwned >= 1);
			Assert.Equal(800, CGameFSM.GameFSM.GetUserData().Coins);
		}
	}
}
