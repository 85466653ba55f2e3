/*
 * Shows the step after a store purchase. OnStart reads the shared
 * GameUIManager.m_BuyPackageObject, picks its icon and text, and turns on the labels and buttons
 * for its store type. A Bat that belongs to a package gets a package prompt with package buttons.
 * Every other case gets a success message with a continue button. The button handlers log
 * analytics, clear the labels, close through m_INGUIBuyConfirmationCallBack when it is set or
 * through the UI manager otherwise, and then let the store tutorial move on. m_BuyPackageObject
 * must be set before the page starts and must stay set until its buttons are used.
 */
using UnityEngine;

using System;
using LORROTEC;
using System.Collections.Generic;

public class CBuyConfirmationPage : CNguiPage 
{
    /// <summary>
    /// When set, every close path hands control to this receiver instead of hiding the page through
    /// m_GMgr.
    /// </summary>
    public INGUIBuyConfirmationCallBack m_INGUIBuyConfirmationCallBack;
	CGameUIManager m_GMgr;
	public UILabel TitleLbl;
    public UILabel DescLbl;
    public UILabel purchaseitem;
	public UILabel packagedscrpLabel;
    public UISprite m_itemIcon;
    public UISprite m_panelIcon;
    public GameObject m_packageButtons;
    public GameObject m_continueButton;
    CGameSoundManager soundMgr;

    protected override void OnStart()
    {
        base.OnStart();
		
		// The manager is fetched once here and reused by the close paths below.
		if(m_GMgr == null)
			m_GMgr = CGameManager.GetInstance<CGameUIManager>();
		
        //We have restructured icon names in cvs . Now we will not concatenate anything with a storeobject name to find iconname
        //anything instead we will check with m_strIconImage field to get actual icon name for bat/item/mystery box.
        m_itemIcon.atlas = GameUIManager.m_BuyPackageObject.m_Atlas;
        // The last 8 characters of the icon name are cut off to form the sprite name, so a
        // 12-character name keeps only its first 4 characters. A name shorter than 8 characters
        // makes Remove throw.
        m_itemIcon.spriteName = GameUIManager.m_BuyPackageObject.m_strIconImage.Remove(GameUIManager.m_BuyPackageObject.m_strIconImage.Length - 8);
        m_itemIcon.MakePixelPerfect();

        // A mystery box shows the object it gave, looked up by GameUIManager.m_extraid, rather
        // than the box itself.
        if (GameUIManager.m_BuyPackageObject.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Gacha)
        {
            CStoreManager oStoreMgr = CGameManager.GetInstance<CStoreManager>();
            if (oStoreMgr != null)
            {
                CCustmizeObject oStoreObject = oStoreMgr.Store.GetObjectByID(GameUIManager.m_extraid);
                purchaseitem.text = oStoreObject.m_strName;

                // The won object's atlas is taken from the open store page's list, using the first
                // entry whose type matches. If the store page is not open, the icon keeps the
                // atlas and sprite already set from the box.
                CNewStorePage oStorePage = (CNewStorePage)GameUIManager.GetNguiPageFromActiveListByType(ENguiPageType.NewStore);
                if (oStorePage != null && oStorePage.m_lstOfIconAtlas != null)
                {
                    foreach (CStoreIconAtlas _atlas in oStorePage.m_lstOfIconAtlas)
                    {
                        if (_atlas != null && _atlas.m_ObjectType == oStoreObject.m_StoreObjectType)
                        {
                            oStoreObject.m_Atlas = _atlas.m_Atlas;
                            break;
                        }
                    }
                    // If no list entry matches, the object's m_Atlas keeps whatever value it held
                    // before, and that value is used here.
                    m_itemIcon.atlas = oStoreObject.m_Atlas;
                    m_itemIcon.spriteName = oStoreObject.m_strIconImage.Remove(oStoreObject.m_strIconImage.Length - 8);
                    m_itemIcon.MakePixelPerfect();                       
                }
            }              
        }
        else
        {
            // Non-box types keep the atlas assigned above and re-apply the same trimmed sprite
            // name.
            m_itemIcon.spriteName = GameUIManager.m_BuyPackageObject.m_strIconImage.Remove(GameUIManager.m_BuyPackageObject.m_strIconImage.Length - 8);
            m_itemIcon.MakePixelPerfect();
        }

        //Default vaule of this components will be false. Should be set to true from the switch case.
        NGUITools.SetActive(purchaseitem.gameObject , false);
        NGUITools.SetActive(DescLbl.gameObject , false);
        NGUITools.SetActive(m_itemIcon.gameObject , false);
        NGUITools.SetActive(m_panelIcon.gameObject , false);

        // The store type decides the title, the message and which button set is visible. In every
        // branch exactly one of m_continueButton and m_packageButtons ends up active.
        switch (GameUIManager.m_BuyPackageObject.m_StoreObjectType)
        {
            case CCustmizeObject.EStoreObjectType.Bat:
                {
                    if (GameUIManager.m_BuyPackageObject.m_bIsPackage)
                    {
                        // The package prompt goes to packagedscrpLabel rather than DescLbl, and
                        // both icons stay hidden.
                        AssignTextToScreenPackage("Confirmation", "This item is part of a" + GameUIManager.m_packageName + " Package, \n\nBuy the Character Package?");
						NGUITools.SetActive(purchaseitem.gameObject , false);
			            NGUITools.SetActive(DescLbl.gameObject , false);
						NGUITools.SetActive(packagedscrpLabel.gameObject , true);
			            NGUITools.SetActive(m_itemIcon.gameObject , false);
			            NGUITools.SetActive(m_panelIcon.gameObject , false);
						NGUITools.SetActive(m_continueButton.gameObject , false);
						NGUITools.SetActive(m_packageButtons.gameObject , true);						
						 
                    }
                    else
                    {
                        // The title is left empty; the item name appears in purchaseitem next to
                        // this message.
                        AssignTextToScreen(string.Empty, "You have successfully purchased ");
						NGUITools.SetActive(purchaseitem.gameObject , true);
						NGUITools.SetActive(packagedscrpLabel.gameObject , false);
			            NGUITools.SetActive(DescLbl.gameObject , true);
			            NGUITools.SetActive(m_itemIcon.gameObject , true);
			            NGUITools.SetActive(m_panelIcon.gameObject , true);
                        purchaseitem.text = GameUIManager.m_BuyPackageObject.m_strName;
						NGUITools.SetActive(m_continueButton.gameObject , true);
						NGUITools.SetActive(m_packageButtons.gameObject , false);
						 
                    }
                }
                break;
            case CCustmizeObject.EStoreObjectType.Gacha:
                {
                    // purchaseitem already holds the won object's name from the lookup above, so
                    // this branch does not set it.
                    AssignTextToScreen("Mystery Box", "You have successfully obtained ");
                    NGUITools.SetActive(purchaseitem.gameObject , true);
					NGUITools.SetActive(packagedscrpLabel.gameObject , false);
					NGUITools.SetActive(DescLbl.gameObject , true);
                    NGUITools.SetActive(m_itemIcon.gameObject , true);
                    NGUITools.SetActive(m_panelIcon.gameObject , true);
					NGUITools.SetActive(m_continueButton.gameObject , true);
					NGUITools.SetActive(m_packageButtons.gameObject , false);
					 
                }
                break;
            default:
                {
                    AssignTextToScreen(string.Empty, "You have successfully purchased ");
                    // The same objects are switched again with NGUITools.SetActive below, which
                    // leaves them in the same on/off state.
                    purchaseitem.gameObject.active = true;
					packagedscrpLabel.gameObject.active = false;
                    DescLbl.gameObject.active = true;
                    purchaseitem.text = GameUIManager.m_BuyPackageObject.m_strName;
                    
                    NGUITools.SetActive(purchaseitem.gameObject , true);
					NGUITools.SetActive(packagedscrpLabel.gameObject , false);
					NGUITools.SetActive(DescLbl.gameObject , true);
                    NGUITools.SetActive(m_itemIcon.gameObject , true);
                    NGUITools.SetActive(m_panelIcon.gameObject , true);
					NGUITools.SetActive(m_continueButton.gameObject , true);
					NGUITools.SetActive(m_packageButtons.gameObject , false);
					
                }
                break;
        }

        ///For first time user TS3_BU-94: Change in Tutorial for TS3
        ///After successfull buy of Item, tutorial get complete
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial &&
            GameUIManager.m_BuyPackageObject.m_iID == 9004)
        {
            // The flag is raised before the status changes, and SetTutorialLocalValues runs only
            // after both values are set. This happens only for the item with ID 9004 during the
            // store tutorial.
            CGameData.JustPurchasedInTutorial = true;
            
            //Completed the tutorial!!!!!!!!!
            CGameData.TutorialStatus = CGameData.eTutorialStatus.Completed;

            GameUIManager.SetTutorialLocalValues();
        }
       
    }
 
    /// <summary>
    /// Cancel path: logs the package event with a_BuyClicked false, then runs the same close
    /// sequence as CloseScreen.
    /// </summary>
    public void OnCloseButtonClicked()
    {
        SetFlurryEventForBuyClick(GameUIManager.m_BuyPackageObject, false);
        if (m_INGUIBuyConfirmationCallBack != null)
        {
            // Labels are cleared before the receiver or manager takes over, so their text does not
            // carry into the next showing.
            ClearScreen();
            m_INGUIBuyConfirmationCallBack.OnCloseButtonClicked();
        }
        else
        {
            ClearScreen();
            m_GMgr.HideBuyConfirmationPage();
        }

        //If this cancle button is in store tutorial mode.
        //we should show the next tutorial screen which is store purchase tutorial.
        GameUIManager.OnStoreTutorialBuyConfClosed();
    }

    //close the screen with fire button on T3
    public void CloseScreen()
    {
        // Same close sequence as the cancel button but without analytics. OnBuyConfirmationClicked
        // calls it after sending the purchase request.
        if (m_INGUIBuyConfirmationCallBack != null)
        {
            ClearScreen();
            m_INGUIBuyConfirmationCallBack.OnCloseButtonClicked();
        }
        else
        {
            ClearScreen();
            m_GMgr.HideBuyConfirmationPage();
        }

        //If this cancle button is in store tutorial mode.
        //we should show the next tutorial screen which is store purchase tutorial.
        GameUIManager.OnStoreTutorialBuyConfClosed();
    }
    
	/// <summary>
	/// Only the title and description are cleared; purchaseitem and packagedscrpLabel keep their
	/// text.
	/// </summary>
	private void ClearScreen()
	{	
        TitleLbl.text = "";
		DescLbl.text = "";
    }
	
	/// <summary>
	/// Shares TitleLbl with AssignTextToScreen but writes the message to packagedscrpLabel instead
	/// of DescLbl.
	/// </summary>
	public void AssignTextToScreenPackage(string a_TitleText , string a_DescText)
	{
		if(m_INGUIBuyConfirmationCallBack != null)
        {
        }
		TitleLbl.text = a_TitleText;
		packagedscrpLabel.text = a_DescText;
		
		
    }
	public void AssignTextToScreen(string a_TitleText , string a_DescText)
    {
        if (m_INGUIBuyConfirmationCallBack != null)
        {
        }
        TitleLbl.text = a_TitleText;
		DescLbl.text = a_DescText;
    }	
		

    /// <summary>
    /// The analytics event is built while m_BuyPackageObject still holds the chosen item. The
    /// manager is then told to buy, the page closes and the cash sound plays.
    /// </summary>
    public void OnBuyConfirmationClicked()
    {
        SetFlurryEventForBuyClick(GameUIManager.m_BuyPackageObject, true);
        m_GMgr.BuyConfirmationClicked();
        CloseScreen();
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.store_buy_button_click_cash);
    }

    public void OnContinueButtonClicked()
    {
        // The success-closed event is logged before any closing happens.
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_PURCHASE_SUCCESS_CLOSED.ToString(), true, false);
        if (m_INGUIBuyConfirmationCallBack != null)
        {
            ClearScreen();
            m_INGUIBuyConfirmationCallBack.OnCloseButtonClicked();
        }
        else
        {
            ClearScreen();
            m_GMgr.HideBuyConfirmationPage();
        }

        //If this cancle button is in store tutorial mode.
        //we should show the next tutorial screen which is store purchase tutorial.
        GameUIManager.OnStoreTutorialBuyConfClosed();

        // After a power-up purchase, the open BuyStoreItem page, if there is one, refreshes its
        // window.
        if(GameUIManager.m_BuyPackageObject.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Powerups)
        {
            CBuyStoreItem tempObject = (CBuyStoreItem)GameUIManager.GetNguiPageFromActiveListByType(ENguiPageType.BuyStoreItem);
            if (tempObject != null)
            {
                tempObject.SetPowerOrItemWindowOrMystryBoxWindowOrCoinMultiplier();
            }
        }
        
    }

    /// <summary>
    /// Sends an analytics event only for Bat objects that are packages; any other object produces
    /// nothing. The type and name are upper-cased, with spaces replaced by underscores, and sent as
    /// a single key-value pair.
    /// </summary>
    private void SetFlurryEventForBuyClick(CCustmizeObject a_obj, bool a_BuyClicked = true)
    {
        string _eventName = string.Empty;
        if (a_obj.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Bat && a_obj.m_bIsPackage)
        {
            string _ObjType = LORROTEC.CUtility.GetReplaceSpacesWithUnderScore(a_obj.m_StoreObjectType.ToString()).ToUpper();
            string _Name = LORROTEC.CUtility.GetReplaceSpacesWithUnderScore(a_obj.StoreObjectName.ToString()).ToUpper();
            LORROTEC.CLog.Warn(" Package : " + a_obj.m_bIsPackage);
            // Both branches pick the same event name, so a_BuyClicked does not change the event
            // that is sent.
            if (a_BuyClicked)
            {
                _eventName = CGameData.s_eFlurryEvent.STORE_MAPPED_PACKAGE_BAT_BACK.ToString();
            }
            else
            {
                //STORE_MAPPED_PACKAGE_BACK
                _eventName = CGameData.s_eFlurryEvent.STORE_MAPPED_PACKAGE_BAT_BACK.ToString();
            }

            LORROTEC.CLog.Add("FLURRY EVENT : " + _eventName + " : " + _ObjType + " Item Name : " + _Name);

            Dictionary<string, string> objFlurryParam = new Dictionary<string, string>();
            objFlurryParam.Add(_ObjType, _Name);

            // The mapped event is sent only on Android; on other platforms the dictionary is built
            // and dropped.
            if (LORROTEC.CPlatform.GetAndroidPlatform())
            {
                IXVANIAFlurryAnalyticsManager.SendMappedLogEvent(_eventName, objFlurryParam, true, false);
                objFlurryParam.Clear();
                objFlurryParam = null;
            }
        }
    }
}
