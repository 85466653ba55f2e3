/*
 * Fades a tip screen in and out and reports the end of each fade to the game state machine.
 * OnStart stretches the background to the screen aspect and arms the fade-in. Every OnGameUpdate
 * then turns the ring and steps EFadeState. The start state sets the target scene and state event,
 * fills the power-up counts when poweruppanel is set, and moves to progress, where _alpha rises
 * over m_timer seconds until fadeinCompleteCallback fires. The page then idles until StartFadeOut
 * is called, after which _alpha falls to zero and fadeoutCompleteCallBack fires once.
 */
using UnityEngine;
using LORROTEC;

// This Page is used to show TipScreens during In-Game(PointPop End) and MainMenu(after every game)
public class CTipScreenPage : CNguiPage
{
    public enum EFadeState
    {
        None=0,
        fadeInStart,
        fadeInProgress,
        FadeInComplete,
        fadeOutStart,
        fadeoutProgress,
        FadeOutComplete
    };
    
    /// <summary>
    /// Captured once when the page is created, from the static state machine instance; it supplies
    /// the tip type and receives both fade callbacks.
    /// </summary>
    private CGameFSM GameFSM = CGameFSM.GameFSM;
    public EFadeState m_currentFadeState;
    /// <summary>
    /// Current opacity; the 0.5 start value is only what the first ChangeColors call in fadeInStart
    /// sees, since fade-in progress overwrites it from the lerp.
    /// </summary>
    public float _alpha = 0.5f;
    /// <summary>
    /// Length of each fade in seconds, used as the divisor of m_intrimTimer.
    /// </summary>
    public float m_timer = 0.5f;
    public string LevelName;
	/// <summary>
	/// Seconds elapsed in the current fade; reset when each fade starts and when the fade-in
	/// completes.
	/// </summary>
	private float	m_intrimTimer	=	0.0f;
	public bool poweruppanel;

	public UILabel TipLabel;
    public UILabel m_powerboostervalue;
    public UILabel m_slomovalue;
    public UILabel m_splittervalue;
    public UILabel m_timingboostervalue;
    public UILabel m_magnetvalue;
    public UISprite m_powerbooster;
    public UISprite m_slomo;
    public UISprite m_splitter;
    public UISprite m_timingbooster;
    public UISprite m_magnet;
    public UISprite m_background;
    
    public CStoreManager m_StoreManager;
    public UISprite m_ring;
    public float m_rotation;

    public CGameState.StateEvents m_stateToTransit;

    public string m_activatedpowerbooster = "power_booster";
    public string m_activatedslomo = "slomo";
    public string m_activatedsplitter = "splitter";
    public string m_activatedtimingbooster = "timingBooster";
    public string m_activatedmagnet = "magnet";
    public string m_deactivatedpowerbooster = "power_booster_inactive";
    public string m_deactivatedslomo = "slomo_inactive";
    public string m_deactivatedsplitter = "splitter_inactive";
    public string m_deactivatedtimingbooster = "timingBooster_inactive";
    public string m_deactivatedmagnet = "magnet_inactive";

    private Color m_BackgroundColor;
    private Color m_PowerboosterColor;
    private Color m_SlomoColor;
    private Color m_SplitterColor;
    private Color m_TimingboosterColor;
    private Color m_MagnetColor;
    private Color TipLabelColor;

    protected override void OnStart()
    {
        base.OnStart();
		Vector3 v3=m_background.transform.localScale;
		// Width follows the screen aspect at the UI stage height: on a 16:9 screen x becomes
		// stageHeight × 16 / 9, so the background's width matches the screen width in stage units.
		v3.x=Screen.width*GameUIManager.stageHeight/(float)Screen.height;
		m_background.transform.localScale=v3;
        m_currentFadeState = EFadeState.fadeInStart;
    }

    /// <summary>
    /// Builds the color in the ref field from the sprite's RGB plus the current _alpha; a null
    /// sprite leaves the field untouched, and the sprite itself is not changed here.
    /// </summary>
    private void AssignColor(UISprite a_ActualColor, ref Color AssignColor)
    {
        if (a_ActualColor != null)
        {
            AssignColor.r = a_ActualColor.color.r;
            AssignColor.g = a_ActualColor.color.g;
            AssignColor.b = a_ActualColor.color.b;
            AssignColor.a = _alpha;
        }
    }

    /// <summary>
    /// Refreshes the stored colors of the background and the five power-up sprites from the current
    /// _alpha.
    /// </summary>
    private void ChangeColors()
    {
        AssignColor(m_background, ref m_BackgroundColor);
        AssignColor(m_powerbooster, ref m_PowerboosterColor);
        AssignColor(m_slomo, ref m_SlomoColor);
        AssignColor(m_splitter,ref m_SplitterColor);
        AssignColor(m_timingbooster, ref m_TimingboosterColor);
        AssignColor(m_magnet, ref m_MagnetColor);
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        // The ring turns on every update in every fade state, independent of the fade.
        if (m_ring != null)
        {
            animateRing();
        }

        switch (m_currentFadeState)
        {
            case (EFadeState.fadeInStart):
                // Resets the ring angle and the fade clock so that a page put back into
                // fadeInStart begins from zero.
                m_rotation = 0;
                m_intrimTimer = 0.0f;

                SetLevelName();
                
                // setPowerupSprites writes all five power-up sprites and labels, so the flag
                // belongs on pages that have those widgets assigned.
                if (poweruppanel)
                {
                    setPowerupSprites();
                }

                ChangeColors();
                m_currentFadeState = EFadeState.fadeInProgress;
                break;
            case (EFadeState.fadeInProgress):
				m_intrimTimer	+=	a_fDeltaTime;
                // Completion is detected one update after the lerp saturates. Mathf.Lerp clamps t
                // to 1, so with m_timer 0.5 the alpha is 0.5 at 0.25 s and 1 once 0.5 s have
                // passed, and the callback fires on the next update.
                if (_alpha >= 1.0f)
                { 
                    _alpha = 1.0f;
					m_intrimTimer = 0.0f;
					// Hands the scene name and state event chosen by SetLevelName to the state
					// machine; this runs once, because the state changes right after.
					GameFSM.fadeinCompleteCallback(LevelName,m_stateToTransit);
                    m_currentFadeState = EFadeState.FadeInComplete;   
                }
                else
                {
                    _alpha = Mathf.Lerp(0.0f, 1.0f, m_intrimTimer/m_timer);
                    CLog.Add("_alpha Fade IN : " + _alpha);
                    ChangeColors();
                }
                break;
            case (EFadeState.FadeInComplete):
                break;
            // Entered only through StartFadeOut; the timer reset makes the fade-out last m_timer
            // seconds from this frame.
            case (EFadeState.fadeOutStart):
				m_intrimTimer = 0.0f;
                m_currentFadeState = EFadeState.fadeoutProgress;
                break;
            case (EFadeState.fadeoutProgress):
				m_intrimTimer	+=	a_fDeltaTime;
                // _alpha is checked before it is recomputed, so the callback fires on the update
                // after it reaches 0. The fade-out always lerps from 1, whatever _alpha was when
                // it started.
                if (_alpha <= 0.0f)
                {
                    GameFSM.fadeoutCompleteCallBack();
                    m_currentFadeState = EFadeState.FadeOutComplete;
                }
                else
                {
                    _alpha = Mathf.Lerp(1.0f, 0.0f, m_intrimTimer/m_timer);
                    ChangeColors();
                }
                break;
            case (EFadeState.FadeOutComplete):
                break;
        }
    }
    
	// Reads current PowerupCount from Store Manager
	// The Count Gets Updated wherever the Logic is present which modifies the Powerups
	private void setPowerupSprites(){
		// Matches store entries by their type; null entries and unmatched types are skipped, and
		// if a type occurs twice the later entry wins. An owned count of 0 or below shows the
		// inactive sprite and "X 0", while m_iOwned 3 gives the active sprite and "X 3".
		m_StoreManager = CGameManager.GetInstance<CStoreManager>();
		
        foreach (CCustmizeObject customizePowerup in m_StoreManager.Store.m_lstOfStorePowerUps)
        {
            if (customizePowerup != null)
            {
                if (customizePowerup.WackyballType==CCustmizeObject.EWackyballType.SpeedUp)//Timing Booster
                {
                    if (customizePowerup.m_iOwned >= 1)
                    {
                        m_timingbooster.spriteName = m_activatedtimingbooster;
                        m_timingboostervalue.text = "X " + customizePowerup.m_iOwned.ToString();
                    }
                    else
                    {
                        m_timingbooster.spriteName = m_deactivatedtimingbooster;
                        m_timingboostervalue.text = "X 0";
                    }
                }
                else if (customizePowerup.WackyballType == CCustmizeObject.EWackyballType.FullToss)//SloMo
                {
                    if (customizePowerup.m_iOwned >= 1)
                    {
                        m_slomo.spriteName = m_activatedslomo;
                        m_slomovalue.text = "X " + customizePowerup.m_iOwned.ToString();
                    }
                    else
                    {
                        m_slomo.spriteName = m_deactivatedslomo;
                        m_slomovalue.text = "X 0";
                    }
                }
                else if (customizePowerup.WackyballType == CCustmizeObject.EWackyballType.AttractAndRepel)//Magnet
                {
                    if (customizePowerup.m_iOwned >= 1)
                    {
                        m_magnet.spriteName = m_activatedmagnet;
                        m_magnetvalue.text = "X " + customizePowerup.m_iOwned.ToString();
                    }
                    else
                    {
                        m_magnet.spriteName = m_deactivatedmagnet;
                        m_magnetvalue.text = "X 0";
                    }
                }
                else if (customizePowerup.WackyballType == CCustmizeObject.EWackyballType.DoublePepper)//Splitter
                {
                    if (customizePowerup.m_iOwned >= 1)
                    {
                        m_splitter.spriteName = m_activatedsplitter;
                        m_splittervalue.text = "X " + customizePowerup.m_iOwned.ToString();
                    }
                    else
                    {
                        m_splitter.spriteName = m_deactivatedsplitter;
                        m_splittervalue.text = "X 0";
                    }
                }
                else if (customizePowerup.WackyballType == CCustmizeObject.EWackyballType.DiscoFlash)//Power Booster
                {
                    if (customizePowerup.m_iOwned >= 1)
                    {
                        m_powerbooster.spriteName = m_activatedpowerbooster;
                        m_powerboostervalue.text = "X " + customizePowerup.m_iOwned.ToString();
                    }
                    else
                    {
                        m_powerbooster.spriteName = m_deactivatedpowerbooster;
                        m_powerboostervalue.text = "X 0";
                    }
                }
            }
        }
	}

    private void animateRing()
    {
        // The angle is applied before it is stepped, so each frame shows the previous step. It
        // falls by 100 degrees per second of Time.deltaTime, not of the a_fDeltaTime passed to
        // OnGameUpdate, and wraps to 0 at -360, which takes 3.6 seconds.
        m_ring.transform.rotation = Quaternion.Euler(new Vector3(0, 0, m_rotation));
        m_rotation -= 100 * Time.deltaTime;
        
        if (m_rotation <= -360)
        {
            m_rotation = 0;
        }
    }

    void OnDestroy()
    {
    }
    
    public void SetLevelName(){
    	
    	// InGame and Tutorial both lead to the SuperStar scene with the Arcade event, and MainMenu
    	// leads to the MainMenu scene with the NGUIMainMenu event. Any other value leaves both
    	// fields as they were.
    	if (GameFSM.m_TipScreenType == CNGUITipScreenPageHandler.ETipScreenType.InGame) {
    		LevelName = "SuperStar";
    		m_stateToTransit = CGameState.StateEvents.Arcade;
    	}
    	else if (GameFSM.m_TipScreenType == CNGUITipScreenPageHandler.ETipScreenType.MainMenu) {
    		LevelName = "MainMenu";
    		m_stateToTransit = CGameState.StateEvents.NGUIMainMenu;
    	}
    	else if (GameFSM.m_TipScreenType == CNGUITipScreenPageHandler.ETipScreenType.Tutorial) {
    		LevelName = "SuperStar";
    		m_stateToTransit = CGameState.StateEvents.Arcade;
    	}
    }
    
    //To be called from elsewhere to start Fade Out.
    public void StartFadeOut()
    {
        // Takes effect on the next update from any state; if called during the fade-in,
        // fadeinCompleteCallback is never reached.
        m_currentFadeState = EFadeState.fadeOutStart;
    }
    
}
