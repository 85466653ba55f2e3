/*
 * Runs the character-customisation store as a match state. Entering it builds the store page
 * handler, clones the batsman model, opens the new store page and moves the camera to the store
 * view. Item selections are routed by object type to bat, headgear, texture, shoe or whole-batsman
 * changes. Each of those changes checks whether the item's asset bundle is already loaded; if it
 * is not, the change queues a download and remembers the item so DownloadComplete can apply it
 * later. Buying compares the user's coins or cash with the item cost, then either records the
 * purchase and shows a popup, or shows a not-enough-money page. The back button closes the topmost
 * known popup first, and leaving the state destroys the spawned objects and drops the page
 * references.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using LORROTEC;
using UnityEngine;

/// <summary>
/// Implements the buy-confirmation, store-state and new-store-state callback interfaces, so the
/// NGUI pages can call back into this state. LoadStore registers it on the new store page.
/// </summary>
public class CCharacterCustmState : CMatchState, INGUIBuyConfirmationCallBack , INGUIStoreStateCallBack, INGUINewStoreStateCallBack
{	
	/// <summary>
	/// Taken from m_StoreManager.m_Store in LoadStore, or fetched lazily in SetupNormalCharacter
	/// when it is still null.
	/// </summary>
	private CStore m_store;
	public GameObject m_Character;		
	
	private CGameSoundManager soundMgr;

	/// <summary>
	/// Page-handler instance created from a Resources prefab when the store opens; destroyed in
	/// OnBackButtonClick and OnExit.
	/// </summary>
	private GameObject m_StoreScreen;
	/// <summary>
	/// Batsman model created by SetupNormalCharacter; destroyed and set to null in OnExit.
	/// </summary>
	public GameObject BatsmanClone;		
	private GameObject MumbaiStadium;

	/// <summary>
	/// Confirmation screen created by onItemBought; each call replaces the reference, and OnExit
	/// destroys the current one.
	/// </summary>
	private GameObject m_charactercustomScreen;
	public float m_fTotalTime = 15f;
	
	public float m_fCurrentTime;	
		
	public UIPanel m_StorePanel;

	/// <summary>
	/// Static, so its value is shared by every instance and outlives the state. It starts true and
	/// is cleared when the store screen is built; OnBackToMainMenu refuses to leave while it is
	/// true.
	/// </summary>
	public static bool TipscreenPresent=true;

	/// <summary>
	/// Set only by NeedToDownload when it queues a download. DownloadComplete reads it to apply
	/// that item once its bundle arrives.
	/// </summary>
	private CCustmizeObject m_selectedStoreItem;
	
	/// <summary>
	/// Cached active new store page. OnItemClicked fetches it again, and OnExit and
	/// OnBackToMainMenu clear it.
	/// </summary>
	private CNewStorePage NewStorePage;
		
	private enum ePageState
	{
		None,
		TipScreen,
		Normal	
	}
	
	/// <summary>
	/// OnEnter calls this directly, so the store screen is built on every entry. The method
	/// instantiates the handler prefab under the UI panel transform with unit scale and then loads
	/// the store.
	/// </summary>
	public void OnContinueButtonClickOnTipScreen()
	{
		TipscreenPresent = false;
		m_StoreScreen = (GameObject) (GameObject.Instantiate(Resources.Load("PageHandlers/NGUIPHCharacterCustom")));
		m_StoreScreen.transform.parent =  GameUIManager.m_UiPanelTransform;
		m_StoreScreen.transform.localPosition = new Vector3(0.0f,0.0f,-100.0f);	
		m_StoreScreen.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		LoadStore();
	}

	
	/// <summary>
	/// Hands the store and camera FSM to the store manager before SetupNormalCharacter, so that
	/// call finds m_store already set. The new store page is shown before it is looked up by type.
	/// If the lookup fails, the failure is only logged and no store items are shown, but the camera
	/// still moves to the store view.
	/// </summary>
	private void LoadStore()
	{		
		m_store = m_StoreManager.m_Store;
		m_StoreManager.m_CameraFsm = m_CameraFSM;
		
		SetupNormalCharacter();
		
		GameUIManager.ShowNewStorePage();
		
		NewStorePage = (CNewStorePage) GameUIManager.GetNguiPageFromActiveListByType (CNguiPage.ENguiPageType.NewStore);	
		if(NewStorePage!=null)
		{
			NewStorePage.m_INGUINewStoreStateCallBack=this;
			NewStorePage.ShowStoreItems();
		}
		else
		{
			CLog.Add("NewStorePage is NULL");
		}

		m_CameraFSM.TransitionTo (CCameraState.StateEvents.StoreCamera);		
	}
	
	
	public override void OnLevelWasLoaded(int a_iLevel)
	{		
		base.OnLevelWasLoaded(a_iLevel);
	}

	public override void SetupWorld()
	{	
		base.SetupWorld();
	}
	
	/// <summary>
	/// Order matters here: the base enter runs first, then guest callback variables are reset, then
	/// the store is built. The game mode is set to None last.
	/// </summary>
	public override void OnEnter()
	{	
		base.OnEnter();	
		SuperstarGameFSM.ResetAllSetGuestCallBackVariables ();
		OnContinueButtonClickOnTipScreen();
		SuperstarGameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.None;
	}

	
	/// <summary>
	/// When m_store is null, this fetches the store manager from CGameManager if needed, then takes
	/// its store. It keeps the batsman instance that the store returns.
	/// </summary>
	public void SetupNormalCharacter()
	{
		if (m_store == null)
		{
			if (m_StoreManager == null)
			{
				m_StoreManager = CGameManager.GetInstance<CStoreManager>();
			}
			m_store = m_StoreManager.m_Store;
		}		
		BatsmanClone = m_store.InstantiateBatsman();	

	}
	
	public override void GameUpdate(float a_fDeltaTime)
	{	
		base.GameUpdate(a_fDeltaTime);		
	}

	 
	/// <summary>
	/// Destroys the store screen and releases store icons and all downloaded items, then checks the
	/// equipped item assets. It does not leave the state.
	/// </summary>
	public void OnBackButtonClick()
	{
		GameObject.DestroyImmediate(m_StoreScreen);
		StoreManager.UnReferenceStoreIcon();
		DownloadManager.UnloadAllItems ();
		StoreManager.CheckForEquipItemAssets();	
	}
	
	
	/// <summary>
	/// Destroys all three spawned objects. The new store page releases its references before the
	/// store panel is hidden and the cached page is cleared. The base exit runs last.
	/// </summary>
	public override void OnExit()
	{	
		GameObject.DestroyImmediate(m_StoreScreen);
		GameObject.DestroyImmediate(m_charactercustomScreen);
		GameObject.DestroyImmediate(BatsmanClone);
		
		BatsmanClone = null;		
		
		if(NewStorePage!=null)
		{
			NewStorePage.UnReferenceAll();
		}
		
		m_GameUIManager.HideStorePanelPage();
		
		NewStorePage=null;
		base.OnExit();		
	}


	/// <summary>
	/// Looks up by ID the item previously selected in a slot. Only when that item is not equipped
	/// (m_iEquip 0) and is not a package are its mesh and texture references cleared and its loaded
	/// bundle unloaded.
	/// </summary>
	private void GetPervoiusObjectSelectedItemAndUnloadAssetBundle(int m_selectectedID)
	{
		CCustmizeObject l_object = m_StoreManager.m_Store.GetObjectByID(m_selectectedID);
		CLog.Warn("Unload Assets "+ l_object);
		if(l_object.m_iEquip == 0 && !l_object.m_bIsPackage)
		{
			if(l_object.m_Mesh!=null)
			{
				l_object.m_Mesh=null;
			}
			if(l_object.m_texture!=null)
			{
				l_object.m_texture=null;
			}
			
			string path = DownloadManager.GetPathForAssetBundle(l_object.m_strAssetBundle, l_object.m_version);		
			AssetBundle l_ab = DownloadManager.getAssetBundle(path, l_object.m_version);
			if(l_ab!=null)
			{
				// The dictionary key is the bundle path joined with the version; for example, a
				// path "x" and version 2 give the key "x2".
				string strkey = (path+l_object.m_version);
				
				DownloadManager.Unload (path, l_object.m_version, true);		
				DownloadManager.RemoveObjectFromDictionary(strkey);
			}
			
		}
	}


	/// <summary>
	/// For an in-store download, this frees the bundle of the slot's previous item and then replays
	/// the change for the remembered item. If NeedToDownload now finds the bundle, the change is
	/// applied; otherwise another download is queued. For the main-menu equip state, it returns to
	/// the main menu. Other states only run the base handler.
	/// </summary>
	public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state)
	{
		base.DownloadComplete( a_state);
		switch(a_state)
		{	
		case CDownloadManager.EDownloadingStates.InStoreItem :
			// Uses the item stored by the NeedToDownload call that queued this download.
			switch(m_selectedStoreItem.m_StoreObjectType)
		{
			
			
			case CCustmizeObject.EStoreObjectType.Bat:					
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedBatGearID);
				ChangeBat(m_selectedStoreItem);					
				break;			
				
				
			case CCustmizeObject.EStoreObjectType.Hat:	
				
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedHeadGearID);
				ChangeHat(m_selectedStoreItem);					
				break;

				
				
			case CCustmizeObject.EStoreObjectType.Leg:		
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedLegID);
				ChangeTexture(m_selectedStoreItem);
				break;
				
			case CCustmizeObject.EStoreObjectType.Torso:				
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedTorsoID);
				ChangeTexture(m_selectedStoreItem);
				break;
			case CCustmizeObject.EStoreObjectType.Skin:				
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedSkinID);
				ChangeTexture(m_selectedStoreItem);		
				break;			
			case CCustmizeObject.EStoreObjectType.shoe:				
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedShoeID);
				changeShoe(m_selectedStoreItem);		
				break;			
			
			case CCustmizeObject.EStoreObjectType.Packages:				
				GetPervoiusObjectSelectedItemAndUnloadAssetBundle(m_StoreManager.m_Store.SelectedPackagesID);
				ChangeBatsman(m_selectedStoreItem);			
				break;
						
			}
		// Resets the store character for every in-store download, whichever item type was handled.
		m_GameUIManager.ResetMainStoreCharacter();
			
			break;
		case CDownloadManager.EDownloadingStates.EquipItemForMainMenu:
			GameUIManager.ReturnToMainMenu ();
			break;
		}

	}

	/// <summary>
	/// Sets the download state to InStoreItem first, so the change helpers check for the bundle
	/// before applying the item. Stadium and power-up items change nothing in the preview but still
	/// update the stat labels. A null object is only logged.
	/// </summary>
	public override void OnEachStoreItemSelected(CCustmizeObject a_object)
	{
		base.OnEachStoreItemSelected(a_object);
		if(DownloadManager!=null)
		DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.InStoreItem;
		
		if (a_object!=null)
		{
			switch(a_object.m_StoreObjectType)
			{
			case CCustmizeObject.EStoreObjectType.Bat:
				ChangeBat(a_object);
				break;
				
			case CCustmizeObject.EStoreObjectType.Hat:				
				ChangeHat(a_object);				
				break;
			
			case CCustmizeObject.EStoreObjectType.Leg:
				ChangeTexture(a_object);
				break;
			
			case CCustmizeObject.EStoreObjectType.Skin:			
				ChangeTexture(a_object);
				break;
			case CCustmizeObject.EStoreObjectType.Torso:
				ChangeTexture(a_object);
				break;
			case CCustmizeObject.EStoreObjectType.shoe:
				changeShoe(a_object);
				break;
			case CCustmizeObject.EStoreObjectType.Packages :
				ChangeBatsman(a_object);
				break;
			case CCustmizeObject.EStoreObjectType.Stadium :
				break;
			case CCustmizeObject.EStoreObjectType.Powerups :
				break;
			}
			UpdatePowerUpLabels(a_object);
		}
		else
		{
			CLog.Add("Store Object is NULL");
		}
		
	}

	/// <summary>
	/// Finds the first equipped item (m_iEquip 1) of the same type across every store list. The
	/// inner break leaves the inner loop and the found flag leaves the outer one. If no such item
	/// exists, zeros are passed on.
	/// </summary>
	public void UpdatePowerUpLabels(CCustmizeObject a_object)
	{
		float x =0;
		float y=0;
		float z=0;
		bool found=false;
		for(int i=0;i<StoreManager.m_lstOfStoreItem.Count;i++)
		{
			for(int j=0;j<StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList.Count;j++)
			{
				if(StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iEquip == 1)
				{
					if(StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_StoreObjectType == a_object.m_StoreObjectType)
					{
						x = StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iAccuracy;
						y = StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iPower;
						z = StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iTiming;
						found = true;
						break;
					}
				}
			}
			if(found)
			{
				break;
			}
		}
		
		TotalEquipedStoreValues(a_object,x,y,z);
	}
		
	
	/// <summary>
	/// Refreshes the store's currency from user data before comparing. For example, 500 coins and a
	/// cost of 300 leave 200, so the buy goes ahead; a cost of 600 gives -100, which shows the
	/// error page. A package bat opens the confirmation popup without deducting anything. Other
	/// item types deduct locally, record ownership, play the cash sound and show a popup. Currency
	/// types other than Soft and Hard do nothing.
	/// </summary>
	private void PurchaseItem (CCustmizeObject a_object)
	{
		switch(a_object.m_CurrencyType)
		{
			case CCustmizeObject.EStoreCurrencyType.Soft:
			StoreManager.m_Store.m_SoftCurrency.m_iTotalCurrency = SuperstarGameFSM.GetUserData().Coins;
			int l_iTemp = StoreManager.m_Store.m_SoftCurrency.m_iTotalCurrency - a_object.m_iCost;
			
			if(l_iTemp >= 0)
			{
				CLog.Add(" Soft currency a_object.m_bIsPackage : " +a_object.m_bIsPackage + " :: "+ a_object.m_StoreObjectType);
				if(a_object.m_bIsPackage && a_object.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Bat)
				{
					CLog.Add("opening confirmation");
					OpenBuyConfirmationPopup(a_object);
				
				}
				else if(a_object.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Gacha)
				{	
					//BUYING GACHA SCRATCHCARD
					m_StoreManager.m_Store.TotalSoftCurrency = l_iTemp;					
					sendCallForPurchase(a_object);
					CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.store_buy_button_click_cash);
					OpenGachaBoughtPopup(a_object);
					CLog.Warn("+++++++INSIDEGACHA+++++++++");
				}
				else
				{		
					//BUYING ITEM
					m_StoreManager.m_Store.TotalSoftCurrency = l_iTemp;					
					sendCallForPurchase(a_object);
					CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.store_buy_button_click_cash);
					OpenItemBoughtPopup(a_object);
				}
			}
			else
			{
				// When coins are short, the error page uses the Porker currency type if
				// CheckPorkerPurchased is true, and the Soft type otherwise.
				bool l_bTemp = CheckPorkerPurchased();
				if(l_bTemp)
				{
					ErrorMessage(CCustmizeObject.EStoreCurrencyType.Porker, true);
					
				}
				else
				{								
					ErrorMessage(CCustmizeObject.EStoreCurrencyType.Soft, true);
				}
			}
			break;
			
			// Cash follows the same steps as coins, without the gacha branch and without the
			// Porker check.
			case CCustmizeObject.EStoreCurrencyType.Hard :
			StoreManager.m_Store.HardCurrency.m_iTotalCurrency = SuperstarGameFSM.GetUserData().Cash;
			int l_iTemp2 = StoreManager.m_Store.m_HardCurrency.m_iTotalCurrency - a_object.m_iCost;
			
			if(l_iTemp2>=0)
			{
				CLog.Add(" Hard currency a_object.m_bIsPackage : " +a_object.m_bIsPackage + " :: "+ a_object.m_StoreObjectType);
				if(a_object.m_bIsPackage && a_object.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Bat)
				{
					CLog.Add("opening confirmation");
					CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.menu_button_secondary);
					OpenBuyConfirmationPopup(a_object);
				}
				else
				{
					m_StoreManager.m_Store.TotalHardCurrency = l_iTemp2;
					sendCallForPurchase(a_object);
					CGameSoundManager.GetSoundManagerInstance().PlaySound (SoundType.store_buy_button_click_cash);
					OpenItemBoughtPopup(a_object);
				}
				
			}
			else
			{
				ErrorMessage(CCustmizeObject.EStoreCurrencyType.Hard, true);
			}
		break;
		}
	}
		
		

	/// <summary>
	/// Power-ups always go to PurchaseItem, with no ownership check and no preview refresh. Other
	/// items are bought when unowned and equipped when owned, then reselected so the preview and
	/// stat bars update.
	/// </summary>
	public override void onBuyButtonClick (CCustmizeObject a_object)
	{
		base.onBuyButtonClick(a_object);
		
		if(a_object!=null)
		{	
			if(a_object.m_StoreObjectType== CCustmizeObject.EStoreObjectType.Powerups)
			{
				PurchaseItem(a_object);
			}
			else
			{
				if( a_object.m_iOwned ==0 )
				{		
					PurchaseItem(a_object);
				}
				else
				{		
					CGameFSM.GameFSM.SetEquippedItemProperty(a_object);
				}
				OnEachStoreItemSelected(a_object);
			}
		}
		else
		{
			CLog.Add("Store Object is NULL");
		}
	}
	
	/// <summary>
	/// Stores the object on the UI manager, shows the confirmation page and marks the confirmation
	/// as a package purchase.
	/// </summary>
	private void OpenBuyConfirmationPopup(CCustmizeObject a_object)
	{	
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
		GameUIManager.m_BuyPackageObject = a_object;	
		GameUIManager.ShowBuyConfirmationPage();
		GameUIManager.m_buyConfirmationType = CGameUIManager.BuyConfirmationType.Package;
		
	}
	
	/// <summary>
	/// Records ownership through the game FSM; PurchaseItem deducts the local currency before
	/// calling this.
	/// </summary>
	private void sendCallForPurchase(CCustmizeObject a_Object)
	{
		SuperstarGameFSM.SetOwnedItemProperty(a_Object);
	}
	
	/// <summary>
	/// The object and the Item confirmation type are set before the page is shown.
	/// </summary>
	private void OpenItemBoughtPopup(CCustmizeObject a_object)
	{
		CLog.Add("OpenItemBoughtPopup : ");
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
		GameUIManager.m_BuyPackageObject = a_object;
		GameUIManager.m_buyConfirmationType = CGameUIManager.BuyConfirmationType.Item;
		GameUIManager.ShowBuyConfirmationPage();
	}
	
	/// <summary>
	/// Same as the item popup, but with the Gacha confirmation type.
	/// </summary>
	private void OpenGachaBoughtPopup(CCustmizeObject a_object)
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
		GameUIManager.m_BuyPackageObject = a_object;
		GameUIManager.m_buyConfirmationType = CGameUIManager.BuyConfirmationType.Gacha;
		GameUIManager.ShowBuyConfirmationPage();
	}
	
	private void SendingCallToServer()
	{
		GameUIManager.m_NotEnoughMoneyPageCheck = CGameData.eNotEnoughMoneyType.Purchase;
		GameUIManager.ShowNotEnoughMoneyPage(false);
		GameUIManager.ABCallNotEnoughMoneyScreen();
	}
	
	/// <summary>
	/// The check type and currency are set on the UI manager before the not-enough-money page is
	/// shown.
	/// </summary>
	private void ErrorMessage(CCustmizeObject.EStoreCurrencyType a_type, bool a_ActivateCharacter = false)
	{
		GameUIManager.m_NotEnoughMoneyPageCheck = CGameData.eNotEnoughMoneyType.Error;
		GameUIManager.m_NotEnoughMoneyPageCheckCurrency = a_type;
		GameUIManager.ShowNotEnoughMoneyPage(a_ActivateCharacter);
		CLog.Add("ErrorMessage :: ABCallNotEnoughMoneyScreen calling");
		GameUIManager.ABCallNotEnoughMoneyScreen();
	}
		
	/// <summary>
	/// Returns false when the bundle for the item's path and version is already loaded. Otherwise
	/// it remembers the item, queues every non-null package member and then the item itself as
	/// texture store downloads using the item's Version, starts the download and returns true.
	/// Callers apply the change only on false; on true the change waits for DownloadComplete.
	/// </summary>
	private bool NeedToDownload(CCustmizeObject a_object)
	{
		string l_Path = DownloadManager.GetPathForAssetBundle(a_object.m_strAssetBundle, a_object.m_version);
		AssetBundle l_AB = DownloadManager.getAssetBundle (l_Path, a_object.m_version);
		if(l_AB==null)
		{
			m_selectedStoreItem = a_object;
			
			if(a_object.m_bIsPackage)
			{
				if(a_object.m_lstOfPackageItem!=null)
				{
					foreach(CCustmizeObject l_object in a_object.m_lstOfPackageItem)
					{
						if(l_object!=null)
						{
							DownloadManager.AddToDownload(l_object.m_iID, l_object.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture, a_object.Version, CDownloadedAssetBundleRef.EBundleType.StoreItem);
						}
					}
				}
			}
			DownloadManager.AddToDownload(a_object.m_iID, a_object.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture,a_object.Version, CDownloadedAssetBundleRef.EBundleType.StoreItem);
			
			DownloadManager.StartDownloadStoreItem();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only in the in-store download state is the bundle checked first; in any other state the
	/// texture change is applied at once.
	/// </summary>
	private void changeShoe(CCustmizeObject a_object)
	{
		if(DownloadManager.DownloadState == CDownloadManager.EDownloadingStates.InStoreItem)
		{
			if(NeedToDownload(a_object) == false)
			{		
				StoreManager.ChangeTexture(a_object);		
			}
		}
		
		else
		{
			StoreManager.ChangeTexture(a_object);
		}
	}
		
	/// <summary>
	/// Used for leg, torso and skin items, with the same download gating as changeShoe.
	/// </summary>
	private void ChangeTexture(CCustmizeObject a_object)
	{
		if(DownloadManager.DownloadState == CDownloadManager.EDownloadingStates.InStoreItem)
		{
			if(NeedToDownload(a_object) == false)
			{	
				StoreManager.ChangeTexture(a_object);
			}
		}
		else
		{
			StoreManager.ChangeTexture(a_object);
		}
	}
	
	
	
	/// <summary>
	/// Instantiates the bat through the store manager, gated on the download state like the texture
	/// changes.
	/// </summary>
	public override void ChangeBat(CCustmizeObject a_object)
	{
		if(DownloadManager.DownloadState == CDownloadManager.EDownloadingStates.InStoreItem)
		{
			if(NeedToDownload(a_object) == false)
			{	
				StoreManager.InstantiateBat(a_object);
			}
		}
		else
		{
			StoreManager.InstantiateBat(a_object);
		}
	}
	
	
	/// <summary>
	/// Replaces the whole batsman for package items, with the same download gating.
	/// </summary>
	public void ChangeBatsman(CCustmizeObject a_object)
	{
		CLog.Warn("Change Batsman "+ a_object.m_strAssetBundle);
		if(DownloadManager.DownloadState == CDownloadManager.EDownloadingStates.InStoreItem)
		{
			if(NeedToDownload(a_object) == false)
			{	
				StoreManager.InstantiateBatsman(a_object);
			}
		}
		else
		{
			StoreManager.InstantiateBatsman(a_object);
		}
	}

	
	/// <summary>
	/// Instantiates headgear through the store manager, with the same download gating.
	/// </summary>
	private void ChangeHat(CCustmizeObject a_object)
	{
		if(DownloadManager.DownloadState == CDownloadManager.EDownloadingStates.InStoreItem)
		{
			if(NeedToDownload(a_object) == false)
			{
				StoreManager.InstantiateHeadGear(a_object);
			}
		}
		else
		{
			StoreManager.InstantiateHeadGear(a_object);
		}
	}


	/// <summary>
	/// Closes the buy page after a successful purchase; that close returns early while downloads
	/// are still queued.
	/// </summary>
	public override void  OnPurchasecallSuccessfull(int a_iID)
	{
		base.OnPurchasecallSuccessfull(a_iID);
		CLog.Add("OnPurchasecallSuccessfull");
		CloseBuyStoreItem();
	}
	
	/// <summary>
	/// Forwards the selected category to the store manager after the base handling.
	/// </summary>
	public override void  OnStoreItemSelected(CCustmizeObject.EStoreObjectType a_Type)
	{
		base.OnStoreItemSelected(a_Type);
		StoreManager.OnStoreItemSelected(a_Type);
	}
	
	public void OnBuyConfirmationClicked()
	{
	}
	
	public void OnCloseButtonClicked ()
	{			
	}
	
	public void AssignTextToScreen(string a_TitleText , string a_DescText)
	{
	}		

	/// <summary>
	/// Leaves only once the tip-screen flag is cleared. It unloads downloads, syncs offline data,
	/// releases and hides the new store page, sets the loading page type to StoreSync and moves to
	/// the loading state.
	/// </summary>
	public void OnBackToMainMenu()
	{
		if(!TipscreenPresent)
		{
			CLog.Add("OnBackToMainMenu with no tip screen");
			DownloadManager.UnloadAllItems();
			SuperstarGameFSM.OfflineSyncData();		
			
			if(NewStorePage!=null)
			{
				NewStorePage.UnReferenceAll();
			}
			GameUIManager.HideNewStorePage();
			NewStorePage=null;		
			GameUIManager.SetInLoadingPageType (CGameUIManager.EInLoadingPageType.StoreSync);
			TransitionTo             (CGameState.StateEvents.NGUILoading);
		}
		else
		{
			CLog.Add("No return due to tip screen");
		}
		
	}
	
	
	/// <summary>
	/// True when an entry in the permanent modifier list has ID 18001 and m_iOwned of at least 1.
	/// Null entries are skipped, and an empty list gives false.
	/// </summary>
	public bool CheckPorkerPurchased()
	{
		foreach(CCustmizeObject l_object in StoreManager.m_Store.m_lstOfPermentModifierItem)
		{
			if(l_object!=null)
			{
				if(l_object.m_iID == 18001 && l_object.m_iOwned>=1)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Fetches the new store page again on each click and fills its sub-menu. The type and id
	/// arguments are not used.
	/// </summary>
	public void OnItemClicked(CCustmizeObject.EStoreObjectType a_StoreObjectType, CStoreItemType StoreItem, int m_id)
	{
		NewStorePage = (CNewStorePage) GameUIManager.GetNguiPageFromActiveListByType (CNguiPage.ENguiPageType.NewStore);
		if(NewStorePage!=null)
		{
			NewStorePage.AddSubMenuItems(StoreItem);
		}
	}

	/// <summary>
	/// Shows the buy page before selecting the item, because TotalEquipedStoreValues looks that
	/// page up to draw the stat bars.
	/// </summary>
	public void OnSubMenuItemClick(CCustmizeObject a_obj, INGUINewStoreStateCallBack a_INGUINewStoreStateCallBack)
	{
		GameUIManager.ShowBuyStorePage(a_obj, a_INGUINewStoreStateCallBack);
		OnEachStoreItemSelected(a_obj);
	}
	
	/// <summary>
	/// Does nothing while any download is queued. Otherwise it resets the selection, unloads items,
	/// hides the buy page, dresses the character in its equipped items and refreshes the user
	/// stats.
	/// </summary>
	public void CloseBuyStoreItem()
	{
		if(CheckForDownloadRunning())
		{
			return;
		}
		CLog.Add("Close Store Buy Page");
		StoreManager.ResetID();
		DownloadManager.UnloadAllItems();
		
		GameUIManager.HideBuyStorePage();	
		
		StoreManager.Store.setCharacterWithEquipItem();	
		NewStorePage.ShowUserStats();
		
		ShowCharacterAfterMiliSec();
	}

	public void ShowCharacterAfterMiliSec()
	{
		StartCoroutine(ShowMyCharacter());
	}
	
	/// <summary>
	/// Waits 0.1 seconds before resetting the store character.
	/// </summary>
	IEnumerator ShowMyCharacter()
	{
		yield return new WaitForSeconds(0.1f);
		GameUIManager.ResetMainStoreCharacter();
	}

	public void onBuyStoreItemClick(CCustmizeObject a_obj)
	{
		onBuyButtonClick(a_obj);
	}
	
	public void OnAddCoinsBtn()
	{
	}
	
	/// <summary>
	/// True when the download manager's list has at least one entry.
	/// </summary>
	public bool CheckForDownloadRunning()
	{
		CLog.Warn("DownloadManager.m_lstOfDownloadObject "+DownloadManager.m_lstOfDownloadObject.Count);
		if(DownloadManager!=null && DownloadManager.m_lstOfDownloadObject!=null && DownloadManager.m_lstOfDownloadObject.Count>0)
		{
			return true;
		}
		return false;
	}
	
	public void OnAddCashBtn()
	{
		CLog.Add("CCS Add Cash");
		GameUIManager.ShowInAppPurchasePage();		
	}
	
	public void OnBackToStorePage()
	{
		CloseBuyStoreItem();
	}

	/// <summary>
	/// Goes through onBuyButtonClick, which equips owned items and buys unowned ones.
	/// </summary>
	public void OnEquipSelectedItem(CCustmizeObject m_obj)
	{
		onBuyButtonClick(m_obj);
	}

	/// <summary>
	/// Instantiates the confirmation screen prefab under the UI panel, at the same position and
	/// scale as the store screen.
	/// </summary>
	public void onItemBought()
	{
		m_charactercustomScreen = (GameObject) (GameObject.Instantiate(Resources.Load("PageHandlers/BuyConfirmationScreen")));
		m_charactercustomScreen.transform.parent =  GameUIManager.m_UiPanelTransform;
		
		m_charactercustomScreen.transform.localPosition = new Vector3(0.0f,0.0f,-100.0f);	
		m_charactercustomScreen.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
	}
	
	/// <summary>
	/// Recomputes the equipped totals, then subtracts the equipped item of the same type to get the
	/// totals without this slot. For example, a total accuracy of 30 with an equipped bat of
	/// accuracy 8 gives 22. There is no break here, so the last match wins. The slot's own values
	/// and the remainder are passed to the buy page's bars; if that page is absent, this only logs.
	/// </summary>
	public void TotalEquipedStoreValues(CCustmizeObject a_object , float actualEquippedAccuracy , float actualEquippedPower , float actualEquippedTiming)
	{
		StoreManager.Store.GetValueOfAllEquippedItems();
		CLog.Add ("ShowUserStats : "+StoreManager.EquippedItemPowerValue + " :: "+ StoreManager.EquippedItemAccurcyValue + " :: "+StoreManager.EquippedItemTimingValue);
		
		float l_fAccuracy = 0;
		float l_fPower = 0;
		float l_fTiming= 0;
		for(int i=0;i<StoreManager.m_lstOfStoreItem.Count;i++)
		{
			for(int j=0;j<StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList.Count;j++)
			{
				if(StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iEquip == 1)
				{
					if(StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_StoreObjectType == a_object.m_StoreObjectType)
					{
						l_fAccuracy = StoreManager.EquippedItemAccurcyValue - StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iAccuracy;
						l_fPower = StoreManager.EquippedItemPowerValue- StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iPower;
						l_fTiming = StoreManager.EquippedItemTimingValue- StoreManager.m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iTiming;
					}
				}
			}
		}
		CLog.Warn ("Total equiped accuracy after purchasing current item : "+ l_fAccuracy + " :: "+ l_fPower + " :: "+ l_fTiming);
		
		CBuyStoreItem l_BuyStoreItem = (CBuyStoreItem) GameUIManager.GetNguiPageFromActiveListByType (CNguiPage.ENguiPageType.BuyStoreItem);
		
		if(l_BuyStoreItem!=null)
		{
			l_BuyStoreItem.ShowDifferenceInBars(actualEquippedAccuracy , actualEquippedPower , actualEquippedTiming , l_fAccuracy , l_fPower , l_fTiming);
		}
		else
		{
			CLog.Warn("Buy store Item page is Null");
		}
	}

	/// <summary>
	/// Closes one layer per press, checked in priority order: error popup, additive scene, tutorial
	/// block, in-app loader, in-app purchase, not-enough-money page, buy confirmation, buy page,
	/// new store, old store. If none of these is open, it returns to the main menu.
	/// </summary>
	public override void DeviceBackButtonPressed()
	{		
		base.DeviceBackButtonPressed();						
		CLog.Add("DeviceBackButtonPressed from store: ");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp) != null)
		{
			SuperstarGameFSM.ErrorPopupOk();
			CLog.Add("Yes ErrorPopUp");
			return;
		}
		CLog.Add("No Errorpopup screen");
		
		bool l_bSceneClosed = CloseAdditiveScene();
		if(l_bSceneClosed)
		{
			return;
		}
		CLog.Add("No additive sceeen found");
		CLog.Add("No TipScreen screen");
		
		// During the store tutorial, or right after a tutorial purchase, the back press is
		// ignored.
		if(CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial || CGameData.JustPurchasedInTutorial)
		{
			CLog.Add("Yes StoreTutorial screen");
			return;
		}
		CLog.Add("No StoreTutorial screen");
		
		// The back press is ignored while the in-app loader is showing.
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader) != null)
		{
			CLog.Add("yes InAppLoader");
			return;
		}
		CLog.Add("InAppLoader");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase) != null)
		{
			CLog.Add("yes InAppPurchase screen");
			GameUIManager.HideInAppPurchasePage();
			return;
		}
		CLog.Add("No InAppPurchase screen");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NotEnoughMoneyScreen) != null)
		{
			CLog.Add("Yes NotEnoughMoneyScreen");
			GameUIManager.HideNotEnoughMoneyPage();
			return;
		}
		CLog.Add("No NotEnoughMoneyScreen");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.BuyConfirmationScreen) != null)
		{
			CLog.Add("Yes BuyConfirmationScreen");
			GameUIManager.HideBuyConfirmationPage();
			return;
		}
		CLog.Add("No BuyConfirmationScreen");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.BuyStoreItem) != null)
		{
			CLog.Add("Yes BuyStoreItem");
			OnBackToStorePage();
			return;
		}
		CLog.Add("No BuyStoreItem screen");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NewStore) != null)
		{
			CLog.Add("Yes NewStore");
			OnBackToMainMenu();
			return;
		}
		CLog.Add("No BuyStoreItem NewStore");
		
		if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Store) != null)
		{
			CLog.Add("Yes Store");
			OnBackButtonClick();
			return;
		}
		
		OnBackToMainMenu();
	}
	
	public void StoreTipHideCallBack()
	{
	}

	/// <summary>
	/// The new store page is assumed active; if it is missing this throws. The buy item page may
	/// be closed.
	/// </summary>
	public override void FillUpdatedCoinsCashData()
	{
		base.FillUpdatedCoinsCashData();
		CUserData l_userData = CGameFSM.GameFSM.GetUserData();
		// The values are converted to strings once and shared by both pages.
		string l_strCashValue = l_userData.Cash.ToString();
		string l_strCoinsValue = l_userData.Coins.ToString();

		CNewStorePage l_CNewStorePage =	(CNewStorePage) GameUIManager.GetNguiPageFromActiveListByType (CNguiPage.ENguiPageType.NewStore);
		l_CNewStorePage.ShowUpdatedCashCoinsValue(l_strCashValue , l_strCoinsValue);
		
		CBuyStoreItem l_CBuyStoreItem =	(CBuyStoreItem) GameUIManager.GetNguiPageFromActiveListByType (CNguiPage.ENguiPageType.BuyStoreItem);			
		if(l_CBuyStoreItem!=null)
		{
			l_CBuyStoreItem.ShowUpdatedCashCoinsValue(l_strCashValue , l_strCoinsValue);
		}
	}

	/// <summary>
	/// Logs only package objects of type Packages. The parameter key is the type name and the value
	/// is the item name, both uppercased with spaces replaced by underscores; for example, the type
	/// Packages becomes "PACKAGES". The event is sent only on Android.
	/// </summary>
	public void SetFlurryEventForPackageBuyClick(CCustmizeObject a_obj , bool a_BuyClicked = true)
	{
		string l_strStoreObjectType = LORROTEC.CUtility.GetReplaceSpacesWithUnderScore(a_obj.m_StoreObjectType.ToString()).ToUpper();
		string l_strStoreObjectName = LORROTEC.CUtility.GetReplaceSpacesWithUnderScore(a_obj.StoreObjectName.ToString()).ToUpper();
		string l_strItemClicked = string.Empty;
		if(a_obj.m_bIsPackage && a_obj.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Packages)
		{
			if(a_BuyClicked)
			{
				l_strItemClicked = CGameData.s_eFlurryEvent.STORE_MAPPED_PACKAGE_BUY.ToString();
			}
			else
			{
				l_strItemClicked = CGameData.s_eFlurryEvent.STORE_MAPPED_PACKAGE_BACK.ToString();
			}
			
			CLog.Add("FLURRY EVENT : "+l_strItemClicked +" : "+ l_strStoreObjectType + " Item Name : "+ l_strStoreObjectName);
			Dictionary<string , string> l_eventParams = new Dictionary<string , string>();
			l_eventParams.Add(l_strStoreObjectType , l_strStoreObjectName);
			if(CPlatform.GetAndroidPlatform())
			{
				#region flurry event
				IXVANIAFlurryAnalyticsManager.SendMappedLogEvent(l_strItemClicked, l_eventParams , true , false);
				#endregion
				l_eventParams.Clear();
				l_eventParams = null;
			}
		}

		
	}
	
	/// <summary>
	/// Same analytics event as the package version, but for any item type, choosing the buy or back
	/// event from the flag.
	/// </summary>
	public void SetFlurryEventForBuyClick(CCustmizeObject a_obj , bool a_BuyClicked = true)
	{
		
		string l_strStoreObjectType = LORROTEC.CUtility.GetReplaceSpacesWithUnderScore(a_obj.m_StoreObjectType.ToString()).ToUpper();
		string l_strStoreObjectName = LORROTEC.CUtility.GetReplaceSpacesWithUnderScore(a_obj.StoreObjectName.ToString()).ToUpper();
		
		string l_strItemClicked = string.Empty;
		
		if(a_BuyClicked)
		{
			l_strItemClicked = CGameData.s_eFlurryEvent.STORE_MAPPED_ITEM_BUY.ToString();
		}
		else
		{
			l_strItemClicked = CGameData.s_eFlurryEvent.STORE_MAPPED_ITEM_BACK.ToString();
		}
		CLog.Add("FLURRY EVENT : "+l_strItemClicked +" : "+ l_strStoreObjectType + " Item Name : "+ l_strStoreObjectName);
		Dictionary<string , string> l_eventParams = new Dictionary<string , string>();
		l_eventParams.Add(l_strStoreObjectType , l_strStoreObjectName);
		
		if(CPlatform.GetAndroidPlatform())
		{
			#region flurry event
			IXVANIAFlurryAnalyticsManager.SendMappedLogEvent(l_strItemClicked, l_eventParams , true , false);
			#endregion
			l_eventParams.Clear();
			l_eventParams = null;
		}
	}
}
