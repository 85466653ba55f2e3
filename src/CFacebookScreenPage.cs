/*
 * A page that stretches its background to the screen's aspect at stage height and logs a splash
 * analytics event. Back, close and connect clicks go to the callback; close uses the callback's
 * back method. The add and less buttons move the panel's z depth in steps of 20 and show the new
 * position in a label.
 */
using UnityEngine;
using LORROTEC;

public class CFacebookScreenPage : CNguiPage 
{
    public INGUIFacebookScreenStateCallBack m_INGUIFacebookScreenStateCallBack;

    public UISprite         m_background;
    public UIPanel          m_fbpanel;
    public float            m_zdepth;
    public UILabel          m_dlabel;
    
    protected override void OnStart()
    {
        base.OnStart();
        Vector3 localScale = m_background.transform.localScale;
        // The width is set to stage height times screen width over screen height, so the
        // background matches the screen's aspect while its height stays as it was.
        localScale.x = Screen.width * GameUIManager.stageHeight / Screen.height;
        m_background.transform.localScale = localScale;
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.FACEBOOK_SPLASH.ToString(), true);
        
        // The current depth comes from the panel's position in the scene, so the steps start from
        // that value.
        m_zdepth = m_fbpanel.transform.localPosition.z;
    }
    
    public void OnBackButtonClicked()
    {
        if(m_INGUIFacebookScreenStateCallBack != null)
        {
            m_INGUIFacebookScreenStateCallBack.OnBackButtonClicked();
        }
    }
    
    public void OnConnectAccountClicked()
    {
        CLog.Add("OnConnectAccountClicked");
        
        if (m_INGUIFacebookScreenStateCallBack != null)
        {
            m_INGUIFacebookScreenStateCallBack.OnConnectAccountClicked();
        }
    }

    public void OnCloseClicked()
    {
        if(m_INGUIFacebookScreenStateCallBack != null)
        {
            m_INGUIFacebookScreenStateCallBack.OnBackButtonClicked();
        }
    }

    protected override void OnStop()
    {
        base.OnStop();
        m_background = null;
    }

	public void OnAddBtnClick()
	{
	    m_zdepth += 20;
	    ChangeDepth();
	}

	public void OnLessBtnClick()
	{
	    m_zdepth -= 20;
	    ChangeDepth();
	}
	
	public void ChangeDepth()
	{
	    // Also sets x and y to 0, so any other offset the panel had is dropped.
	    m_fbpanel.transform.localPosition = new Vector3(0,0,m_zdepth);
		m_dlabel.text = "Depth : " + m_fbpanel.transform.localPosition;
		
		CLog.Add(m_fbpanel.transform.localPosition.z + " -- " + m_zdepth);
	}
}
