/*
 * Confirmation dialog for a pending SMS purchase whose product, cost and value are read from
 * static CGameData fields. OK tells the current game state to proceed, hides the dialog and logs a
 * confirm event. Cancel only hides the dialog and logs a cancel event.
 */
using LORROTEC;

public class CSmsPaymentConfirmation : CNguiPage
{
    public void OnOkButtonClicked() {

        CLog.Add("OnOkButtonClicked Product id : " + CGameData.s_SmsProductId + " Cost inr : " + CGameData.s_SmsCost+" :: "+CGameData.s_SmsValue);
        CGameFSM.GameFSM.m_currentState.OnSmsPaymentConfirmation();
        GameUIManager.HideSmsPaymentConfirmation();

        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_INAPP_BUY_CONFIRM.ToString(), true, false);
    }

    public void OnCancelButtonClicked() {
        CLog.Add("OnCancelButtonClicked");
        GameUIManager.HideSmsPaymentConfirmation();

        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_INAPP_BUY_CANCEL.ToString(), true, false);
    }
}
