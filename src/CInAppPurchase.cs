/*
 * Builds the store page's scrolling list. On Start, the game's payment type decides between SMS
 * billing entries and store products, and the redeem and help objects are shown only in SMS mode.
 * Each entry is a clone of the m_item template placed under RootGrid. Each clone is given its
 * index and a back-reference to this page. Clicks come back through OnItemClicked or
 * OnSmsItemClicked, which use that index or product id to reach the CInAppManager data.
 * m_AppManager is fetched from CGameManager on first use.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class CInAppPurchase : CNguiPage 
{
    public UIGrid RootGrid;
    public List<CInAppItem> m_InAppItemList;
    public UIDraggablePanel m_draggablePanel;
    public CInAppItem m_item;
    public GameObject m_redeem;
    public UILabel m_Lblredeem;
    public GameObject m_help;

    /// <summary>
    /// Set in Start. OnRedeemClicked and OnSmsItemClicked read it, so they depend on Start having
    /// run first.
    /// </summary>
    private CGameFSM m_currentGameFSM;
    
    /// <summary>
    /// Fetched on demand. OnSmsItemClicked reads it without fetching, so it relies on
    /// AddSmsBillingItems having already set it.
    /// </summary>
    CInAppManager m_AppManager;


	// Use this for initialization
	void Start () 
    {
        m_currentGameFSM = CGameFSM.GameFSM;

        if (m_currentGameFSM.m_paymenttype == CGameFSM.PaymentType.SmsBilling)
        {
            NGUITools.SetActive(m_redeem, true);
            NGUITools.SetActive(m_help, true);
            AddSmsBillingItems();
        }
        else
        {
            NGUITools.SetActive(m_redeem, false);
            NGUITools.SetActive(m_help, false);
            AddInAppItems();
        }

    }
	
	// Update is called once per frame
    void Update(){ }

    public void OnBackButtonClicked()
    {
        CLog.Add("OnBackButtonClicked");
        GameUIManager.HideInAppPurchasePage();
    }

    public void RemoveInAppItems()
    {
        if (RootGrid != null)
        {
            // The loop runs from the last child down because DestroyImmediate removes a child at
            // once. That shifts the indices of later children and lowers childCount, so a forward
            // loop would skip entries.
            int scrollableCounts = RootGrid.transform.childCount;
            for (int i = scrollableCounts - 1; i >= 0; i--)
            {
                Transform scrollableWidget = RootGrid.transform.GetChild(i);
                DestroyImmediate(scrollableWidget.gameObject);

                // Asks the grid to lay out its remaining children again on its next update.
                RootGrid.repositionNow = true;
            }
        }
    }
    static Dictionary<string, int> dh = new Dictionary<string, int>();

    public void AddInAppItems()
    {
        if (m_AppManager == null)
        {
            m_AppManager = CGameManager.GetInstance<CInAppManager>();
        }

        // Replaced by the product count when the manager exists. If there is no manager, no
        // entries are built at all.
        int count = 1;

        if (m_AppManager != null)
        {
            CLog.Add("############################################## " + m_AppManager.ProductID.Count);

            // This loop only logs the product data. It builds nothing.
            foreach (var v in m_AppManager.ProductID)
            {
                CLog.Add("############################################## cash " + v.m_strCash);
                CLog.Add("############################################## Description " + v.m_strDescription);
                CLog.Add("############################################## Price " + v.m_strPrice);
                CLog.Add("############################################## ID " + v.m_strProductId);
            }

            count = m_AppManager.ProductID.Count;

            // Old entries are cleared first, so rebuilding the list does not duplicate them.
            RemoveInAppItems();

            CLog.Add("Count ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ " + count);
            for (int i = 0; i < count; ++i)
			{
                // NGUITools.AddChild instantiates the template under the grid. If the clone has no
                // CInAppItem component, the entry is left without data and is not added to the
                // list.
                CInAppItem inAppItem = NGUITools.AddChild(RootGrid.gameObject, m_item.gameObject).GetComponent<CInAppItem>();

                if (inAppItem != null)
                {
                    inAppItem.m_inAppPurchase = this;
                    // The index into ProductID. OnItemClicked receives it back along with the
                    // product id.
                    inAppItem.m_id = i;

                    CLog.Add("Title ############################################## " + m_AppManager.ProductID[i].m_strTitle);
                    CLog.Add("Des ############################################## " + m_AppManager.ProductID[i].m_strDescription);

                    inAppItem.m_label.text = m_AppManager.ProductID[i].m_strDescription;
                    inAppItem.m_labelmulti.text = "X " + m_AppManager.ProductID[i].GameCash;

                    inAppItem.m_btnname.text = m_AppManager.ProductID[i].Price; ;

                    // Product ids 90001 to 90006 each get a fixed icon. 90001 gets an empty bonus
                    // label, and the others show the product's Bonus followed by "% BONUS", for
                    // example 20 gives "20% BONUS". Any other id keeps the template's icon and
                    // bonus text.
                    switch (m_AppManager.ProductID[i].m_strProductId)
                    {
                        case "90001":
                        inAppItem.m_icon.spriteName = "x100_icon";
                        inAppItem.m_lblBonus.text = string.Empty;
                        break;

                    case "90002":
                        inAppItem.m_icon.spriteName = "x220_icon";
                        inAppItem.m_lblBonus.text = m_AppManager.ProductID[i].Bonus + "% BONUS";
                        break;

                    case "90003":
                        inAppItem.m_icon.spriteName = "x600_icon";
                        inAppItem.m_lblBonus.text = m_AppManager.ProductID[i].Bonus + "% BONUS";
                        break;

                    case "90004":
                        inAppItem.m_icon.spriteName = "x1300_icon";
                        inAppItem.m_lblBonus.text = m_AppManager.ProductID[i].Bonus + "% BONUS";
                        break;

                    case "90005":
                        inAppItem.m_icon.spriteName = "x3500_icon";
                         inAppItem.m_lblBonus.text = m_AppManager.ProductID[i].Bonus + "% BONUS";
                        break;

                    case "90006":
                        inAppItem.m_icon.spriteName = "x7500_icon";
                        inAppItem.m_lblBonus.text = m_AppManager.ProductID[i].Bonus + "% BONUS";
                        break;
                    }
                    
                    
                    // These fields feed DisplayData, which rewrites m_label and m_btnname from
                    // them. Product "90000" gets placeholder text there instead.
                    inAppItem.m_strData = m_AppManager.ProductID[i].m_strDescription;
                    inAppItem.m_ProductId = m_AppManager.ProductID[i].ProductId;
                    inAppItem.m_Price = m_AppManager.ProductID[i].Price;

                    CLog.Add("############################################## " + m_AppManager.ProductID.Count);
                    
                    inAppItem.DisplayData();

                    // Only store entries are added to m_InAppItemList. SMS entries are not.
                    m_InAppItemList.Add(inAppItem);
                }
            }

            ResetDraggablePanels();

            CLog.Add("Count ^^^^^^^^^^^^^^^^^^^^^^^^^^^^^^ " + count);
        }
    }
    
    public void ResetDraggablePanels()
    {
        // Scrolls back to the start and refreshes the scrollbars. disableDragIfFits stops dragging
        // when all entries fit inside the panel.
        m_draggablePanel.ResetPosition();

        RootGrid.repositionNow = true;

        m_draggablePanel.UpdateScrollbars(true);
        m_draggablePanel.disableDragIfFits = true;
    }

    public void OnItemClicked(int a_id,string a_strProductID)
    {
        if (m_AppManager == null)
        {
            m_AppManager = CGameManager.GetInstance<CInAppManager>();
        }

        CLog.Add("From in app purchase : "+a_id +"Product ID : "+a_strProductID);
        
        if (m_AppManager != null)
        {
            // Product "90000" buys the reserved Google Play test product id instead of a real
            // product, with no payload.
            if (a_strProductID == "90000")
            {
                m_AppManager.purchaseProduct("android.test.purchased");
            }
            else
            {
                m_AppManager.purchaseProduct(a_strProductID, "payload that gets stored and returned");
            }
        }
    }

    public void OnRedeemClicked()
    {
        
        // The analytics event is logged before the redeem is passed on to the current game state.
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_INAPP_CODE.ToString());

        m_currentGameFSM.m_currentState.OnRedeem();
    }

    public void OnSmsItemClicked(int a_id)
    {
        CLog.Add("sms list id : " + a_id);

        // a_id indexes m_SmsBillingData in the same order AddSmsBillingItems built the entries.
        // The id, price and diamond count are passed on to the current game state as strings.
        string id = m_AppManager.m_SmsBillingData[a_id].m_id.ToString();
        string money = m_AppManager.m_SmsBillingData[a_id].m_inr.ToString();
        string diamonds = m_AppManager.m_SmsBillingData[a_id].m_diamondballs.ToString();
        
        m_currentGameFSM.m_currentState.OnSmsItemClicked(id, money, diamonds);
    }

    public void AddSmsBillingItems()
    {
        // Old entries are cleared before the manager is looked up, so the grid is emptied even
        // before any new SMS entries are built.
        RemoveInAppItems();

        if (m_AppManager == null)
        {
            m_AppManager = CGameManager.GetInstance<CInAppManager>();
        }

        for (int i = 0; i < m_AppManager.m_SmsBillingData.Count; ++i)
        {
            
            CInAppItem inAppItem = NGUITools.AddChild(RootGrid.gameObject, m_item.gameObject).GetComponent<CInAppItem>();
                                   
            if (inAppItem != null)
            {
                inAppItem.m_inAppPurchase = this;
                inAppItem.m_ProductId = m_AppManager.m_SmsBillingData[i].m_id.ToString();
                inAppItem.m_id = i;

                inAppItem.m_label.text = m_AppManager.m_SmsBillingData[i].m_itemname;
                inAppItem.m_labelmulti.text = "X " + m_AppManager.m_SmsBillingData[i].m_diamondballs;
                // The diamond ball count fills the multiplier label and the price is shown with an
                // "RS." prefix. For example, m_inr 10 shows "RS.10".
                inAppItem.m_btnname.text = "RS." + m_AppManager.m_SmsBillingData[i].m_inr;

                // A discount of 0 or less blanks the bonus label, so the template's placeholder
                // text is not shown.
                if (m_AppManager.m_SmsBillingData[i].m_discount > 0)
                {
                inAppItem.m_lblBonus.text = m_AppManager.m_SmsBillingData[i].m_discount + "% BONUS"; 
                }
                else
                {
                   inAppItem.m_lblBonus.text = string.Empty;
                }

                // SMS entries take their icon name from the billing data, unlike the store path,
                // which maps product ids to icons.
                inAppItem.m_icon.spriteName = m_AppManager.m_SmsBillingData[i].m_spritename;
            }
        }
                
        ResetDraggablePanels();
    }

    public void OnSmsHelpClicked()
    {
        // The message kind is set before the page is shown, so the help page can read it.
        GameUIManager.m_SmsPermissionMessage = CGameUIManager.ESmsPermissionMessage.Help;
        GameUIManager.ShowSmsHelpPage();
    }
}
