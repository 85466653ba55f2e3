/*
 * Runs a timed offer to buy an extra life with hard cash. OnStart starts a countdown of m_maxtimer
 * seconds and prices the life by doubling a base amount for each life grant already taken.
 * OnGameUpdate counts down and shrinks the fill bar, and at zero closes the page one frame later
 * through a coroutine. Buying with enough cash logs an analytics event and asks GameUIManager for
 * the life; otherwise the purchase page opens, and in both cases the countdown stops. Closing or
 * buying first ends the timed analytics event for the current game mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;


// hard cash life grant
public class CLifeGrantChancePage : CNguiPage
{
	
    // LifeGrantChance Page
    public GameObject   m_LifeButton;
	CMatchState			m_MatchState;

	public UISprite m_fillbar;
	public UILabel m_cashrequired;
	
	public float m_timer;
	public int m_maxtimer;
	public bool canclose;
	public bool canUpdateTimer=false;
	public float m_BarWidth = 0;
	public float m_BarHeight = 0;

	private int aCashRequired;
	
    /// <summary>
    /// Casts the FSM's current state on first read and caches it; the cast fails if that state is
    /// not a CMatchState.
    /// </summary>
    public CMatchState MatchState
	{
		get {
				if ( m_MatchState == null )
				{
				    m_MatchState = (CMatchState)CGameFSM.GameFSM.CurrentState;
				}
				return m_MatchState;
			}
	}

    protected override void OnStart ()
    {
        base.OnStart ();
	
			// canclose lets the countdown start the close only once.
			canclose = true;
           // Must be set before resetTimer, which copies it into m_timer.
           m_maxtimer =3;
		 resetTimer();
	    
	    // Price is 2^grantsTaken * multiple, truncated to int, e.g. 2 grants taken with a multiple
	    // of 5 costs 20.
	    aCashRequired = (int) (Mathf.Pow(2.0F, GameUIManager.m_iLifeGrantTaken) * GameUIManager.m_iHardCashMultiple);
		m_cashrequired.text=aCashRequired.ToString();
    }

    void OnCloseButtonClicked ()
    {
		StopFlurryTimedEvent();
		GameUIManager.LifeGrantPageClosed();
    }

    public void OnGetLifeClicked ()
    {		
  		StopFlurryTimedEvent();
		CUserData p_userData = CGameFSM.GameFSM.GetUserData();

		// Having exactly the required cash is enough.
		if(aCashRequired<=p_userData.Cash)
		{	
			//SEND FLURRY TO SPLIT FOR PAID AND UNPAID OF LIFE GRANT CHANCE
			SetFlurryEvent();
			// Stops the countdown so the page does not close itself while the life is granted.
			canUpdateTimer=false;
			GameUIManager.GetLifeClicked();
		}
		else
		{
			// Not enough cash to buy life .Show buy cash page.
			canUpdateTimer=false;
			ShowInAppPurchasePage();
		}
    }	
	
	private void SetFlurryEvent()
	{
	    //Send Event to divide Paid and Free Life Grant Counts...
	    string p_sFlurryCrossPromEvent = "LIFE_GRANT";
        // Gives a single entry such as LIFE_GRANT -> "20_CASH"; the event is sent only on Android.
        string p_sCrossPromitemName =  aCashRequired.ToString() + "_CASH";
         
        string p_sFlurryEvent =  CGameData.s_eFlurryEvent.LIFE_GRANT_MAPPED.ToString();
        CLog.Add("FLURRY EVENT : "+ p_sFlurryEvent +" : "+ p_sFlurryCrossPromEvent + " Item Name : "+ p_sCrossPromitemName);
        Dictionary<string , string> p_FlurryCrossPromDictionay = new Dictionary<string, string>();
        p_FlurryCrossPromDictionay.Add(p_sFlurryCrossPromEvent,p_sCrossPromitemName);
        
	    if(CPlatform.GetAndroidPlatform())
	    {
             IXVANIAFlurryAnalyticsManager.SendMappedLogEvent(p_sFlurryEvent,p_FlurryCrossPromDictionay,true,false);
             p_FlurryCrossPromDictionay.Clear();
             p_FlurryCrossPromDictionay = null;
	    }
	    
	}
	
    public 	void  OnAddCashButtonClicked()
    {
	  ShowInAppPurchasePage();
    }

	void ShowInAppPurchasePage()
	{
		canUpdateTimer=false;
		GameUIManager.ShowInAppPurchasePage();
	}

	protected override void OnGameUpdate (float a_fDeltaTime)
	{
		base.OnGameUpdate (a_fDeltaTime);

		// Counts down only while canUpdateTimer is true; the buy and store paths set it false.
		if(canUpdateTimer ==true)
		{
            m_timer -= a_fDeltaTime;
           
			UpdateBar();
           
		    if(canclose==true && m_timer<=0)
		    {
		        canclose = false;
                StartCoroutine("CloseGame");	
		    }
		}
	}

        IEnumerator CloseGame()
	    {
	        // Waits one frame before closing.
	        yield return null;
	        
               OnCloseButtonClicked();
	    }
	
        	public void UpdateBar()
		{
			// Example: 1.5 s left of 3 gives 50%, so a bar width of 200 scales to 100. Rounding
			// with a floor of 1% keeps the bar visible, even when the timer has gone below zero.
			float BarTimeLeftPercentage =  (100 * m_timer)/m_maxtimer;

	        float TotalBarPercentage = Mathf.Max(1,  Mathf.RoundToInt(BarTimeLeftPercentage));
	        
			float x = (m_BarWidth * (TotalBarPercentage))/ 100;
	        
	        m_fillbar.transform.localScale = new Vector3 (x, m_BarHeight);
	        
		}			
		public void resetTimer()
		{
			m_timer=m_maxtimer;
		
		    UpdateBar();
		    canUpdateTimer=true;
		}
		
			/// <summary>
			/// Sets the time to zero but keeps the countdown running, so the next update closes the
			/// page if canclose is still true.
			/// </summary>
			public void closeTimer()
		{
			m_timer=0;
		    UpdateBar();
		    canUpdateTimer=true;
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			// A pending CloseGame cannot fire after the page stops.
			StopAllCoroutines();
		}

		void OnDestroy()
		{
			StopAllCoroutines();
		}
	

		private void StopFlurryTimedEvent()
		{
			// Single player ends the arcade or infinite timed event based on the pending state
			// event, and multiplayer ends its own. Any other mode or state ends nothing.
			switch(CGameFSM.GameFSM.m_eCurrentGameMode)
            {
                case CGameFSM.ECurrentGameMode.SinglePlayer:
                {
                     if(CGameFSM.GameFSM.m_SwitchToGameState == CGameState.StateEvents.LimitedBall)
                     {
                          IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_ARCADE.ToString());
                     }
                     else if (CGameFSM.GameFSM.m_SwitchToGameState == CGameState.StateEvents.Endless) 
                     {
                          IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_INFINITE.ToString());
                     }
                     break;
                }
           
                case CGameFSM.ECurrentGameMode.Multiplayer:
                {
                     IXVANIAFlurryAnalyticsManager.EndTimedEvent(CGameData.s_eFlurryEvent.TIMED_MULTIPLAYER.ToString());
                     break;
                }
            }   
		}

}
