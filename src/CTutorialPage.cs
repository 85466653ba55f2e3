/*
 * Runs the in-match tutorial as a step machine whose current step is kept in
 * CGameData.LastTutorialScreen. Each DisplayTutorialScreen call reads that step, stores the next
 * one and sets up its overlays, while OnScreenTap acts on the stored step without advancing it.
 * Demonstrations move the m_Hand sprite with iTween value tweens whose update callbacks negate the
 * value and copy the hand position into GameUIManager.TutorialSlingMousePosition. Tween chains
 * start each other through their oncomplete names and loop until a tap, a new step or completion
 * calls iTween.Stop and StopAllCoroutines. Two missed balls start a timed three-step overlay
 * during which taps are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CTutorialPage : CNguiPage
{
    public UIPanel m_TutorialSlingRotateAnimationScreen;
    public UIPanel m_TutorialFeedbackPanel;
    public UIPanel m_TutorialBlurredPanel;
    public UIPanel m_TutorialBlurredPanel_1;

    public UIAnchor m_TutorialBlurredAnchor;

    public UISprite m_Hand = null;
    bool m_bUseHandPosition = false;

    CMatchState m_MatchState = null;

    /// <summary>
    /// GameUIManager.UseHandPosition holds the shared flag: the getter re-reads it every time and
    /// the setter writes both, so the local field is only a copy.
    /// </summary>
    public bool UseHandPosition
    {
        get
        {
            m_bUseHandPosition = GameUIManager.UseHandPosition;
            return m_bUseHandPosition;
        }
        set
        {
            GameUIManager.UseHandPosition = value;
            m_bUseHandPosition = value;
        }
    }

    /// <summary>
    /// Casts the FSM's current state on first use and caches it, so later state changes are not
    /// seen here; the explicit cast throws if that state is not a CMatchState, and a null state
    /// leaves the cache empty so the next get tries again.
    /// </summary>
    public CMatchState MatchState
    {
        get
        {
            if (m_MatchState == null)
            {
                m_MatchState = (CMatchState)CGameFSM.GameFSM.CurrentState;
            }

            return m_MatchState;
        }
    }

    void HideInGameElementsForTutorial(bool a_bRadar, bool a_bScore_OR_TargetPanel, bool a_bWicket, bool a_bBack, bool a_bSling)
    {
        GameUIManager.HideInGameElementsForTutorial(a_bRadar, a_bScore_OR_TargetPanel, a_bWicket, a_bBack, a_bSling);
    }

    /// <summary>
    /// The text set here is cleared by ShowFeedback(0) inside DisplayTutorialScreen; from IdleState
    /// it is shown again by ShowFeedback(1).
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_START.ToString(), true, false);
        m_LblFeedback.text = m_FeedbackStartTxt;
        DisplayTutorialScreen();
    }

    /// <summary>
    /// Advances the tutorial one step per call. With TutorialOption not 1: IdleState becomes
    /// FirstBowlingState and bowling starts after 2 s; the next call enters
    /// SecondSlingDragAndRelease and loops the drag demo; then ThirdWaitForUserActionState; then
    /// FourthGamePlayMode, which stays put and only logs completion again. With
    /// a_displayConfirmation only the stored step changes.
    /// </summary>
    public void DisplayTutorialScreen(bool a_displayConfirmation = false)
    {
        // All overlays and the feedback panel start hidden; each case below turns on only what its
        // step needs.
        NGUITools.SetActive(m_TutorialSlingRotateAnimationScreen.gameObject, false);
        NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, false);
        NGUITools.SetActive(m_TutorialBlurredPanel_1.gameObject, false);
        NGUITools.SetActive(m_ScreenSteps.gameObject, false);

        ShowFeedback(0);
        if (a_displayConfirmation)
        {
            CGameData.LastTutorialScreen = CGameData.eTutorialScreens.EndConfirmationScreen;
        }
        else
        {
            // Cancels coroutines left by the previous step, such as a pending auto-bowl, loop
            // restart or step overlay; the tap guard is reset too, because a cancelled
            // ShowStepsThree can no longer clear it.
            StopAllCoroutines();
            m_bReturnFromFaltuObj = false;
            // With TutorialOption 1 only IdleState is handled, moving straight to RadarScreen with
            // tutorial mode on; any other stored step is left as it is.
            if (CGameData.TutorialOption == 1)
            {
                CGameData.eTutorialScreens scr = CGameData.LastTutorialScreen;
                switch (scr)
                {
                    case CGameData.eTutorialScreens.IdleState:
                        {
                            CGameData.TutorialMode = true;
                            CGameData.LastTutorialScreen = CGameData.eTutorialScreens.RadarScreen;
                            this.UseHandPosition = false;
                        }
                        break;
                }
            }
            else
            {
                GameUIManager.ActiavateInGameHudForTutorial(false, false);
                switch (CGameData.LastTutorialScreen)
                {
                    case CGameData.eTutorialScreens.IdleState:
                        {
                            //Trigger bowling
                            CGameData.LastTutorialScreen = CGameData.eTutorialScreens.FirstBowlingState;
                            CGameData.TutorialMode = true;
                            ShowFeedback(1);
                            NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, true);
                            NGUITools.SetActive(m_FaltuObject.gameObject, true);
                            GameUIManager.SetSlingTint(Color.white, 0f);
                            // A tap before the 2 s are up stops this coroutine in OnScreenTap and
                            // bowls at once.
                            StartCoroutine(TriggerAutoBowling());
                        }
                        break;
                    case CGameData.eTutorialScreens.FirstBowlingState:
                        {
                            //First Sling Rotate Animation
                            CGameData.LastTutorialScreen = CGameData.eTutorialScreens.SecondSlingDragAndRelease;
                            // Starts the drag demo of StartSlingFirstState, which repeats until a
                            // tap or the next step stops the tweens.
                            PauseAndProceedForSlingAnimFirstState();
                        }
                        break;
                    case CGameData.eTutorialScreens.SecondSlingDragAndRelease:
                        {
                            //Enable Tap
                            CGameData.LastTutorialScreen = CGameData.eTutorialScreens.ThirdWaitForUserActionState;
                            NGUITools.SetActive(m_FaltuObject.gameObject, false);

                            //Dont Display anything - call an animation for the sling - just start the sling loop animation                                                        

                            StartCoroutine(EnableTapAndStartSlingLoopAnimation());

                            GameUIManager.SetSlingTint(Color.white, 1.0f);
                        }
                        break;
                    case CGameData.eTutorialScreens.ThirdWaitForUserActionState:
                        {
                            CGameData.LastTutorialScreen = CGameData.eTutorialScreens.FourthGamePlayMode;
                            NGUITools.SetActive(m_FaltuObject.gameObject, true);
                            NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, true);
                            ShowFeedback(3);
                            // TUTORIAL_DONE is logged on entering FourthGamePlayMode and again on
                            // every later call while in it.
                            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_DONE.ToString(), true, false);
                            GameUIManager.ActiavateInGameHudForTutorial(false, true);
                        }
                        break;
                    case CGameData.eTutorialScreens.FourthGamePlayMode:
                        {
                            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_DONE.ToString(), true, false);
                            GameUIManager.ActiavateInGameHudForTutorial(false, true);
                        }
                        break;
                }
            }
        }
    }

    #region Button Actions
    /// <summary>
    /// Tap guard: set when the step overlay starts after two misses, cleared by ShowStepsThree
    /// after 3 s or by DisplayTutorialScreen; while it is set, OnScreenTap returns at once.
    /// </summary>
    bool m_bReturnFromFaltuObj = false;

    /// <summary>
    /// Acts on the stored step but never advances it; only DisplayTutorialScreen does that.
    /// Coroutines and tweens are stopped before the switch, so a waiting auto-bowl, loop restart or
    /// delay tween cannot fire after the tap.
    /// </summary>
    public void OnScreenTap()
    {
        if (m_bReturnFromFaltuObj)
        {
            return;
        }

        ShowFeedback(0);

        StopAllCoroutines();
        iTween.Stop(gameObject);        

        if (m_TutorialBlurredPanel_1 != null)
        {
            NGUITools.SetActive(m_TutorialBlurredPanel_1.gameObject, false);
        }

        switch (CGameData.LastTutorialScreen)
        {
            // A tap during the 2 s auto-bowl wait bowls at once.
            case CGameData.eTutorialScreens.FirstBowlingState:
                {
                    ShowFeedback(0);

                    TriggerBowling();
                }
                break;
            // Ends the drag demo and gives the sling to the player; the step stays
            // SecondSlingDragAndRelease until TutorialSecongSlingDragAndReleaseComplete advances
            // it.
            case CGameData.eTutorialScreens.SecondSlingDragAndRelease:
                {
                    IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_FIRST_SHOT.ToString(), true, false);
                    NGUITools.SetActive(m_FaltuObject.gameObject, false);
                    NGUITools.SetActive(m_TutorialSlingRotateAnimationScreen.gameObject, false);
                    NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, false);                    
                    
                    StopAllCoroutines();
                    iTween.Stop(gameObject);                    

                    GameUIManager.m_SlingUI.ResetSling();
                    GameUIManager.ArcadeGameListener.m_InternalFSM.m_SlingObject.ResetSlingObject();
                    
                    CGameData.TutorialMode = false;                    
                    GameUIManager.SlingPanelClicked();
                    this.UseHandPosition = false;
                }
                break;
            // Same hand-over as the case above, but the hand sprite is hidden and the sling object
            // is not reset.
            case CGameData.eTutorialScreens.ThirdWaitForUserActionState:
                {
                    NGUITools.SetActive(m_FaltuObject.gameObject, false);
                    NGUITools.SetActive(m_TutorialSlingRotateAnimationScreen.gameObject, false);
                    NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, false);
                    ShowFeedback(0);
                    NGUITools.SetActive(m_Hand.gameObject, false);                    

                    StopAllCoroutines();
                    iTween.Stop(gameObject);
                    CGameData.TutorialMode = false;
                    this.UseHandPosition = false;
                    GameUIManager.SlingPanelClicked();
                    //start the game as is
                }
                break;
            // In the last step any tap ends the tutorial.
            case CGameData.eTutorialScreens.FourthGamePlayMode:
                {
                    OnContinueButtonClicked();
                }
                break;
        }

        // Runs for every step, including steps with no case above.
        if (m_FaltuObject != null)
        {
            NGUITools.SetActive(m_FaltuObject.gameObject, false);
        }
        if (m_ScreenSteps != null)
        {
            NGUITools.SetActive(m_ScreenSteps.gameObject, false);
        }
    }

    /// <summary>
    /// Closes the tutorial: tweens on this object are stopped, so none of their oncomplete
    /// callbacks can run after GameUIManager hides the page.
    /// </summary>
    public void OnTutorialCompleted()
    {
        NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, false);
        UseHandPosition = false;
        StopAllCoroutines();
        iTween.Stop(gameObject);
        GameUIManager.HideTutorialPage();
    }
    #endregion

    public UILabel m_LblFeedback;
    public UISprite m_Arrow;

    string m_FeedbackStartTxt = "Tutorial Start";
    string m_FeedbackMissedBallTxt = "Oops, You Missed!\nTry That Again!";
    string m_FeedbackContinueTxt = "Hit the stop button \n to end Tutorial";
    /// <summary>
    /// Zero only before the first drag demo; StartSlingFirstState then takes its start point from
    /// the sling anchor, and from (0, -50) on every later loop.
    /// </summary>
    int m_count = 0;

    public GameObject m_FaltuObject;

    /// <summary>
    /// Misses counted by ShowFeedback(2); set back to 0 once it reaches 2.
    /// </summary>
    int m_MissedCount = 0;

    /// <summary>
    /// Type 0 clears the text and hides the panel and arrow, 1 shows the start text, 2 records a
    /// miss, 3 shows the continue text with the arrow; any other value only changes visibility.
    /// </summary>
    public void ShowFeedback(int a_type)
    {
        int a = 2;
        switch (a_type)
        {
            case 0:
                {
                    m_LblFeedback.text = string.Empty;
                }
                break;
            case 1:
                {
                    m_LblFeedback.text = m_FeedbackStartTxt;
                }
                break;
            case 2:
                {
                    // First miss: count 1, the missed text shows and ResetFeedBack clears it 1.5 s
                    // later. Second miss: count 2, the guard is set and the step overlay starts,
                    // and below the count goes back to 0.
                    m_MissedCount++;

                    if (m_MissedCount >= a)
                    {
                        m_bReturnFromFaltuObj = true;
                        InitiateStepsAnimation();
                    }
                    else
                    {
                        m_LblFeedback.text = m_FeedbackMissedBallTxt;
                        StartCoroutine(ResetFeedBack());
                    }
                }
                break;
            case 3:
                {
                    m_LblFeedback.text = m_FeedbackContinueTxt;
                }
                break;
        }

        if (a_type == 0)
        {
            NGUITools.SetActive(m_TutorialFeedbackPanel.gameObject, false);
            NGUITools.SetActive(m_Arrow.gameObject, false);
        }
        else if (a_type == 3)
        {
            NGUITools.SetActive(m_TutorialFeedbackPanel.gameObject, true);
            NGUITools.SetActive(m_Arrow.gameObject, true);
        }
        else
        {
            // True only straight after the second miss, since the count is reset here; the panel
            // is then left as it was.
            if (m_MissedCount >= a)
            {
                m_MissedCount = 0;
            }
            else
            {
                NGUITools.SetActive(m_TutorialFeedbackPanel.gameObject, true);
            }            
            NGUITools.SetActive(m_Arrow.gameObject, false);
        }
    }

    public GameObject m_ScreenSteps;
    public UISprite m_StepMain;

    /// <summary>
    /// Steps the anchor offset through 0.333, 0.667 and 1.0 at 0 s, 2 s and 3 s. Both coroutines
    /// start together, so their waits run side by side from now; a StopAllCoroutines before 3 s
    /// leaves the anchor where it got to.
    /// </summary>
    void InitiateStepsAnimation()
    {
        NGUITools.SetActive(m_TutorialBlurredPanel_1.gameObject, true);
        NGUITools.SetActive(m_FaltuObject.gameObject, true);

        NGUITools.SetActive(m_ScreenSteps.gameObject, true);
        m_TutorialBlurredAnchor.relativeOffset.x = 0.333f;
        StartCoroutine(ShowStepsTwo());
        StartCoroutine(ShowStepsThree());
    }

    IEnumerator ShowStepsTwo()
    {
        yield return new WaitForSeconds(2.0f);
        m_TutorialBlurredAnchor.relativeOffset.x = 0.667f;
    }


    IEnumerator ShowStepsThree()
    {
        yield return new WaitForSeconds(3.0f);
        m_TutorialBlurredAnchor.relativeOffset.x = 1.0f;
        NGUITools.SetActive(m_TutorialBlurredPanel_1.gameObject, false);

        // Taps are accepted again only after the last step.
        m_bReturnFromFaltuObj = false;
    }

    IEnumerator ResetFeedBack()
    {
        yield return new WaitForSeconds(1.5f);
        ShowFeedback(0);
    }

    

    /// <summary>
    /// The true argument makes iTween stop tweens on child objects as well; OnTutorialCompleted
    /// then stops coroutines and tweens once more before hiding the page.
    /// </summary>
    public void OnContinueButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        StopAllCoroutines();
        iTween.Stop(gameObject, true);

        OnTutorialCompleted();
    }

    /// <summary>
    /// Bowls 2 s into FirstBowlingState; TriggerBowling's StopAllCoroutines ends this coroutine,
    /// which has nothing left to run.
    /// </summary>
    IEnumerator TriggerAutoBowling()
    {
        yield return new WaitForSeconds(2.0f);

        TriggerBowling();
    }

    /// <summary>
    /// Simulates one pull: the hand goes from (0, -120) to (0, -300) in 0.1 s, and each position is
    /// sent as the sling pointer; OnTriggerBowlingComplete then resets the sling and clears the
    /// hand flag. iTween finds the callbacks by their names, so those strings must match the method
    /// names.
    /// </summary>
    void TriggerBowling()
    {
        StopAllCoroutines();
        iTween.Stop(gameObject);
        ShowFeedback(0);

        NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, false);
        GameUIManager.SlingPanelClicked();
        this.UseHandPosition = true;

        iTween.Stop(gameObject);
        Vector2 firstval = new Vector2(0, 120);
        Vector2 distance = new Vector2(0, 300);
        iTween.ValueTo(gameObject, iTween.Hash("from", firstval, "to", distance, "time", 0.1f, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "OnTriggerBowlingComplete", "onupdate", "UpdateTriggerBowling"));
    }

    void OnTriggerBowlingComplete()
    {
        iTween.Stop(gameObject);
        GameUIManager.m_SlingUI.ResetSling();
        this.UseHandPosition = false;
    }

    /// <summary>
    /// Negates both axes: a tween value of (0, 120) puts the hand at (0, -120).
    /// </summary>
    void UpdateTriggerBowling(Vector2 a_vec)
    {
        m_Hand.transform.localPosition = new Vector3(a_vec.x * -1.0f, a_vec.y * -1.0f, m_Hand.transform.localPosition.z);
        GameUIManager.TutorialSlingMousePosition = m_Hand.transform.localPosition;
    }

    void PauseAndProceedForSlingAnimFirstState()
    {
        GameUIManager.m_SlingUI.ResetSling();
        iTween.Stop(gameObject);
        NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, true);
        NGUITools.SetActive(m_TutorialSlingRotateAnimationScreen.gameObject, true);
        NGUITools.SetActive(m_FaltuObject.gameObject, true);
        StartSlingFirstState();
    }

    /// <summary>
    /// One pull of the first demo: the hand goes from the negated start to (0, -80) in 0.6 s with
    /// hand_02 shown. Later runs start from (0, -50), the value where ResetHandToNormalPosition
    /// ends, so the loop is seamless. ignoretimescale keeps it moving even at timescale 0.
    /// </summary>
    void StartSlingFirstState()
    {
        Vector2 firstval;

        if (m_count == 0)
        {
            firstval = GameUIManager.m_SlingUI.mAnchor.relativeOffset;
            m_count++;
        }
        else
        {
            firstval = new Vector2(0, -50);
        }

        Vector2 distance = new Vector2(0, 80);
        
        iTween.Stop(gameObject);
        CGameData.TriggerTutorialAutoBowling = false;
        GameUIManager.SlingPanelClicked();
        this.UseHandPosition = true;
        m_Hand.spriteName = "hand_02";

        GameUIManager.SetSlingTint(Color.white, 1.0f);        
        
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.6f, "to", distance, "from", firstval, "easetype", iTween.EaseType.linear, "oncomplete", "OnSlingCompleteFirstState", "onupdate", "OnUpdateSlingFirstState", "oncompletetarget", gameObject, "ignoretimescale", true));
    }

    /// <summary>
    /// Releases the sling, then runs a 0.5 s tween whose update does nothing; it only delays
    /// ResetHandToNormalPosition and, unlike WaitForSeconds, ignores timescale.
    /// </summary>
    void OnSlingCompleteFirstState()
    {
        iTween.Stop(gameObject);
        GameUIManager.m_SlingUI.SlingUIReleased();
        m_Hand.spriteName = "hand_01";

        iTween.ValueTo(gameObject, iTween.Hash("time", 0.5f, "to", 10.0f, "from", 0.0f, "easetype", iTween.EaseType.linear, "oncomplete", "ResetHandToNormalPosition", "onupdate", "OnUpdateDelay", "oncompletetarget", gameObject, "ignoretimescale", true));        
    }

    void OnUpdateDelay(float a_val)
    {
    }

    /// <summary>
    /// Returns the tween value from (0, 80), where the pull ended, to (0, -50) in 0.5 s; the
    /// pointer is still written, but UseHandPosition is false during the return. Its completion
    /// restarts the pull through OnSlingResetCompleteFirstState.
    /// </summary>
    void ResetHandToNormalPosition()
    {
        this.UseHandPosition = false;

        iTween.Stop(gameObject);
        Vector2 firstval = new Vector2(0, 80);
        Vector2 distance = new Vector2(0, -50);
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.5f, "to", distance, "from", firstval, "easetype", iTween.EaseType.linear, "oncomplete", "OnSlingResetCompleteFirstState", "onupdate", "OnUpdateSlingFirstState_1", "oncompletetarget", gameObject, "ignoretimescale", true));        
    }

    void OnSlingResetCompleteFirstState()
    {
        StartSlingFirstState();
    }

    /// <summary>
    /// Same mapping as OnUpdateSlingFirstState; the tween in ResetHandToNormalPosition refers to
    /// this name.
    /// </summary>
    void OnUpdateSlingFirstState_1(Vector2 a_vec)
    {
        m_Hand.transform.localPosition = new Vector3(a_vec.x * -1.0f, a_vec.y * -1.0f, m_Hand.transform.localPosition.z);
        GameUIManager.TutorialSlingMousePosition = m_Hand.transform.localPosition;
    }

    void OnUpdateSlingFirstState(Vector2 a_vec)
    {
        m_Hand.transform.localPosition = new Vector3(a_vec.x * -1.0f, a_vec.y * -1.0f, m_Hand.transform.localPosition.z);
        GameUIManager.TutorialSlingMousePosition = m_Hand.transform.localPosition;
    }

    /// <summary>
    /// Advances one step through DisplayTutorialScreen; from SecondSlingDragAndRelease this enters
    /// ThirdWaitForUserActionState.
    /// </summary>
    internal void TutorialSecongSlingDragAndReleaseComplete()
    {
        DisplayTutorialScreen();
    }

    /// <summary>
    /// If tutorial mode is off once the 1 s wait ends, every coroutine and tween is stopped, the
    /// guard cleared and the hand hidden instead of looping; m_FaltuObject is shown either way.
    /// </summary>
    IEnumerator EnableTapAndStartSlingLoopAnimation()
    {
        yield return new WaitForSeconds(1.0f);
        NGUITools.SetActive(m_TutorialBlurredPanel.gameObject, true);
        NGUITools.SetActive(m_TutorialSlingRotateAnimationScreen.gameObject, true);
        if (CGameData.TutorialMode)
        {
            StartSlingLoopAnimationForThirdScreen();
        }
        else
        {
            StopAllCoroutines();
            m_bReturnFromFaltuObj = false;
            iTween.Stop(gameObject);
            NGUITools.SetActive(m_Hand.gameObject, false);
        }
        NGUITools.SetActive(m_FaltuObject.gameObject, true);
    }

    /// <summary>
    /// Pull of the second demo: the tween value goes from (0, -100) to (-50, 200) in 1 s, so the
    /// hand moves from (0, 100) to (50, -200).
    /// </summary>
    void StartSlingLoopAnimationForThirdScreen()
    {
        this.UseHandPosition = true;
        iTween.Stop(gameObject);
        Vector2 firstval = new Vector2(0, -100);
        Vector2 distance = new Vector2(-50.0f, 200);
        m_Hand.spriteName = "hand_02";
        iTween.ValueTo(gameObject, iTween.Hash("time", 1.0f, "to", distance, "from", firstval, "easetype", iTween.EaseType.linear, "oncomplete", "OnSlingLoopAnimationComplete", "onupdate", "OnUpdateCompleteSlingLoopAnimation", "oncompletetarget", gameObject, "ignoretimescale", true));        
    }

    void OnSlingLoopAnimationComplete()
    {
        m_Hand.spriteName = "hand_01";

        ResetSlingLoopAnimation();
    }

    /// <summary>
    /// Return of the second demo in 0.5 s; unlike the first demo's return, UseHandPosition stays
    /// true.
    /// </summary>
    void ResetSlingLoopAnimation()
    {
        this.UseHandPosition = true;
        iTween.Stop(gameObject);
        Vector2 firstval = new Vector2(-50.0f, 200);
        Vector2 distance = new Vector2(0, -100);
        iTween.ValueTo(gameObject, iTween.Hash("time", 0.5f, "to", distance, "from", firstval, "easetype", iTween.EaseType.linear, "oncomplete", "OnSlingResetAnimationComplete", "onupdate", "OnUpdateCompleteSlingLoopAnimation", "oncompletetarget", gameObject, "ignoretimescale", true));        
    }

    void OnSlingResetAnimationComplete()
    {
        StartCoroutine(StartLoopForSecondScreen());
    }

    /// <summary>
    /// 0.3 s pause between loops; this wait follows timescale while the tweens ignore it, and
    /// OnScreenTap's StopAllCoroutines ends the loop here.
    /// </summary>
    IEnumerator StartLoopForSecondScreen()
    {
        yield return new WaitForSeconds(0.3f);
        iTween.Stop(gameObject);
        StartSlingLoopAnimationForThirdScreen();
    }

    void OnUpdateCompleteSlingLoopAnimation(Vector2 a_vec)
    {
        m_Hand.transform.localPosition = new Vector3(a_vec.x * -1.0f, a_vec.y * -1.0f, m_Hand.transform.localPosition.z);
        GameUIManager.TutorialSlingMousePosition = m_Hand.transform.localPosition;
    }

}
