using UnityEngine;
using LORROTEC;

/// <summary>
/// Operator (SMS) billing through the game's Android plugin on the current activity. Buying sends
/// the billing SMS; the operator charges it and the server grants the diamond balls, so nothing is
/// granted here. A sent message is queued as an operator billing record for the server
/// (OfflineOperatorBillingData.DAT) and confirmed on screen; a message that could not be sent shows
/// the network error. A coupon is checked by the plugin; an invalid one is reported on the redeem
/// page. Off a device the plugin is not there, so every send fails and every coupon is invalid.
/// </summary>
public static class CSMSBillingManager
{
    /// <summary>
    /// Sends the billing SMS for a_strProductId at a_strInr rupees for a_strDiamonds diamond balls.
    /// </summary>
    public static void SendMessageToServer(string a_strUserId, string a_strProductId, string a_strInr, string a_strDiamonds)
    {
        CLog.Add("SMS billing: user " + a_strUserId + " product " + a_strProductId + " Rs." + a_strInr + " for " + a_strDiamonds);

        bool l_bSent = false;
        if (CPlatform.GetAndroidPlatform())
        {
            l_bSent = CallPlugin("sendBillingMessage", a_strUserId, a_strProductId, a_strInr, a_strDiamonds);
        }

        CGameUIManager l_gameUIManager = CGameManager.GetInstance<CGameUIManager>();
        if (l_bSent)
        {
            COfflineOperatorBillingData l_record = new COfflineOperatorBillingData();
            l_record.Cash = a_strDiamonds;
            l_record.Money = a_strInr;
            l_record.ProductID = a_strProductId;
            l_record.TransactionID = a_strUserId + "_" + a_strProductId;
            l_record.Status = "sent";
            CGameFSM.GameFSM.NetworkManager.OperatingBillingData(l_record);
            l_gameUIManager.ShowSmsSentConfirmation();
        }
        else
        {
            CLog.Warn("SMS billing message was not sent");
            l_gameUIManager.m_NotEnoughMoneyPageCheck = CGameData.eNotEnoughMoneyType.SmsError;
            l_gameUIManager.ShowNotEnoughMoneyPage();
        }
    }

    /// <summary>
    /// Redeems an SMS coupon code (at most 8 characters).
    /// </summary>
    public static void RedeemCoupon(string a_strCode)
    {
        CLog.Add("SMS coupon: " + a_strCode);

        bool l_bValid = false;
        if (CPlatform.GetAndroidPlatform())
        {
            l_bValid = CallPlugin("redeemCoupon", a_strCode);
        }

        CGameUIManager l_gameUIManager = CGameManager.GetInstance<CGameUIManager>();
        if (l_bValid)
        {
            l_gameUIManager.HideSmsRedeem();
            l_gameUIManager.ShowSmsSentConfirmation();
        }
        else
        {
            CLog.Warn("SMS coupon is not valid");
            l_gameUIManager.ShowInvalidCoupon(a_strCode);
        }
    }

    /// <summary>
    /// Calls a_strMethod on the plugin (the current Android activity); true when the plugin
    /// reports success.
    /// </summary>
    private static bool CallPlugin(string a_strMethod, params object[] a_args)
    {
        using (AndroidJavaClass l_player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject l_activity = l_player.GetStatic<AndroidJavaObject>("currentActivity");
            if (l_activity == null)
            {
                return false;
            }
            return l_activity.Call<bool>(a_strMethod, a_args);
        }
    }
}
