using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Buys diamond balls with real money through the Google billing plugin. The offers come from the
/// server (GetCash → AddIntoProductIDList), the page buys with purchaseProduct, and the plugin's
/// events go to the current state (CMatchState implements IInAppEventListener) and back here. A
/// paid purchase grants nothing by itself: its receipt is sent to the server
/// (CNetworkManager.SetTransactionRequest), and the server's answer for it
/// (ServerInAppResponseDataCallback) adds the product's diamond balls and consumes the purchase.
/// Also holds the SMS billing price list (inspector data).
/// </summary>
public class CInAppManager : CSuperstarGameManager
{
    /// <summary>
    /// Products shown on the in-app page, in server order.
    /// </summary>
    public List<CInAppProduct> ProductID = new List<CInAppProduct>();

    /// <summary>
    /// The server's offers as received.
    /// </summary>
    public List<CServerInAppResponseData> m_listOfServerInAppResponseData = new List<CServerInAppResponseData>();

    /// <summary>
    /// SMS (operator) billing products, inspector data.
    /// </summary>
    public List<CSmsBillingData> m_SmsBillingData = new List<CSmsBillingData>();

    /// <summary>
    /// Public key of the game's billing account, inspector data.
    /// </summary>
    public string m_strBillingKey = string.Empty;

    /// <summary>
    /// Sku of the purchase started from the page and not yet answered by the plugin.
    /// </summary>
    private string m_strRequestedSku;

    protected override void OnStart()
    {
        base.OnStart();

        RemoveListeners();
        GoogleIABManager.billingSupportedEvent += RelayBillingSupported;
        GoogleIABManager.billingNotSupportedEvent += RelayBillingNotSupported;
        GoogleIABManager.queryInventorySucceededEvent += RelayQueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += RelayQueryInventoryFailed;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += RelayPurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseSucceededEvent += RelayPurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += RelayPurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent += RelayConsumePurchaseSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += RelayConsumePurchaseFailed;

        GoogleIAB.init(m_strBillingKey);
    }

    protected override void OnStop()
    {
        RemoveListeners();
        base.OnStop();
    }

    /// <summary>
    /// The plugin's events are static, so a manager that goes away (OnStop runs when it is
    /// destroyed) must stop listening.
    /// </summary>
    private void RemoveListeners()
    {
        GoogleIABManager.billingSupportedEvent -= RelayBillingSupported;
        GoogleIABManager.billingNotSupportedEvent -= RelayBillingNotSupported;
        GoogleIABManager.queryInventorySucceededEvent -= RelayQueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent -= RelayQueryInventoryFailed;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= RelayPurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseSucceededEvent -= RelayPurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent -= RelayPurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent -= RelayConsumePurchaseSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent -= RelayConsumePurchaseFailed;
    }

    #region Products

    /// <summary>
    /// Adds one server offer: its id is the product id, cash the diamond balls, usd the price,
    /// free_cash the bonus percent and item_name the title and description.
    /// </summary>
    public void AddIntoProductIDList(CServerInAppResponseData a_data)
    {
        if (a_data == null)
        {
            return;
        }
        if (m_listOfServerInAppResponseData == null)
        {
            m_listOfServerInAppResponseData = new List<CServerInAppResponseData>();
        }
        m_listOfServerInAppResponseData.Add(a_data);

        CInAppProduct l_product = new CInAppProduct();
        l_product.m_strProductId = a_data.id;
        l_product.m_strCash = a_data.cash;
        l_product.m_strPrice = a_data.usd;
        l_product.m_strBonus = a_data.free_cash;
        l_product.m_strTitle = a_data.ItemName;
        l_product.m_strDescription = a_data.ItemName;
        ProductID.Add(l_product);
    }

    private CInAppProduct GetProduct(string a_strProductId)
    {
        foreach (CInAppProduct l_product in ProductID)
        {
            if (l_product.ProductId == a_strProductId)
            {
                return l_product;
            }
        }
        return null;
    }

    /// <summary>
    /// Drops the purchase the page started.
    /// </summary>
    public void RestValues()
    {
        m_strRequestedSku = null;
    }

    #endregion

    #region Buying

    public void purchaseProduct(string a_strSku)
    {
        CLog.Add("Purchase product " + a_strSku);
        m_strRequestedSku = a_strSku;
        GoogleIAB.purchaseProduct(a_strSku);
    }

    public void purchaseProduct(string a_strSku, string a_strPayload)
    {
        CLog.Add("Purchase product " + a_strSku);
        m_strRequestedSku = a_strSku;
        GoogleIAB.purchaseProduct(a_strSku, a_strPayload);
    }

    /// <summary>
    /// Sends a paid purchase's receipt to the server for checking.
    /// </summary>
    private void VerifyWithServer(GooglePurchase a_purchase)
    {
        CGameFSM.GameFSM.NetworkManager.SetTransactionRequest(a_purchase.productId, a_purchase.orderId);
    }

    #endregion

    #region Billing events

    public void billingSupportedEvent()
    {
        CLog.Add("Billing supported");
    }

    public void billingNotSupportedEvent(string a_strError)
    {
        CLog.Warn("Billing not supported: " + a_strError);
        m_strRequestedSku = null;
    }

    /// <summary>
    /// Purchases of the game's products still owned (paid but never granted and consumed) are sent
    /// to the server again.
    /// </summary>
    public void queryInventorySucceededEvent(List<GooglePurchase> a_lstPurchases, List<GoogleSkuInfo> a_lstSkus)
    {
        if (a_lstPurchases == null)
        {
            return;
        }
        foreach (GooglePurchase l_purchase in a_lstPurchases)
        {
            if (l_purchase != null && GetProduct(l_purchase.productId) != null)
            {
                VerifyWithServer(l_purchase);
            }
        }
    }

    public void queryInventoryFailedEvent(string a_strError)
    {
        CLog.Warn("Query inventory failed: " + a_strError);
    }

    /// <summary>
    /// The plugin's own check is not trusted; the purchase is checked by the server once it has
    /// succeeded.
    /// </summary>
    public void purchaseCompleteAwaitingVerificationEvent(string a_strPurchaseData, string a_strSignature)
    {
        CLog.Add("Purchase awaiting verification");
    }

    public void purchaseSucceededEvent(GooglePurchase a_purchase)
    {
        CLog.Add("Purchase paid, sent to the server for checking");
        m_strRequestedSku = null;
        VerifyWithServer(a_purchase);
    }

    public void purchaseFailedEvent(string a_strError)
    {
        CLog.Warn("Purchase failed: " + a_strError);
        m_strRequestedSku = null;
    }

    public void consumePurchaseSucceededEvent(GooglePurchase a_purchase)
    {
        CLog.Add("Purchase consumed");
    }

    public void consumePurchaseFailedEvent(string a_strError)
    {
        CLog.Warn("Consume failed: " + a_strError);
    }

    /// <summary>
    /// The server's answer to a receipt: the product's diamond balls are added to the profile and
    /// the purchase is consumed.
    /// </summary>
    public void ServerInAppResponseDataCallback(string a_strUserID, string a_strProductID, string a_strTransactionID)
    {
        CInAppProduct l_product = GetProduct(a_strProductID);
        if (l_product != null && l_product.GameCash > 0)
        {
            CGameFSM.GameFSM.UpdateProfileData(0, l_product.GameCash, 0, 0, false);
        }
        GoogleIAB.consumeProduct(a_strProductID);
    }

    /// <summary>
    /// The offers have arrived: the current state opens the in-app page.
    /// </summary>
    public void GetCashCallBack()
    {
        IInAppEventListener l_listener = Listener;
        if (l_listener != null)
        {
            l_listener.LoadInAppScene();
        }
        else
        {
            CGameManager.GetInstance<CGameUIManager>().LoadInAppScene();
        }
    }

    #endregion

    #region Relay to the current state

    /// <summary>
    /// The current state, which hears every billing event first; null when it does not listen.
    /// </summary>
    private IInAppEventListener Listener
    {
        get
        {
            if (CGameFSM.GameFSM == null)
            {
                return null;
            }
            return CGameFSM.GameFSM.m_currentState as IInAppEventListener;
        }
    }

    private void RelayBillingSupported()
    {
        if (Listener != null)
        {
            Listener.billingSupportedEvent();
        }
        else
        {
            billingSupportedEvent();
        }
    }

    private void RelayBillingNotSupported(string a_strError)
    {
        if (Listener != null)
        {
            Listener.billingNotSupportedEvent(a_strError);
        }
        else
        {
            billingNotSupportedEvent(a_strError);
        }
    }

    private void RelayQueryInventorySucceeded(List<GooglePurchase> a_lstPurchases, List<GoogleSkuInfo> a_lstSkus)
    {
        if (Listener != null)
        {
            Listener.queryInventorySucceededEvent(a_lstPurchases, a_lstSkus);
        }
        else
        {
            queryInventorySucceededEvent(a_lstPurchases, a_lstSkus);
        }
    }

    private void RelayQueryInventoryFailed(string a_strError)
    {
        if (Listener != null)
        {
            Listener.queryInventoryFailedEvent(a_strError);
        }
        else
        {
            queryInventoryFailedEvent(a_strError);
        }
    }

    private void RelayPurchaseCompleteAwaitingVerification(string a_strPurchaseData, string a_strSignature)
    {
        if (Listener != null)
        {
            Listener.purchaseCompleteAwaitingVerificationEvent(a_strPurchaseData, a_strSignature);
        }
        else
        {
            purchaseCompleteAwaitingVerificationEvent(a_strPurchaseData, a_strSignature);
        }
    }

    private void RelayPurchaseSucceeded(GooglePurchase a_purchase)
    {
        if (Listener != null)
        {
            Listener.purchaseSucceededEvent(a_purchase);
        }
        else
        {
            purchaseSucceededEvent(a_purchase);
        }
    }

    private void RelayPurchaseFailed(string a_strError)
    {
        if (Listener != null)
        {
            Listener.purchaseFailedEvent(a_strError);
        }
        else
        {
            purchaseFailedEvent(a_strError);
        }
    }

    private void RelayConsumePurchaseSucceeded(GooglePurchase a_purchase)
    {
        if (Listener != null)
        {
            Listener.consumePurchaseSucceededEvent(a_purchase);
        }
        else
        {
            consumePurchaseSucceededEvent(a_purchase);
        }
    }

    private void RelayConsumePurchaseFailed(string a_strError)
    {
        if (Listener != null)
        {
            Listener.consumePurchaseFailedEvent(a_strError);
        }
        else
        {
            consumePurchaseFailedEvent(a_strError);
        }
    }

    #endregion
}
