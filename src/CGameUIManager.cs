/*
 * Singleton that shows and hides the game's NGUI pages and places the 3D player and opponent
 * characters on them. Pages are cloned by type from the base class's prefab list under
 * m_RootOfAllPage, kept one per type in m_listOfActiveNguiPages and updated every frame. Popups
 * that come from additive scenes use three calls: a Show call loads the scene, an Additive call
 * registers the page and records its tag, and a Hide call destroys the objects with that tag. Some
 * requests only set flags, which OnLateGameUpdate handles after the page loop. Screen changes go
 * through SuperstarGameFSM or m_Listener transitions, and several settings persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Extends CUIManager. The base class supplies m_lstNguiPages, the prefab list that
/// ShowNGUIPageByType clones from, and the update hooks overridden below.
/// </summary>
public class CGameUIManager : CUIManager
{
    /// <summary>
    /// Main-menu sub-state held in m_Type and read or written through MainMenuPageType.
    /// OnObjectiveStartClicked sets it to NoneState when a listener is present.
    /// </summary>
    public enum EMainMenuType
    {
        Splash,
        MainMenu,
        Intro,
        PowerUps,
        CustmizeState,
        LoginState,
        LoadingState,
        GameLoadingState,
        GameModeSelectionState,
        NoneState,
        ChutyaState,
    }

    public enum ESmsPermissionMessage
    {
        Help,
        SmsApiLevel,
    }

    /// <summary>
    /// Page type stored on the loading state by SetInLoadingPageType just before a transition to
    /// NGUILoading. StartSinglePlayerMode uses SplashLoader and OnSendChallengeButtonClicked uses
    /// SendChallengeSync.
    /// </summary>
    public enum EInLoadingPageType
    {
        Normal,
        StoreSync,
        SplashLoader,
        SendChallengeSync,
        FBScreenSync,
        FBLeaderboardSync,
        FBSettingScreenSync,
        HHSinglePlayerSync,
        HHWinLoseSync,
    }

    /// <summary>
    /// Values written onto the main-menu state object by SetInMainMenuReturnPageType.
    /// </summary>
    public enum EInMainMenuReturnPageType
    {
        MainMenu,
        ModeSelection,
        GameTypeSelection,
        none,
        /// <summary>
        /// The state's name for the top main-menu page, the same return page as MainMenu.
        /// </summary>
        TutotialCompletion = MainMenu,
    }

    /// <summary>
    /// Stops ShowPauseMenuPage from loading the pause scene a second time while it is already up.
    /// HidePauseMenuPage clears it, and so does OnStart.
    /// </summary>
    bool IsGamePaused = false;

    public enum BuyConfirmationType
    {
        Package,
        Item,
        Gacha,
    }

    /// <summary>
    /// ShowInAppPurchasePage sets this to InApp on Android just before it requests the loader
    /// scene.
    /// </summary>
    public enum EAdditiveLoadingPageType
    {
        InApp,
        Fb,
    }

    public BuyConfirmationType m_buyConfirmationType = BuyConfirmationType.Package;
    public string m_packageName;
    public bool InputYourOpponet = false;
    public bool RecommendationEngineAd_Skip = false;
    /// <summary>
    /// Player character instance. ActivateCharacter creates it from the store and
    /// DestroyBatsmanGameObject destroys it. The placement and animation helpers skip their work
    /// while it is null.
    /// </summary>
    public GameObject m_BatsmanClone;
    /// <summary>
    /// Opponent character. DownloadCompleteShowOpponentPlayer builds it from opponentStoreData, and
    /// DestroyOpponenet3DModel clears its textures and destroys it.
    /// </summary>
    private GameObject m_OpponentClone;
    public CObjectManager m_objMgr;
    public int m_extraid;
    /// <summary>
    /// Game state used for several transitions. ReturnToMainMenu, StartSinglePlayerMode,
    /// ShowChallengesLog and OnPlayBtnClicked skip their transition while it is null.
    /// </summary>
    public CGameState m_Listener;
    /// <summary>
    /// Static instance behind GetGameUIManagerInstance. Both the constructor and init assign it.
    /// </summary>
    private static CGameUIManager s_GameUIManager;
    /// <summary>
    /// Pages currently on screen, at most one per ENguiPageType. Each page's GameObject carries its
    /// type name, because HideNGUIPageByType finds pages by name. The list stays null until the
    /// first ShowNGUIPageByType creates it.
    /// </summary>
    public List<CNguiPage> m_listOfActiveNguiPages;
    /// <summary>
    /// Tags of registered additive scenes, in the order their pages were shown. RemoveAdditiveScene
    /// drops one matching entry per call, and HideAllAdditivePages empties the list from the front.
    /// </summary>
    public List<AdditiveTagName> m_lstAdditivePages;
    public float stageHeight = 240; // 120 * 2
    /// <summary>
    /// Local z given to the CommonBackground page on most screens. ShowMainMenuPage uses 440
    /// instead, and HideNewStorePage moves the background back to the origin.
    /// </summary>
    public float m_CommonBgDepth = 238;
    public List<string> m_AllTextureNames = new List<string>();
    public EMainMenuType m_Type;
    public EAdditiveLoadingPageType m_AdditiveLoadingPageType;
    public ESmsPermissionMessage m_SmsPermissionMessage;
    /// <summary>
    /// ShowOpponentPlayer caches this and DownloadCompleteShowOpponentPlayer reads it later. The
    /// callback therefore builds the opponent from the data that was current when
    /// ShowOpponentPlayer ran.
    /// </summary>
    private COpponentStoreData opponentStoreData;
    /// <summary>
    /// ShowOpponentPlayer and ActivateCharacter fill this lazily from CGameManager. It is a
    /// separate cache from m_StoreManager, which backs the StoreManager property.
    /// </summary>
    private CStoreManager m_storeMgr;
   
    /// <summary>
    /// Set by EndGameToMainMenu. OnLateGameUpdate clears it and then runs
    /// EndGameToMainMenuDestroyingAllPanels.
    /// </summary>
    private bool m_bExitGameToMainMenu = false;
    public CGame.MatchStatus m_MatchStatus;
    public int QualitySelected = 2; // 0 = low  1= medium  2 = high
    /// <summary>
    /// Layer that SetLayerRecursively gives to both character clones and all their children when
    /// they are placed on a screen.
    /// </summary>
    public int m_iNGUILayer = 8;
    public bool challengeResult = false;

    //Main Menu References
    public CMainMenuPage m_MainMenuPage;
    public CNguiPage.ENguiPageType m_BackButtonAcceptedPage;
    /// <summary>
    /// When true, the next ReturnToMainMenu clears it and shows the main-menu tip screen instead of
    /// going straight to NGUIMainMenu.
    /// </summary>
    public bool                    m_bShowTipScreenForMainMenuTransition = false;

    // InGame References
    public CSlingUI                 m_SlingUI;
    /// <summary>
    /// Holds m_SlingUI while the tutorial scene is open. HideTutorialPage copies it back and clears
    /// it.
    /// </summary>
    private CSlingUI                m_SlingUIBackup;
    public UILabel                  m_BallDistLabel;
    public UIAnchor                 m_BallLabelAnchor;
    public GameObject               m_obj;
    /// <summary>
    /// Set by RemoveScorePanel. OnLateGameUpdate clears it and hides the score page after all pages
    /// have finished their late update.
    /// </summary>
    private bool                    m_bRemoveScorePanel = false;
    public GameObject               m_RootOfAllPage;
    /// <summary>
    /// Labels for invalid deliveries. Label i shows distance i from the list passed to
    /// SetInvalidBallDistLabelText. RemoveAllInGameReferences clears this list but does not set it
    /// to null.
    /// </summary>
    public List<UILabel>            m_lstOfInvalidBallDistLabel = new List<UILabel>();
    /// <summary>
    /// Anchors that line up one-to-one with the ball positions passed to
    /// SetInvalidBallDistLabelPosition. RemoveAllInGameReferences clears this list the same way as
    /// the label list.
    /// </summary>
    public List<UIAnchor>           m_lstOfInvalidBallLabelAnchor = new List<UIAnchor>();
    public CInGameHudPage           m_InGameHudPage;
    /// <summary>
    /// Set by OnNetworkErrorReturned and cleared by OnErrorPopupRetryClicked.
    /// </summary>
    [HideInInspector]
    public bool                     m_bNetworkReturnedError = false;


    /// <summary>
    /// Item that both BuyConfirmationClicked and ContinueConfirmedClicked pass to
    /// SuperstarGameFSM.SetOwnedItemProperty.
    /// </summary>
    public CCustmizeObject          m_BuyPackageObject;

    public int                      m_scoreIBasePoints = 0;
    public int                      m_scoreIBonusPoints = 0;
    public string                   m_scoreString;

    //Single Player references
    public GameObject               m_Character;

    public string m_MainMenuCurrentClick;

    /// <summary>
    /// Chooses the message ABCallNotEnoughMoneyScreen shows. That method resets it to None once it
    /// has handled it, unless the page was missing.
    /// </summary>
    public CGameData.eNotEnoughMoneyType m_NotEnoughMoneyPageCheck;
    /// <summary>
    /// Read only when the money check is Error. Porker and Soft get coin messages, and any other
    /// currency gets the hard-cash message.
    /// </summary>
    public CCustmizeObject.EStoreCurrencyType m_NotEnoughMoneyPageCheckCurrency;

    private ArrayList m_NGUIPageList;
    private List<CNguiPage.ENguiPageType> m_LstOfAllNGUIPage;

    private int m_CurrentABGetchIndex = 0;

    //TEmp Value;
    private bool m_bMaster;

    /// <summary>
    /// Sound that ChangeBGSound stops before it starts the next track. It starts as none.
    /// </summary>
    private SoundType m_CurrentSound = SoundType.none;

    int a_coins;
    int a_xp;
    /// <summary>
    /// These two scores are written and compared by the WinLooseItem branch of
    /// DownloadCompleteShowOpponentPlayer.
    /// </summary>
    int a_userscore;
    int a_oppuserscore;
    string a_state;
    bool a_quit;
    bool a_levelup;

    /// <summary>
    /// Set from the active NewStore page by ShowBuyStorePage and HideBuyStorePage, and cleared by
    /// HideNewStorePage.
    /// </summary>
    private CNewStorePage NewStorePageRef;
    /// <summary>
    /// Number of lives bought through GetLifeClicked. Each purchase doubles the price of the next
    /// one.
    /// </summary>
    public int m_iLifeGrantTaken;
    /// <summary>
    /// Base cash price of a life. GetLifeClicked multiplies it by 2 raised to m_iLifeGrantTaken.
    /// </summary>
    public int m_iHardCashMultiple = 20;
    private int m_CharacterArrowSetting;  // ON = 1 OFF = 0
    public Transform m_UiPanelTransform;
    /// <summary>
    /// Cached copy of the LevelUp PlayerPrefs value. The LevelUp getter reloads it whenever the key
    /// exists.
    /// </summary>
    private int m_LevelUp = 0; 
    public Vector3 TutorialSlingMousePosition = Vector3.zero;
    public bool UseHandPosition = false;

    /// <summary>
    /// Cash granted for each pending level-up in ABCallBackGenericLevelUp.
    /// </summary>
    public int m_CashForLevelUp = 5;
    public CGameUIManager()
    {
        // Registers the singleton as soon as the component object is constructed. init assigns it
        // again later.
        s_GameUIManager = this;
    }

    public GameObject BatsmanClone
    {
        get
        {
            return m_BatsmanClone;
        }
    }

    /// <summary>
    /// Match object used for in-game callbacks. It is read from SuperstarGameFSM on every access,
    /// so it always follows the current game mode.
    /// </summary>
    public CGame ArcadeGameListener
    {
        get
        {
            return SuperstarGameFSM.GetCurrentGameMode();
        }
    }
    
    public static CGameUIManager GetGameUIManagerInstance()
    {
        return s_GameUIManager;
    }

    public EMainMenuType MainMenuPageType
    {
        get
        {
            return m_Type;
        }
        set
        {
            m_Type = value;
        }
    }

    /// <summary>
    /// Runs the base update, then passes the frame delta to each active page, skipping null
    /// entries. Nothing is forwarded while the list is still null.
    /// </summary>
    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        if (m_listOfActiveNguiPages != null)
        {
            foreach (CNguiPage page in m_listOfActiveNguiPages)
            {
                if (page != null)
                {
                    page.GameUpdate(a_fDeltaTime);  
                }
            }
        }

    }

    /// <summary>
    /// Runs each page's late update first, then handles the deferred requests. Because they are
    /// handled after the loop, a request made during it cannot change m_listOfActiveNguiPages while
    /// foreach is enumerating it, which would throw. Each flag is cleared before its action, so one
    /// request runs its action once.
    /// </summary>
    protected override void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);

        if (m_listOfActiveNguiPages != null)
        {
            foreach (CNguiPage page in m_listOfActiveNguiPages)
            {
                if (page != null)
                {
                    page.LateGameUpdate(a_fDeltaTime);
                }
            }
        }

        if (m_bRemoveScorePanel)
        {
            m_bRemoveScorePanel = false;
            HideScorePage();
        }

        // Forwards the stored back press to whichever FSM state is current at this point in the
        // frame.
        if (m_bBackButtonPressed)
        {
            m_bBackButtonPressed = false;
            SuperstarGameFSM.m_currentState.DeviceBackButtonPressed();
        }
        // HideTipScreen has already destroyed the handler object. This step removes the TipScreen
        // page and tells the FSM that the transition screen is gone.
        if (m_bHideTipScreen)
        {  
            m_bHideTipScreen = false;
            HideNGUIPageByType(CNguiPage.ENguiPageType.TipScreen);
            SuperstarGameFSM.TransitionScreenDestroyed();
        }
        if (m_bExitGameToMainMenu)
        {
            m_bExitGameToMainMenu = false;
            EndGameToMainMenuDestroyingAllPanels();

        }
    }

    /// <summary>
    /// Walks backwards because each HideNGUIPageByType call removes an entry. With three pages it
    /// hides index 2, then 1, then 0, and every index it uses is still valid.
    /// </summary>
    public void HideAllActiveNguiPages()
    {
        if (m_listOfActiveNguiPages != null && m_listOfActiveNguiPages.Count > 0)
        {
            for (int i = m_listOfActiveNguiPages.Count - 1; i >= 0; i--)
            {
                HideNGUIPageByType(m_listOfActiveNguiPages[i].m_NguiPageType);
            }
        }
    }

    /// <summary>
    /// Returns the first active page of the given type, or null. Callers cast the result, so null
    /// means the page is not shown. m_listOfActiveNguiPages must exist here, because foreach over a
    /// null list throws.
    /// </summary>
    public CNguiPage GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType a_type)
    {
        foreach (CNguiPage page in m_listOfActiveNguiPages)
        {
            if (page.m_NguiPageType == a_type)
            {
                return page; 
            }
        }
        
        return null;
    }
    
    /// <summary>
    /// Loads the saved quality level, or saves the default 2 on first run.
    /// CheckInitialTutorialValues must run before SetTutorialLocalValues. The first reads the saved
    /// tutorial step into CGameData, and the second writes the resulting status back. A
    /// SkipTutorial override is therefore saved as step 2.
    /// </summary>
    public override void init()
    {
        base.init();
        s_GameUIManager = this;
        
        if (PlayerPrefs.HasKey("QualitySelected"))
        {
            QualitySelected = PlayerPrefs.GetInt("QualitySelected");
        }
        else
        {
            QualitySelected = 2;
            PlayerPrefs.SetInt("QualitySelected", QualitySelected);
            
        }

        CheckInitialTutorialValues();

        SetTutorialLocalValues();
    }
    
    #region Unity Methods

    protected override void OnStart()
    {
        base.OnStart();
        IsGamePaused = false;
    }

    public override void GameUpdate()
    {
        base.GameUpdate();
    }

    public void DeactiveAllPanels()
    {

    }
    #endregion

    /// <summary>
    /// Destroys every object carrying the tag, then removes the first list entry whose enum name
    /// equals the tag. Only one entry is removed per call, so a tag recorded twice needs two calls.
    /// FindGameObjectsWithTag throws if the tag is not defined in the project.
    /// </summary>
    public void RemoveAdditiveScene(string a_tag)
    {
        LORROTEC.CLog.Add("Removing by tag : " + a_tag);
        GameObject[] objectsToBeRemoved = GameObject.FindGameObjectsWithTag(a_tag);
        foreach (GameObject go in objectsToBeRemoved)
        {
            Destroy(go);
        }

        int indexOfTag = -1;

        if (m_lstAdditivePages != null )
        {
            if (m_lstAdditivePages.Count > 0)
            {
                for(int i = 0; i < m_lstAdditivePages.Count;i++)
                {
                    if (m_lstAdditivePages[i].ToString() == a_tag)
                    {
                        indexOfTag = i;
                        break;
                    }
                }
                if (indexOfTag > -1)
                {
                   m_lstAdditivePages.RemoveAt(indexOfTag);
                }
            }
        }
        
    }

    /// <summary>
    /// Ends the match through the current game mode, returns to the main menu, and then clears the
    /// game and challenge modes. The modes are reset after ReturnToMainMenu, so anything that call
    /// reads still sees the old values.
    /// </summary>
    public void EndGameToMainMenuDestroyingAllPanels()
    {
        ArcadeGameListener.EndMatchToMainMenu();
        LORROTEC.CLog.Add("EndGameToMainMenuDestroyingAllPanels");
        ReturnToMainMenu();
        SuperstarGameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.None;
        SuperstarGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.None;
    }

    /// <summary>
    /// Caches the opponent's store data, drops any existing opponent model, then passes the data to
    /// the current match state. The explicit cast needs the current state to be a CMatchState or
    /// null; any other state type throws InvalidCastException. Nothing happens while the store
    /// manager has no store.
    /// </summary>
    public void ShowOpponentPlayer()
    {
        if (m_storeMgr == null)
        {
            m_storeMgr = LORROTEC.CGameManager.GetInstance<CStoreManager>();
        }
        
        if (m_storeMgr.m_Store != null)
        {
            
            opponentStoreData = SuperstarGameFSM.NetworkManager.OpponentStoreData;
            if (m_OpponentClone != null)
            {
                Destroy(m_OpponentClone);
                m_OpponentClone = null;
            }
            else
            {
                LORROTEC.CLog.Add("Oppent is NUll: ");
            }
                    
            CMatchState CurrentState = (CMatchState)SuperstarGameFSM.m_currentState;
            LORROTEC.CLog.Add("currentstate: "+CurrentState);
            if (CurrentState != null)
            {
                CurrentState.checkForOpponentEquipItem(opponentStoreData);
            }
        }
    }

    //call back when downlaoding complete
    public void DownloadCompleteShowOpponentPlayer(CDownloadManager.EDownloadingStates a_state)
    {
        // Download callback. It builds the opponent model from the cached equipment IDs, re-adds
        // animation clips to the player, then places both characters according to which download
        // finished. Target and ObjectiveItem use the same layout at y -0.527, while SendChallenge
        // lowers both characters to y -0.82. Any other state only gets the model built and the
        // clips added.
        LORROTEC.CLog.Add("Download complete clone the oppent charatcer : ");
        if (opponentStoreData != null)
        {
                
                m_OpponentClone = m_storeMgr.m_Store.SetOppenentCharacter(opponentStoreData.m_iEquipPackagesID, opponentStoreData.m_iEquipBatID, opponentStoreData.m_iEquipHeadID,
                opponentStoreData.m_iEquipTorsoID, opponentStoreData.m_iEquipShoeID, opponentStoreData.m_iEquipSkinID, opponentStoreData.m_iEquipPantID);
                  
        }
        else
        {
            LORROTEC.CLog.Add("Oppent Data is NULL");
        }
        Vector3 batSsmanScale = new Vector3(0.45f, 0.45f, 0.45f);
        Quaternion playerSideRotation = new Quaternion(0, 180, 0, 0);
        if (m_BatsmanClone != null)
        {
            m_BatsmanClone.GetComponent<CBatsman>().AddAnimationClips();
        }

        switch (a_state)
        {
            case CDownloadManager.EDownloadingStates.Target:
                {
                LORROTEC.CLog.Add("DownloadCompleteShowOpponentPlayer : Target");
                    GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.527098f, 1.0f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
                    SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Left_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1);

                    GetCurrentOpponentGameObject(new Vector3(1.07f, -0.527098f, 1.0f), playerSideRotation, batSsmanScale);
                    SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Right_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Right_1);
                }
                break;

            case CDownloadManager.EDownloadingStates.ObjectiveItem:
                {
                LORROTEC.CLog.Add("DownloadCompleteShowOpponentPlayer : ObjectiveItem");
                    GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.527098f, 1.0f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
                    SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Left_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1);

                    GetCurrentOpponentGameObject(new Vector3(1.07f, -0.527098f, 1.0f), playerSideRotation, batSsmanScale);
                    SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Right_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Right_1);
                }
                break;

            case CDownloadManager.EDownloadingStates.SendChallenge:
                {
                LORROTEC.CLog.Add("DownloadCompleteShowOpponentPlayer : SendChallenge");
                    GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.82f, 1.0f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
                    SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Left_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1);

                    GetCurrentOpponentGameObject(new Vector3(1.07f, -0.82f, 1.0f), playerSideRotation, batSsmanScale);
                    SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Right_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Right_1);
                }
                break;



            case CDownloadManager.EDownloadingStates.WinLooseItem:
                {
                    LORROTEC.CLog.Add("DownloadCompleteShowOpponentPlayer : WinLooseItem");
                    #region  Your Custum Logic To Select Animation From Animation Container And Play That Animation On Character
                    

                    // Result screen. Pushes the background back to m_CommonBgDepth, then picks
                    // music, animations and positions by comparing the two scores.
                    CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);

                    if (m_CommonBackgroundRef != null)
                    {
                        m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
                    }

                    a_userscore = CGameData.s_iTotalScore;
                    // The accept and claim handlers store the opponent's score plus one as the
                    // target, so subtracting one recovers the opponent's score. For example, an
                    // opponent score of 50 is stored as 51 and compared here as 50, and a player
                    // score of 50 then counts as a tie.
                    a_oppuserscore = (CGameData.s_iTargetScore - 1);

                    LORROTEC.CLog.Add(" ___________________________ a_userscore : " + a_userscore);
                    LORROTEC.CLog.Add(" ___________________________ a_oppuserscore : " + a_oppuserscore);


                    Vector3 UserCharacterPositionTied = new Vector3(-1.1f, -0.82f, 1.0f);
                    Vector3 UserCharacterPosition = new Vector3(-0.8f, -0.82f, 1.0f);
                    Vector3 OppCharacterPositionTied = new Vector3(1.06f, -0.82f, 1.0f);
                    Vector3 OppCharacterPosition = new Vector3(1.43f, -0.82f, 1.0f);

                    // In Claim mode only the two tied positions move forward to z 0.5. The win and
                    // lose positions stay at z 1.0.
                    switch(SuperstarGameFSM.m_currentChallengeMode)
                    {
                        case CGameFSM.CurrentChallengeMode.Claim:
                            {
                                UserCharacterPositionTied.z = 0.50f;
                                UserCharacterPosition.z = 1.0f;
                                OppCharacterPositionTied.z = 0.5f;
                                OppCharacterPosition.z = 1.0f;
                            }
                            break;
                    }
                    
                    if (m_BatsmanClone != null)
                    {
                        m_BatsmanClone.GetComponent<CBatsman>().AddAnimationClips();
                    }
                    // Tie: both characters play the lose animations and stand at the tied spots.
                    // Win: the player stands at x -0.8 with the win animation and the opponent at
                    // the tied spot x 1.06. Loss: the player stands at the tied spot x -1.1 and
                    // the opponent at x 1.43 with the win animation.
                    if (a_userscore == a_oppuserscore) //Tied
                    {
                        LORROTEC.CLog.Add("___________ Tied");
                        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.lose_screen_music);
                        SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_1,
                                                  CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_Idle_1);

                        SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_1,
                                                     CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_Idle_1);

                        GetCurrentBatsmanGameObject(UserCharacterPositionTied, new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
                        
                        GetCurrentOpponentGameObject(OppCharacterPositionTied, playerSideRotation, batSsmanScale);

                    }
                    else if (a_userscore > a_oppuserscore) //Won
                    {
                        LORROTEC.CLog.Add("___________ Won");
                        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.win_screen_music);

                        SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Win_1,
                                                   CAnimationHandler.CharacterAnimation.BatsmanAnimation_Win_Idle_1 );
                        
                        SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_1,
                                                     CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_Idle_1);

                        GetCurrentBatsmanGameObject(UserCharacterPosition, new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));

                        GetCurrentOpponentGameObject(OppCharacterPositionTied, playerSideRotation, batSsmanScale);

                    }
                    else //Lost
                    {
                        LORROTEC.CLog.Add("___________ Lost Match");
                        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.lose_screen_music);
                        
                        SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_1,
                                                   CAnimationHandler.CharacterAnimation.BatsmanAnimation_Lose_Idle_1 );
                        
                        SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Win_1,
                                                     CAnimationHandler.CharacterAnimation.BatsmanAnimation_Win_Idle_1);

                        GetCurrentBatsmanGameObject(UserCharacterPositionTied, new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));

                        GetCurrentOpponentGameObject(OppCharacterPosition, playerSideRotation, batSsmanScale);

                    }

                    #endregion

                }
                break;

        }

    }

    //called when we end challenge
    public void DestroyOpponenet3DModel()
    {
        // Detaches the leg, skin, shoe and torso main textures from both the batsman component and
        // its container, then destroys the model and tells the store to forget its opponent clone.
        // It does nothing when no opponent exists, so screen changes can call it freely.
        if (m_OpponentClone != null)
        {
            CBatsman batsman = m_OpponentClone.GetComponent<CBatsman>();
            if (batsman != null)
            {
                if (batsman.LegTexture != null)
                {
                    batsman.m_BatsmanContainer.LegTexture.MainTexture = null;
                    batsman.LegTexture.MainTexture = null;
                }

                if (batsman.SkinTexture != null)
                {
                    batsman.m_BatsmanContainer.SkinTexture.MainTexture = null;
                    batsman.SkinTexture.MainTexture = null;
                }

                if (batsman.ShoeTexture != null)
                {
                    batsman.m_BatsmanContainer.ShoeTexture.MainTexture = null;
                    batsman.ShoeTexture.MainTexture = null;
                }
                if (batsman.TorsoTexture != null)
                {
                    batsman.m_BatsmanContainer.TorsoTexture.MainTexture = null;
                    batsman.TorsoTexture.MainTexture = null;
                }
                if (batsman.FaceTexture != null)
                {
                    
                }
            }

            
            Destroy(m_OpponentClone);
            m_OpponentClone = null;
            if (m_storeMgr != null)
            {
                m_storeMgr.Store.DestroyOpponentBatsmanClone();
            }
            
        }
    }

    /// <summary>
    /// Moves the player clone and all its children onto m_iNGUILayer, then sets the local position,
    /// rotation and scale, which are relative to the clone's parent. With no clone it logs a
    /// warning and changes nothing.
    /// </summary>
    public void GetCurrentBatsmanGameObject(Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale)
    {
        if (m_BatsmanClone != null)
        {
            SetLayerRecursively(m_BatsmanClone, m_iNGUILayer);
            m_BatsmanClone.gameObject.transform.localPosition = a_Position;
            m_BatsmanClone.gameObject.transform.localRotation = a_Rotation;
            m_BatsmanClone.gameObject.transform.localScale = a_Scale;
        }
        else
        {
            LORROTEC.CLog.Warn("Batsman Clone Is NULL");
        }
    }

    /// <summary>
    /// Plays a single clip with the given wrap mode. ABCallBackMainMenu uses this overload to loop
    /// the main-menu alert.
    /// </summary>
    public void SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation a_BatsmanAnimation, UnityEngine.WrapMode a_mode)
    {
        if (m_BatsmanClone != null)
        {
            GetBatsmanComponent(m_BatsmanClone).m_AnimationHandler.PlayAnimation(a_BatsmanAnimation, a_mode);
        }
    }

    /// <summary>
    /// Passes two clips to the animation handler. Callers give an action clip first and an idle or
    /// alert clip second.
    /// </summary>
    public void SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation a_BatsmanAnimation, CAnimationHandler.CharacterAnimation a_BatsmanAnimation2)
    {

        LORROTEC.CLog.Add("___________ Batsman Animation "+ a_BatsmanAnimation + " : " + a_BatsmanAnimation2 + " > >> "+m_BatsmanClone);
        if (m_BatsmanClone != null)
        {
            GetBatsmanComponent(m_BatsmanClone).m_AnimationHandler.PlayAnimation(a_BatsmanAnimation, a_BatsmanAnimation2);
        }
    }

    /// <summary>
    /// Same placement as GetCurrentBatsmanGameObject, but for the opponent. It returns silently
    /// when there is no opponent.
    /// </summary>
    public void GetCurrentOpponentGameObject(Vector3 a_Position, Quaternion a_Rotation, Vector3 a_Scale)
    {
        if (m_OpponentClone != null)
        {
            SetLayerRecursively(m_OpponentClone, m_iNGUILayer);
            m_OpponentClone.gameObject.transform.localPosition = a_Position;
            m_OpponentClone.gameObject.transform.localRotation = a_Rotation;
            m_OpponentClone.gameObject.transform.localScale = a_Scale;
        }
    }

    public void SetCurrentOpponentBatsmanAnimation(CAnimationHandler.CharacterAnimation a_BatsmanAnimation, CAnimationHandler.CharacterAnimation a_BatsmanAnimation2)
    {

        LORROTEC.CLog.Add("___________ Opponent Animation " + a_BatsmanAnimation + " > >> " + m_OpponentClone);
        if (m_OpponentClone != null)
        {
            GetBatsmanComponent(m_OpponentClone).m_AnimationHandler.PlayAnimation(a_BatsmanAnimation, a_BatsmanAnimation2);
        }
    }

    /// <summary>
    /// Used by the animation setters of both clones to reach their CBatsman component.
    /// </summary>
    private CBatsman GetBatsmanComponent(GameObject a_object)
    {
        return a_object.GetComponent<CBatsman>();
    }

    /// <summary>
    /// Destroys the player clone, clears the store's reference to it, and clears the striker
    /// batsman FSM's current batsman so that FSM no longer points at the destroyed object. Without
    /// a clone nothing happens.
    /// </summary>
    public void DestroyBatsmanGameObject()
    {
        if (m_BatsmanClone != null)
        {
            Destroy(m_BatsmanClone);
            m_BatsmanClone = null;
            if (m_storeMgr != null)
            {
                m_storeMgr.Store.DestroyBatsmanClone();
            }
            if (ArcadeGameListener.m_StrikerBatsmanFSM != null)
            {
                ArcadeGameListener.m_StrikerBatsmanFSM.CurrentBatsman = null;
            }
        }
    }

    /// <summary>
    /// Sets the layer depth-first on the object and every descendant. For example, a root with two
    /// children that each have one child gets five layer assignments. A null root returns at once.
    /// </summary>
    public void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    public void HideLeaderBoard()
    {
        HideLeaderBoardPage();
        ReturnToMainMenu();
    }

    public void StartSinglePlayerMode()
    {
        // Sets the game mode first. The SplashLoader type is then stored on the loading state
        // before the transition, so it is in place when that state becomes current. The
        // equipped-item asset check runs even when m_Listener is null.
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        SuperstarGameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.SinglePlayer;
        HideModePage();
        if (m_Listener != null)
        {
            SetInLoadingPageType(EInLoadingPageType.SplashLoader);
            m_Listener.TransitionTo(CGameState.StateEvents.NGUILoading);
        }
        StoreManager.CheckForEquipItemAssets();
       
    }

    public void OpenMultiPlayerMode()
    {
        // A UserID of 0 is treated as a guest without a login, so the guest login page is shown.
        // Otherwise offline data is synced through the FSM and the loading page is shown.
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        HideModePage();

        if (SuperstarGameFSM.UserID == 0)
        {
            ShowGuestLoginPage();
        }
        else
        {
            SuperstarGameFSM.OfflineSyncData();
            ShowLoadingPage();
        }
           
       
    }

    public void ShowChallengesLog()
    {
        // Hides the main menu, which also removes its banner, before the challenge log state
        // starts.
        HideMainMenuPage();

        if (m_Listener != null)
        {
            m_Listener.TransitionTo(CGameState.StateEvents.NGUIChallengeLog);
        }
    }


    public void ShowRivalFriends()
    {
        HideMainMenuPage();

        SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUIFriendList);
    }

    public void ShowSentChallengesLog()
    {
        // Same pattern for all three challenge-log filters: find the active ChallengeLog page and
        // ask it for one list. The explicit cast leaves null as null, so the warning path runs
        // when the page is not shown.
        CChallengeInboxPage a_challengeLogPage = (CChallengeInboxPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChallengeLog);

        if (a_challengeLogPage != null)
        {
            a_challengeLogPage.ShowChallenges(CChallengeInboxPage.EChallengeStatus.Challenges_Sent);
        }
        else
        {
            LORROTEC.CLog.Warn("Challenge Log Page Ref is NULL");
        }
    }

    public void ShowIncomingChallengesLog()
    {
        CChallengeInboxPage a_challengeLogPage = (CChallengeInboxPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChallengeLog);
        if (a_challengeLogPage != null)
        {
            a_challengeLogPage.ShowChallenges(CChallengeInboxPage.EChallengeStatus.Incoming_Challenges);
        }
        else
        {
            LORROTEC.CLog.Warn("Challenge Log Page Ref is NULL");
        }
    }
    public void ShowResultChallengesLog()
    {
        CChallengeInboxPage a_challengeLogPage = (CChallengeInboxPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChallengeLog);

        if (a_challengeLogPage != null)
        {
            a_challengeLogPage.ShowChallenges(CChallengeInboxPage.EChallengeStatus.Results);
        }
        else
        {
            LORROTEC.CLog.Warn("Challenge Log Page Ref is NULL");
        }
    }

    public void OnChallengeInboxButtonClicked()
    {

    }

    public void OnChallengeInboxButtonReleased()
    {

    }

    #region Load/Unload Level

    public override void LoadGenericPage()
    {
        base.LoadGenericPage();
    }

    public override void UnloadGenericPage()
    {
        base.UnloadGenericPage();
    }

    public void EndGameToMainMenu()
    {
        // Only sets a flag. The exit itself runs from OnLateGameUpdate, after the pages have
        // finished their late update.
        m_bExitGameToMainMenu = true;
    }

    public void SetNormalStateAfterRunShown()
    {
        ArcadeGameListener.setBallFSMToIdle();
    }


    public void ResetDistance()
    {
        ArcadeGameListener.ResetDistance();
    }
    #endregion

    public CGame.MatchStatus MatchStatus
    {
        get
        {
            return m_MatchStatus;
        }
        set
        {
            m_MatchStatus = value;
        }
    }

    public void AddGameEndPage()
    {
        // Single player goes to the result state. In multiplayer, a challenge being created goes
        // to the send-challenge screen and an accepted challenge goes to the win/lose screen. Any
        // other mode or challenge mode adds no page.
        switch (SuperstarGameFSM.CurrentGameMode)
        {
            case CGameFSM.ECurrentGameMode.SinglePlayer:
                {
                    SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUISinglePlayerResult);
                    
                }
                break;
            case CGameFSM.ECurrentGameMode.Multiplayer:
                {
                    switch (SuperstarGameFSM.m_currentChallengeMode)
                    {
                        case CGameFSM.CurrentChallengeMode.Create:
                            ShowChallenge(); break;
                        case CGameFSM.CurrentChallengeMode.Accept:
                            ShowWinLoose(); break;
                    }
                }
                break;
        }
    }

    public void setMainMenuPageType(EMainMenuType a_Type)
    {
        MainMenuPageType = a_Type;
    }

    public void ReturnToMainMenu()
    {
        // Does nothing while m_Listener is null. If the tip flag is set, it clears the flag and
        // shows a main-menu tip screen instead of transitioning. Otherwise the FSM deletes all
        // pages before the move to NGUIMainMenu.
        if (m_Listener != null)
        {
            if (m_bShowTipScreenForMainMenuTransition == true)
            {
                m_bShowTipScreenForMainMenuTransition = false;
                SuperstarGameFSM.m_TipScreenType = CNGUITipScreenPageHandler.ETipScreenType.MainMenu;
                ShowTipScreen();
            }
            else
            {
                LORROTEC.CLog.Add("Return to main menu : ");
                SuperstarGameFSM.DeleteAllPagesBeforeReturningToMainMenu();
                m_Listener.TransitionTo(CGameState.StateEvents.NGUIMainMenu);
            }
        }
    }
    
    public void SetChallenge()
    {
        SuperstarGameFSM.SetChallenge();
    }

    public void SendChallenge()
    {
        SuperstarGameFSM.OnResultPageSendChallengeClicked();
    }


    public void OnObjectiveStartClicked()
    {
        if (m_Listener != null)
        {
            setMainMenuPageType(EMainMenuType.NoneState);
        }
    }

    public void OnAcceptClicked(int a_recordID, CChallengeLogData a_challengeDataObject)
    {
       // Prepares a limited-ball game for an accepted challenge. The record index selects the
       // challenge in the log, and the target is the opponent's score plus one, so an opponent who
       // made 40 sets a target of 41. OnPlayBtnClicked then sees Accept mode and moves to the
       // target screen.
       IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_PLAY_CHALLENGE.ToString());
       SuperstarGameFSM.m_SwitchToGameState = CGameState.StateEvents.LimitedBall;
       SuperstarGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Accept;
       SuperstarGameFSM.CurrentChallengeRecordIndex = a_recordID;
       CGameData.s_iTargetScore = a_challengeDataObject.iOppTarget + 1;
       LORROTEC.CLog.Add("~~~~~~ OnAcceptClicked ~~~~~~ RecordIndex  : " + a_recordID);
       CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.game_initiate);
       OnPlayBtnClicked();
    }

    public void OnClaimClicked(int a_recordID, CChallengeLogData a_challengeDataObject, CGame.MatchStatus a_MatchStatus)
    {
        // Loads a finished challenge's result. The record ID indexes the FSM's challenge log list.
        // The player's score becomes s_iTotalScore and the opponent's score plus one becomes
        // s_iTargetScore, which matches the tie and win tests in
        // DownloadCompleteShowOpponentPlayer. challengeResult is set before the win/lose screen
        // opens.
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_OPEN_CHALLENGE.ToString());
        SuperstarGameFSM.m_SwitchToGameState = CGameState.StateEvents.LimitedBall;
        SuperstarGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Claim;
        SuperstarGameFSM.CurrentChallengeRecordIndex = a_recordID;
        SuperstarGameFSM.GetCurrentGameMode().m_MatchStatus = a_MatchStatus;
        CChallengeLogData ChallengeDataObject = SuperstarGameFSM.GetChallengeLogList()[SuperstarGameFSM.CurrentChallengeRecordIndex];
        LORROTEC.CLog.Add("~~~~~~ OnClaimClicked ~~~~~~ RecordIndex  : " + SuperstarGameFSM.CurrentChallengeRecordIndex + " >>> : " + ChallengeDataObject.OpponentId + " ChallengeLogDataObject.OpponentId : " + ChallengeDataObject.iOpponentId);
        CGameData.s_iTotalScore = ChallengeDataObject.iTarget;
        CGameData.s_iTargetScore = ChallengeDataObject.iOppTarget + 1;        
        HideChallengeInbox();
        challengeResult = true;
        ShowWinLoose();

    }

    public void OnPokeClicked( CChallengeLogData a_challengeDataObject)
    {
        // Adds a poke record for this match to the saved list and rewrites the file, or starts an
        // empty list when no file exists yet. A file holding two pokes is saved back with three
        // and a PokeDataCount of 3. The list is not checked for an earlier entry for the same
        // match.
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MAILBOX_POKE.ToString());
        LORROTEC.CLog.Add("Poke clicked :: opponent id: " + a_challengeDataObject.iOpponentId);
        
        
        CPokeDataList pokeList;
        if (Serializer.Instance.FileExists("PokeData.DAT"))
        {
             pokeList = Serializer.Instance.LoadData<CPokeDataList>("PokeData.DAT");
        }
        else
        {
            pokeList = new CPokeDataList();
            pokeList.PokeDataList = new System.Collections.Generic.List<CPokeData>();
        }
 
        CPokeData pokedata = new CPokeData();
        pokedata.IsPoke = 1;
        pokedata.MatchID = a_challengeDataObject.MatchID;
  
        pokeList.PokeDataList.Add(pokedata);
        pokeList.PokeDataCount = pokeList.PokeDataList.Count;

        Serializer.Instance.SaveData<CPokeDataList>(pokeList, "PokeData.DAT");

        SuperstarGameFSM.SetPokePushNotification(a_challengeDataObject.iOpponentId);

    }

    public void OnPlayBtnClicked()
	{
        // Resets the match camera to idle, even when there is no listener. In Accept mode it then
        // closes the inbox, moves to the target screen and requests the store data of the selected
        // challenge's opponent. Other modes stop after the camera reset.
        ArcadeGameListener.m_CameraFSM.TransitionTo(CCameraState.StateEvents.Idle);
        if (m_Listener != null)
        {

            LORROTEC.CLog.Add("OnPlayBtnClicked :: currentChallengeMode: " + SuperstarGameFSM.m_currentChallengeMode);

            if (SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Accept)
            {
                //Transition to the target page;
                HideChallengeInbox();
                SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUITarget);

                CChallengeLogData ChallengeDataObject = SuperstarGameFSM.GetChallengeLogList()[SuperstarGameFSM.CurrentChallengeRecordIndex];            
                SuperstarGameFSM.GetOpponentStoreData(ChallengeDataObject.iOpponentId);
            }
        }
    }

    public void ShowMatchMakingScreen()
    {
        // Create mode opens the objective screen and Accept mode opens the target screen. Any
        // other challenge mode leaves the screen as it is.
        if (SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Create)
        {
            SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUIObjective);
        }
        else if (SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Accept)
        {
            SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUITarget);
        }

    }

    public void StartGameWithRival()
    {
        HideFriendSelectionPage();
        StartGame();
    }

    public void StartGame()
    {
        // Cancels outstanding network calls through the FSM, then opens the objective or target
        // screen for the current challenge mode.
        SuperstarGameFSM.DeleteAllUnWantedNetworkCalls();
        ShowMatchMakingScreen();
    }

    public void OnBallEditClicked()
    {
        if (m_Listener != null)
        {
            DeactiveAllPanels();
        }
    }

    public void MainMenuPageShowPanel()
    {
        DeactiveAllPanels();
    }

    public void SlingPanelClicked()
    {
        ArcadeGameListener.ClickNewlyPressed();
    }

    public void ShowBallDistLabel(bool a_visible)
    {
        // Blanks the main distance label and every invalid-delivery label.
        m_BallDistLabel.text = string.Empty;
        for (int i = 0; i < m_lstOfInvalidBallDistLabel.Count; i++)
        {
            m_lstOfInvalidBallDistLabel[i].text = string.Empty;
        }
    }

    //called from ball fsm and not from ball
    public void SetBallDistLabelText(float a_ballDistTraveled)
    {

        // Rounds to the nearest whole foot, so 123.4 is shown as 123 ft.
        m_BallDistLabel.text = Mathf.RoundToInt(a_ballDistTraveled).ToString() + " ft";

    }

    //called from ball fsm and not from ball
    public void SetBallDistLabelPosition(Vector3 a_BallPos)
    {

        // Converts the ball's world position to pixels, then to a fraction of the screen for the
        // anchor's relative offset. A ball drawn at pixel (480, 160) on a 960 by 640 screen gives
        // (0.5, 0.25). Positions off screen give values outside 0 to 1.
        Vector3 tmpBallPos = Camera.main.WorldToScreenPoint(a_BallPos);
        Vector2 tmpBallPos1 = new Vector2(tmpBallPos.x / Screen.width, tmpBallPos.y / Screen.height);
        m_BallLabelAnchor.relativeOffset = tmpBallPos1;

    }

    //Invalid Delivery distance labels
    public void SetInvalidBallDistLabelText(List<float> a_ballDistTraveled)
    {
        // Distance i goes to label i, so the label list must be at least as long as the distance
        // list. Null labels are skipped.
        for (int i = 0; i < a_ballDistTraveled.Count; i++)
        {
            if (m_lstOfInvalidBallDistLabel[i] != null)
            {
                m_lstOfInvalidBallDistLabel[i].text = Mathf.RoundToInt(a_ballDistTraveled[i]).ToString() + " ft";
            }
        }
    }

    public void SetInvalidBallDistLabelPosition(List<Vector3> a_BallPos)
    {
        // Same conversion as SetBallDistLabelPosition, with one anchor per ball position. The
        // anchor list must be at least as long as the position list.
        for (int i = 0; i < a_BallPos.Count; i++)
        {
            if (m_lstOfInvalidBallLabelAnchor[i] != null)
            {
                Vector3 tmpBallPos = Camera.main.WorldToScreenPoint(a_BallPos[i]);
                Vector2 tmpBallPos1 = new Vector2(tmpBallPos.x / Screen.width, tmpBallPos.y / Screen.height);
                m_lstOfInvalidBallLabelAnchor[i].relativeOffset = tmpBallPos1;
            }
        }

    }

    public void OnDifficultyClicked()
    {
        ArcadeGameListener.ChangeDifficulty();
    }

    public void RemoveObjectivePage()
    {
    }

    public void ShowScore(int aNormal, int aBonus, string aString, int aComboCount, CScoreCalculation.eScoreType aType, int aComboScore, int aCoins, CPowerUpManager.ePowerUpType aPowerupType, int aPerfectBonus)
    {
        // Makes sure the score page exists, then points its callback at the current game mode and
        // passes the scores through. The callback is null when the mode is not a CArcadeState. The
        // cast and the call assume the Score page was created.
        ShowScorePage();
        CScorePage scorePage;
        scorePage = (CScorePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Score);
        scorePage.m_INGUIScoreStateCallBack = ArcadeGameListener as CArcadeState;
        scorePage.ShowScore(aNormal, aBonus, aString, aComboCount, aType, aComboScore, aCoins, aPowerupType, aPerfectBonus);
    }

    public void RemoveScorePanel()
    {
        // Deferred: OnLateGameUpdate hides the score page after all pages have run their late
        // update.
        m_bRemoveScorePanel = true;
    }



    public void ShowSettingsPanelFromMainMenu()
    {
        
    }

    public void ShowSettingsPanelFromPauseMenu()
    {
        // Opens Settings over the current screen. The graphics options are hidden while the
        // current state is an Endless or LimitedBall match and shown in any other state.
        ShowSettingsPage();
        CSettingsPage SettingsPanel = (CSettingsPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);
        // The match closes it back to the pause menu.
        SettingsPanel.m_INGUISettingsStateCallBack = ArcadeGameListener as INGUISettingsStateCallBack;
        if (SuperstarGameFSM.m_currentState.TransitionEvent == CGameState.StateEvents.Endless || SuperstarGameFSM.m_currentState.TransitionEvent == CGameState.StateEvents.LimitedBall)
        {
            SettingsPanel.ShowGraphicsSettings(false);
        }
        else
        {
            SettingsPanel.ShowGraphicsSettings(true);
        }

    }

    public void OpenMainMenuForContinue()
    {
        SetChallenge();
    }

    public void OpenGame()
    {
        // Marks the match as playing and picks the session length from the requested game state.
        // LimitedBall uses balls30. Endless and any other value use wickets5, or wickets1000
        // during the in-game tutorial. The method also records which mode was started, shows the
        // in-game tip screen and removes the opponent model.
        switch (SuperstarGameFSM.m_SwitchToGameState)
        {
            case CGameState.StateEvents.LimitedBall:
                {
                     ArcadeGameListener.m_MatchStatus = CGame.MatchStatus.Playing;
                     CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.balls30;
                     SuperstarGameFSM.m_GameModeLastStarted = CGameState.StateEvents.LimitedBall;
                }
                break;

            case CGameState.StateEvents.Endless:
            default:
                {
                    ArcadeGameListener.m_MatchStatus = CGame.MatchStatus.Playing;

                    if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial && SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Tutorial)
                    {
                        CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets1000;
                    }
                    else
                    {
                        CGameData.s_GameSessionTimer = CGameData.eGameSessionTimer.wickets5;
                    }
                    SuperstarGameFSM.m_GameModeLastStarted = CGameState.StateEvents.Endless;
                }
                break;
        }
        
        SuperstarGameFSM.m_TipScreenType = CNGUITipScreenPageHandler.ETipScreenType.InGame;
        ShowTipScreen();

        DestroyOpponenet3DModel();
    }

    public void ShowChallenge()
    {
        // ShowChallenge and ShowWinLoose both hide the main menu and its banner before their
        // transition.
        HideMainMenuPage();
        SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUISendChallenge);
    }

    public void ShowWinLoose()
    {
        HideMainMenuPage();
        SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUIWinLoose);
    }

    public void SetOpponentData()
    {
        // Reuses the FSM's opponent object when there is one, or creates a new one. It then copies
        // the ID, XP and name of the challenge at CurrentChallengeRecordIndex and stores the
        // object back.
        COpponentData opponent = SuperstarGameFSM.GetOpponentData();

        if (opponent == null)
        {
            opponent = new COpponentData();
        }

        CChallengeLogData ChallengeDataObject = SuperstarGameFSM.GetChallengeLogList()[SuperstarGameFSM.CurrentChallengeRecordIndex];

        opponent.iID = ChallengeDataObject.iOpponentId;
        opponent.iXP = ChallengeDataObject.oppxp;
        opponent.strName = ChallengeDataObject.strOppName;
        SuperstarGameFSM.SetOpponentData(opponent);
    }

    public void ReChallenge()
    {
        // Switches to creating a new challenge and makes sure the player character exists.
        // ActivateCharacter(true) does nothing when a clone is already present.
        SuperstarGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Create;
       
        ActivateCharacter(true);
    }

    public void ShowErrorPopup(bool isErrorPopup)
    {
        // Passing true removes the banner and loads the popup scene with no network handler.
        // Passing false destroys everything tagged ErrorPopupScreen and also unregisters the page
        // through HideErrorPopupPage.
        if (isErrorPopup)
        {
            DestroyBanner();
            StartCoroutine(LoadErrorPopupLevel(null));
        }
        else
        {
            GameObject[] objectsToBeRemoved = GameObject.FindGameObjectsWithTag("ErrorPopupScreen");
            foreach (GameObject go in objectsToBeRemoved)
            {
                Destroy(go);
            }
            HideErrorPopupPage();
        }
    }
    private IEnumerator LoadErrorPopupLevel(CNetworkHandler a_object)
    {
        // Application.LoadLevelAdditive does not finish within the call, so the coroutine waits
        // until the end of the frame before searching for the popup prefab. Every object tagged
        // ErrorPopupPrefab that has a CErrorPopupPage gets the handler and fills its data. If
        // nothing is found yet, no data is filled.
        Application.LoadLevelAdditive("ErrorPopupScreen");
        yield return new WaitForEndOfFrame();
        GameObject[] goList = GameObject.FindGameObjectsWithTag("ErrorPopupPrefab");
       
        foreach (GameObject go in goList)
        {
            LORROTEC.CLog.Add("loaded error popup successfully 2");
            CErrorPopupPage errorPage = go.GetComponent<CErrorPopupPage>();
            if (errorPage != null)
            {
                LORROTEC.CLog.Add("loaded error popup successfully Inside If");
                errorPage.m_lastObject = a_object;
                errorPage.FillData();
            }
            else
            {
                LORROTEC.CLog.Warn("Error Page is NULL ...... :(");
            }
        }
    }
  
    public void ShowErrorPopup(bool isErrorPopup, CNetworkHandler a_object)
    {
        // Works like ShowErrorPopup(bool) but passes a_object to the popup. Its show branch keeps
        // the banner, and its hide branch only destroys the tagged objects.
        if (isErrorPopup)
        {
            StartCoroutine(LoadErrorPopupLevel(a_object));
        }
        else
        {
            GameObject[] objectsToBeRemoved = GameObject.FindGameObjectsWithTag("ErrorPopupScreen");
            foreach (GameObject go in objectsToBeRemoved)
            {
                Destroy(go);
            }
        }

    }

    public void OnErrorPopupRetryClicked()
    {
        // Clears the network-error flag before the popup is closed.
        if (m_bNetworkReturnedError)
        {
            m_bNetworkReturnedError = false;
        }
        ShowErrorPopup(false);
    }

    public void OnNetworkErrorReturned()
    {
        m_bNetworkReturnedError = true;
        LORROTEC.CLog.Add("***************** Network error returned");
    }

    public void ShowLeaderBoard()
    {
            // Requires the LeaderBoard page to be active.
            CLeaderBoardPage page = (CLeaderBoardPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.LeaderBoard);
            page.ShowLeaderBoard();            
    }

    internal void ActivateGameHudAnimation(bool a_bool)
    {
        // Only true has an effect: it hides the shot description. m_InGameHudPage must be set in
        // that case.
        if (a_bool)
        {
            m_InGameHudPage.HideShotDescription();
        }
    }

    #region Back Button Pressed

    private bool m_bBackButtonPressed = false;
    /* Pause Screen Back Button Pressed */

    public void SetBackButtonPressedOnPauseScreen()
    {
        // Only records the press. OnLateGameUpdate clears it and forwards it to the current state
        // of SuperstarGameFSM.
        m_bBackButtonPressed = true;
    }

    #endregion

    #region Buy Page

    public void BuyConfirmationClicked()
    {
        // Plays the close sound, then marks m_BuyPackageObject as owned through the FSM.
        CGameSoundManager.GetSoundManagerInstance().CloseCancelButtonSound();
        sendCallForPurchasePackage();
    }

    private void sendCallForPurchasePackage()
    {

        SuperstarGameFSM.SetOwnedItemProperty(m_BuyPackageObject);

    }

    public void ContinueConfirmedClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().CloseCancelButtonSound();
        sendCallForPurchase(m_BuyPackageObject);
    }

    private void sendCallForPurchase(CCustmizeObject a_Object)
    {
        SuperstarGameFSM.SetOwnedItemProperty(a_Object);
    }
    #endregion

    private void SendingCallToServer()
    {
        // Sets the Purchase message, then loads the not-enough-money scene. ShowNotEnoughMoneyPage
        // with its default argument also removes both characters. If the page is not registered
        // yet, ABCallNotEnoughMoneyScreen returns without resetting the message, so Purchase is
        // still set for the later call from showAdditiveNotEnoughMoneyScreen.
        m_NotEnoughMoneyPageCheck = CGameData.eNotEnoughMoneyType.Purchase;
        ShowNotEnoughMoneyPage();
        ABCallNotEnoughMoneyScreen();
    }

    #region Get Callbacks by IDs

    public void ABCallBackNetworkOnOff()
    {
        // Picks the unavailable-feature text from the main-menu button last recorded in
        // m_MainMenuCurrentClick. Any other value sets no text. The background is pushed back to
        // m_CommonBgDepth in every case.
        if (m_MainMenuCurrentClick == "STORE")
        {
            ActivateNetworkOnOffMessage("Store is unavailable in Single Player \nMode,switch to Versus Mode?");
        }

        else if (m_MainMenuCurrentClick == "CHALLENGE")
        {
            ActivateNetworkOnOffMessage("Mailbox is unavailable in Single Player \nMode, switch to Versus Mode?");
        }

        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);
        
        if(m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }
    }

    public void ActivateNetworkOnOffMessage(string a_Desc)
    {
        // Requires the NetworkOnOff page to be active.
        CNetworkOnOffPage networkOnOffPage = (CNetworkOnOffPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NetworkOnOff);
        networkOnOffPage.AssignDescriptionText(a_Desc);
    }

   

    public void ABCallBackTarget()
    {

        // Prepares the player's animation clips, starts the opponent lookup through
        // ShowOpponentPlayer, then moves the background back. The opponent model is created in
        // DownloadCompleteShowOpponentPlayer, not here.
        if (m_BatsmanClone != null)
        {
            m_BatsmanClone.GetComponent<CBatsman>().AddAnimationClips();
        }
        
        ShowOpponentPlayer();
        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);
        
        if(m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }
    }


    public void ABCallBackFriendsList()
    {
        // The three friend-list callbacks differ only in which list they ask the FriendsList page
        // to show. Each one logs and skips when the page is not active.
        CFriendSelectionPage friendList;
        friendList = (CFriendSelectionPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.FriendsList);
        if (friendList != null)
        {
            friendList.ShowFriendsList();
        }
        else
        {
            LORROTEC.CLog.Add("Challenge Log Page Ref is NULL");
        }
    }

    public void ABCallBackWorldBulkList()
    {
        CFriendSelectionPage friendList;
        friendList = (CFriendSelectionPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.FriendsList);
        if (friendList != null)
        {
            friendList.showWorldBulkList();
        }
        else
        {
            LORROTEC.CLog.Add("Challenge Log Page Ref is NULL");
        }
    }

    public void ABCallBackFacebookFriendsList()
    {
        CFriendSelectionPage friendList;
        friendList = (CFriendSelectionPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.FriendsList);
        if (friendList != null)
        {
            friendList.showFacebookFriendsList();
        }
        else
        {
            LORROTEC.CLog.Add("Challenge Log Page Ref is NULL");
        }
    }

    public void ABCallNotEnoughMoneyScreen()
    {
        // Moves the page forward to z -80, sets its text from m_NotEnoughMoneyPageCheck, and
        // resets that value to None, so each requested message is shown once. A value with no
        // case, such as None, sets no text but is still reset. When the page is missing, the
        // method returns before the reset.
        CNotEnoughMoneyPage notEnoughMoneyPage = (CNotEnoughMoneyPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NotEnoughMoneyScreen);
        if (notEnoughMoneyPage == null) { LORROTEC.CLog.Warn("CNotEnoughMoneyPage is null"); return; };
        notEnoughMoneyPage.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, -80.0f);
        switch (m_NotEnoughMoneyPageCheck)
        {
            case CGameData.eNotEnoughMoneyType.Equipped:
                notEnoughMoneyPage.ActivateScreen("Item Already Equipped."); break;
            case CGameData.eNotEnoughMoneyType.PorkerPurchased:
                notEnoughMoneyPage.ActivateScreen("Item Already Purchased."); break;
            case CGameData.eNotEnoughMoneyType.Purchase:
                notEnoughMoneyPage.ActivateScreen("Purchasing \n Please Wait."); break;
            case CGameData.eNotEnoughMoneyType.Sending:
                notEnoughMoneyPage.ActivateScreen("Sending Challenge...\nPlease Wait."); break;
            case CGameData.eNotEnoughMoneyType.Error:
                {
                    // The Error case splits by currency. Porker and Soft get coin messages, and
                    // Soft also offers Porker. Any other currency is treated as hard cash and
                    // shows the player's current cash balance.
                    if (m_NotEnoughMoneyPageCheckCurrency == CCustmizeObject.EStoreCurrencyType.Porker)
                    {
                        notEnoughMoneyPage.ActivateScreen("Not Enough Coins", "Looks like you dont \n have enough coins", false);
                    }
                    else if (m_NotEnoughMoneyPageCheckCurrency == CCustmizeObject.EStoreCurrencyType.Soft)
                    {
                        notEnoughMoneyPage.ActivateScreen("Coins", "You don't have enough coins, \n Buy Porker and make twice \n as many coins", true);
                        notEnoughMoneyPage.ActivatePorker();
                    }
                    else
                    { // Hard CUrrency i.e CASH
                        CUserData m_streamUserData = SuperstarGameFSM.GetUserData();
                        notEnoughMoneyPage.ActivateScreenDiamonBall("Insufficient Diamond Balls", "You don't have enough Diamond Balls", m_streamUserData.Cash.ToString());
                        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_NOT_ENOUGH_CASH.ToString());
                    }
                }; break;
            case CGameData.eNotEnoughMoneyType.EnergyError:
                notEnoughMoneyPage.ActivateScreen("Error", "You don't have enough Energy to Play", false); break;

           case CGameData.eNotEnoughMoneyType.GrantLifeError:
                {
                    notEnoughMoneyPage.ActivateScreen(" ", "Insufficient Diamond Balls", false);
                } break;

            case CGameData.eNotEnoughMoneyType.SmsError:
                notEnoughMoneyPage.ActivateScreen("NETWORK ERROR!", "Please check your network connection \n and retry", false);
                break;
        }
        m_NotEnoughMoneyPageCheck = CGameData.eNotEnoughMoneyType.None;
    }

    private void ABCallBackGenericLevelUp()
    {
        // Grants m_CashForLevelUp cash for each pending level-up. With 5 per level and LevelUp at
        // 2, the page shows 10 cash and the profile gets +10; the coin amount here is 0. LevelUp
        // is then set to 0, which the setter also saves, so the reward is granted once. Requires
        // the GenericLevelUp page to be active.
        CGenericLevelUpPage GenericLevelUpPage = (CGenericLevelUpPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.GenericLevelUp);

        int a_coins = 0;
        int a_cash = m_CashForLevelUp * LevelUp;

        GenericLevelUpPage.ShowLevel(SuperstarGameFSM.XPObject.GetCurrentLevel(), a_coins, a_cash);
        SuperstarGameFSM.UpdateProfileData(0, a_cash, 0, 0, false);

        CMainMenuPage MainMenuPRef = (CMainMenuPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.MainMenu);
        if (MainMenuPRef != null)
        {
            LORROTEC.CLog.Add("ShowUpdatedCashCoinsValue from generic level up");
            MainMenuPRef.ShowUpdatedCashCoinsValue();
        }
        else
        {
            LORROTEC.CLog.Add("Main menu is null");
        }

        LevelUp = 0;

    }

    public void ABCallBackSinglePlayerObjective()
    {
        // Requires the SinglePlayerObjective page. Places the player left of centre at x -0.674
        // and plays the taunt clip followed by the alert clip.
        CSinglePlayerObjectivePage SinglePlayerObjectivePageRef = (CSinglePlayerObjectivePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SinglePlayerObjective);
        SinglePlayerObjectivePageRef.ShowObjective();
        GetCurrentBatsmanGameObject(new Vector3(-0.6741433f, -0.527098f, 1.0f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
        SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Verses_Taunt_Left_1, CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1);

    }

    public void ABCallBackMainMenu()
    {
        // Loops the player's main-menu alert clip and fills the main-menu data. It then creates
        // and shows the banner; both steps act only on Android, and showing also needs internet.
        // Finally the background is pushed back.
        SetCurrentBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1, WrapMode.Loop);
        SuperstarGameFSM.PopulateMainMenuData();

        CreateBanner();
        ShowBanner(true);

        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);

        if (m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }

    }
    #endregion

    public void ShowChangingVariables()
    {
        // Requires the ChangingVariables page to be active.
        CChangingVariables changeVariables = (CChangingVariables)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ChangingVariables);
        changeVariables.ShowVariablesList();
    }

    #region Recommendation Egine

    public void ShowRecommendationEgineAdPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.RecommendationEngineAd);
       
    }

    public void HideRecommendationEgineAdPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.RecommendationEngineAd);
    }

    #endregion

    #region Splash Page

    public void ShowSplashPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Splash);
    }

    public void HideSplashPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.Splash);
    }

    #endregion

    #region Mode Page

    public void ShowModePage()
    {
    }

    public void HideModePage()
    {
    }

    #endregion

    #region ProfileCard Page

    public void ShowProfileCard()
    {
        // Places the player slightly larger than on other screens, at scale 0.47, before showing
        // the background and the card. The background is then moved back.
        GetCurrentBatsmanGameObject(new Vector3(-0.96711f, -0.77355f, 1.0f), new Quaternion(0, 180, 0, 0), new Vector3(0.47f, 0.47f, 0.47f));

        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.ProfileCard);
        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);

        if (m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }
    }

    public void HideProfileCard()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.ProfileCard);
    }

    #endregion

    #region Loading Feedback Page

    public void ShowLoadingFeedbackPage()
    {
        // Only loads the scene. ShowAdditiveLoadingFeedbackPage is the step that registers the
        // page and records the tag that HideLoadingFeedbackPage later removes.
        Application.LoadLevelAdditive("LoadingFeedback");
    }

    public void ShowAdditiveLoadingFeedbackPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.LoadingFeedback);
        m_lstAdditivePages.Add(AdditiveTagName.LoadingFeedback);
    }

    public void HideLoadingFeedbackPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.LoadingFeedback);
        RemoveAdditiveScene(AdditiveTagName.LoadingFeedback.ToString());
    }

    #endregion

    #region Loading Page

    public void ShowLoadingPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Loading);
    }

    public void HideLoadingPage()
    {
        //clearing load page reference of CDownloadManager... instead of unExpected NullExccepion
        CDownloadManager downloadmanager = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
        if (downloadmanager != null && downloadmanager.m_LoadingPage != null)
        {
            downloadmanager.m_LoadingPage = null;
        }


        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.Loading);
    }

    public void ShowEnergyRegenerationTimeFeedback(int a_timeRemaining)
    {
        // Updates the main menu's energy timer when that page is active. Otherwise it logs a
        // warning.
        CMainMenuPage MainMenuPRef = (CMainMenuPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.MainMenu);

        if (MainMenuPRef != null)
        {
            MainMenuPRef.ShowRegenerationEnergyTimeFeedback(a_timeRemaining);
            return;
        }
        LORROTEC.CLog.Warn("main menu page reference is null");
    }

    #endregion

    public void ShowMainMenuPage(bool a_ShowCharacter = true)
    {
        // Removes any opponent model, shows the background and sets it to z 440 instead of
        // m_CommonBgDepth, shows the main menu, and creates the player character if it is missing.
        // The background reference is used directly, so ShowNGUIPageByType must have created that
        // page.
        DestroyOpponenet3DModel();
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        CNguiPage CommonBackgroundPage = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);
        CommonBackgroundPage.transform.localPosition = new Vector3(0, 0, 440);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.MainMenu);
        ActivateCharacter(true);
    }

    public void HideMainMenuPage(bool a_ShowCharacter = false)
    {
        
        // Also destroys the banner. The player character is left in place.
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.MainMenu);
        DestroyBanner();
    }

    public void ShowBuyStorePage(CCustmizeObject a_obj, INGUINewStoreStateCallBack a_INGUINewStoreStateCallBack)
    {
        // Needs the NewStore page to be active. It hides the store's own content, shows the buy
        // page, and fills it only when both the item and the callback are given. If either is null
        // the buy page opens empty.
        NewStorePageRef = (CNewStorePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NewStore);
        NewStorePageRef.HideStorePage();
       
        ShowNGUIPageByType(CNguiPage.ENguiPageType.BuyStoreItem);
        CBuyStoreItem BuyStoreItemPageRef = (CBuyStoreItem)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.BuyStoreItem);
        if (a_obj != null && a_INGUINewStoreStateCallBack != null)
        {

            if (BuyStoreItemPageRef != null)
            {
                BuyStoreItemPageRef.DisplayData(a_obj, a_INGUINewStoreStateCallBack);
            }
            else
            {
                LORROTEC.CLog.Warn("BuyStoreItemPageRef is null");
            }
        }
        
    }

    public void HideBuyStorePage()
    {
        // Reverses ShowBuyStorePage: removes the buy page, recolours and reshows the store, and
        // moves the player back to the store position.
        HideNGUIPageByType(CNguiPage.ENguiPageType.BuyStoreItem);
        NewStorePageRef = (CNewStorePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NewStore);
        NewStorePageRef.ChangeColors();
        NewStorePageRef.ShowStorePage();
        if (m_BatsmanClone != null)
        {
            ResetMainStoreCharacter();
        }
        else
        {
            LORROTEC.CLog.Warn("m_BatsmanClone is null inside HideBuyStorePage");
        }
    }

    public void ActivateCharacter(bool a_ShowCharacter)
    {
        // With true, the player is created from the store only when no clone exists, and any
        // opponent model is dropped at the same time; an existing clone is kept as it is. With
        // false, the player's textures are detached and both the player and the opponent are
        // destroyed.
        if (a_ShowCharacter)
        {
            if (m_BatsmanClone == null)
            {
                if (m_storeMgr == null)
                {
                    m_storeMgr = LORROTEC.CGameManager.GetInstance<CStoreManager>();
                }
                    DestroyBatsmanGameObject();
                    m_BatsmanClone = m_storeMgr.m_Store.InstantiateBatsman();

                    DestroyOpponenet3DModel();
            }
        }
        else
        {
            if (m_BatsmanClone != null)
            {
                CBatsman batsman = m_BatsmanClone.GetComponent<CBatsman>();
                if (batsman != null && batsman.m_BatsmanContainer != null)
                {
                    if (batsman.LegTexture != null)
                    {
                        batsman.m_BatsmanContainer.LegTexture.MainTexture = null;
                        batsman.LegTexture.MainTexture = null;
                    }

                    if (batsman.SkinTexture != null)
                    {
                        batsman.m_BatsmanContainer.SkinTexture.MainTexture = null;
                        batsman.SkinTexture.MainTexture = null;
                    }

                    if (batsman.ShoeTexture != null)
                    {
                        batsman.m_BatsmanContainer.ShoeTexture.MainTexture = null;
                        batsman.ShoeTexture.MainTexture = null;
                    }
                    if (batsman.TorsoTexture != null)
                    {
                        batsman.m_BatsmanContainer.TorsoTexture.MainTexture = null;
                        batsman.TorsoTexture.MainTexture = null;
                    }
                    if (batsman.FaceTexture != null)
                    {                        
                    }
                }

                DestroyBatsmanGameObject();
            }
            DestroyOpponenet3DModel();
        }
    }
    public void ShowGuestLoginPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.GuestLogin);
    }

    public void HideGuestLoginPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.GuestLogin);
    }

    public void ShowBuyConfirmationPage()
    {
        Application.LoadLevelAdditive("BuyConfirmationScreen");
    }

    public void showAdditiveBuyConfirmationPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.BuyConfirmationScreen);
        m_lstAdditivePages.Add(AdditiveTagName.BuyConfirmationScreen);
    }

    public void HideBuyConfirmationPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.BuyConfirmationScreen);
        RemoveAdditiveScene(AdditiveTagName.BuyConfirmationScreen.ToString());
    }

    #region ChallengeLog

    public void ShowChallengeInbox()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.ChallengeLog);
    }

    public void HideChallengeInbox()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.ChallengeLog);
    }



    #endregion

    #region DailyBonusPage

    /// <summary>
    /// Lights the bat sprite for the given region when the DailyBonus page is active.
    /// </summary>
    internal void PostProcessingDisplayDailyBonus(int a_region)
    {
        CDailyBonusPage DailyBonusPage = (CDailyBonusPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.DailyBonus);
        if (DailyBonusPage != null)
        {
            DailyBonusPage.SetIlluminateBatSprite(a_region, true);
        }
    }

    internal void DailyBonusToMainMenu()
    {
        // Goes to the Facebook screen with the GrabCoins100 offer after at least five plays, when
        // internet is available and no FacebookAccessToken key is saved. Otherwise it goes
        // straight to the main menu, for example with a play count of 4 or with a token already
        // saved.
        if (SuperstarGameFSM.m_PlayerPlayCount >= 5 && SuperstarGameFSM.NetworkManager.IsInternetAvailable == true && PlayerPrefs.HasKey("FacebookAccessToken") == false)
        {
            SuperstarGameFSM.SetCurrentFacebookCategoryToLoad(CFBManager.EFacebookCategory.GrabCoins100);
            SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUIFacebookScreen);
        }
        else
        {
            LORROTEC.CLog.Add("DailyBonusToMainMenu  RedirectToMainMenu : ");
            SuperstarGameFSM.RedirectToMainMenu();
        }
            
    }

    public void DisableHandInDailyBonus()
    {
        CDailyBonusPage DailyBonusPage = (CDailyBonusPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.DailyBonus);
        if (DailyBonusPage != null)
        {
            DailyBonusPage.DisableHandInDailyBonus();
        }
    }

    public void DisplayOfflineDailyBonusCongratsScreen(int a_region)
    {

        CDailyBonusPage DailyBonusPage = (CDailyBonusPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.DailyBonus);
        if (DailyBonusPage != null)
        {
            DailyBonusPage.DisplayCongratsScreen(a_region);
        }


    }

    public void ShowDailyBonusPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.DailyBonus);
    }

    public void HideDailyBonusPage()
    {
        // Plays the back sound and closes the page, then routes as DailyBonusToMainMenu decides.
        CGameSoundManager.GetSoundManagerInstance().BackButtonSound();
        HideNGUIPageByType(CNguiPage.ENguiPageType.DailyBonus);
        DailyBonusToMainMenu();
    }

    #endregion

    #region Changing Variables

    

    public void ShowChangingVariablesPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.ChangingVariables);
    }

    public void HideChangingVariablesPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.ChangingVariables);
    }
    #endregion

    #region Error Popup

    public void ShowErrorPopupPage()
    {
        // Unlike the other additive popups, this registers the page straight away and does not
        // load a scene.
        ShowAdditiveErrorPopupPage();
    }
    public void ShowAdditiveErrorPopupPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.ErrorPopUp);
        m_lstAdditivePages.Add(AdditiveTagName.ErrorPopupScreen);
    }

    public void HideErrorPopupPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.ErrorPopUp);
        RemoveAdditiveScene(AdditiveTagName.ErrorPopupScreen.ToString());
    }
    #endregion

    #region Friend SelectionPage
    public void ShowFriendSelectionPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.FriendsList);
    }
    public void HideFriendSelectionPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.FriendsList);
    }
    #endregion

    public void ShowGenericLevelUPPage()
    {
        Application.LoadLevelAdditive("GenericLevelUpScreen");
    }

    public void ShowAdditiveGenericLevelUPPage()
    {
        // The page is shown before ABCallBackGenericLevelUp because that callback looks the page
        // up in the active list. The main-menu data is repopulated after the cash grant, and then
        // the tag is recorded.
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.GenericLevelUp);
        ABCallBackGenericLevelUp();
        SuperstarGameFSM.PopulateMainMenuData();
        m_lstAdditivePages.Add(AdditiveTagName.GenericLevelUpScreen);
    }

    public void HideGenericLevelUPPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.GenericLevelUp);
        RemoveAdditiveScene(AdditiveTagName.GenericLevelUpScreen.ToString());
    }

    #region InGameHud Page

    public void ShowInGameHudPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.InGameHud);
    }

    public void HideInGameHudPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.InGameHud);
    }
    #endregion

    #region Leaderboard
    public void ShowLeaderBoardPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.LeaderBoard);
    }

    public void HideLeaderBoardPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.LeaderBoard);
    }

    #endregion

    #region LevelUp Page
    public void ShowLevelUpPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.LevelUpScreen);
    }

    public void HideLevelUpPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.LevelUpScreen);
    }

    #endregion

    #region NetworkOnOff

    public void ShowNetworkOnOffPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.NetworkOnOff);
    }

    public void HideNetworkOnOffPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.NetworkOnOff);
    }

    #endregion

    #region Not Enough Money

    public void ShowNotEnoughMoneyPageOnMainMenu(bool a_ShowCharacter = false)
    {
        Application.LoadLevelAdditive("NotEnoughMoneyScreen");
    }

    public void ShowNotEnoughMoneyPage(bool a_ShowCharacter = false)
    {
        // Unlike ShowNotEnoughMoneyPageOnMainMenu, this also calls ActivateCharacter. With the
        // default false, that removes both characters.
        Application.LoadLevelAdditive("NotEnoughMoneyScreen");
        ActivateCharacter(a_ShowCharacter);
    }

    public void showAdditiveNotEnoughMoneyScreen()
    {
        // Registers the page and records its tag, then fills the message. The page must already be
        // active when ABCallNotEnoughMoneyScreen looks it up.
        ShowNGUIPageByType(CNguiPage.ENguiPageType.NotEnoughMoneyScreen);
        m_lstAdditivePages.Add(AdditiveTagName.NotEnoughMoneyScreen);
        ABCallNotEnoughMoneyScreen();
    }

    public void HideNotEnoughMoneyPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.NotEnoughMoneyScreen);
        RemoveAdditiveScene(AdditiveTagName.NotEnoughMoneyScreen.ToString());

    }

    #endregion

    #region Objective Page

    public void ShowSinglePlayerObjectivePage()
    {
        // Order matters: the page and the player must both exist before
        // ABCallBackSinglePlayerObjective fills in the objective and places the character.
        ShowNGUIPageByType(CNguiPage.ENguiPageType.SinglePlayerObjective);
        ActivateCharacter(true);
        ABCallBackSinglePlayerObjective();

    }

    public void HideSinglePlayerObjectivePage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.SinglePlayerObjective);
        ActivateCharacter(false);
    }

    public void ShowObjectivePage()
    {
        // Moves the background back. The objective loader is hidden only when an opponent model is
        // already present.
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Objective);

        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);

        if (m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }

        if (m_OpponentClone != null)
        {
            HideObjectiveLoader();
        }
    }

    public void HideObjectivePage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.Objective);
    }

    #endregion

    #region Pause Menu Page

    
    public void ShowPauseMenuPage()
    {
        // Because of IsGamePaused, repeated calls load the pause scene only once until
        // HidePauseMenuPage clears the flag.
        if (!IsGamePaused)
        {
            IsGamePaused = true;
            Application.LoadLevelAdditive("PauseMenuScreen");
        }
    }

    public void showAdditivePauseMenuPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.PauseMenu);
        m_lstAdditivePages.Add(AdditiveTagName.PauseMenuScreen);
    }

    public void HidePauseMenuPage()
    {
        if (IsGamePaused)
        {
            IsGamePaused = false; 
        }
        
        HideNGUIPageByType(CNguiPage.ENguiPageType.PauseMenu);
        RemoveAdditiveScene(AdditiveTagName.PauseMenuScreen.ToString());
    }

    #endregion

    #region Score

    public void ShowScorePage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Score);
    }

    public void HideScorePage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.Score);
    }

    #endregion

    #region Send Challenge

    public void HideSendChallengePage()
    {
        // Removes both characters before hiding the send-challenge page.
        ActivateCharacter(false);
        HideNGUIPageByType(CNguiPage.ENguiPageType.SendChallenge);
    }

    #endregion

    #region Settings Page
    public void ShowSettingsPage()
    {
        // Shows the background and the Settings page, then resets the settings page's background
        // and colours if it was created.
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Settings);

        CSettingsPage settingsPage = (CSettingsPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);

        if (settingsPage != null)
        {
            settingsPage.SetDefaultBGnColor();
        }
    }
    public void UpdateSettingPage()
    {
        // Requires the Settings page to be active.
        CSettingsPage settings = (CSettingsPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Settings);
        settings.CheckIfFBSessionValid();
    }
    public void HideSettingsPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.Settings);
    }

    #endregion

    #region Store Panel
    public void ShowStorePanelPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Store);
    }
    public void HideStorePanelPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.Store);
    }
    #endregion

    #region Target Page

    public void ShowTargetPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Target);
    }

    public void HideTargetPage()
    {
        // Also hides the shared background and removes both characters.
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.Target);
        ActivateCharacter(false);
    }

    #endregion


    #region New Store
    public void ShowNewStorePage()
    {
        // Shows the background first and moves it back, then shows the store. It then makes sure
        // the player exists before placing it at the store position.
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);

        if (m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }

        ShowNGUIPageByType(CNguiPage.ENguiPageType.NewStore);
        ActivateCharacter(true);
        ResetMainStoreCharacter();
    }

    public void HideNewStorePage()
    {
        // Keeps the player character, returns the background to the origin, and forgets the cached
        // store page. The background page must still be active here.
        ActivateCharacter(true); 
        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);
        m_CommonBackgroundRef.transform.localPosition = Vector3.zero;
        HideNGUIPageByType(CNguiPage.ENguiPageType.NewStore);
        NewStorePageRef = null;
    }

    #endregion
    #region Quit Game
    public void ShowQuitGame()
    {
        Application.LoadLevelAdditive("QuitGame");
    }

    public void showAdditiveQuitGamePage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.QuitGame);
        m_lstAdditivePages.Add(AdditiveTagName.QuitGame);
    }

    public void HideQuitGamePage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.QuitGame);
        RemoveAdditiveScene(AdditiveTagName.QuitGame.ToString());
    }

    #endregion

    #region In App Purchase

    public void ShowInAppPurchasePage()
    {
        // SMS billing goes straight to the purchase scene. Otherwise, on Android the loader is
        // shown, the banner is removed, and the user is handled by ID: a guest (UserID 0) is
        // registered with m_isGetCashCall set, while a known user has the cash count requested.
        if (SuperstarGameFSM.m_paymenttype == CGameFSM.PaymentType.SmsBilling)
        {
            LoadInAppScene();
        }
        else
        {
            if (LORROTEC.CPlatform.GetAndroidPlatform())
            {
                m_AdditiveLoadingPageType = EAdditiveLoadingPageType.InApp;
                ShowInAppLoaderPage();
            }

            DestroyBanner();
            if (SuperstarGameFSM.UserID == 0)
            {
                SuperstarGameFSM.m_isGetCashCall = true;

                SuperstarGameFSM.SetGuestUser();
            }
            else
            {
            //Get and set cash count first
                SuperstarGameFSM.GetCash();
            }
        }
    }

    public void LoadInAppScene()
    {
        // Clears the SMS purchase values, removes the banner and the loader, then loads the
        // purchase scene.
        ResetSmsGameDataValues();
        LORROTEC.CLog.Add("LoadInAppScene");
        DestroyBanner();
        LORROTEC.CLog.Add("Hiding InApp Loader");
        HideInAppLoaderPage();
        Application.LoadLevelAdditive("InAppPurchase");
        
    }

    public void ShowInAppAdditivePurchasePage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.InAppPurchase);
        m_lstAdditivePages.Add(AdditiveTagName.InAppPurchase);
        
    }

    public void HideInAppPurchasePage()
    {
        // Clears the SMS and in-app values and removes the page and its scene. It then restores
        // the banner on the main menu, or resets the life-grant timer during an Endless or
        // LimitedBall match; in that case the LifeGrantChance page must be active. Any other state
        // gets neither.
        ResetSmsGameDataValues();
        CInAppManager inAppmanager = LORROTEC.CGameManager.GetInstance<CInAppManager>();
        inAppmanager.RestValues();
        HideNGUIPageByType(CNguiPage.ENguiPageType.InAppPurchase);
        RemoveAdditiveScene(AdditiveTagName.InAppPurchase.ToString());
        CGameState currentState = (CGameState)SuperstarGameFSM.CurrentState;
        if (currentState.m_stateEvent == CGameState.StateEvents.NGUIMainMenu)
        {
            ShowBanner(true);
        }
        else if (currentState.m_stateEvent == CGameState.StateEvents.Endless || currentState.m_stateEvent == CGameState.StateEvents.LimitedBall)
        {
            CLifeGrantChancePage LifeGrantChancePageRef;
            LifeGrantChancePageRef = (CLifeGrantChancePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.LifeGrantChance);

            LifeGrantChancePageRef.resetTimer();
        }
    }

    #endregion
    #region CrediR

    public void ShowCreditsScreenPage()
    {   
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Credits);
    }

    public void HideCreditsScreenPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.Credits);
    }
    #endregion

    #region Terms Condition

    public void ShowTermsConditionPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.TermsAndCondition);
    }

    public void HideTermsConditionPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.TermsAndCondition);
    }

    #endregion

    #region Add Rivals

    public void ShowAddRivalsPage()
    {
        Application.LoadLevelAdditive("AddRivals");
    }

    public void showAdditiveAddRivalsPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.AddRivals);
        m_lstAdditivePages.Add(AdditiveTagName.AddRivals);
    }

    public void HideAddRivalsPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.AddRivals);
        RemoveAdditiveScene(AdditiveTagName.AddRivals.ToString());
    }

    #endregion

    #region Facebook Screen

    public void ShowFacebookScreenPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.FacebookScreen);
    }

    public void HideFacebookScreenPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.FacebookScreen);
    }

    #endregion

    #region Hide Page

    public void HideNGUIPageByType(CNguiPage.ENguiPageType a_Type)
    {
        // Finds the page by GameObject name, which ShowNGUIPageByType set to the type name. It
        // then stops the page, destroys its object and removes it from the list. Only the first
        // match is removed, and a type that is not active is ignored.
        int indexOfPage = -1;

        if (m_listOfActiveNguiPages != null)
        {
            if (m_listOfActiveNguiPages.Count > 0)
            {
                for (int i = 0; i < m_listOfActiveNguiPages.Count; i++)
                {
                    if (m_listOfActiveNguiPages[i].name.Equals(a_Type.ToString()))
                    {
                        indexOfPage = i;
                        break;
                    }
                }
                if (indexOfPage > -1)
                {
                    m_listOfActiveNguiPages[indexOfPage].DoStop();
                    Destroy(m_listOfActiveNguiPages[indexOfPage].gameObject);
                    m_listOfActiveNguiPages.RemoveAt(indexOfPage);
                }
            }
        }
    }
    #endregion

    #region Show Page
    public void ShowNGUIPageByType(CNguiPage.ENguiPageType a_Type)
    {
        // Does nothing if m_lstNguiPages is null or a page of this type is already active, so each
        // type appears at most once. Otherwise it clones the first prefab of that type under
        // m_RootOfAllPage at local origin and unit scale, names it after the type for
        // HideNGUIPageByType, starts it and adds it to the list. A type with no prefab shows
        // nothing.
        if (m_lstNguiPages != null)
        {
            if (m_listOfActiveNguiPages != null)
            {
                foreach (CNguiPage page in m_listOfActiveNguiPages)
                {
                    if (page.m_NguiPageType == a_Type)
                    {
                        LORROTEC.CLog.Add("Page called is already active " + a_Type.ToString());
                        return;
                    }
                }
            }

            foreach (CNguiPage page in m_lstNguiPages)
            {
                if (page.m_NguiPageType == a_Type)
                {
                    GameObject go = (GameObject)Instantiate(page.gameObject);
                    go.name = a_Type.ToString();
                    go.transform.parent = m_RootOfAllPage.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    if (m_listOfActiveNguiPages == null)
                    {
                        m_listOfActiveNguiPages = new List<CNguiPage>();
                    }

                    if (go != null)
                    {
                        CNguiPage nguiPage = go.GetComponent<CNguiPage>();
                        if (nguiPage != null)
                        {
                            nguiPage.DoStart();
                            m_listOfActiveNguiPages.Add(nguiPage);
                            nguiPage.IsDone = true;
                            break;
                        }
                    }
                    else
                    {
                        LORROTEC.CLog.Add("Object is NULL");
                    }
                }

            }
        }
    }
    #endregion
    //////////////////////// On Button functions //////////////////////////////////////////

    #region On Button Clicks

    public void OnSendChallengeButtonClicked()
    {
        // Removes both characters and stores SendChallengeSync on the loading state before moving
        // to it. The challenge is then sent through the FSM.
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
        HideSendChallengePage();

        DestroyOpponenet3DModel();
        SetInLoadingPageType(EInLoadingPageType.SendChallengeSync);
        SuperstarGameFSM.TransitionTo(CGameState.StateEvents.NGUILoading);
        SendChallenge();
    }

    public void OnChallengeQuitButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().CloseCancelButtonSound();
        HideSendChallengePage();
        DestroyOpponenet3DModel();
        // Sets the main-menu tip type, but ReturnToMainMenu only shows a tip when
        // m_bShowTipScreenForMainMenuTransition is set.
        SuperstarGameFSM.m_TipScreenType = CNGUITipScreenPageHandler.ETipScreenType.MainMenu;
        ReturnToMainMenu();
    }

    public void GenericLevelUpOkButtonClicked()
    {
        CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();

        HideGenericLevelUPPage();

    }

    public void OnCloseSettingsPanel()
    {
        // Closes settings and returns to the main menu, subject to ReturnToMainMenu's listener and
        // tip-screen checks.
        HideSettingsPage();
        ReturnToMainMenu();
    }

    #endregion

    public void AddStadiumExtras()
    {

    }

    public void RemoveStadiumExtras()
    {
    }

    public void SetInMainMenuReturnPageType(EInMainMenuReturnPageType a_ReturnPageType)
    {
        // Writes the value onto the CNGUIMainMenuState that the FSM returns for NGUIMainMenu,
        // which must not be null.
        CNGUIMainMenuState MainMenuState = SuperstarGameFSM.GetStateByTransitionEvent<CNGUIMainMenuState>(CGameState.StateEvents.NGUIMainMenu);

        MainMenuState.ReturnPageType = a_ReturnPageType;
    }

    internal void DisplayIncomingDelivery(CDeliveryData.BallType aBallType, bool a_bDisplay = true)
    {
        CInGameHudPage page = (CInGameHudPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InGameHud);
        if (page != null)
        {
            page.DisplayIncomingDelievery(aBallType, a_bDisplay);
        }
    }

    public void SetInLoadingPageType(EInLoadingPageType a_PageType)
    {
        // Same pattern for the loading state. Callers set the page type here before they
        // transition to NGUILoading.
        CNGUILoadingState LoadingState = SuperstarGameFSM.GetStateByTransitionEvent<CNGUILoadingState>(CGameState.StateEvents.NGUILoading);

        LoadingState.m_PageType = a_PageType;
    }

    public void RemoveAllInGameReferences()
    {
        // Drops the references to in-game UI objects. The two label lists are cleared, not set to
        // null, so later loops and Add calls on them still work.
        m_SlingUI = null ;
        m_BallDistLabel = null;
        m_BallLabelAnchor = null;
        m_InGameHudPage = null;
        m_lstOfInvalidBallDistLabel.Clear();
        m_lstOfInvalidBallLabelAnchor.Clear();
    }

    #region Tutorial

    /// <summary>
    /// Saves CGameData.TutorialStatus as 0 for the in-game tutorial, 1 for the store tutorial and 2
    /// for Completed. Both branches write the same mapping, and a status outside those three cases
    /// is saved as 2.
    /// </summary>
    public void SetTutorialLocalValues()
    {
        int tut = 2;
        if (PlayerPrefs.HasKey("TutorialStatus") == true)
        {
            switch (CGameData.TutorialStatus)
            {
                case CGameData.eTutorialStatus.InGameTutorial:
                    tut = 0;
                    break;
                case CGameData.eTutorialStatus.StoreTutorial:
                    tut = 1;
                    break;
                case CGameData.eTutorialStatus.Completed:
                    tut = 2;
                    break;
            }
            PlayerPrefs.SetInt("TutorialStatus", tut);
        }
        else
        {
            if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial)
            {
                tut = 0;
            }
            else if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
            {
                tut = 1;
            }
            else
            {
                tut = 2;
            }
            PlayerPrefs.SetInt("TutorialStatus", tut);
        }
    }

    private void CheckInitialTutorialValues()
    {
        // Reads the saved step back: 0, 1 and 2 map to InGameTutorial, StoreTutorial and
        // Completed, and any other number leaves CGameData.TutorialStatus unchanged. Auto-bowling
        // is turned on only for the in-game tutorial. SkipTutorial, checked last, forces
        // Completed.
        int tut = 0;
        CGameData.TriggerTutorialAutoBowling = false;
        if (PlayerPrefs.HasKey("TutorialStatus") == true)
        {
            tut = PlayerPrefs.GetInt("TutorialStatus");

            switch (tut)
            {
                case 0:
                    CGameData.TutorialStatus = CGameData.eTutorialStatus.InGameTutorial;
                    break;
                case 1:
                    CGameData.TutorialStatus = CGameData.eTutorialStatus.StoreTutorial;
                    break;
                case 2: CGameData.TutorialStatus = CGameData.eTutorialStatus.Completed;
                    break;
            }
        }

        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial)
        {
            CGameData.TriggerTutorialAutoBowling = true;
        }
        else
        {
            CGameData.TriggerTutorialAutoBowling = false;
        }


        if (SuperstarGameFSM.SkipTutorial == true)
        {
            CGameData.TutorialStatus = CGameData.eTutorialStatus.Completed;
            tut = 2;
        }
    }

    public void ShowTutorialPage()
    {
        // remapping local reference to backup
        m_SlingUIBackup = m_SlingUI;
        Application.LoadLevelAdditive("TutorialScreen");
    }

    public void ResetSlingAfterTutorial()
    {
        m_SlingUI.ResetSlingAfterTutorial();
    }

    public void showAdditiveTutorialPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.TutorialScreen);
        m_lstAdditivePages.Add(AdditiveTagName.TutorialScreen);
    }

    public void HideTutorialPage()
    {
        // Hides the tutorial page, then restores the sling reference saved by ShowTutorialPage and
        // removes the scene.
        HideNGUIPageByType(CNguiPage.ENguiPageType.TutorialScreen);
        m_SlingUI = m_SlingUIBackup;
        m_SlingUIBackup = null;
        RemoveAdditiveScene(AdditiveTagName.TutorialScreen.ToString());
    }

    public void EndGameTutorial()
    { 
        // Acts only in the Tutorial challenge mode. It moves on to the store tutorial and saves it
        // as step 1, leaves tutorial mode, sets the game in motion, and turns off the scripted
        // delivery pattern and the forced bowl.
        LORROTEC.CLog.Add("SuperstarGameFSM.m_currentChallengeMode : " + SuperstarGameFSM.m_currentChallengeMode);
        if (SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Tutorial)
        {
            CGameData.TutorialStatus = CGameData.eTutorialStatus.StoreTutorial;
            SetTutorialLocalValues();
            CGameData.TutorialMode = false;
            CGameData.TutorialSetGameInMotion = true;
            ArcadeGameListener.SetTutorialPattern(false);
            ArcadeGameListener.m_BallFSM.m_JustBowlThisDelivery = false;
        }
    }

    internal void HideInGameElementsForTutorial(bool a_bRadar, bool a_bScore_OR_TargetPanel, bool a_bWicket, bool a_bBack, bool a_bSling)
    {
        // Sets the sling object's active state from a_bSling while a HUD page reference is held.
        if (m_InGameHudPage != null)
        {
            m_SlingUI.gameObject.active = a_bSling;
        }
    }

    public void TutorialActivateSlingDragAndRelease()
    {
        CTutorialPage tutorialPage = (CTutorialPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TutorialScreen);

        if (tutorialPage != null)
        {
            tutorialPage.DisplayTutorialScreen(false);
        }
    }

    public void ActiavateInGameHudForTutorial(bool a_bActivate = false, bool a_AllElementsExceptBackButton = false)
    {
        CInGameHudPage inGameHudPageRef = (CInGameHudPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InGameHud);

        if (inGameHudPageRef != null)
        {
            inGameHudPageRef.ActiavateInGameHud(a_bActivate, a_AllElementsExceptBackButton);
        }
    }



    public void SetSlingTint(Color a_color, float a_Alpha = 1.0f)
    {
        m_SlingUI.SetSlingTint(Color.white, a_Alpha);
    }

    #endregion

    #region Load Out
    
    public void ShowLoadoutPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.Loadout);
        CNguiPage m_CommonBackgroundRef = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);

        if (m_CommonBackgroundRef != null)
        {
            m_CommonBackgroundRef.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, m_CommonBgDepth);
        }
    }
    public void HideLoadoutPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.CommonBackground);
        HideNGUIPageByType(CNguiPage.ENguiPageType.Loadout);
    }

    public void ResetMainStoreCharacter()
    {
        // Store position for the player: x -0.95, y -0.65, scale 0.45.
        if (m_BatsmanClone != null)
        {
            GetCurrentBatsmanGameObject(new Vector3(-0.95f, -0.65f, 1.0f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
        }
    }

    public void ChangeBGSound()
    {
        // Stops the current track and starts main-menu music at full volume. The switch has only a
        // default case, so every call ends on main_menu_music. On the first call, the track
        // stopped is SoundType.none.
        CGameSoundManager.GetSoundManagerInstance().StopSound(m_CurrentSound);
        switch (m_CurrentSound)
        {
            default:
                {
                    m_CurrentSound = SoundType.main_menu_music;
                }
                break;
        }
        CGameSoundManager.GetSoundManagerInstance().PlaySound(m_CurrentSound); 
        CGameSoundManager.GetSoundManagerInstance().SetVolume(SoundType.main_menu_music, 1.0f); 
    }

    #endregion

    #region
    public void OnExitingGuestLogin()
    {
        CLoginPage LoginPageRef = (CLoginPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.GuestLogin);
        if (LoginPageRef != null)
        {
            LoginPageRef.RemoveState();
        }
    }
    #endregion

    public CDownloadManager m_downloadmanager = null;
    public CStoreManager m_StoreManager = null;

    public CDownloadManager DownloadManager
    {
        get 
        { 
            // Looked up from CGameManager on first use and cached. While the lookup returns null,
            // every access tries again.
            if (m_downloadmanager == null)
            {
                m_downloadmanager = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
            }
            return m_downloadmanager;
        }
    }

    public CStoreManager StoreManager
    {
        get
        {
            // Same lazy lookup as DownloadManager, cached separately from m_storeMgr.
            if (m_StoreManager == null)
            {
                m_StoreManager = LORROTEC.CGameManager.GetInstance<CStoreManager>();
            }
            return m_StoreManager;
        }
    }

    public void DownloadStoreItems()
    {
        // Queues downloads for equipped store items only: bats, hats and packages as asset
        // bundles, and legs, skins, torsos and shoes as textures. Stadium, power-up, gacha and
        // permanent-modifier items are skipped. The download state is then set and started even
        // when nothing was queued, but not at all when the network item list is null.
        if (DownloadManager != null)
        {

            CStore store = StoreManager.Store;

            if (store.m_lstOfNetworkStoreObject != null)
            {
                if (store.m_lstOfNetworkStoreObject.Count > 0)
                {
                    foreach (CCustmizeObject obj in store.m_lstOfNetworkStoreObject)
                    {
                        if (obj != null)
                        {
                            switch (obj.m_StoreObjectType)
                            {
                                case CCustmizeObject.EStoreObjectType.Bat:
                                case CCustmizeObject.EStoreObjectType.Hat:
                                case CCustmizeObject.EStoreObjectType.Packages:
                                    {
                                        if (obj.m_iEquip == (int)CCustmizeObject.EPurchasedAndEquppedState.Equiped)
                                        {
                                            DownloadManager.AddToDownload(obj.m_iID, obj.m_strAssetBundle, CStoreDownloadObject.AssetType.AssetBundle, obj.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);
                                        }
                                    } break;
                                case CCustmizeObject.EStoreObjectType.Leg:
                                case CCustmizeObject.EStoreObjectType.Skin:
                                case CCustmizeObject.EStoreObjectType.Torso:
                                case CCustmizeObject.EStoreObjectType.shoe:
                                    {
                                        if (obj.m_iEquip == (int)CCustmizeObject.EPurchasedAndEquppedState.Equiped)
                                        {
                                            DownloadManager.AddToDownload(obj.m_iID, obj.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture, obj.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);
                                        }
                                    }; break;
                                case CCustmizeObject.EStoreObjectType.Stadium:
                                    break;
                                case CCustmizeObject.EStoreObjectType.Powerups:
                                case CCustmizeObject.EStoreObjectType.Gacha:
                                case CCustmizeObject.EStoreObjectType.PermentModifier:
                                    break;
                            }
                        }

                    }
                }
                DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.EquipItemForStoreAndAllIcons;
                DownloadManager.StartDownloadStoreItem();
            }
        }
    }

    private void CreateBanner()
    {
        // The banner helpers act only on Android. ShowBanner also needs internet, while creating
        // and destroying the banner do not.
        if (LORROTEC.CPlatform.GetAndroidPlatform())
        {
            CAdMobManager.CreateBanner(AdMobAndroidAd.Ad_Preload, AdMobAdPlacement.Banner_MainMenu);
        }
    }

    private void ShowBanner(bool a_Show)
    {
        if (LORROTEC.CPlatform.GetAndroidPlatform() && SuperstarGameFSM.NetworkManager.IsInternetAvailable)
        {
            CAdMobManager.ShowBanner(a_Show);
        }
    }

    public void DestroyBanner()
    {
        if (LORROTEC.CPlatform.GetAndroidPlatform())
        {
            CAdMobManager.DestroyBanner();
        }
    }

    private void RequestInterstital()
    {
        if (LORROTEC.CPlatform.GetAndroidPlatform())
        {
            CAdMobManager.RequestInterstital();
        }
    }



    /// <summary>
    /// Each name must match the tag used in its scene, because RemoveAdditiveScene compares
    /// ToString() with the tag and destroys objects by that tag. HideAllAdditivePages needs a case
    /// for every value.
    /// </summary>
    public enum AdditiveTagName
    {
        PauseMenuScreen,
        ErrorPopupScreen,
        BuyConfirmationScreen,
        NotEnoughMoneyScreen,
        LoadingFeedback,
        GenericLevelUpScreen,
        TutorialScreen,
        InAppPurchase,
        QuitGame,
        LifeGrantChanceScreen,
        AddRivals,
        TutorialEndScreen,
        InAppLoader,
        AddMob,
        SmsPaymentConfirmation,
        SmsSentConfirmation,
        SmsRedeem,
        SmsHelpPage,
    }


    #region Life Grant Chance

    public void LifeGrantPageClosed()
    {

        // Closes the offer and lets the match set its end-of-game values.
        HideLifeGrantChancePage();

        ArcadeGameListener.SetValuesForGameEnd();
    }

    public void GetLifeClicked()
    {

        // Charges 2 to the power m_iLifeGrantTaken times m_iHardCashMultiple in cash, then counts
        // the purchase. With the multiple at 20, the first life costs 20, the second 40 and the
        // third 80. The cost is applied as a negative cash change through UpdateProfileData, and
        // only then is the life granted and the game state reset.
        HideLifeGrantChancePage();
        int cashforLife = (int)(Mathf.Pow(2, m_iLifeGrantTaken) * m_iHardCashMultiple);
        SuperstarGameFSM.UpdateProfileData(0, -cashforLife, 0, 0, false);

        m_iLifeGrantTaken++;

        ArcadeGameListener.GrantLife();

        ArcadeGameListener.ResetGameState();

    }

    public void ShowAdditiveLifeGrantChancePage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.LifeGrantChance);
        m_lstAdditivePages.Add(AdditiveTagName.LifeGrantChanceScreen);
    }


    public void ShowLifeGrantChancePage()
    {
        Application.LoadLevelAdditive("LifeGrantChance");
    }

    public void HideLifeGrantChancePage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.LifeGrantChance);

        RemoveAdditiveScene(AdditiveTagName.LifeGrantChanceScreen.ToString());
    }


    #endregion

    internal void DisplayCurrentDeliveryName(string a_Name)
    {
        if (m_InGameHudPage != null)
        {
            m_InGameHudPage.DisplayCurrentDeliveryName(a_Name);
        }
    }

    #region Splash Loading

    public void ShowSplashLoadingPage()
    {
        ShowNGUIPageByType(CNguiPage.ENguiPageType.SplashLoader);
    }

    public void HideSplashLoadingPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.SplashLoader);
    }
    #endregion

    public void CheckSoundSettings()
    {
        // A saved SoundOn of 1 turns sound on and any other saved value turns it off. With no key,
        // sound is turned on and 1 is saved.
        CGameSoundManager soundmanager = LORROTEC.CGameManager.GetInstance<CGameSoundManager>();

        if (PlayerPrefs.HasKey("SoundOn") == true)
        {
            int soundon = PlayerPrefs.GetInt("SoundOn");
            if (soundon == 1)
            {
                soundmanager.m_PlaySound = true;
            }
            else
            {
                soundmanager.m_PlaySound = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundOn", 1);
            soundmanager.m_PlaySound = true;
        }
    }

    public string EditUsername(string a_name, string a_removeword)
    {
        // Returns the part after the first underscore: guest_42 gives 42, a_b_c gives b, and a
        // name without an underscore comes back unchanged. a_name must not be null.
        string t_name = a_name;
        if (a_name.Split('_').Length > 1)
        {
            t_name = a_name.Split('_')[1];
        }

        return t_name;
    }

    public void HideObjectiveLoader()
    {
        // Acts only while the current state is NGUIObjective and the Objective page is active.
        CGameState currentState = (CGameState)(SuperstarGameFSM.CurrentState);
        if (currentState.m_stateEvent == CGameState.StateEvents.NGUIObjective)
        {
            CObjectivePage objectivePage = (CObjectivePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Objective);
            if (objectivePage != null)
            {
                objectivePage.HideLoader();
            }
        }

    }

    public void enableMatchmakingButtons()
    {
        // When the Objective page is gone, the opponent model is removed instead of enabling
        // buttons. enableTargetButtons does the same for the Target page.
        CObjectivePage objectivePage = (CObjectivePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Objective);
        if (objectivePage != null)
        {
            objectivePage.enableButtons();
        }
        else
        {
            DestroyOpponenet3DModel();
        }
    }

    public void enableTargetButtons()
    {
        CTargetPage targetpage = (CTargetPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Target);
        if (targetpage != null)
        {
            targetpage.enableButtons();
        }
        else
        {
            DestroyOpponenet3DModel();
        }
    }

    public void PostProcessingTarget()
    {
        // Asks the target page's callback to finish setting up the opponent character. Without the
        // page, it logs a warning and removes the opponent model.
        CTargetPage targetpage = (CTargetPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Target);
        if (targetpage != null)
        {
            if (targetpage.m_INGUITargetStateCallBack != null)
            {
                targetpage.m_INGUITargetStateCallBack.PostProcessingOpponentCharacter();
            }
        }
        else
        {
            LORROTEC.CLog.Warn("Target page is null...");
            DestroyOpponenet3DModel();
        }
    }

    public void CheckCharacterArrowSetting()
    {
        // Loads the saved arrow setting through the property, whose setter saves it again. On
        // first run it stores 1 directly, without going through the setter.
        if (PlayerPrefs.HasKey("CharcterArrow") == true)
        {
            CharacterArrowSetting = PlayerPrefs.GetInt("CharcterArrow");
        }
        else
        {
            PlayerPrefs.SetInt("CharcterArrow", 1);
            m_CharacterArrowSetting = 1;
        }
    }

    /// <summary>
    /// The setter also saves the value to PlayerPrefs under CharcterArrow.
    /// </summary>
    public int CharacterArrowSetting
    {
        get
        {
            return m_CharacterArrowSetting;
        }
        set
        {
            m_CharacterArrowSetting = value;
            PlayerPrefs.SetInt("CharcterArrow", m_CharacterArrowSetting);
        }
    }

    public List<int> GetPercentageOfBarOnXp(int a_userearnedxp)
    {
        // Splits XP into fill percentages for three bars using integer division. Bar 1 fills over
        // the first 20 XP: 15 XP gives 1500 / 20 = 75, and 7 XP gives 35 after truncation. Bar 2
        // fills over the next 100 XP: 70 XP gives (50 * 100) / 100 = 50, and below 20 XP it stays
        // at 0.
        List<int> l_XpPercentage = new List<int>();
        int a = 20;
        int b = 100;
        int c = 350;
        int user = a_userearnedxp;

        int m_percentageBar1;
        if (user - a >= 0)
        {
            m_percentageBar1 = 100;
        }
        else
        {
            m_percentageBar1 = (Mathf.Max(0, user * 100) / a);
        }

        int m_percentageBar2;
        if (user - a - b >= 0)
        {
            m_percentageBar2 = 100;
        }
        else
        {
            m_percentageBar2 = Mathf.Max((user - a) * 100,0)/b;
        }

        int m_percentageBar3;
        if (user - c >= 0)
        {
            m_percentageBar3 = 100;
        }
        else
        {
            m_percentageBar3 = Mathf.Max((user - a - b) * 100,0)/c;
        }
        
        l_XpPercentage.Add(m_percentageBar1);
        l_XpPercentage.Add(m_percentageBar2);
        l_XpPercentage.Add(m_percentageBar3);
       
        return l_XpPercentage;
    }

    public int LevelUp
    {
        // Backed by PlayerPrefs, so pending level-ups survive a restart. The getter reloads the
        // saved value on every read while the key exists.
        get
        {
            if (PlayerPrefs.HasKey("LevelUp") == true)
            {
                m_LevelUp = PlayerPrefs.GetInt("LevelUp");
            }
            return m_LevelUp;
        }
        set
        {
            m_LevelUp = value;
            PlayerPrefs.SetInt("LevelUp", m_LevelUp);
            LORROTEC.CLog.Warn("You have done a levelup...");
        }
    }

    public void PostProcessingWinLoseClaimScreen()
    {
        // Requires the WinLoose page to be active and its callback to be set.
        CWinLoosePage WinLooseRef = (CWinLoosePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.WinLoose);
        WinLooseRef.m_INGUIWinLoseStateCallBack.PostProcessingOpponentCharacter();
    }


    #region TipScreen

    /// <summary>
    /// Handler instance created by ShowTipScreen and destroyed by HideTipScreen. A second
    /// ShowTipScreen call replaces this reference.
    /// </summary>
    GameObject TipScreenPageHandler;

    public void ShowTipScreen()
    {
        // Instantiate throws if the prefab is missing from this Resources path, because
        // Resources.Load then returns null.
        TipScreenPageHandler = (GameObject)Instantiate(Resources.Load("PageHandlers/CNGUITipScreenPageHandler"));
    }

    public void HideTipScreen()
    {
        // Destroys the handler now. Removing the TipScreen page and notifying the FSM are left to
        // OnLateGameUpdate.
        m_bHideTipScreen = true;
        Destroy(TipScreenPageHandler);
        TipScreenPageHandler = null;
    }

    bool m_bHideTipScreen = false;

    internal void StartTipScreenFadeOut()
    {
        // The as cast yields null when the page is missing or is not a CTipScreenPage, and then
        // nothing happens.
        CTipScreenPage tipScreen = GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen) as CTipScreenPage;

        if (tipScreen != null)
        {
            tipScreen.StartFadeOut();
        }
    }
    #endregion

    #region Tutorial End / Progress Banker Reward

    public void ShowTutorialEndPage()
    {
        // During the in-game tutorial, the tutorial page is sent a tap first. The end scene is
        // loaded in every case.
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.InGameTutorial)
        {
            CTutorialPage tutorialPage = (CTutorialPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TutorialScreen);
            if (tutorialPage != null)
            {
                tutorialPage.OnScreenTap();
            }
        }
        Application.LoadLevelAdditive("TutorialEndScreen");
    }

    public void ShowAdditiveTutorialEndPage()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.TutorialEndScreen);
        m_lstAdditivePages.Add(AdditiveTagName.TutorialEndScreen);
    }

    public void HideTutorialEndPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.TutorialEndScreen);

        RemoveAdditiveScene(AdditiveTagName.TutorialEndScreen.ToString());
    }
    #endregion

    #region In Tutorial Buy

    internal void OnStoreTutorialBuyConfClosed()
    {
        // Runs the after-purchase tutorial step only when an item was just bought in the tutorial
        // and the last owned item has ID 9004. Because of &&, the owned-item list is indexed only
        // when JustPurchasedInTutorial is true, and it must then be non-empty.
        CBuyStoreItem buyStoreItem = (CBuyStoreItem)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.BuyStoreItem);

        if (buyStoreItem != null)
        {
            if (CGameData.JustPurchasedInTutorial == true && StoreManager.Store.m_lstOfStoreOwnedItem[StoreManager.Store.m_lstOfStoreOwnedItem.Count - 1].m_iID == 9004)
            {
                buyStoreItem.ActivateAfterPurchaseTutorial();
            }
        }


    }
    #endregion

    #region InApp Loader

    public void ShowInAppLoaderPage()
    {
        Application.LoadLevelAdditive("InAppLoader");
    }

    public void ShowAdditiveInAppLoaderPage()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.InAppLoader);
        m_lstAdditivePages.Add(AdditiveTagName.InAppLoader);
    }

    public void HideInAppLoaderPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.InAppLoader);

        RemoveAdditiveScene(AdditiveTagName.InAppLoader.ToString());
    }
    #endregion

    public void HideAllAdditivePages()
    {
        // Keeps hiding the page whose tag is at the front of the list. Each Hide call ends in
        // RemoveAdditiveScene, which removes the first entry with that tag, so the list shrinks by
        // one per pass. With [PauseMenuScreen, QuitGame], it hides the pause menu and then the
        // quit page. A value without a case would never be removed and the loop would not end.
        if (m_lstAdditivePages != null)
        {
            if (m_lstAdditivePages.Count > 0)
            {
                LORROTEC.CLog.Add("Total pages : " + m_lstAdditivePages.Count);
                while (m_lstAdditivePages.Count != 0)
                {
                    AdditiveTagName additivweName = m_lstAdditivePages[0];
                    LORROTEC.CLog.Add("m_lstAdditivePages.Count in while : " + m_lstAdditivePages.Count);
                    LORROTEC.CLog.Add("tag : ---- " + additivweName);
                    switch (additivweName)
                    {
                        case AdditiveTagName.PauseMenuScreen:
                            {
                                HidePauseMenuPage();
                            }; break;

                        case AdditiveTagName.ErrorPopupScreen:
                            {
                                HideErrorPopupPage();
                            }; break;

                        case AdditiveTagName.BuyConfirmationScreen:
                            {
                                HideBuyConfirmationPage();
                            }; break;

                        case AdditiveTagName.NotEnoughMoneyScreen:
                            {
                                HideNotEnoughMoneyPage();
                            }; break;

                        case AdditiveTagName.LoadingFeedback:
                            {
                                HideLoadingFeedbackPage();
                            }; break;

                        case AdditiveTagName.GenericLevelUpScreen:
                            {
                                HideGenericLevelUPPage();
                            }; break;

                        case AdditiveTagName.TutorialScreen:
                            {
                                HideTutorialPage();
                            }; break;

                        case AdditiveTagName.InAppPurchase:
                            {
                                HideInAppPurchasePage();
                            }; break;

                        case AdditiveTagName.QuitGame:
                            {
                                HideQuitGamePage();
                            }; break;

                        case AdditiveTagName.LifeGrantChanceScreen:
                            {
                                HideLifeGrantChancePage();
                            }; break;

                        case AdditiveTagName.AddRivals:
                            {
                                HideAddRivalsPage();
                            }; break;

                        case AdditiveTagName.TutorialEndScreen:
                            {
                                HideTutorialEndPage();
                            }; break;

                        case AdditiveTagName.InAppLoader:
                            {
                                HideInAppLoaderPage();
                            }; break;

                        case AdditiveTagName.AddMob:
                            {
                                // AddMob has no Hide method of its own here, so the page and scene
                                // are removed directly. This skips the banner removal and
                                // main-menu refresh that HideAdMobPage performs.
                                HideNGUIPageByType(CNguiPage.ENguiPageType.AddMob);
                                RemoveAdditiveScene(AdditiveTagName.AddMob.ToString());
                            } break;

                        case AdditiveTagName.SmsPaymentConfirmation:
                            {
                                HideSmsPaymentConfirmation();
                            } break;

                        case AdditiveTagName.SmsSentConfirmation:
                            {
                                HideSmsSentConfirmation();
                            } break;

                        case AdditiveTagName.SmsRedeem:
                            {
                                HideSmsRedeem();
                            } break;

                        case AdditiveTagName.SmsHelpPage:
                            {
                                HideSmsHelpPage();
                            } break;
                    }
                }

            }
        }
    }

    public void ShowPorkerInStore()
    {
        // Dresses the character in its equipped items even when the store page is not open. The
        // porker is shown only on an active NewStore page.
        StoreManager.Store.setCharacterWithEquipItem();

        CNewStorePage newStorePage = (CNewStorePage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NewStore);
        if (newStorePage != null)
        {
            newStorePage.showPorker();
        }
    }

    #region Ad Mob
    public void ShowAddMobPage()
    {
        // Resets the exit status before the ad scene loads.
        CGameData.AdMobExitStatus = CGameData.eAdMobExitStatus.None;
        Application.LoadLevelAdditive("AddMob");
    }

    public void ShowAdditiveAdMobPage()
    {
        // On Android, an interstitial is prepared before the page is registered.
        if (LORROTEC.CPlatform.GetAndroidPlatform())
        {
            CAdMobManager.CreateBanner(AdMobAndroidAd.Ad_Interstitial, AdMobAdPlacement.InterStitial_Preload);
            
        }
        ShowNGUIPageByType(CNguiPage.ENguiPageType.AddMob);
        m_lstAdditivePages.Add(AdditiveTagName.AddMob);
    }

    public void HideAdMobPage()
    {
        // Destroys the banner first. Only if the AddMob page is active, tested through Unity's
        // object-to-bool conversion, does it remove the page and scene and tell the main menu to
        // reappear.
        DestroyBanner();

        if (GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddMob))
        {
            HideNGUIPageByType(CNguiPage.ENguiPageType.AddMob);
            RemoveAdditiveScene(AdditiveTagName.AddMob.ToString());
            CMainMenuPage MainMenuPRef = (CMainMenuPage)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.MainMenu);
            if (MainMenuPRef != null)
            {
                MainMenuPRef.ShowMainMenuAfterTipOrAdvertisement();
            }
        }
    }

    public void ShowCloseBtnInAdMobPage()
    {
        // Reveals the skip button when the ad page is active.
        CAddMob AdMobRef = (CAddMob)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddMob);
        if (AdMobRef != null)
        {
            NGUITools.SetActive(AdMobRef.m_SkipButton.gameObject, true);
        }
    }
    #endregion

    #region SMS Payment Confirmation
    public void ShowSmsPaymentConfirmation()
    {
        LORROTEC.CLog.Add("SmsPaymentConfirmation ");
        Application.LoadLevelAdditive("SmsPaymentConfirmation");
    }


    public void ShowAdditiveSmsPaymentConfirmation()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.SmsPaymentConfirmation);
        m_lstAdditivePages.Add(AdditiveTagName.SmsPaymentConfirmation);
    }

    public void HideSmsPaymentConfirmation()
    {
        // Clears the SMS values as well as removing the page and its scene.
        ResetSmsGameDataValues();
        HideNGUIPageByType(CNguiPage.ENguiPageType.SmsPaymentConfirmation);
        RemoveAdditiveScene(AdditiveTagName.SmsPaymentConfirmation.ToString());
    }
    #endregion

    #region SMS Sent Confirmation
    public void ShowSmsSentConfirmation()
    {
        Application.LoadLevelAdditive("SmsSentConfirmation");
    }

    public void ShowAdditiveSmsSentConfirmation()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.SmsSentConfirmation);
        m_lstAdditivePages.Add(AdditiveTagName.SmsSentConfirmation);
    }

    public void HideSmsSentConfirmation()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.SmsSentConfirmation);
        RemoveAdditiveScene(AdditiveTagName.SmsSentConfirmation.ToString());
    }
    #endregion

    #region SMS Redeem

    public void ShowSmsRedeem()
    {
        Application.LoadLevelAdditive("SmsRedeem");
    }

    public void ShowAdditiveSmsRedeem()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.SmsRedeem);
        m_lstAdditivePages.Add(AdditiveTagName.SmsRedeem);
    }

    public void HideSmsRedeem()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.SmsRedeem);
        RemoveAdditiveScene(AdditiveTagName.SmsRedeem.ToString());
    }

    public void ShowInvalidCoupon(string a_str)
    {
        // Marks the code as incorrect on the active SmsRedeem page. Nothing happens when that page
        // is not shown.
        CSmsRedeem redeemPage = (CSmsRedeem)GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SmsRedeem);
        if (redeemPage != null)
        {
            redeemPage.InCorrectCode();
        }
        
    }
    #endregion

    #region SMSHelpPage

    public void ShowSmsHelpPage()
    {
        Application.LoadLevelAdditive("SmsHelpPage");
    }

    public void ShowAdditiveSmsHelpPage()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        ShowNGUIPageByType(CNguiPage.ENguiPageType.SmsHelpPage);
        m_lstAdditivePages.Add(AdditiveTagName.SmsHelpPage);
    }

    public void HideSmsHelpPage()
    {
        HideNGUIPageByType(CNguiPage.ENguiPageType.SmsHelpPage);
        RemoveAdditiveScene(AdditiveTagName.SmsHelpPage.ToString());
    }

    #endregion

    public void ResetSmsGameDataValues()
    {
        // Clears the SMS product, cost and value. LoadInAppScene, HideInAppPurchasePage and
        // HideSmsPaymentConfirmation call it.
        CGameData.s_SmsProductId = string.Empty;
        CGameData.s_SmsCost = string.Empty;
        CGameData.s_SmsValue = string.Empty;
    }
}
