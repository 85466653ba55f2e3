/*
 * Drives the main menu page: it builds three layouts (main menu, mode selection and game type
 * selection) and moves between them with staggered animations, recolours and enables buttons from
 * internet and tutorial state, and passes button clicks to an INGUIMainMenuStateCallBack. The
 * callback's ReturnPageType is the shared state that picks which layout StartAnimations,
 * SetActiveMainMenuForTutorial and OnFlipNormalComplete act on, and the Goto methods rewrite it
 * before they animate. OnShowMainMenu must run before setToOriginal is used, because it records
 * the panel positions that setToOriginal restores. Per-frame work in OnGameUpdate spins the
 * refresh arrows and character arrows, counts rapid refresh clicks, and rotates the store
 * character while a drag is active. An atlas can also be swapped at runtime from a downloaded
 * asset bundle.
 */
using System.Collections;
using System.Collections.Generic;
using LORROTEC;
using UnityEngine;

public class CMainMenuPage : CNguiPage
{

    /// <summary>
    /// Backing field for the INGUIMainMenuStateCallBack property. Many methods read ReturnPageType
    /// through it without a null check, so it must be assigned before the page is shown.
    /// </summary>
    private INGUIMainMenuStateCallBack m_INGUIMainMenuStateCallBack;
    /// <summary>
    /// Per-button component references passed to InActiveButton. When a label is also passed, the
    /// button component they hold is enabled or disabled and supplies the label's default text
    /// colour.
    /// </summary>
    public CComponentRefrences m_cplay;
    public CComponentRefrences m_cinbox;
    public CComponentRefrences m_cstore;
    public CComponentRefrences m_cmultiplayer;
    public CComponentRefrences m_cinbox2;
    public CComponentRefrences m_cleaderboard;
    public UILabel m_noOfChallenges;
    public UILabel m_noOfChallengesMode;
    public UISprite m_internetStatusSprite;

    public UILabel m_xpLabel;
    public UILabel m_lvlLabel;
    public UILabel m_coinsLabel;
    public UILabel m_cashLabel;
    public CAnimate m_animate;

    public UIImageButton m_playBtn;
    public UIImageButton m_storeBtn;
    public GameObject m_mailbox;

    public UIImageButton m_fblike;
    public UIImageButton m_likeus;
    public UIImageButton m_refresh;
    public UIImageButton m_settings;
    public UIImageButton m_leaderboard;
    public UIImageButton m_profilecard;
    public UIImageButton m_store;
    public GameObject m_arcade;
    public GameObject m_infinte;
    public GameObject m_item1;
    public GameObject m_item2;
    public GameObject m_item3;
    public GameObject m_item4;

    public GameObject m_input;
    public UIInput m_inputLabel;

    public GameObject m_centerPanel;
    public GameObject m_modeCenterPanel;

    public TweenPosition[] m_gameModePanel;
    public TweenPosition[] m_topPanel;

    public Vector3 m_OriginalCenterPos;
    public Vector3 m_OriginalModeCenterPos;
    public Vector3 m_OriginalGameModeCenterPos;
    public Vector3 m_LocalCenterPos;
    public Vector3 m_LocalModeCenterPos;
    public Vector3 m_LocalGameModeCenterPos;
    public Vector3 m_item3Pos;
    public Vector3 m_item4Pos;

    public Vector3 m_item3LocalPos;
    public Vector3 m_item4LocalPos;

    public UIImageButton m_inboxbtn;
    public UIImageButton m_inboxbtn2;
    public UIImageButton m_singlePlayerBtn;
    public UIImageButton m_multiPlayerBtn;
    public GameObject m_mailbox2btn;

    public UIImageButton m_backBtn;

    public UIAnchor m_upperPanelAnchor;

    private Transform m_energyFillBarSpriteTransform;
    public CStoreManager m_storeManager;

    public UILabel m_playLabel;
    public UILabel m_storeLabel;
    public UILabel m_mailboxLabel;
    public UILabel m_singleplayerLabel;
    public UILabel m_multiplayerLabel;
    public UILabel m_mailbox2Label;

    public GameObject m_faltuObject;

    /// <summary>
    /// First argument given to the button move animations in StartAnimations. It is reset to 0.3 at
    /// the start of every StartAnimations call.
    /// </summary>
    private float a_timer = 0.3f;
    /// <summary>
    /// Cleared at the start of each layout transition and set again only in HideFaltuObject, so it
    /// is true only once m_faltuObject has been hidden after a transition.
    /// </summary>
    public bool cangoback;

    public UISprite m_arrow;
    public UISprite m_arrow2;

    public float m_rotation;
    /// <summary>
    /// Copy of GameUIManager.CharacterArrowSetting taken in ShowHideArrow. OnGameUpdate spins the
    /// two arrows only while it equals 1.
    /// </summary>
    public int m_CharacterArrowSetting;
    /// <summary>
    /// X Euler angle fixed on both arrows while OnGameUpdate spins them around Z.
    /// </summary>
    public float m_arrowrotationx = 70f;

    public UISprite m_refreshButtonBase;
    public UISprite m_refreshArrows;
    public UISprite m_refreshTop;
    public UISprite m_bubblePopUp;
    public UILabel m_bubbleLabel;

    public TweenScale bubblescale;
    public TweenScale bubbleConnected;
    public TweenScale bubblelabel;

    /// <summary>
    /// Seconds the bubble text stays on screen in BubblePopUp before the bubble scales back down.
    /// </summary>
    public float bubblePopupDuration = 3.5f;

    /// <summary>
    /// Counter label colours: the inactive colour is used offline or during a tutorial, and the
    /// active colour when online with the tutorial completed. Greyed button labels use
    /// m_InActiveBtnLabelsColor.
    /// </summary>
    private Color32 m_noOfChallengesInactiveColor = new Color32(221, 221, 221, 255);
    private Color32 m_noOfChallengesActiveColor = new Color32(131, 198, 31, 255);
    private Color32 m_InActiveBtnLabelsColor = new Color32(76, 76, 76, 255);

    /// <summary>
    /// Set by startLoadingFeedback and cleared by stopLoadingFeedback. While it is true,
    /// OnGameUpdate spins m_refreshArrows each frame.
    /// </summary>
    private bool StartAnimation = false;

    public GameObject m_RightSideButtonObjects;

    public UIImageButton m_CashBtn;
    #region PROTECTEDREGION

    protected override void OnStart()
    {
        // Hides both center panels and every game mode panel so that nothing shows until
        // StartAnimations or a Goto method turns on the panels for the current ReturnPageType.
        base.OnStart();
        ShowHideArrow();
        m_rotation = 0;
        m_storeManager = CGameManager.GetInstance<CStoreManager>();
        CLog.Add("Main menu animation should begin");
		NGUITools.SetActive(m_modeCenterPanel, false);
		NGUITools.SetActive(m_centerPanel, false);
        // Marks the first internet status as one that may show the bubble, so the first
        // ShowInternetStatus call can pop it up.
        RefrshPopUpShown = true;
        for (int i = 0; i < m_gameModePanel.Length; i++)
        {
            NGUITools.SetActive(m_gameModePanel[i].gameObject, false);
        }

        m_playLabel.text = CButtonNames.m_mainmenu_play;
        m_storeLabel.text = CButtonNames.m_mainmenu_store;
        m_mailboxLabel.text = CButtonNames.m_mainmenu_mailbox;
        m_singleplayerLabel.text = CButtonNames.m_mainmenu_singleplayer;
        m_multiplayerLabel.text = CButtonNames.m_mainmenu_multiplayer;
        m_mailbox2Label.text = CButtonNames.m_mainmenu_mailbox;
        // Cached here because CheckInternetAndEnableButtons, OnGameUpdate and the Goto methods
        // dereference it later.
        m_currentGameFSM = CGameFSM.GameFSM;
    }
    #endregion

    /// <summary>
    /// Applies the tutorial overrides last, after CheckInternetAndEnableButtons has set the online
    /// or offline looks, so during a tutorial these settings win over the internet-based ones.
    /// </summary>
    private void SetMainMenuTutorialChanges( bool a_INavailable )
    {
        // Never changes in this method, so !isInternetAvailable is always true. During a tutorial
        // the highlighted button always gets its collider enabled and the other buttons are
        // disabled, whatever a_INavailable says.
        bool isInternetAvailable = false;
        // Stops any iTween running on this page's own object before a new continuous zoom is
        // started on a button.
        iTween.Stop( this.gameObject );

        CLog.Add( "CGameData.TutorialStatus: " + CGameData.TutorialStatus );

        if ( CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial )
        {
            // In-game tutorial: only Play stays clickable and keeps its normal sprites, while
            // inbox and store are greyed. Play then gets the continuous zoom.
            InActiveButton( m_playBtn, "play_btn_normal", "play_btn_down", !isInternetAvailable, m_cplay, m_playLabel );

            InActiveButton( m_inboxbtn, "inbox_btn_grey", "inbox_btn_grey", isInternetAvailable, m_cinbox, m_mailboxLabel );
            InActiveButton( m_storeBtn, "store_btn_grey", "store_btn_grey", isInternetAvailable, m_cstore, m_storeLabel);

            m_noOfChallenges.color = m_noOfChallengesInactiveColor;
            m_noOfChallengesMode.color = m_noOfChallengesInactiveColor;

            SetActiveMainMenuForTutorial( false );

            m_animate.OnContinousZoomIn( m_playBtn.gameObject, 0, 2.2f, 0, 0 );

        }
        else if ( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
        {
            // Store tutorial: the reverse of the in-game case. Store is the only clickable,
            // pulsing button, and Play is greyed.
            InActiveButton( m_playBtn, "play_btn_grey", "play_btn_grey", isInternetAvailable, m_cplay, m_playLabel );

            InActiveButton( m_inboxbtn, "inbox_btn_grey", "inbox_btn_grey", isInternetAvailable, m_cinbox, m_mailboxLabel );
            InActiveButton( m_storeBtn, "store_btn_normal", "store_btn_down", !isInternetAvailable, m_cstore, m_storeLabel );

            m_noOfChallenges.color = m_noOfChallengesInactiveColor;
            m_noOfChallengesMode.color = m_noOfChallengesInactiveColor;

            SetActiveMainMenuForTutorial( false );
            m_animate.OnContinousZoomIn( m_storeBtn.gameObject, 0, 3f, 0, 0 );
        }
        else if ( CGameData.TutorialStatus == CGameData.eTutorialStatus.Completed )
        {
            // Tutorial completed: the challenge counters follow internet availability again, and
            // the right-side buttons and the cash button are restored.
            if ( a_INavailable )
            {
                m_noOfChallenges.color = m_noOfChallengesActiveColor;
                m_noOfChallengesMode.color = m_noOfChallengesActiveColor;
            }
            else
            {
                m_noOfChallenges.color = m_noOfChallengesInactiveColor;
                m_noOfChallengesMode.color = m_noOfChallengesInactiveColor;
            }

            SetActiveMainMenuForTutorial( true );
            m_animate.OnContinousZoomIn( m_playBtn.gameObject, 0, 2.2f, 0, 0 );
        }
    }
    /// <summary>
    /// Shows or hides the right-side buttons and the cash button according to the current
    /// ReturnPageType. The cash button is first set from a_Activate, and then hidden again on the
    /// game type selection page.
    /// </summary>
    private void SetActiveMainMenuForTutorial( bool a_Activate = false )
    {
        CLog.Add( "SetActiveMainMenuForTutorial : " + a_Activate + " :: " + INGUIMainMenuStateCallBack.ReturnPageType );
        NGUITools.SetActive( m_CashBtn.gameObject, a_Activate );
        // Game type selection hides both groups whatever a_Activate says. Main menu hides m_store
        // and mode selection hides m_profilecard, so each page keeps only its own corner button.
        if ( INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.GameTypeSelection )
        {
            NGUITools.SetActive( m_CashBtn.gameObject, false );
            NGUITools.SetActive( m_RightSideButtonObjects, false );
        }
        else if ( INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.MainMenu )
        {
            NGUITools.SetActive( m_RightSideButtonObjects, a_Activate );
            NGUITools.SetActive( m_store.gameObject, false );
        }
        else if ( INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection )
        {
            NGUITools.SetActive( m_RightSideButtonObjects, a_Activate );
            NGUITools.SetActive( m_profilecard.gameObject, false );
        }
    }

    /// <summary>
    /// Switches the refresh button's sprites between the online and offline sets, stops the local
    /// spinner, may show a status bubble, and then reapplies the button states. For example, with
    /// a_isInternet false the base sprite becomes "offline_button_base".
    /// </summary>
    public void ShowInternetStatus(bool a_isInternet)
    {
        CLog.Add("ShowInternetStatus :: a_isInternet: " + a_isInternet);
        string status, message;
        if (a_isInternet)
        {
            status = "online";
            message = "Connected \n to network";
        }
        else
        {
            status = "offline";
            message = "Could not \n connect \n to server";
        }
        m_refreshButtonBase.spriteName = status + "_button_base";
        m_refreshArrows.spriteName = status + "_button_rotation_arrows";
        m_refreshTop.spriteName = status + "_button_top_overlay";

        m_refresh.normalSprite = status + "_button_base";
        m_refresh.hoverSprite = status + "_button_base";
        m_refresh.pressedSprite = status + "_button_base";

        // Lowercase stopLoadingFeedback stops this page's own arrow spin, not the callback's
        // loading feedback that StopLoadingFeedback forwards to.
        stopLoadingFeedback();

        // The bubble appears only when a status is pending (RefrshPopUpShown) and no AddMob page
        // is active, and only on the main menu layout. The pending flag is cleared whenever the
        // first condition holds, even if the layout keeps the bubble hidden.
        if (RefrshPopUpShown && !GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddMob))
        {
            if (INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.MainMenu)
                StartCoroutine(BubblePopUp(message, bubblescale, bubbleConnected));
            RefrshPopUpShown = false;
        }
        CheckInternetAndEnableButtons(a_isInternet);
    }

    /// <summary>
    /// Records the current world and local positions of both center panels as the positions that
    /// setToOriginal later restores, and then runs the entry animations for the current
    /// ReturnPageType.
    /// </summary>
    public void OnShowMainMenu()
    {
        GameUIManager.DestroyOpponenet3DModel();
        m_OriginalCenterPos = m_centerPanel.transform.position;
        m_LocalCenterPos = m_centerPanel.transform.localPosition;

        m_OriginalModeCenterPos = m_modeCenterPanel.transform.position;
        m_LocalModeCenterPos = m_modeCenterPanel.transform.localPosition;

        // The upper anchor is disabled while the panels are placed. StartAnimations and
        // GotoGameModeSelection enable it again.
        if (m_upperPanelAnchor != null)
        {
            m_upperPanelAnchor.enabled = false;
        }
        ResetModePanelDepth();
        StartAnimations();
        // Any pending level-up count of 1 or more opens the level-up page on top of the menu.
        if (GameUIManager.LevelUp >= 1)
        {
            GameUIManager.ShowGenericLevelUPPage();
        }
    }

    /// <summary>
    /// Sets normal or grey sprites, collider state and label colours for the multiplayer, both
    /// inbox and leaderboard buttons, and colours the challenge counters. It then always hands over
    /// to SetMainMenuTutorialChanges, which can override inbox and store during a tutorial.
    /// </summary>
    public void CheckInternetAndEnableButtons(bool a_available)
    {
        CLog.Add("internet available on Main menu : " + a_available);
        if (a_available == true)
        {
            InActiveButton(m_multiPlayerBtn, "multi_player_button_normal", "multi_player_button_down", a_available, m_cmultiplayer, m_multiplayerLabel);

            InActiveButton(m_inboxbtn, "inbox_btn_normal", "inbox_btn_down", a_available, m_cinbox, m_mailboxLabel);
            InActiveButton(m_inboxbtn2, "inbox_btn_normal", "inbox_btn_down", a_available, m_cinbox2, m_mailbox2Label);
            // Even when online, the leaderboard stays grey and unclickable while UserID is 0. In
            // that case no label is passed, so m_cleaderboard is not touched.
            if ( m_currentGameFSM.UserID == 0 )
                InActiveButton( m_leaderboard, "leaderboardicon_grey", "leaderboardicon_grey", false, m_cleaderboard );
            else
                InActiveButton( m_leaderboard, "leaderboardicon_normal", "leaderboardicon_down", true, m_cleaderboard );

            m_noOfChallenges.color = m_noOfChallengesActiveColor;
            m_noOfChallengesMode.color = m_noOfChallengesActiveColor;
        }
        else
        {
            InActiveButton(m_multiPlayerBtn, "multi_player_button_grey", "multi_player_button_grey", a_available, m_cmultiplayer, m_multiplayerLabel);

            InActiveButton(m_inboxbtn, "inbox_btn_grey", "inbox_btn_grey", a_available, m_cinbox, m_mailboxLabel);
            InActiveButton(m_inboxbtn2, "inbox_btn_grey", "inbox_btn_grey", a_available, m_cinbox2, m_mailbox2Label);
            InActiveButton(m_leaderboard, "leaderboardicon_grey", "leaderboardicon_grey", a_available, m_cleaderboard);

            m_noOfChallenges.color = m_noOfChallengesInactiveColor;
            m_noOfChallengesMode.color = m_noOfChallengesInactiveColor;
        }
        SetMainMenuTutorialChanges(a_available);
    }

    /// <summary>
    /// Restyles one button. Hover always reuses the normal sprite, and a_available decides whether
    /// the BoxCollider takes clicks. The UIImageButton is disabled during the sprite swap and
    /// enabled again at the end. a_refrence is read only when a_label is given.
    /// </summary>
    public void InActiveButton(UIImageButton m_button, string a_spritenormal, string a_spritedown, bool a_available, CComponentRefrences a_refrence, UILabel a_label = null)
    {
        // A button without a BoxCollider would throw at the collider line, so every button passed
        // here needs one.
        m_button.enabled = false;
        m_button.normalSprite = a_spritenormal;
        m_button.hoverSprite = a_spritenormal;
        m_button.pressedSprite = a_spritedown;
        ((BoxCollider)m_button.GetComponent<BoxCollider>()).enabled = a_available;

        // The label colour comes from the reference's default text colour when available, or the
        // fixed inactive grey otherwise.
        if (a_label != null)
        {
            a_refrence.m_uidisneybutton.enabled = a_available;
            a_label.enabled = false;
            if (a_available == true)
            {
                CLog.Add("Default Char  : " + a_refrence.m_uidisneybutton.m_defaultTextColor);
                a_label.color = a_refrence.m_uidisneybutton.m_defaultTextColor;
            }
            else
            {
                a_label.color = m_InActiveBtnLabelsColor;
            }
            a_label.enabled = true;
        }
        m_button.enabled = true;
    }
    public void EnergyFillBar(int a_widthPercent)
    {
    }
    public void ShowEnergyAvailable()
    {
        
    }
    /// <summary>
    /// Turns the two items and every corner icon back on. Callers hide the ones that do not belong
    /// to their layout afterwards.
    /// </summary>
    public void showOtherIcons()
    {
        NGUITools.SetActive(m_item3.gameObject, true);
        NGUITools.SetActive(m_item4.gameObject, true);
        NGUITools.SetActive(m_refresh.gameObject, true);
        NGUITools.SetActive(m_settings.gameObject, true);
        NGUITools.SetActive(m_leaderboard.gameObject, true);
        NGUITools.SetActive(m_store.gameObject, true);
        NGUITools.SetActive(m_fblike.gameObject, true);
        NGUITools.SetActive(m_likeus.gameObject, true);
    }
    /// <summary>
    /// Runs the entry animations for the layout named by ReturnPageType. Game type selection shows
    /// the mode panels and hides the corner icons. Main menu shows m_centerPanel with Play, Store
    /// and Mailbox, and mode selection shows m_modeCenterPanel with single player, multiplayer and
    /// mailbox.
    /// </summary>
    public void StartAnimations()
    {
        CLog.Add("start animations for main menu " + INGUIMainMenuStateCallBack.ReturnPageType);

        a_timer = 0.3f;
        cangoback = false;

        // m_faltuObject is active for the whole transition, and OnTransitingFaltuObject is started
        // at the end of each branch.
        NGUITools.SetActive(m_faltuObject.gameObject, true);
        if (INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.GameTypeSelection)
        {
            for (int i = 0; i < m_gameModePanel.Length; i++)
            {
                NGUITools.SetActive(m_gameModePanel[i].gameObject, true);
                m_gameModePanel[i].Play(true);
            }
			NGUITools.SetActive(m_refresh.gameObject, false);
			NGUITools.SetActive(m_settings.gameObject, false);
			NGUITools.SetActive(m_leaderboard.gameObject, false);
            NGUITools.SetActive(m_profilecard.gameObject, false);
            NGUITools.SetActive(m_fblike.gameObject, false);
            NGUITools.SetActive(m_likeus.gameObject, false);
            NGUITools.SetActive(m_store.gameObject, false);
            NGUITools.SetActive(m_item3.gameObject, false);
            NGUITools.SetActive(m_item4.gameObject, false);

            // Only the first two top panels are played here, so m_topPanel needs at least two
            // entries.
            for (int i = 0; i <= 1; i++)
            {
                NGUITools.SetActive(m_topPanel[i].gameObject, true);
                m_topPanel[i].Play(true);
            }
            cangoback = false;
            NGUITools.SetActive(m_faltuObject, true);
            m_animate.OnTransitingFaltuObject(m_faltuObject, 0.0f, 0.8f);
        }
        else
        {
            showOtherIcons();
            if (INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.MainMenu)
            {
                NGUITools.SetActive(m_profilecard.gameObject, true);
                NGUITools.SetActive(m_centerPanel, true);
                NGUITools.SetActive(m_backBtn.gameObject, false);
                NGUITools.SetActive(m_store.gameObject, false);
                NGUITools.SetActive(m_fblike.gameObject, false);
                NGUITools.SetActive(m_likeus.gameObject, false);

                m_animate.moveDown(m_playBtn.gameObject, a_timer, 0.4f, iTween.EaseType.easeOutBack);
                m_animate.moveRight(m_storeBtn.gameObject, a_timer, 0.6f);
                m_animate.moveLeft(m_mailbox, a_timer, 0.9f, iTween.EaseType.easeOutBack, 0.0f);
                m_animate.OnZoomIn(m_profilecard.gameObject, 0.2f, 1.8f, true, iTween.EaseType.easeInBounce);
                // During the store tutorial the continuous zoom stays on the store button, which
                // SetMainMenuTutorialChanges set up, so Play is not given one.
                if (CGameData.TutorialStatus != CGameData.eTutorialStatus.StoreTutorial )
                    m_animate.OnContinousZoomIn( m_playBtn.gameObject, 0, 2.2f, 0, 0 );
            }
            else if ( INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
            {
                NGUITools.SetActive(m_modeCenterPanel, true);
                NGUITools.SetActive(m_backBtn.gameObject, true);
                NGUITools.SetActive(m_store.gameObject, true);
                NGUITools.SetActive(m_profilecard.gameObject, false);
                NGUITools.SetActive(m_fblike.gameObject, false);
                NGUITools.SetActive(m_likeus.gameObject, false);

                m_animate.moveDown(m_singlePlayerBtn.gameObject, a_timer, 0.4f, iTween.EaseType.easeOutBack);
                m_animate.moveRight(m_multiPlayerBtn.gameObject, a_timer, 0.6f);
                m_animate.moveLeft(m_mailbox2btn, a_timer, 0.9f, iTween.EaseType.easeOutBack, 0.0f);
                m_animate.OnContinousZoomIn(m_singlePlayerBtn.gameObject, 0, 2.2f, 0, 0);
                m_animate.OnZoomIn(m_store.gameObject, 0.2f, 1.8f, true, iTween.EaseType.easeInBounce);

            }
            CLog.Add("m_item1.localPosition: " + m_item1.transform.localPosition);
            // Unlike the game type selection branch, every top panel is played here.
            for (int i = 0; i < m_topPanel.Length; i++)
            {
                NGUITools.SetActive(m_topPanel[i].gameObject, true);
                m_topPanel[i].Play(true);
            }
            m_upperPanelAnchor.enabled = true;

            m_animate.OnZoomIn(m_refresh.gameObject, 0.2f, 1.5f, true, iTween.EaseType.easeInBounce);
            m_animate.OnZoomIn(m_settings.gameObject, 0.2f, 1.6f, true, iTween.EaseType.easeInBounce);
            m_animate.OnZoomIn(m_leaderboard.gameObject, 0.2f, 1.7f, true, iTween.EaseType.easeInBounce);
            m_animate.OnTransitingFaltuObject(m_faltuObject, 0.0f, 1.9f);

            CLog.Add("events fired for main menu");
        }
    }

    /// <summary>
    /// Each frame this spins the refresh arrows while loading, runs the rapid refresh click window,
    /// spins the character arrows when enabled, and either rotates the store character with mouse
    /// movement or ends that drag on click release.
    /// </summary>
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        if (StartAnimation && m_refreshArrows != null)
        {
            LoadingFeedbackAnimation(m_refreshArrows);
        }
        // While no status popup is pending, m_timer measures time since the last refresh click. If
        // m_refreshClicks clicks land with each gap at most m_clicktime/3, the FSM's
        // lastinternetState is set to the opposite of the current availability and a popup becomes
        // pending. For example, with m_clicktime 3 and m_refreshClicks 3, three clicks each within
        // 1 s of the previous one trigger it. A 1.1 s gap resets the count.
        if (!RefrshPopUpShown)
        {
            m_timer += a_fDeltaTime;
            if (m_timer <= m_clicktime / 3)
            {
                if (m_state >= m_refreshClicks)
                {
                    m_currentGameFSM.lastinternetState = !m_currentGameFSM.NetworkManager.IsInternetAvailable;
                    m_timer = 0;
                    m_state = 0;
                    RefrshPopUpShown = true;
                }
            }
            else if (m_timer > m_clicktime / 3)
            {
                m_timer = 0;
                m_state = 0;
            }
        }

        // The two arrows share m_rotation, with the second one mirrored by a Y angle of 180 and
        // offset by 90 degrees in Z. The angle drops 100 degrees per second and wraps from -360 to
        // 0, so a full turn takes 3.6 s. LoadingFeedbackAnimation also decreases m_rotation, so
        // when both run the angle moves twice per frame.
        if (m_CharacterArrowSetting == 1)
        {
            m_VecArrow1Transform.x = m_arrowrotationx;
            m_VecArrow1Transform.y = 00.0f;
            m_VecArrow1Transform.z = m_rotation;
            
            m_VecArrow2Transform.x = m_arrowrotationx;
            m_VecArrow2Transform.y = 180.0f;
            m_VecArrow2Transform.z = m_rotation + 90.0f;

            m_arrow.transform.rotation = Quaternion.Euler(m_VecArrow1Transform);
            m_arrow2.transform.rotation = Quaternion.Euler(m_VecArrow2Transform);
            m_rotation -= 100 * a_fDeltaTime;
            if (m_rotation <= -360)
            {
                m_rotation = 0;
            }
        }
        // Set by CharacterPanelClicked. The first click release without a use-up ends the drag and
        // reports OnCharacterClicked. Until then, each frame's mouse change is passed to the store
        // manager to rotate the character.
        if (m_bCharacterRotationActive)
        {
            if (CGameInputManager.GetInputManagerInstance().IsClickNewlyReleasedWithoutUseUp())
            {
                if (INGUIMainMenuStateCallBack != null)
                    INGUIMainMenuStateCallBack.OnCharacterClicked();
                m_bCharacterRotationActive = false;
            }
            else if (m_storeManager != null)
                m_storeManager.RotateCharacter(CGameInputManager.GetInputManagerInstance().CurrentFrameMouseChange());

        }
    }
    protected override void OnStop()
    {
        base.OnStop();

    }

    public void SetNoOfChallenges(string a_noOfChallnges)
    {
        m_noOfChallenges.text = a_noOfChallnges;
        m_noOfChallengesMode.text = a_noOfChallnges;
    }
    /// <summary>
    /// Does nothing when the energy system is off or energy is below the maximum. At or above the
    /// maximum, it keeps the regeneration countdown at its full interval.
    /// </summary>
    public void ShowRegenerationEnergyTimeFeedback(double a_timeRemaining)
    {
        if (m_currentGameFSM.m_isEnergySystemOn == false)
        {
            return;
        }
        CEnergyManager energyManager = CGameManager.GetInstance<CEnergyManager>();
        if (energyManager.GetEnergy() < energyManager.m_iEnergyMaxLimit)
        {
        }
        else
        {
            energyManager.m_dRemainingTimeToRegenerateEnergy = energyManager.m_dEnergyTimeRegeneration;
        }
    }
    /// <summary>
    /// Writes the same challenge count to both counter labels (main and mode panels), and writes
    /// the XP, level, coin and cash labels.
    /// </summary>
    public void FillData(string a_noOfChallnges, string a_xp, string a_lvlLabel, string a_energy, string a_coins, string a_cash, string a_name)
    {
        m_noOfChallenges.text = a_noOfChallnges;
        m_noOfChallengesMode.text = a_noOfChallnges;
        m_xpLabel.text = a_xp;
        m_lvlLabel.text = a_lvlLabel;
        m_coinsLabel.text = a_coins;
        m_cashLabel.text = a_cash;
    }

    /// <summary>
    /// Forwards to the callback. This is separate from the lowercase startLoadingFeedback, which
    /// spins this page's refresh arrows.
    /// </summary>
    public void StartLoadingFeedback()
    {
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.StartLoadingFeedback();
    }
    public void StopLoadingFeedback()
    {
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.StopLoadingFeedback();
    }

    /// <summary>
    /// Inbox, refresh, settings, leaderboard, achievements, back, add coins, add cash and
    /// multiplayer clicks are ignored until the tutorial is completed. Store is blocked only during
    /// the in-game tutorial, and Play only during the store tutorial.
    /// </summary>
    public void OnChallengeInboxButtonClicked()
    {
        if (CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed)
            return;

        if ( INGUIMainMenuStateCallBack != null )
        {
            INGUIMainMenuStateCallBack.OnChallengeInboxButtonClicked();            
        }
        else
		CLog.Warn("INGUIMainMenuStateCallBack is null");
    }
    public void OnStoreButtonClicked()
    {
        if ( CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial )
            return;

        if ( INGUIMainMenuStateCallBack != null )
           INGUIMainMenuStateCallBack.OnStoreButtonClicked();
    }

    private void ActivateNetworkOnOffMessage(string a_Desc)
    {
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.ActivateNetworkOnOffMessage(a_Desc);
    }


    /// <summary>
    /// After notifying the callback, this clears and hides the bubble label so that no status text
    /// stays on screen, and then opens the mode panel.
    /// </summary>
    public void OnPlayButtonClicked()
    {
         if ( CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial )
            return;

        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnPlayButtonClicked();

        StopCoroutine("BubblePopUp");
        m_bubbleLabel.text = string.Empty;
        NGUITools.SetActive(m_bubbleLabel.gameObject, false);
        OnSelectModePanel();
    }
    public void OnObjectiveStartClicked()
    {
        if ( INGUIMainMenuStateCallBack != null )
            INGUIMainMenuStateCallBack.OnObjectiveStartClicked();

    }

    /// <summary>
    /// Clearing RefrshPopUpShown starts the click window in OnGameUpdate. The counter is bumped and
    /// the gap timer zeroed only if the callback did not set a popup pending in the meantime.
    /// </summary>
    public void OnRefreshButtonClicked()
    {
        if ( CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed )
            return;

        RefrshPopUpShown = false;

        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnRefreshButtonClicked();

        if (!RefrshPopUpShown)
        {
            m_state++;
            m_timer = 0;
        }
    }
    public void OnSettingsButtonClicked()
    {
        if ( CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed )
            return;

        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnSettingsButtonClicked();

    }
    public void OnLeaderboardButtonClicked()
    {
        if ( CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed )
            return;

        if (INGUIMainMenuStateCallBack != null)
        {
            CLog.Add("OnLeaderboardButtonClicked");
            INGUIMainMenuStateCallBack.OnLeaderboardButtonClicked();
        }
        else
            CLog.Add("INGUIMainMenuStateCallBack is null from leaderboard clicked");
    }
    public void OnAchievmentButtonClicked()
    {
        if ( CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed )
            return;

        if ( INGUIMainMenuStateCallBack != null )
            INGUIMainMenuStateCallBack.OnAchievmentButtonClicked();

    }
    /// <summary>
    /// In the in-game tutorial, mode selection is skipped: the challenge mode is set to Tutorial
    /// and the infinite mode is started directly. Otherwise the panels are reset, ReturnPageType
    /// becomes ModeSelection, the mode panel moves in and the main panel moves out.
    /// </summary>
    public void OnSelectModePanel()
    {
        if ( CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial )
        {
            m_currentGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Tutorial;
            OnInfiniteButtonClicked();
            return;
        }
        setToOriginal();
        INGUIMainMenuStateCallBack.ReturnPageType = CGameUIManager.EInMainMenuReturnPageType.ModeSelection;
        NGUITools.SetActive(m_modeCenterPanel, true);
        m_animate.moveDown(m_modeCenterPanel, 0.4f, 0.1f, iTween.EaseType.easeOutBack);
        m_animate.takeMeDown(m_centerPanel, 0.2f, 0.0f);
        
        NGUITools.SetActive(m_backBtn.gameObject, true);
        NGUITools.SetActive(m_store.gameObject, true);

        
        // The profile card and both like buttons flip out, and the store flips in.
        // OnFlipNormalComplete later hides the flipped-out ones for the ModeSelection layout.
        m_animate.OnFlipNormal(m_profilecard.gameObject, 0.3f, 0f);
        m_animate.OnFlipNormal(m_fblike.gameObject, 0.3f, 0f);
        m_animate.OnFlipNormal(m_likeus.gameObject, 0.3f, 0f);
        m_animate.OnFlip(m_store.gameObject, 0.3f, 0f);

        cangoback = false;
        NGUITools.SetActive(m_faltuObject, true);
        m_animate.OnTransitingFaltuObject(m_faltuObject, 0.0f, 0.5f);

    }
    /// <summary>
    /// Restores both center panels to the positions recorded in OnShowMainMenu, so a move animation
    /// always starts from the same place whatever an earlier tween left behind.
    /// </summary>
    public void setToOriginal()
    {
        m_centerPanel.transform.position = m_OriginalCenterPos;
        m_centerPanel.transform.localPosition = m_LocalCenterPos;

        m_modeCenterPanel.transform.position = m_OriginalModeCenterPos;
        m_modeCenterPanel.transform.localPosition = m_LocalModeCenterPos;
    }
    /// <summary>
    /// The reverse of OnSelectModePanel: ReturnPageType becomes MainMenu, the main panel comes
    /// back, the mode panel and game mode panels are hidden, and the store flips out while the
    /// profile card flips in.
    /// </summary>
    public void GotoMainMenu()
    {
        INGUIMainMenuStateCallBack.ReturnPageType = CGameUIManager.EInMainMenuReturnPageType.MainMenu;
        setToOriginal();
        m_animate.moveDown(m_centerPanel, 0.4f, 0.1f, iTween.EaseType.easeOutBack);
        m_animate.takeMeDown(m_modeCenterPanel, 0.2f, 0.0f);
        NGUITools.SetActive(m_centerPanel, true);

        for (int i = 0; i < m_gameModePanel.Length; i++)
        {
			NGUITools.SetActive(m_gameModePanel[i].gameObject, false);
        }

        NGUITools.SetActive(m_backBtn.gameObject, false);
        NGUITools.SetActive(m_profilecard.gameObject, true);
        NGUITools.SetActive(m_fblike.gameObject, false);
        NGUITools.SetActive(m_likeus.gameObject, false);


        m_animate.OnFlipNormal(m_store.gameObject, 0.3f, 0f);
        m_animate.OnFlip(m_profilecard.gameObject, 0.3f, 0f);
        m_animate.OnFlip(m_fblike.gameObject, 0.3f, 0f);
        m_animate.OnFlip(m_likeus.gameObject, 0.3f, 0f);

        cangoback = false;
        NGUITools.SetActive(m_faltuObject, true);
        m_animate.OnTransitingFaltuObject(m_faltuObject, 0.0f, 0.5f);
    }
    /// <summary>
    /// cangoback is only logged here. The back action itself is decided by the callback.
    /// </summary>
    public void OnBackButtonClicked()
    {
        if ( CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed )
            return;

        CLog.Add("cangoback: " + cangoback);
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnBackButtonClicked();
        
    }
    public void OnAddCoinsButtonClicked()
    {
        if(CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed)
            return;

        CLog.Add("Adding Coins");
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnAddCoinsButtonClicked();

    }
    public void OnAddCashButtonClicked()
    {
        if (CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed)
            return;
        
        CLog.Add("OnAddCashButtonClicked");
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnAddCashButtonClicked();
    }
    public void OnSinglePlayButtonClicked()
    {
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnSinglePlayButtonClicked();
    }

    public void OnMultiPlayerButtonClicked()
    {
        if (CGameData.TutorialStatus != CGameData.eTutorialStatus.Completed)
            return;

        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnMultiPlayerButtonClicked();
    }

    /// <summary>
    /// Starts a character drag that OnGameUpdate ends on the next click release. The arrow setting
    /// is set to 0, so ShowHideArrow hides both arrows and OnGameUpdate stops spinning them.
    /// </summary>
    private void CharacterPanelClicked()
    {
        m_bCharacterRotationActive = true;
        GameUIManager.CharacterArrowSetting = 0;
        ShowHideArrow();
    }

    bool m_bCharacterRotationActive = false;
    

    /***************** Animations ******************************/

    public void OnFlipNormalComplete(GameObject go)
    {
        // After a flip-out, the objects that do not belong to the current layout are hidden and
        // their rotation reset to zero, so they show upright the next time they are turned on: the
        // store on the main menu, or the profile card and both like buttons in mode selection.
        if(INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.MainMenu)
        {
            NGUITools.SetActive(m_store.gameObject, false);
            m_store.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
        else if(INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.ModeSelection)
        {
            NGUITools.SetActiveSelf(m_profilecard.gameObject, false);
            NGUITools.SetActiveSelf(m_fblike.gameObject, false);
            NGUITools.SetActiveSelf(m_likeus.gameObject, false);

            m_profilecard.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            m_fblike.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
            m_likeus.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        }
    }

    public void onFlipComplete(GameObject go)
    {
        
    }

    /// <summary>
    /// Delay passed to each flip in FlipContinously.
    /// </summary>
    float m_flipdelay = 5.0f;
    /// <summary>
    /// Rotates the corner slot through a cycle: after the store or m_fblike, the profile card
    /// shows; after the profile card, m_likeus shows; and after m_likeus, m_fblike shows. Each step
    /// flips the finished object out and the next one in with m_flipdelay (5 s).
    /// </summary>
    public void FlipContinously(GameObject go)
    {
        if(go == m_fblike.gameObject || go == m_store.gameObject)
        {
            NGUITools.SetActive(m_likeus.gameObject, false);
            NGUITools.SetActive(m_fblike.gameObject, false);
            NGUITools.SetActive(m_profilecard.gameObject, true);

            m_animate.OnFlip(m_fblike.gameObject, 0.3f, m_flipdelay);
            m_animate.OnFlipNormal(m_profilecard.gameObject, 0.3f, m_flipdelay);
        }
        else if(go == m_profilecard.gameObject)
        {
            NGUITools.SetActive(m_likeus.gameObject, true);
            NGUITools.SetActive(m_fblike.gameObject, false);
            NGUITools.SetActive(m_profilecard.gameObject, false);

            m_animate.OnFlip(m_profilecard.gameObject, 0.3f, m_flipdelay);
            m_animate.OnFlipNormal(m_likeus.gameObject, 0.3f, m_flipdelay);
        }
        else if(go == m_likeus.gameObject)
        {
            NGUITools.SetActive(m_likeus.gameObject, false);
            NGUITools.SetActive(m_fblike.gameObject, true);
            NGUITools.SetActive(m_profilecard.gameObject, false);

            m_animate.OnFlip(m_likeus.gameObject, 0.3f, m_flipdelay);
            m_animate.OnFlipNormal(m_fblike.gameObject, 0.3f, m_flipdelay);
        }
    }
    /// <summary>
    /// Ends a transition: the overlay object is hidden and cangoback becomes true again.
    /// </summary>
    public void HideFaltuObject()
    {
        CLog.Add("HideFaltuObject");
        NGUITools.SetActive(m_faltuObject, false);
        cangoback = true;
        ResetModePanelDepth();
        if (INGUIMainMenuStateCallBack.ReturnPageType == CGameUIManager.EInMainMenuReturnPageType.MainMenu)
        {

        }
    }
    public string m_atlasname;
    public string BundleURL;
    public string AssetName;
    public int version;

    /// <summary>
    /// Sets the atlas name, bundle location, asset name and cache version used by DownloadAndCache,
    /// and then starts the download coroutine.
    /// </summary>
    public void OnChangeAtlas()
    {

        m_atlasname = "Background3";
        BundleURL = "https://dev.studio.example/media/static.example/server_config/";
        AssetName = "Background3.unity3d";
        version = 1;
        StartCoroutine(DownloadAndCache());
    }

    public UIAtlas ReferenceAtlas;
    public UIAtlas ReplacementAtlas;

    /// <summary>
    /// With NGUI reference atlases, setting replacement makes every widget that uses ReferenceAtlas
    /// draw from the downloaded atlas. A missing replacement is only logged.
    /// </summary>
    public void SwitchAtlas()
    {
        if (ReplacementAtlas != null)
        {
            ReferenceAtlas.replacement = ReplacementAtlas.GetComponent<UIAtlas>();
        }
        else
        {
            CLog.Warn("Replacement is null");
        }
    }

    /// <summary>
    /// Waits until Unity's cache is ready, then loads the bundle from the cache when the same
    /// version is stored, or downloads and caches it otherwise. A download error is logged but the
    /// bundle is still checked, and only a non-null bundle leads to an atlas switch.
    /// </summary>
    IEnumerator DownloadAndCache()
    {
        while (!Caching.ready)
            yield return null;
            // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
            using (WWW www = WWW.LoadFromCacheOrDownload(BundleURL + AssetName, version)) 
            {
                // Suspends the coroutine until the WWW request finishes.
                yield return www;
                if (www.error != null)
                {
                    CLog.Add("WWW download had an error:" + www.error);
                }
                // The atlas is loaded by m_atlasname before Unload(false), which drops the
                // bundle's compressed data but keeps already loaded objects such as
                // ReplacementAtlas.
                AssetBundle bundle = www.assetBundle;
                if (bundle != null)
                {
                    if (AssetName == "")
                    {
                    }
                    else
                    {
                        ReplacementAtlas = bundle.Load(m_atlasname, typeof(UIAtlas)) as UIAtlas;
                    }
                    // Unload the AssetBundles compressed contents to conserve memory
                    bundle.Unload(false);
                    SwitchAtlas();
                }
                else
                {
                    CLog.Add("Bundle is null");
                }
            }
    }

    /// <summary>
    /// Enters game type selection: the score, target and wickets are reset first, and
    /// ReturnPageType is switched. The main panel is hidden, the mode panels play forward, the two
    /// items move up and the corner icons zoom out. Two swoosh sounds are queued at 1 s and 1.25 s.
    /// </summary>
    public void GotoGameModeSelection()
    {
        m_currentGameFSM.ResetScoreTargetAndWickets();
        INGUIMainMenuStateCallBack.ReturnPageType = CGameUIManager.EInMainMenuReturnPageType.GameTypeSelection;
        setToOriginal();
        NGUITools.SetActive(m_centerPanel, false);

        StartCoroutine(PlaySwooshSound(1f));
       StartCoroutine(PlaySwooshSound(1.25f));

        for (int i = 0; i < m_gameModePanel.Length; i++)
        {
            NGUITools.SetActive(m_gameModePanel[i].gameObject, true);
            m_gameModePanel[i].Play(true);
        }

        m_animate.takeMeDown(m_modeCenterPanel, 0.3f, 0.1f);
        m_animate.takeMeUp(m_item3.gameObject, 0.2f, 0.3f, iTween.EaseType.easeOutBounce);
        m_animate.takeMeUp(m_item4.gameObject, 0.2f, 0.4f, iTween.EaseType.easeOutBounce);
        m_upperPanelAnchor.enabled = true;

        m_animate.OnZoomOut(m_refresh.gameObject, 0.2f, 0.5f, true, iTween.EaseType.easeInBounce);
        m_animate.OnZoomOut(m_settings.gameObject, 0.2f, 0.6f, true, iTween.EaseType.easeInBounce);
        m_animate.OnZoomOut(m_leaderboard.gameObject, 0.2f, 0.7f, true, iTween.EaseType.easeInBounce);
        m_animate.OnZoomOut(m_store.gameObject, 0.2f, 0.8f, true, iTween.EaseType.easeInBounce);
        cangoback = false;
        NGUITools.SetActive(m_faltuObject, true);
        m_animate.OnTransitingFaltuObject(m_faltuObject, 0.0f, 1.2f);
    }

    /// <summary>
    /// Plays one swoosh after waitTime seconds. Each call is independent, so overlapping calls give
    /// separate sounds.
    /// </summary>
    private IEnumerator PlaySwooshSound(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_swoosh);
    }
    /// <summary>
    /// Comes back from game type selection to mode selection: the game mode panels play in reverse,
    /// and only the last two top panels play again. For example, with four top panels the loop
    /// plays indices 2 and 3, so m_topPanel needs at least two entries.
    /// </summary>
    public void GotoModeSelection()
    {
        setToOriginal();
        NGUITools.SetActive(m_likeus.gameObject, false);
        NGUITools.SetActive(m_fblike.gameObject, false);
        NGUITools.SetActive(m_RightSideButtonObjects.gameObject, true);
        NGUITools.SetActive(m_profilecard.gameObject, false);

        INGUIMainMenuStateCallBack.ReturnPageType = CGameUIManager.EInMainMenuReturnPageType.ModeSelection;
        NGUITools.SetActive(m_modeCenterPanel, true);
        NGUITools.SetActive(m_store.gameObject, true);
        cangoback = false;
        NGUITools.SetActive(m_faltuObject, true);

        for (int i = 0; i < m_gameModePanel.Length; i++)
        {
            m_gameModePanel[i].Play(false);
        }

        m_animate.moveDown(m_modeCenterPanel, 0.3f, 0.2f, iTween.EaseType.easeOutBack);
        for (int i = m_topPanel.Length - 2; i <= m_topPanel.Length - 1; i++)
        {
            NGUITools.SetActive(m_topPanel[i].gameObject, true);
            m_topPanel[i].Play(true);
        }
        m_animate.OnZoomIn(m_refresh.gameObject, 0.2f, 0.5f, true, iTween.EaseType.easeInBounce);
        m_animate.OnZoomIn(m_settings.gameObject, 0.2f, 0.6f, true, iTween.EaseType.easeInBounce);
        m_animate.OnZoomIn(m_leaderboard.gameObject, 0.2f, 0.7f, true, iTween.EaseType.easeInBounce);
        m_animate.OnZoomIn(m_store.gameObject, 0.2f, 0.8f, true, iTween.EaseType.easeInBounce);

        m_animate.OnTransitingFaltuObject(m_faltuObject, 0.0f, 1.2f);
    }
    public void OnArcadeButtonClicked()
    {
        if (INGUIMainMenuStateCallBack != null)
            INGUIMainMenuStateCallBack.OnArcadeButtonClicked();
    }
    public void OnInfiniteButtonClicked()
    {
        if (INGUIMainMenuStateCallBack != null)
			INGUIMainMenuStateCallBack.OnInfiniteButtonClicked();
    }

    public void ResetModePanelDepth()
    {
    }
    /// <summary>
    /// Syncs m_CharacterArrowSetting from GameUIManager and shows both arrows only when the setting
    /// is 1.
    /// </summary>
    public void ShowHideArrow()
    {
        m_CharacterArrowSetting = GameUIManager.CharacterArrowSetting;
        if (GameUIManager.CharacterArrowSetting == 1)
        {
            NGUITools.SetActive(m_arrow.gameObject, true);
            NGUITools.SetActive(m_arrow2.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_arrow.gameObject, false);
            NGUITools.SetActive(m_arrow2.gameObject, false);
        }
    }

    /// <summary>
    /// Reads coins and cash straight from the FSM's user data rather than from values passed in,
    /// unlike FillData.
    /// </summary>
    public void ShowUpdatedCashCoinsValue()
    {
        CUserData userData = m_currentGameFSM.GetUserData();

        m_coinsLabel.text = userData.Coins.ToString();
        m_cashLabel.text = userData.Cash.ToString();
        CLog.Add("ShowUpdatedCashCoinsValue : "+ userData.Coins + " --  "+userData.Cash);
    }

    private Vector3 m_VecArrow1Transform;
    private Vector3 m_VecArrow2Transform;

    /// <summary>
    /// Rotates the given sprite around Z by the shared m_rotation. The angle drops 100 degrees per
    /// second and wraps at -360, so one turn takes 3.6 s.
    /// </summary>
    public void LoadingFeedbackAnimation(UISprite m_ring)
    {
        m_ring.transform.rotation = Quaternion.Euler(new Vector3(0, 0, m_rotation));
        m_rotation -= 100f * Time.deltaTime;
        if (m_rotation <= -360)
        {
            m_rotation = 0;
        }
    }

    public void startLoadingFeedback()
    {
        StartAnimation = true;
    }

    public void stopLoadingFeedback()
    {
        StartAnimation = false;
        m_refreshArrows.transform.localRotation = new Quaternion(0, 0, 0, 0);
    }

    /// <summary>
    /// Shows a timed speech bubble. It hides the other bubble, waits 1.2 s, scales the bubble in
    /// with a sound, waits 1.2 s, shows the text for bubblePopupDuration, then scales it out, waits
    /// 0.2 s, plays the sound again and hides everything. With the default 3.5 s this takes 6.1 s
    /// in total.
    /// </summary>
    public IEnumerator BubblePopUp(string text, TweenScale bubblescaler, TweenScale BubbletoHide)
    {
        BubbletoHide.gameObject.active = false;
        m_bubbleLabel.text = string.Empty;
        yield return new WaitForSeconds(1.2f);
        bubblescaler.Play(true);
        bubblescaler.gameObject.active = true;
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.bubble_sound);
        yield return new WaitForSeconds(1.2f);
        m_bubbleLabel.gameObject.active = true;
        m_bubbleLabel.text = text;
        yield return new WaitForSeconds(bubblePopupDuration);
        bubblescaler.Play(false);
        m_bubbleLabel.text = string.Empty;
        yield return new WaitForSeconds(0.2f);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.bubble_sound);
        NGUITools.SetActive(m_bubbleLabel.gameObject, false);
        NGUITools.SetActive(bubblescaler.gameObject, false);

        m_bubbleLabel.text = string.Empty;

    }




    public void FillUpdatedCoinsCashData()
    {

    }


    /// <summary>
    /// The getter logs when no callback has been set and returns null. Callers that check for null
    /// skip their action, while callers that read ReturnPageType directly need it to be set.
    /// </summary>
    public INGUIMainMenuStateCallBack INGUIMainMenuStateCallBack
    {
        get
        {
            if (m_INGUIMainMenuStateCallBack != null)
                return m_INGUIMainMenuStateCallBack;
            else
                CLog.Add("Main menu Interfrace is NULL");
            return null;
        }
        set
        {
            m_INGUIMainMenuStateCallBack = value;
        }
    }


    /// <summary>
    /// Seconds since the last refresh click, counted only while no status popup is pending.
    /// </summary>
    private float m_timer;
    /// <summary>
    /// Number of refresh clicks in the current rapid-click run, compared against m_refreshClicks.
    /// </summary>
    private float m_state;
    public float m_clicktime;
    public float m_refreshClicks;
    /// <summary>
    /// True when the next ShowInternetStatus may show the status bubble. It is set in OnStart and
    /// after a rapid click run, and cleared by a refresh click or once the status has been handled.
    /// </summary>
    private bool RefrshPopUpShown;

    private CGameFSM m_currentGameFSM;
    private CGameSoundManager soundMgr;

    /// <summary>
    /// Dereferences the callback without a null check, so this call needs it to be set.
    /// </summary>
    public void ShowMainMenuAfterTipOrAdvertisement()
    {
        
        this.INGUIMainMenuStateCallBack.ShowMainMenuAfterTipOrAdvertisement();
    }



    /*************************** Social Integration ***************************************/


    public void OnFbLikeButtonClicked()
    {
        // Forwards the like button click to the callback only when one is set, with no tutorial
        // check.
        if( INGUIMainMenuStateCallBack != null )
            INGUIMainMenuStateCallBack.OnFbLikeButtonClicked();
    }
}
