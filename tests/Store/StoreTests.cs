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
			Assert.Equal(new[] { 2001, 2002, 2003 }, l_store.m_lstOfStoreBat.Select(a_item => a_item.m_iID));
			Assert.Equal(5, l_store.m_lstOfStorePowerUps.Count);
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
			Assert.Contains(CStoreTestGame.Item(2002), CStoreTestGame.StoreManager.m_Store.m_lstOfStoreFeaturedItem);
			Assert.Equal("Long Bat", CStoreTestGame.Item(2002).m_strName);
			Assert.Equal(2001, CStoreTestGame.StoreManager.m_Store.EquipBatGearID);
		}
	}

	[Fact]
	public void J17_TappingAnItemOnTheStorePagePreviewsItOnTheBatsmanWithTheStatDifference()
	{
		using (CPagesTestGame l_game = new CPagesTestGame("j17"))
		{
			l_game.ToMainMenu();
			CNewStorePage l_store = OpenStore(l_game);
			CStoreManager l_manager = CStoreTestGame.StoreManager;
			l_manager.GetValueOfAllEquippedItems();
			// Bat 5 + cap 2 + shirt 2 + trousers 2 + shoes 2 + skin 0 on the default batsman.
			Assert.Equal(13, l_manager.EquippedItemPowerValue);

			// The Long Bat's bundle is fetched from the asset server and worn by the store's batsman.
			TapItem(l_game, l_store, 2002, CStoreTestGame.Item(2002).m_StoreObjectType);
			Assert.Equal("BATS", l_store.m_catergory.text);

			CBatsman l_batsman = l_manager.m_Store.BatsmanClone.GetComponent<CBatsman>();
			Assert.Equal("long_bat", l_batsman.Batgear.m_SkinnedMeshRenderer.sharedMesh.name);
			Assert.Equal(12 - 5, l_manager.m_Store.GetPowerDifference());

			// With no asset server a bundle can't load: its download ends once and the preview stays.
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnBackButtonClicked");
			l_game.Game.Wait(1f);
			CDownloadManager l_downloads = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
			l_downloads.m_strBundleURL = string.Empty;
			TapItem(l_game, l_store, 1002, CStoreTestGame.Item(1002).m_StoreObjectType);
			Assert.Equal("cap", l_batsman.Headgear.m_SkinnedMeshRenderer.sharedMesh.name);
			Assert.Empty(l_downloads.m_lstOfDownloadObject);
			l_game.AssertNoErrors();
		}
	}

	[Fact]
	public void J18_BuyingFromTheStorePagePaysQueuesShowsItsPopupAndRefusesWhatCannotBePaid()
	{
		using (CPagesTestGame l_game = new CPagesTestGame("j18"))
		{
			l_game.ToMainMenu();
			CNewStorePage l_store = OpenStore(l_game);
			CCustmizeObject l_splitter = CStoreTestGame.Item(9004);

			// Two Splitters for 100 coins each, each shown by its popup over the buy page.
			TapItem(l_game, l_store, 9004);
			Assert.Equal("You have successfully purchased Splitter", Buy(l_game));
			Assert.Equal("You have successfully purchased Splitter", Buy(l_game));

			Assert.Equal(800, FSM.GetUserData().Coins);
			Assert.Equal(800, CStoreTestGame.Load<CUserData>("ProfileData.DAT").Coins);
			Assert.Equal("800", l_game.Page<CBuyStoreItem>(CNguiPage.ENguiPageType.BuyStoreItem).m_CoinLabel.text);
			Assert.Equal(2, l_splitter.m_iOwned);
			Assert.Contains(l_splitter, CStoreTestGame.StoreManager.m_Store.m_lstOfStoreOwnedItem);
			COfflineStoreDataList l_queue = CStoreTestGame.Load<COfflineStoreDataList>("OfflineStorePurchaseData.DAT");
			Assert.Equal(new[] { 9004, 9004 }, l_queue.OfflineStoreDataList.Select(a_data => a_data.ItemID));
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnBackButtonClicked");

			// A scratch card for 200: its popup names the reward, which is owned; the card stays buyable.
			TapItem(l_game, l_store, 17001, CCustmizeObject.EStoreObjectType.Gacha);
			string l_strReward = Buy(l_game);
			CCustmizeObject l_reward = CStoreTestGame.Item(CStoreTestGame.GameUIManager.m_extraid);
			Assert.Equal("You have successfully obtained " + l_reward.m_strName, l_strReward);
			Assert.True(l_reward.m_iOwned >= 1);
			Assert.Equal(0, CStoreTestGame.Item(17001).m_iOwned);
			Assert.Equal(600, FSM.GetUserData().Coins);
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnBackButtonClicked");

			// The Pro Bat, a package naming the Pro Batsman, for 1200 coins (the 600 short granted as a
			// match grants them): its badge, the Pro Batsman previewed, its popup, then the purchase.
			TapItem(l_game, l_store, 2003, CCustmizeObject.EStoreObjectType.Bat);
			FSM.UpdateProfileData(600, 0, 0, 0);
			Assert.Equal(1f, l_game.Page<CBuyStoreItem>(CNguiPage.ENguiPageType.BuyStoreItem).m_Pacakge.alpha);
			Assert.Equal("pro_batsman", CStoreTestGame.StoreManager.m_Store.BatsmanClone.GetComponent<CBatsman>().m_BatsmanPrefab.name);
			Assert.EndsWith("Buy the Character Package?", Buy(l_game));
			Assert.Equal(1, CStoreTestGame.Item(2003).m_iOwned);
			Assert.Equal(0, FSM.GetUserData().Coins);
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnBackButtonClicked");

			// The night stadium needs level 2: refused, the lock flashes.
			TapItem(l_game, l_store, 8002, CCustmizeObject.EStoreObjectType.Stadium);
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "onBuyButtonClick");
			Assert.Equal(1f, l_game.Page<CBuyStoreItem>(CNguiPage.ENguiPageType.BuyStoreItem).m_lockedbg.alpha);
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnBackButtonClicked");

			// The Porker for 50 diamond balls with 20: not enough.
			TapItem(l_game, l_store, 18001, CCustmizeObject.EStoreObjectType.PermentModifier);
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "onBuyButtonClick");
			l_game.RunUntil(() => l_game.Shown(CNguiPage.ENguiPageType.NotEnoughMoneyScreen), "the not enough money page", 2f);

			Assert.Equal(CCustmizeObject.EStoreCurrencyType.Hard, CStoreTestGame.GameUIManager.m_NotEnoughMoneyPageCheckCurrency);
			Assert.Equal(20, FSM.GetUserData().Cash);
			Assert.Equal(0, CStoreTestGame.Item(8002).m_iOwned + CStoreTestGame.Item(18001).m_iOwned);
			Assert.Equal(4, CStoreTestGame.Load<COfflineStoreDataList>("OfflineStorePurchaseData.DAT").OfflineStoreDataCount);
			l_game.AssertNoErrors();
		}
	}

	/// <summary>
	/// The main menu's store button: the store page, on the power-ups.
	/// </summary>
	internal static CNewStorePage OpenStore(CPagesTestGame a_game)
	{
		a_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnStoreButtonClicked");
		a_game.RunTo(CGameState.StateEvents.CharacterCustm, 20f, 0.5f);
		return a_game.Page<CNewStorePage>(CNguiPage.ENguiPageType.NewStore);
	}

	/// <summary>
	/// A tap on the category (when given), then on the item's entry in the list.
	/// </summary>
	internal static void TapItem(CPagesTestGame a_game, CNewStorePage a_store, int a_iID, CCustmizeObject.EStoreObjectType a_category = CCustmizeObject.EStoreObjectType.None)
	{
		if (a_category != CCustmizeObject.EStoreObjectType.None)
		{
			a_store.m_lstOfChild.First(a_item => a_item.m_StoreObjectType == a_category).gameObject.SendMessage("OnButtonClick");
			a_game.Game.Step();
		}
		a_store.m_lstOfSubMenu.First(a_item => a_item.m_obj.m_iID == a_iID).gameObject.SendMessage("OnButtonReleased");
		// The preview's bundles load before the buy page answers its Back.
		a_game.RunUntil(() => LORROTEC.CGameManager.GetInstance<CDownloadManager>().m_lstOfDownloadObject.Count == 0, "the preview", 5f);
	}

	/// <summary>
	/// The buy page's Buy; the popup's text, then its Continue (a package's popup: its Buy).
	/// </summary>
	internal static string Buy(CPagesTestGame a_game)
	{
		a_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "onBuyButtonClick");
		a_game.RunUntil(() => a_game.Shown(CNguiPage.ENguiPageType.BuyConfirmationScreen), "the bought popup", 2f);
		CBuyConfirmationPage l_popup = a_game.Page<CBuyConfirmationPage>(CNguiPage.ENguiPageType.BuyConfirmationScreen);
		bool l_bPackage = l_popup.m_packageButtons.activeSelf;
		string l_strText = l_bPackage ? l_popup.packagedscrpLabel.text : l_popup.DescLbl.text + l_popup.purchaseitem.text;
		a_game.Press(CNguiPage.ENguiPageType.BuyConfirmationScreen, l_bPackage ? "OnBuyConfirmationClicked" : "OnContinueButtonClicked");
		a_game.Game.Step();
		return l_strText;
	}

	[Fact]
	public void J19_EquippingAnOwnedItemOnItsPageTakesTheOtherOffItsSlotAndTheMenusBatsmanWearsIt()
	{
		string l_strFolder;
		using (CPagesTestGame l_game = new CPagesTestGame("j19"))
		{
			l_game.ToMainMenu();
			CNewStorePage l_store = OpenStore(l_game);
			// The player owns the helmet, as a purchase leaves it with the server and the game.
			l_game.Game.Server.User(l_game.FSM.UserID).Owned[1002] = 1;
			CCustmizeObject l_helmet = CStoreTestGame.Item(1002);
			l_helmet.m_iOwned = 1;
			TapItem(l_game, l_store, 1002, CStoreTestGame.Item(1002).m_StoreObjectType);
			l_game.Press(CNguiPage.ENguiPageType.BuyStoreItem, "OnEquipButtonClick");
			l_game.Game.Wait(1f);

			Assert.Equal(1, l_helmet.m_iEquip);
			Assert.Equal(0, CStoreTestGame.Item(1001).m_iEquip);
			Assert.Equal(1002, CStoreTestGame.Load<CStore>("StoreData.DAT").EquipHeadGearID);
			// Back on the main menu, with what the store kept for the server sent.
			l_game.Press(CNguiPage.ENguiPageType.NewStore, "OnBackButtonClicked");
			l_game.ToMainMenu();
			l_game.AssertNoErrors();
			l_strFolder = l_game.Game.SaveFolder;
		}

		// The next start's main menu builds its batsman from the equipped outfit.
		using (CPagesTestGame l_game = new CPagesTestGame("j19", true, l_strFolder))
		{
			l_game.ToMainMenu();
			Assert.Equal("helmet", l_game.UI.m_BatsmanClone.GetComponent<CBatsman>().Headgear.m_SkinnedMeshRenderer.sharedMesh.name);
			l_game.AssertNoErrors();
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
			// The page lists one row per offer.
			Assert.True(l_game.RunUntil(() => CStoreTestGame.GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase) != null, 2f));
			l_game.Step();
			Assert.Equal(6, Engine.SceneObjects.Count(a_object => a_object.GetComponent<CInAppItem>() != null));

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

			// The player spins the wheel of the page as the start furnishes it; it stops on one of
			// day 3's rewards, coins or diamond balls.
			l_game.Step();
			Assert.True(l_game.Send("m_SpinPanel", "OnDrag", null));
			Assert.True(l_game.RunUntil(() => CStoreTestGame.Saved("DailyBonusOffline.DAT"), 10f));
			CUserData l_profile = FSM.GetUserData();
			int l_iCoins = l_profile.Coins;
			int l_iCash = l_profile.Cash;
			CDailyBonus l_saved = CStoreTestGame.Load<CDailyBonus>("DailyBonusData.DAT");
			Assert.Equal(3, l_saved.BonusDay);
			Assert.True(l_saved.Day3Count > 0);
			Assert.Equal(l_saved.Day3Count, l_iCoins - 1000 + l_iCash - 20);

			// The claim reaches the server before the profile is fetched again, which keeps it.
			l_game.GameFSM.SetGuestUser();
			Assert.True(l_game.RunUntil(() => !CStoreTestGame.Saved("DailyBonusOffline.DAT") && FSM.GetUserData() != l_profile, 20f));
			GameServer.ServerUser l_user = l_game.Server.User(FSM.UserID);
			Assert.Equal(l_iCoins, l_user.Coins);
			Assert.Equal(l_iCash, l_user.Cash);
			Assert.Equal(l_iCoins, FSM.GetUserData().Coins);
			Assert.Equal(l_iCash, FSM.GetUserData().Cash);
		}
	}

	[Fact]
	public void J23_XPRaisesTheLevelAndEachLevelGainedAwaitsItsReward()
	{
		using (Bootstrap l_game = CStoreTestGame.Start("j23"))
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

			// The server keeps the level the replayed XP reaches, and the fetched profile has it.
			CUserData l_profile = FSM.GetUserData();
			l_game.GameFSM.SetGuestUser();
			Assert.True(l_game.RunUntil(() => FSM.GetUserData() != l_profile, 20f));
			Assert.Equal(4, l_game.Server.User(FSM.UserID).Level);
			Assert.Equal(4, FSM.GetUserData().Level);
		}
	}

	[Fact]
	public void J24_TheProfileIsSavedAndTheOfflineQueuesAreReplayedToTheServer()
	{
		string l_strFolder;
		int l_iCoins;
		int l_iReward;
		using (CPagesTestGame l_game = new CPagesTestGame("j24"))
		{
			l_strFolder = l_game.Game.SaveFolder;
			l_game.ToMainMenu();
			// A scratch card: its reward is bought with it.
			StoreState.onBuyButtonClick(CStoreTestGame.Item(17001));
			l_iReward = CStoreTestGame.GameUIManager.m_extraid;
			Assert.True(CStoreTestGame.Saved("OfflineStorePurchaseData.DAT"));

			// An arcade match with one ball hit: the result page grants and queues its coins and XP.
			Screen.width = 1280;
			Screen.height = CMatchTestGame.c_iScreenHeight;
			CGame.s_random = new System.Random(7);
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnPlayButtonClicked");
			l_game.Press(CNguiPage.ENguiPageType.MainMenu, "OnArcadeButtonClicked");
			l_game.RunUntil(() => l_game.State == CGameState.StateEvents.LimitedBall && CMatchTestGame.Game.m_BallFSM.CurrentBall != null
				&& !l_game.Shown(CNguiPage.ENguiPageType.TipScreen), "the match", 20f);
			CMatchTestGame.PlayBall(l_game.Game, true);
			l_game.FSM.GetCurrentGameMode().SetValuesForGameEnd();
			l_game.RunTo(CGameState.StateEvents.NGUISinglePlayerResult, 5f, 2f);
			Assert.True(CStoreTestGame.Saved("AddProfileOfflineData.DAT"));
			l_iCoins = FSM.GetUserData().Coins;
			Assert.True(l_iCoins > 1000 - 200);

			// OK replays the queues to the server; the profile fetched after them keeps all of it.
			l_game.Press(CNguiPage.ENguiPageType.SinglePlayerResult, "OnOkButtonClicked");
			l_game.ToMainMenu();
			Assert.False(CStoreTestGame.Saved("OfflineStorePurchaseData.DAT") || CStoreTestGame.Saved("AddProfileOfflineData.DAT"));
			GameServer.ServerUser l_user = l_game.Game.Server.User(FSM.UserID);
			Assert.Equal(1, l_user.Owned[l_iReward]);
			Assert.Equal(l_iCoins, l_user.Coins);
			Assert.Equal(l_iCoins, FSM.GetUserData().Coins);
		}

		using (Bootstrap l_game = CStoreTestGame.Start("j24", false, l_strFolder))
		{
			Assert.Equal(l_iCoins, FSM.GetUserData().Coins);
			Assert.Equal(1, CStoreTestGame.Item(l_iReward).m_iOwned);
			// The card itself stays buyable.
			Assert.Equal(0, CStoreTestGame.Item(17001).m_iOwned);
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
