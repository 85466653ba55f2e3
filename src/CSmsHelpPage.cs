/*
 * Help dialog for SMS purchases. Its message is chosen when the page starts, from the reason held
 * in GameUIManager.m_SmsPermissionMessage. The close button hands hiding back to GameUIManager.
 */
using LORROTEC;
using UnityEngine;

public class CSmsHelpPage : CNguiPage
{
    public UILabel m_msg;
    void Start()
    {
        // Only the SmsApiLevel and Help values set a message; any other value leaves m_msg with
        // the text it already holds.
        switch (GameUIManager.m_SmsPermissionMessage) {
            case CGameUIManager.ESmsPermissionMessage.SmsApiLevel:
                ShowPermissionMessage();
                break;
            case CGameUIManager.ESmsPermissionMessage.Help:
                ShowHelpMessage();
                break;
        }
    }

    void Update()
    {

    }

    public void OnCloseButtonClicked() {
        CLog.Add("OnCloseButtonClicked");
        GameUIManager.HideSmsHelpPage();
    }

    public void ShowPermissionMessage() {
        m_msg.text = "In-case purchase is not working ensure you " +
            "\n have allowed SMS Permissions for Hitout " +
            "\n Heroes and you have a valid SIM card " +
             "\n inserted in your device.";
    }

    public void ShowHelpMessage() {
        // The Help variant puts the redeem instruction ahead of the same permission text that
        // ShowPermissionMessage uses.
        m_msg.text = "Press the REDEEM button to redeem a SMS " +
            "\n code that you've recieved. " +
            "\n \n In-case purchase is not working ensure you " +
            "\n have allowed SMS Permissions for Hitout " +
            "\n Heroes and you have a valid SIM card " +
            "\n inserted in your device.";
    }
}
