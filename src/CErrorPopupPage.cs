/*
 * Fills a popup from CGameFSM.GameFSM.m_errorType when the page starts. The network, game server
 * and 500 cases show fixed text at the default position and hide continue and back.
 * GraphicsWarning, and any value with no case of its own, shows the high-graphics warning at a
 * shifted position with continue and back visible and ok, quit and retry hidden. Retry and ok hand
 * control to the FSM. Continue and back close the popup and bring the settings page back; continue
 * also applies quality level 2.
 */
using UnityEngine;
using LORROTEC;

public class CErrorPopupPage : CNguiPage,INGUIErrorPopupStateCallBack
{
    public UILabel m_errorDiscriptionLabel;
    public UILabel m_errorWindowTitleLabel;
    public INGUIErrorPopupStateCallBack m_INGUIErrorPopupStateCallBack;

    public UILabel m_quit;
    public UILabel m_retry;
    
    public UIImageButton m_okButton;
    public UIImageButton m_quitButton;
    public UIImageButton m_retryButton;

    public UIImageButton m_backButton;
    public UIImageButton m_continueButton;
    
    /// <summary>
    /// Must be set before retry is clicked; while it is null, retry only logs a warning.
    /// </summary>
    public CNetworkHandler m_lastObject = null;

    private CGameSoundManager soundMgr;
    
    /// <summary>
    /// The two positions differ only in x and y, and both keep the label at z -46.
    /// </summary>
    private Vector3 m_defaultPos = new Vector3(0, 0, -46);
    private Vector3 m_warningPos = new Vector3(120, -30, -46); 
    
    protected override void OnStart()
    {
        base.OnStart();

        // No case in FillData turns ok back on, so it stays hidden for every error type.
        NGUITools.SetActive(m_okButton.gameObject, false);
        FillData();
    }

    public void FillData()
    {
        switch (CGameFSM.GameFSM.m_errorType)
        {
            // The three server and network cases leave quit and retry in whatever state the scene
            // gave them.
            case CGameFSM.EErrorType.NetworkError:
                m_errorWindowTitleLabel.text = "WARNING";
                m_errorDiscriptionLabel.text = "Looks like there might be a\nserver or internet error, try\nagain after sometime.";
				m_errorDiscriptionLabel.transform.localPosition = m_defaultPos;

                NGUITools.SetActive(m_continueButton.gameObject, false);
                NGUITools.SetActive(m_backButton.gameObject, false);
                break;

            case CGameFSM.EErrorType.GameServerError:

                m_errorWindowTitleLabel.text = "Game Server Error";
                m_errorDiscriptionLabel.text = "Server is not responding, please try again.";
				m_errorDiscriptionLabel.transform.localPosition = m_defaultPos;

                NGUITools.SetActive(m_continueButton.gameObject, false);
                NGUITools.SetActive(m_backButton.gameObject, false);
                break;

            case CGameFSM.EErrorType.InternalServerError500:
                m_errorWindowTitleLabel.text = "500 Internal Server Error";
                m_errorDiscriptionLabel.text = "Server is not responding, please try again.";
				m_errorDiscriptionLabel.transform.localPosition = m_defaultPos;

                NGUITools.SetActive(m_continueButton.gameObject, false);
                NGUITools.SetActive(m_backButton.gameObject, false);
                break;

            case CGameFSM.EErrorType.GraphicsWarning:
                m_errorWindowTitleLabel.text = "WARNING";
                m_errorDiscriptionLabel.text = "Use of HIGH graphics setting only recomended for supported hardware, the game might slow down or crash on unsupported devices.";
				m_errorDiscriptionLabel.transform.localPosition = m_warningPos;
               
                NGUITools.SetActive(m_continueButton.gameObject, true);
                NGUITools.SetActive(m_backButton.gameObject, true);
                NGUITools.SetActive(m_okButton.gameObject, false);
                NGUITools.SetActive(m_quitButton.gameObject, false);
                NGUITools.SetActive(m_retryButton.gameObject, false);
                break;

            // Any value not listed above gets the same text and buttons as GraphicsWarning.
            default:
                m_errorWindowTitleLabel.text = "WARNING";
                m_errorDiscriptionLabel.text = "Use of HIGH graphics setting only recomended for supported hardware, the game might slow down or crash on unsupported devices.";
				m_errorDiscriptionLabel.transform.localPosition = m_warningPos;
                
                NGUITools.SetActive(m_continueButton.gameObject, true);
                NGUITools.SetActive(m_backButton.gameObject, true);
                NGUITools.SetActive(m_okButton.gameObject, false);
                NGUITools.SetActive(m_quitButton.gameObject, false);
                NGUITools.SetActive(m_retryButton.gameObject, false);
                break; 
        }

        m_errorDiscriptionLabel.text = m_errorDiscriptionLabel.text;
        // The quit and retry captions come from CButtonNames for every error type.
        m_quit.text = CButtonNames.m_error_quit;
        m_retry.text = CButtonNames.m_error_retry;
    }

    public void OnErrorPopupRetryClicked()
    {
        if (m_lastObject == null)
        {
            CLog.Warn("m_lastObject is null ....");
            return;
        }
        CGameFSM.GameFSM.ErrorPopupRetry(m_lastObject);
    }

    public void OnErrorPopupOkClicked()
    {
        CLog.Add("OnErrorPopupOkClicked");
        CGameFSM.GameFSM.ErrorPopupOk();
    }
    
    /// <summary>
    /// Continue confirms the HIGH graphics setting: it sets quality index 2, refreshes the settings
    /// page, applies it, closes this popup and shows settings again.
    /// </summary>
    public void ContinueButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.GRAPHICS_HIGH.ToString(), true);
        GameUIManager.QualitySelected = 2;

        // The settings page must be in the active page list, because the cast and the calls after
        // it depend on it.
        CSettingsPage current = (CSettingsPage)( GameUIManager.GetNguiPageFromActiveListByType(ENguiPageType.Settings));

        // The settings page refreshes its quality states from QualitySelected before CGameSettings
        // applies the setting.
        current.SetQualityStates();
        CGameSettings.SetQuality();

        GameUIManager.ShowErrorPopup(false);
        current.gameObject.active = true;        
    }

    /// <summary>
    /// Closes the popup without changing QualitySelected, so the earlier quality setting stays in
    /// effect.
    /// </summary>
    public void BackButtonClicked()
    {
        GameUIManager.ShowErrorPopup(false);
        CSettingsPage current = (CSettingsPage)(GameUIManager.GetNguiPageFromActiveListByType(ENguiPageType.Settings));
        current.gameObject.active = true;  
    }
}
