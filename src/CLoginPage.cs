/*
 * Login screen that sets the guest and Facebook button labels from CButtonNames on start, and
 * forwards guest login and state removal to the guest login callback.
 */
using UnityEngine;
using LORROTEC;

public class CLoginPage : CNguiPage
{
    // Guest Login Page
    public INGUIGuestLoginStateCallBack m_INGUIGuestLoginStateCallBack;
    public UILabel m_fb;
    public UILabel m_guest;

    protected override void OnStart ()
    {
        base.OnStart ();
        
        m_guest.text= CButtonNames.m_guestlogin;
        m_fb.text= CButtonNames.m_fblogin;
    }

    public void OnGuestLoginButtonClicked ()
    {
        if (m_INGUIGuestLoginStateCallBack != null)
        {
            m_INGUIGuestLoginStateCallBack.OnGuestLoginButtonClicked ();
        }
        else
        {
            // Without a callback, a guest login press is only logged.
            CLog.Add ("(((((((((((((((((((((((( Guest Login Interface NULL");
        }
    }
    
    public void RemoveState()
    {
        // Does nothing when no callback is assigned.
        if ( m_INGUIGuestLoginStateCallBack != null ) {
            m_INGUIGuestLoginStateCallBack.RemoveState();
        } 
    }
}
