/*
 * Coupon-redeem dialog for SMS purchases. OK either asks for a code or sends the trimmed code to
 * CSMSBillingManager.RedeemCoupon and shows a loader; InCorrectCode resets that state when a code
 * is rejected. OK and Cancel each log an analytics event whose name depends on whether a Settings
 * page is in the active page list.
 */
using LORROTEC;
using UnityEngine;

public class CSmsRedeem : CNguiPage
{
    public UIInput m_input;
    public UILabel m_usercode;
    public UILabel m_code;
    public GameObject m_loader;
    void Start()
    {
        m_usercode.text = string.Empty;
        // Selecting the input gives it focus at once, and maxChars limits a code to eight
        // characters.
        m_input.selected = true;
        m_code.text = "ENTER CODE";
        m_input.maxChars = 8;
        NGUITools.SetActive(m_loader, false);
    }

    void Update()
    {

    }

    public void OnOkButtonClicked() {
        if (m_usercode.text == string.Empty) {
            m_code.text = "PLEASE ENTER CODE";
        }
        else {
            CLog.Add("OnOkButtonClicked " + m_usercode.text);
            CSMSBillingManager.RedeemCoupon(m_usercode.text.ToString().Trim());
            // InCorrectCode is the only method here that hides the loader again.
            NGUITools.SetActive(m_loader, true);
        }

        // The event is logged even when no code was entered; the Settings variant is chosen only
        // while a Settings page is active.
        CSettingsPage l_settingsPage = (CSettingsPage)GameUIManager.GetNguiPageFromActiveListByType(ENguiPageType.Settings);
        if (l_settingsPage != null) {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_SETTINGS_CODE_OK.ToString(), true, false);
        }
        else {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_INAPP_CODE_OK.ToString(), true, false);
        }
    }

    public void OnCancelButtonClicked() {
        CLog.Add("OnCancelButtonClicked " + m_usercode.text);
        GameUIManager.HideSmsRedeem();

        CSettingsPage l_settingsPage = (CSettingsPage)GameUIManager.GetNguiPageFromActiveListByType(ENguiPageType.Settings);
        if (l_settingsPage != null) {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_SETTINGS_CODE_CANCEL.ToString(), true, false);
        }
        else {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_INAPP_CODE_CANCEL.ToString(), true, false);
        }
    }

    public void InCorrectCode() {
        NGUITools.SetActive(m_loader, false);
        // Clearing the entered code and hiding the loader lets the player try another code.
        m_usercode.text = string.Empty;
        m_code.text = "ENTER VALID CODE";
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.SMS_CODE_INCORRECT.ToString(), true, false);
    }

    public void OnLabelEdit() {
        CLog.Add("OnLabelEdit");
        m_code.text = "ENTER CODE";
    }

}
