/*
 * The in-game HUD page. OnStart registers this page with GameUIManager and resets the score,
 * coins, wickets, multiplier and power-up widgets. Each late game update pulls the hit region,
 * wicket text and camera string from m_INGUIInGameHudStateCallBack. Game code pushes events in,
 * such as score and coin gains, the incoming ball type, balls hit, busy periods and power-ups
 * after each ball. Pausing stores the current time scale and sets it to zero. m_bFlapShown pairs
 * each delivery-flap show with at most one hide.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class CInGameHudPage : CNguiPage
{


    /// <summary>
    /// Set from outside this class. The late update warns and skips the reads when it is null, but
    /// UpdateAfterBall calls it without a null check.
    /// </summary>
    public INGUIInGameHudStateCallBack m_INGUIInGameHudStateCallBack;
    #region UI PROPERTIES ATTACHED TO GAMEOBJECTS

    public UILabel m_Camera;
    public UISprite m_IncomingDelieverySprite;
    public UILabel m_IncomingDeliveryLabel;
    public UIPanel m_BottomPanel;
    public UILabel m_ShotDescTxt;
    public UILabel m_BallPredictorTxt;
    public UIImageButton m_PauseBtn;
    public TweenRotation m_DeliveryBall;
    public UISprite m_delPanel;
    
    // Anchor to auto resize
    public UIAnchor m_ShotTextAnchor;
    private Vector2 m_ShotTextResetPos;

    #endregion


    #region Children Classes INGAME HUD
    public CScoreNCoins m_Score;
    public CScoreNCoins m_Coins;
    public CWicketsPanel m_WicketsPanel;
    public CCoinMultiplierDisplay m_CoinMultiplierDisplay;

    public CPowerUpHud m_PowerUpHud;
    public CBallSpeedometer m_BallSpeedometer;

    #endregion


    private bool m_bFlapShown;
    /// <summary>
    /// The local position the pause button is moved to when it is top-aligned: the origin with z at
    /// -100.
    /// </summary>
    private Vector3 m_vPauseBtnTutorialPos = new Vector3(0.0f, 0.0f, -100.0f);
    public bool m_bActivateDebugMode = true;


    #region UPDATEING THE SHOTDESCRIPTION TEXT

    /// <summary>
    /// Write-only property. Setting it replaces the shot description label text.
    /// </summary>
    public string setShotDescriptionText
    {
        set
        {
            m_ShotDescTxt.text = value;
        }
    }
    #endregion

    public void DisplayIncomingDelievery(CDeliveryData.BallType a_BallType, bool a_bDisplay = true)
    {
        // Passing false does nothing. It neither hides the icon nor hides the label.
        if (a_bDisplay == true)
        {
            SetSpriteNText(a_BallType);

            NGUITools.SetActive(m_IncomingDelieverySprite.gameObject, true);
            NGUITools.SetActive(m_IncomingDeliveryLabel.gameObject, true);
        }

    }

    private void SetSpriteNText(CDeliveryData.BallType a_BallType)
    {
        // Only FullToss, Invisible and TwoDeliveries change m_delPanel's sprite, so the other
        // types keep whatever panel sprite was set last. Gravity reuses the slow-ball icon, and
        // any type without a case shows the trick-ball icon and text.
        switch (a_BallType)
        {
            case CDeliveryData.BallType.FullToss:
                m_IncomingDelieverySprite.spriteName = "Icon_Fulltossball";
                m_IncomingDeliveryLabel.text = "FullToss";
                m_delPanel.spriteName = "fulltossball_panel";
                break;
            case CDeliveryData.BallType.Elastic:
                m_IncomingDelieverySprite.spriteName = "Icon_Elasticball";
                m_IncomingDeliveryLabel.text = "Elastic Ball";
                break;
            case CDeliveryData.BallType.Invisible:
                m_IncomingDelieverySprite.spriteName = "Icon_Invisibleball";
                m_IncomingDeliveryLabel.text = "InvisiBall";
                m_delPanel.spriteName = "invisibleball_panel";
                break;
            case CDeliveryData.BallType.Fast:
                m_IncomingDelieverySprite.spriteName = "Icon_Fastball";
                m_IncomingDeliveryLabel.text = "Fast Ball";
                break;
            case CDeliveryData.BallType.Slow:
                m_IncomingDelieverySprite.spriteName = "Icon_Slowball";
                m_IncomingDeliveryLabel.text = "Slow Ball";
                break;
            case CDeliveryData.BallType.Spiky:
                m_IncomingDelieverySprite.spriteName = "Icon_Spikyball";
                m_IncomingDeliveryLabel.text = "Spiky Ball";
                break;
            case CDeliveryData.BallType.TwoDeliveries:
                m_IncomingDelieverySprite.spriteName = "Icon_Splitball";
                m_IncomingDeliveryLabel.text = "SplitBall";
                m_delPanel.spriteName = "splitball_panel";
                break;
            case CDeliveryData.BallType.Gravity:
                m_IncomingDelieverySprite.spriteName = "Icon_Slowball";
                m_IncomingDeliveryLabel.text = "Gravity Ball";
                break;
            default:
                m_IncomingDelieverySprite.spriteName = "Icon_Trickball";
                m_IncomingDeliveryLabel.text = "Trick Ball";
                break;
        }

        // Both sprites are resized to their new image before the flap is played.
        m_IncomingDelieverySprite.MakePixelPerfect();
        m_delPanel.MakePixelPerfect();

        ShowDeliveryBall();
    }

    private void ResetSprite()
    {

    }

    #region UPDATE METHODS, CALLBACK FROM GAME

    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);

        // If the callback is missing, a warning is logged on every late update until it is set.
        if (m_INGUIInGameHudStateCallBack != null)
        {
            this.setShotDescriptionText = m_INGUIInGameHudStateCallBack.GetHitRegion();
            m_WicketsPanel.SetValuesForWicket(m_INGUIInGameHudStateCallBack.GetCurrentValue());
            m_Camera.text = m_INGUIInGameHudStateCallBack.StringToShow();
        }
        else
        {
            CLog.Warn(" Ingamehud Callback is null ");
        }

        // The radar updates only when the global switch is on, the callback exists and its session
        // timer is set. The null check comes before SessionTimerSet, so a missing callback is
        // never called.
        if (CGameData.s_bSwitchTrapTargetTimer == true && m_INGUIInGameHudStateCallBack != null && m_INGUIInGameHudStateCallBack.SessionTimerSet())
        {
            m_INGUIInGameHudStateCallBack.UpdateTrapsTargetTimerRadar();
        }
    }

    #endregion

    #region BUTTON ACTIONS
    public void PauseButtonPressed()
    {
        // If all the input and show_gui is disabled, ignore everything
        if (CGameData.s_bDisablePause == true)
        {
            return;
        }

        // If Not able to show Score Page, return
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score) != null)
        {
            return;
        }

        // During the in-game tutorial in Tutorial challenge mode, the button acts as a stop: it is
        // hidden and a tutorial-stop event is logged. In every other case a pause event is logged.
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial && CGameFSM.GameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Tutorial)
        {
            NGUITools.SetActive(m_PauseBtn.gameObject, false);

            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_STOP.ToString());
       }
        else
        {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.GAMEPLAY_PAUSE.ToString());
        }

        if (m_INGUIInGameHudStateCallBack != null)
        {
            m_INGUIInGameHudStateCallBack.PauseButtonPressed();
        }

        // The current time scale is stored before it is set to zero, so the previous speed can be
        // restored later. Time.timeScale 0 freezes scaled game time.
        CGameData.s_CurrentGameSpeed = Time.timeScale;
        Time.timeScale = 0;
    }
    #endregion
    protected override void OnStart()
    {
        base.OnStart();
        m_bFlapShown = false;
        // The widgets are reset only when a GameUIManager exists. The pause sprite is set in
        // either case.
        if (this.GameUIManager != null)
        {
            this.GameUIManager.m_InGameHudPage = this;
            // Score and coins are initialised by 0 as they are animaing values
            m_Score.SetValue(0);
            m_Coins.SetValue(0);
            NGUITools.SetActive(m_BottomPanel.gameObject, true);
            // The wickets panel receives the game's transition event, which it uses to choose the
            // Endless or LimitedBall background.
            m_WicketsPanel.SetInitialValues(this.GameUIManager.ArcadeGameListener.TransitionEvent);
            m_CoinMultiplierDisplay.SetInitialValues();

            m_PowerUpHud.SetInititalValues();
        }

        SetTutorialInGameSprite();

    }


    protected override void OnStop()
    {
        // Coroutines started by this page are stopped before the base page shuts down.
        StopAllCoroutines();
        base.OnStop();
    }

    #region SLIDING THE SHOT TEXT (POUT Y SLIDE)

    public void ShowShotDescription()
    {
        if (m_ShotTextAnchor != null)
        {
            // iTween animates the anchor offset from its current value to (0, 0) over 1 second at
            // a linear rate. It calls UpdateShotTextPanel by name on each step.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                            "from", m_ShotTextAnchor.relativeOffset,
                            "to", new Vector2(0, 0),
                            "time", 1,
                            "easetype", iTween.EaseType.linear,
                            "onupdate", "UpdateShotTextPanel"
                            ));
        }
    }

    public void HideShotDescription()
    {
        if (m_ShotTextAnchor != null)
        {
            // Same animation as ShowShotDescription, but toward a y offset of -0.14, which moves
            // the shot text down out of its shown position.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                            "from", m_ShotTextAnchor.relativeOffset,
                            "to", new Vector2(0, -0.14f),
                            "time", 1,
                            "easetype", iTween.EaseType.linear,
                            "onupdate", "UpdateShotTextPanel"
                            ));
        }
    }

    /// <summary>
    /// iTween calls this by its name through "onupdate", so renaming it or changing its parameter
    /// type breaks both slides.
    /// </summary>
    private void UpdateShotTextPanel(Vector2 a_newPos)
    {
        m_ShotTextAnchor.relativeOffset = a_newPos;
    }

    #endregion

    #region Internal Methods

    public void ResetPowerLine()
    {
    }

    internal void DisplayCurrentDeliveryName(string a_Name)
    {
        // The delivery name is expected to be a number or empty. ShowSpeedometer parses it.
        ShowSpeedometer(a_Name);
    }

    #endregion

    #region Public methods

    public void UpdateAfterBall(List<CPowerUps> aLst)
    {
        m_PowerUpHud.SetValuesForHud(aLst);
        // The multiplier display ignores a value equal to its last one, so calling this after
        // every ball only animates on a change.
        m_CoinMultiplierDisplay.SetValues(m_INGUIInGameHudStateCallBack.GetCoinMultiplier());
        
    }

    public void BallHit()
    {
        m_WicketsPanel.BallHit();
    }

    public void GameBusyState()
    {
        m_WicketsPanel.GameBusy();
    }
    internal void UpdateValuesOnInGameHud(int aScore, int aCoins)
    {
        m_Score.UpdateValues(aScore);
        m_Coins.UpdateValues(aCoins);
        // Score and coins animate toward their new totals. The coin sound plays only for a
        // positive coin gain.
        if (aCoins > 0)
        {
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.coins_gratification);
        }
    }

    internal void ShowGlow(int aScore, int aCoins)
    {
        // Each counter glows only when its own gain is positive. For example, aScore 4 and aCoins
        // 0 lights only the score.
        if (aScore > 0)
        {
            m_Score.ShowGlow();
        }
        if (aCoins > 0)
        {
            m_Coins.ShowGlow();
        }
    }

    public void ActiavateInGameHud(bool a_AllElements, bool a_AllElementsExceptBack = false)
    {
        // Handling Back/Pause button
        NGUITools.SetActive(m_BallPredictorTxt.gameObject, a_AllElements);
        NGUITools.SetActive(m_IncomingDelieverySprite.gameObject, a_AllElements);
        NGUITools.SetActive(m_WicketsPanel.gameObject, a_AllElements);
        NGUITools.SetActive(m_PowerUpHud.gameObject, a_AllElements);
        NGUITools.SetActive(m_Coins.gameObject, a_AllElements);
        NGUITools.SetActive(m_IncomingDeliveryLabel.gameObject, a_AllElements);
        NGUITools.SetActive(m_Score.gameObject, a_AllElements);

        NGUITools.SetActive(m_PauseBtn.gameObject, a_AllElementsExceptBack);

       // Change position to top
         if (a_AllElementsExceptBack == true)
         {
             SetPauseBtnTopAligned(true);
         }
        else
         {
            // Passing false does not move the button, so an earlier top alignment stays in place.
            SetPauseBtnTopAligned(false);
        }
    }

    public void SetPauseBtnTopAligned(bool m_bActivate = false)
    {
        if (m_bActivate == true)
        {
            m_PauseBtn.transform.localPosition = m_vPauseBtnTutorialPos;
        }
    }

    private void SetTutorialInGameSprite()
    {
        string m_strPauseNormalSprite = "pause_button_up";
        string m_strPauseDownSprite = "pause_button_down";

        // The in-game tutorial uses the stop sprites and every other state uses the pause sprites.
        // Both branches apply their sprites the same way.
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial)
        {
            m_strPauseNormalSprite = "stop_button_up";
            m_strPauseDownSprite = "stop_button_down";
            ChangeButtonSprite(m_PauseBtn, m_strPauseNormalSprite, m_strPauseDownSprite);
        }
        else
        {
            // Need to send pause button normal sprites here
            ChangeButtonSprite(m_PauseBtn, m_strPauseNormalSprite, m_strPauseDownSprite);
        }
    }

    private void ChangeButtonSprite(UIImageButton a_Btn, string a_PauseNormalSprite, string a_PauseDownSprite)
    {
        // The button is disabled while its sprite names change and re-enabled afterwards, so it
        // refreshes its displayed sprite when enabled again.
        a_Btn.enabled = false;

        a_Btn.normalSprite = a_PauseNormalSprite;
        a_Btn.hoverSprite = a_PauseNormalSprite;
        a_Btn.pressedSprite = a_PauseDownSprite;

        a_Btn.enabled = true;
    }

    private void ShowSpeedometer(string a_Name)
    {
        // An empty name hides the speedometer. Any other name must parse as an integer, for
        // example "120" gives 120. int.Parse throws on text that is not a number.
        if (a_Name == string.Empty)
        {
            if (m_BallSpeedometer != null)
            {
                m_BallSpeedometer.HideSpeedometer();
            }
            return;
        }

        int i = int.Parse(a_Name);

        if (m_BallSpeedometer != null)
        {
            m_BallSpeedometer.ShowSpeedometer(i);
        }
    }

    public void ShowDeliveryBall()
    {
        if (m_DeliveryBall != null)
        {
            // The flag is set only when the tween exists, so HideDeliveryBall reverses only a flap
            // that was actually played.
            m_bFlapShown = true;

            m_DeliveryBall.Play(true);

            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.left_screen_flap);
        }
    }

    public void HideDeliveryBall()
    {
        // The flag makes a second hide in a row do nothing, with no repeated reverse tween and no
        // repeated sound.
        if (m_bFlapShown == true)
        {
            m_bFlapShown = false;
            
            if (m_DeliveryBall != null)
            {
                m_DeliveryBall.Play(false);

                CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.left_screen_flap);
            }
        }
    }
    #endregion
}
