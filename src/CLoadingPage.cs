/*
 * Loading screen that reads the current loading state's page type on start, picks a matching icon
 * and stretches the background to the screen. ShowLoader and OnGameUpdate use the same type:
 * splash loading shows m_splashloader and spins m_ring2, and every other type shows m_fill and
 * spins m_ring. m_loadingstate must be found in OnStart before either is used.
 */
using UnityEngine;
using LORROTEC;

// Loading State
public class CLoadingPage : CNguiPage
{
    // Loading Page
    public GameObject		m_fill;
    public GameObject		m_splashloader;
	
	public float m_rotation = 0;
	public UISprite m_ring;
	public UISprite m_ring2;
	public UISprite m_icon;
	public UISprite m_background;
	


	// page specific
	public INGUILoadingStateCallBack m_INGUILoadingStateCallBack;
	public CNGUILoadingState 		m_loadingstate;
	

    protected override void OnStart ()
    {
        base.OnStart ();

Vector3 temp = m_background.transform.localScale;

// Same aspect-ratio stretch as the leaderboard background, e.g. 1920x1080 with stageHeight 540
// gives 960.
temp.x = Screen.width * GameUIManager.stageHeight/Screen.height;        
        
        m_background.transform.localScale = temp;
        
		m_loadingstate = CGameFSM.GameFSM.GetStateByTransitionEvent<CNGUILoadingState> (CGameState.StateEvents.NGUILoading);
		
		m_rotation = 0;
		
		CLog.Add("m_loadingstate.m_PageType : " + m_loadingstate.m_PageType.ToString());
		
		m_icon.enabled = false;
		
		// Types not listed, SplashLoader among them, leave the icon's sprite as it was. The icon
		// is hidden while it changes and shown again after MakePixelPerfect.
		switch(m_loadingstate.m_PageType)
		{
			case CGameUIManager.EInLoadingPageType.SendChallengeSync:
					m_icon.spriteName = "challenge_icon";
				break;
			case   CGameUIManager.EInLoadingPageType.StoreSync :
					m_icon.spriteName = "loading_store_icon";
				break;			
			case   CGameUIManager.EInLoadingPageType.FBScreenSync :
					m_icon.spriteName = "fb_loading_icon";
				break;	
			case   CGameUIManager.EInLoadingPageType.FBLeaderboardSync :
					m_icon.spriteName = "fb_loading_icon";
				break;
			case   CGameUIManager.EInLoadingPageType.FBSettingScreenSync :
					m_icon.spriteName = "fb_loading_icon";
				break;
			case CGameUIManager.EInLoadingPageType.HHSinglePlayerSync:
					m_icon.spriteName = "hh_icon";
				break;
			case CGameUIManager.EInLoadingPageType.HHWinLoseSync:
					m_icon.spriteName = "hh_icon";
				break;
		}
				
		m_icon.MakePixelPerfect();
		m_icon.enabled = true;
    }


    // time to see loader
    public void ShowLoader ()
    {
		
        // The loaders are toggled only when a callback is assigned.
        if (m_INGUILoadingStateCallBack != null)
        {
			if ( m_loadingstate.m_PageType == CGameUIManager.EInLoadingPageType.SplashLoader)
            {
                NGUITools.SetActive(m_splashloader.gameObject , true);
				NGUITools.SetActive(m_fill.gameObject , false);
            }
			else
			{
			    NGUITools.SetActive(m_splashloader.gameObject , false);
				NGUITools.SetActive(m_fill.gameObject , true);
			}
            
        }
    }

	
	protected override void  OnLateGameUpdate (float a_fDeltaTime)
	{
		base.OnLateGameUpdate (a_fDeltaTime);
		
	}
	
	 protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);
		
	
        if ( m_loadingstate.m_PageType == CGameUIManager.EInLoadingPageType.SplashLoader)
            {
               m_ring2.transform.rotation = Quaternion.Euler(new Vector3(0, 0,m_rotation));
            }
			else
			{
			m_ring.transform.rotation = Quaternion.Euler(new Vector3(0, 0,m_rotation));
			}
        // Spins 100 degrees a second clockwise and wraps from -360 back to 0, about 3.6 seconds
        // per turn.
        m_rotation -= 100 * a_fDeltaTime;
        if (m_rotation <= -360)
        {
            m_rotation = 0;
        }
     
	}
	
    protected override void OnStop ()
    {
        base.OnStop ();
																	
    }
}
