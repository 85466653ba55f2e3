/*
 * Base for match-world states. On entry it caches the manager singletons and registers itself as
 * listener for the UI manager and the camera FSM. It then runs world setup, gameplay init and UI
 * setup in that order, skipping any step whose flag shows it is already done. On exit it undoes
 * them in reverse order, UI then gameplay then world, and clears the flags so the next entry
 * repeats them. Each frame it forwards updates to the camera FSM and the striker batsman FSM.
 * In-app billing callbacks forward to the CInAppManager singleton; most other callbacks are empty
 * virtual hooks for subclasses.
 */
using UnityEngine;
using LORROTEC;

/// <summary>
/// All of the Match world states
/// </summary>

public class CMatchState : CGameState, ICameraFSMListener, IInAppEventListener
{
    /// <summary>
    /// These manager references are public and are filled in on OnEnter. The lazy properties below
    /// fetch them when they are still null.
    /// </summary>
    public CNetworkManager m_NetworkManager;
    public CStoreManager m_StoreManager;
    public CGameSoundManager m_SoundManager;
    public CDownloadManager m_DownloadManager;

    /// <summary>
    /// Optional camera FSM. Every use in this class is null-checked.
    /// </summary>
    public CCameraFSM m_CameraFSM;

    /// <summary>
    /// Scene name for subclasses that load a level, such as the changing-variables state. Exposed
    /// through LevelToLoad.
    /// </summary>
    public string m_strLevelToLoad = string.Empty;

    /// <summary>
    /// The setup flags are set by SetupUI, SetupWorld and OnGameplayInit and cleared by the
    /// matching cleanup methods. Overrides must call base to keep them in step.
    /// </summary>
    private bool m_bUISetup;
    private bool m_bWorldSetup;
    protected bool m_bGameplayInit;

    /// <summary>
    /// Starts Idle. It becomes ReadyToUpdate on entry or through UpdateInternalState.
    /// </summary>
    private StateInternalProgress m_eInternalState = StateInternalProgress.Idle;

    public int m_iLevelID;

    public enum StateInternalProgress
    {
        Idle = 0,
        ReadyToUpdate = 1,
        SafeToSwitch = 2,
    }

    /// <summary>
    /// Lazy fallback for code that runs before OnEnter has filled m_StoreManager.
    /// </summary>
    public CStoreManager StoreManager
    {
        get
        {
            if (m_StoreManager == null)
            {
                m_StoreManager = CGameManager.GetInstance<CStoreManager>();
            }

            return m_StoreManager;
        }
    }

    public CGameSoundManager SoundManager
    {
        get
        {
            if (m_SoundManager == null)
            {
                m_SoundManager = CGameManager.GetInstance<CGameSoundManager>();
            }

            return m_SoundManager;
        }
    }

    public CDownloadManager DownloadManager
    {
        get
        {
            if (m_DownloadManager == null)
            {
                m_DownloadManager = CGameManager.GetInstance<CDownloadManager>();
            }

            return m_DownloadManager;
        }
        set
        {
            m_DownloadManager = value;
        }
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // Fetched again on every entry, and the listener is pointed at this state, so UI callbacks
        // reach whichever match state was entered last.
        m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
        m_GameUIManager.m_Listener = this;

        if (m_CameraFSM != null)
        {
            m_CameraFSM.CameraFSMListener = this;
        }

        m_NetworkManager = CGameManager.GetInstance<CNetworkManager>();

        m_StoreManager = CGameManager.GetInstance<CStoreManager>();


        m_SoundManager = CGameManager.GetInstance<CGameSoundManager>();
        // Setup runs only after every manager above is cached, so override code in SetupWorld,
        // OnGameplayInit or SetupUI can use them.
        OnReadyToEnterState();

        SetupInitialCamera();
    }

    public override void OnExit()
    {
        base.OnExit();

        // Teardown runs in the reverse of the setup order. Clearing the flags lets the next
        // OnEnter run setup again.
        CleanupUI();
        OnGameplayDeinit();
        CleanupWorld();

    }


    private void OnReadyToEnterState()
    {
        // The state is marked ReadyToUpdate before any setup step runs.
        InternalState = StateInternalProgress.ReadyToUpdate;

        // Order is world, then gameplay, then UI, so a SetupUI override sees the world and
        // gameplay ready. Each guard skips a step that a subclass already performed.
        if (!m_bWorldSetup)
        {
            SetupWorld();
        }

        if (!m_bGameplayInit)
        {
            OnGameplayInit();
        }


        if (!m_bUISetup)
        {
            SetupUI();
        }

    }

    public virtual void OnLevelWasLoaded(int a_iLevel)
    {

    }


    private void SetupInitialCamera()
    {
    }

    public virtual void checkForOpponentEquipItem(COpponentStoreData a_opponentStoreData)
    {

    }

    public virtual void OnPurchasecallSuccessfull(int a_iID)
    {
    }

    public virtual void ChangeBat(CCustmizeObject a_object)
    {
    }

    /// <summary>
    /// CLimitedBallMode resets its counters and then calls this, which keeps the flag set.
    /// </summary>
    public virtual void OnGameplayInit()
    {
        m_bGameplayInit = true;
    }
    public virtual void OnGameplayDeinit()
    {
        m_bGameplayInit = false;
    }

    public virtual void SetupUI()
    {
        m_bUISetup = true;

        // Reads the field directly rather than the property, so it depends on OnEnter having
        // assigned it first.
        m_GameUIManager.StartTipScreenFadeOut();
    }
    public virtual void CleanupUI()
    {
        m_bUISetup = false;
    }

    public virtual void SetupWorld()
    {
        m_bWorldSetup = true;
    }
    public virtual void CleanupWorld()
    {
        m_bWorldSetup = false;
    }


    public override void GameUpdate(float a_fDeltaTime)
    {
        base.GameUpdate(a_fDeltaTime);

        // Per frame, the camera FSM is updated before the striker batsman FSM. LateGameUpdate
        // keeps the same order.
        if (m_CameraFSM != null)
        {
            m_CameraFSM.GameUpdate(a_fDeltaTime);
        }

        if (SuperstarGameFSM.UserBatting.m_StrikerBatsmanFSM != null)
        {
            SuperstarGameFSM.UserBatting.m_StrikerBatsmanFSM.GameUpdate(a_fDeltaTime);
        }

    }

    public override void LateGameUpdate(float a_fDeltaTime)
    {
        base.LateGameUpdate(a_fDeltaTime);

        if (m_CameraFSM != null)
        {
            m_CameraFSM.LateGameUpdate(a_fDeltaTime);
        }

        if (SuperstarGameFSM.UserBatting.m_StrikerBatsmanFSM != null)
        {
            SuperstarGameFSM.UserBatting.m_StrikerBatsmanFSM.LateGameUpdate(a_fDeltaTime);
        }
    }

    public override void GameOnGUI()
    {
        base.GameOnGUI();
    }

    //	As audio state will not update.
    public void UpdateInternalState()
    {
        // InternalState has a private setter, so this is the public way back to ReadyToUpdate.
        m_eInternalState = StateInternalProgress.ReadyToUpdate;
    }

    public StateInternalProgress InternalState
    {
        get { return m_eInternalState; }
        private set { m_eInternalState = value; }
    }

    protected string LevelToLoad
    {
        get { return m_strLevelToLoad; }
        set { m_strLevelToLoad = value; }
    }

    #region ICameraFSMListener

    /// <summary>
    /// The game mode the cameras work for: the one the game FSM runs or is about to run.
    /// </summary>
    public CGame ArcadeGameListener
    {
        get { return SuperstarGameFSM.GetCurrentGameMode(); }
    }

    public virtual void OnCameraStateChanged(CCameraState a_prvState, CCameraState a_currentState)
    {

    }


    #endregion

    //--------------------------------------- NGUI Callbacks
    public virtual void OnEachStoreItemSelected(CCustmizeObject a_object)
    {
    }

    public virtual void onBuyButtonClick(CCustmizeObject a_object)
    {
    }

    public virtual void OnStoreItemSelected(CCustmizeObject.EStoreObjectType a_Type)
    {
    }

    public virtual void AddAllPagesToUIManagerList()
    {

    }

    public virtual void AddAllAdditivePagesToUIManagerList(CNguiPage.ENguiPageType a_nguiPageType)
    {
        // Only the listed page types are shown additively. Any other value does nothing, and
        // QuitGame also logs.
        switch (a_nguiPageType)
        {
            case CNguiPage.ENguiPageType.PauseMenu:
                GameUIManager.showAdditivePauseMenuPage();
                break;
            case CNguiPage.ENguiPageType.ErrorPopUp:
                GameUIManager.ShowAdditiveErrorPopupPage();
                break;
            case CNguiPage.ENguiPageType.BuyConfirmationScreen:
                GameUIManager.showAdditiveBuyConfirmationPage();
                break;
            case CNguiPage.ENguiPageType.NotEnoughMoneyScreen:
                GameUIManager.showAdditiveNotEnoughMoneyScreen();
                break;

            case CNguiPage.ENguiPageType.LoadingFeedback:
                GameUIManager.ShowAdditiveLoadingFeedbackPage();
                break;
            case CNguiPage.ENguiPageType.GenericLevelUp:
                GameUIManager.ShowAdditiveGenericLevelUPPage();
                break;

            case CNguiPage.ENguiPageType.TutorialScreen:
                GameUIManager.showAdditiveTutorialPage();
                break;
            case CNguiPage.ENguiPageType.InAppPurchase:
                GameUIManager.ShowInAppAdditivePurchasePage();
                break;
            case CNguiPage.ENguiPageType.QuitGame:
                CLog.Add("QUIT GAME : ");
                GameUIManager.showAdditiveQuitGamePage();
                break;
            case CNguiPage.ENguiPageType.LifeGrantChance:
                GameUIManager.ShowAdditiveLifeGrantChancePage();
                break;
            case CNguiPage.ENguiPageType.AddRivals:
                GameUIManager.showAdditiveAddRivalsPage();
                break;
            case CNguiPage.ENguiPageType.TutorialEndScreen:
                GameUIManager.ShowAdditiveTutorialEndPage();
                break;
            case CNguiPage.ENguiPageType.InAppLoader:
                GameUIManager.ShowAdditiveInAppLoaderPage();
                break;
            case CNguiPage.ENguiPageType.AddMob:
                GameUIManager.ShowAdditiveAdMobPage();
                break;
            case CNguiPage.ENguiPageType.SmsPaymentConfirmation:
                GameUIManager.ShowAdditiveSmsPaymentConfirmation();
                break;
            case CNguiPage.ENguiPageType.SmsSentConfirmation:
                GameUIManager.ShowAdditiveSmsSentConfirmation();
                break;
            case CNguiPage.ENguiPageType.SmsRedeem:
                GameUIManager.ShowAdditiveSmsRedeem();
                break;
            case CNguiPage.ENguiPageType.SmsHelpPage:
                GameUIManager.ShowAdditiveSmsHelpPage();
                break;
        }
    }

    //------------------------------------------- Download Callbacks
    public virtual void DownloadComplete(CDownloadManager.EDownloadingStates a_state)
    {
    }

    public virtual void AlreadyDownloadComplete(int a_iID)
    {
    }



    #region In APP
    private CInAppManager m_InAppManager;

    /// <summary>
    /// Lazy getter. The setter allows a different manager to replace the singleton lookup.
    /// </summary>
    public CInAppManager InAppManager
    {
        get
        {
            if (m_InAppManager == null)
            {
                m_InAppManager = CGameManager.GetInstance<CInAppManager>();
            }

            return m_InAppManager;
        }
        set
        {
            m_InAppManager = value;
        }
    }

    //Event call back when Billing setup is ok
    public virtual void billingSupportedEvent()
    {
        // Every billing callback in this region forwards its arguments unchanged. An override that
        // skips base keeps the event from the in-app manager.
        InAppManager.billingSupportedEvent();

    }


    public virtual void billingNotSupportedEvent(string error)
    {
        InAppManager.billingNotSupportedEvent(error);
    }

    public virtual void queryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> skus)
    {
        InAppManager.queryInventorySucceededEvent(purchases, skus);
    }

    public virtual void queryInventoryFailedEvent(string error)
    {

        InAppManager.queryInventoryFailedEvent(error);

    }

    public virtual void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        InAppManager.purchaseCompleteAwaitingVerificationEvent(purchaseData, signature);

    }

    public virtual void purchaseSucceededEvent(GooglePurchase purchase)
    {
        InAppManager.purchaseSucceededEvent(purchase);
    }


    public virtual void purchaseFailedEvent(string error)
    {

        InAppManager.purchaseFailedEvent(error);
    }

    public virtual void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        InAppManager.consumePurchaseSucceededEvent(purchase);
    }

    public virtual void consumePurchaseFailedEvent(string error)
    {


        InAppManager.consumePurchaseFailedEvent(error);

    }

    public virtual void ServerInAppResponseDataCallback(string a_userID, string a_productID, string a_TransactionID)
    {
        InAppManager.ServerInAppResponseDataCallback(a_userID, a_productID, a_TransactionID);

    }

    public virtual void GetCashCallBack()
    {
        InAppManager.GetCashCallBack();
    }

    public virtual void LoadInAppScene()
    {
        // The getter fetches the manager when the field is null, so this check only guards a null
        // lookup result.
        if (GameUIManager != null)
        {
            GameUIManager.LoadInAppScene();
        }
    }

    #endregion
    public virtual void StopAllSounds()
    {
    }

    public virtual void GetWorldPlayerStoreCallback(COpponentStoreData data)
    {

    }


    public virtual void FillUpdatedCoinsCashData()
    {
    }

}
