using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

/// <summary>
/// Game state 
/// - Base class for all game state
/// - For i.e. main menu state, menu state etc..
/// - Each state should only UPDATE one FSM - NOT including other FSMs
//  - Each state can use or update the managers
/// - RENDERING should be done in CGameStateManager
/// -- for generic implementation such as GL.Lines and DE Editor.
/// </summary>
public class CGameState : CSuperstarState
{
    /// <summary>
    /// Identifiers passed to the FSM's TransitionTo and AddTransition. Each state registers under
    /// one of these through Init(fsm, event).
    /// </summary>
    public enum StateEvents
    {
        None,					// None
        MainMenu,
        CharacterCustm,
        Arcade,					// Arcade mode
        NGUIGameEnd,
        Login,
        Objective,
        NGUIBuyConfirmation,
        NGUIChallengeLog,
        NGUIErrorPopup,
        NGUIFriendList,
        NGUIGenericLevelUp,
        NGUIGuestLogin,
        NGUIInGameHud,
        NGUILeaderBoard,
        NGUILevelUp,
        // DON'T PUT THIS BACK, USE ADDITIVE LOADING !!! 
        NGUILoading,
        NGUIMainMenu,
        NGUIMatchMaking,
        NGUIMode,
        NGUINetworkOnOff,
        NGUINotEnoughMoney,
        NGUIObjective,
        NGUIPauseMenu,
        NGUIScore,
        NGUISendChallenge,
        NGUISettings,
        NGUISinglePlayerResult,
        NGUISplash,
        NGUIStore,
        NGUITarget,
        NGUIWinLoose,
        NGUINewStore,
        NGUIDailyBonus,
        NGUITutorial,
        NGUIRecommendionEngineAd,
        NGUILoadout,
        NGUIProfileCard,
        Endless,
        LimitedBall,
        NGUISinglePlayerObjective,
        NGUICredits,
        NGUIFacebookScreen,
        NGUISplashLoaderState,
        NGUITermsConditionState,
        NGUITipScreenState,


    };

    /// <summary>
    /// The parent argument is not stored here. Set ParentState separately if RevertBackToParent is
    /// to work.
    /// </summary>
    public CGameState(ref CGameFSM a_fsm, CState a_ParentState)
    {
        SetFSM(a_fsm);
    }

    public CGameState(ref CGameFSM a_fsm)
    {
        SetFSM(a_fsm);
    }

    public CGameState()
    {
        // Empty constructor
    }

    public CGameUIManager m_GameUIManager;	//	BEWARE. We need this to be public for the SHOW hide button manager

    /// <summary>
    /// Lazily fetches the shared UI manager on first use, so states built with the empty
    /// constructor still get one.
    /// </summary>
    public CGameUIManager GameUIManager
    {
        get
        {
            if (m_GameUIManager == null)
            {
                m_GameUIManager = CGameManager.GetInstance<CGameUIManager>();
            }

            return m_GameUIManager;
        }
    }


    // All states obtain a reference to FSM (Finite State Machine) that own them
    private CGameFSM m_fsm;

    /// <summary>
    /// Asserts on null; the assignment still happens, so a null FSM makes later TransitionTo and
    /// OnEnter logging throw.
    /// </summary>
    public void SetFSM(CGameFSM a_fsm)
    {
        CUtility.NullAssert(a_fsm, "Null FSM");
        m_fsm = a_fsm;
    }

    public CGameFSM GetFSM()
    {
        return m_fsm;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        // m_fsm.ToString() throws if the state is entered before SetFSM or Init has run.
        CLog.Add("State OnEnter : " + m_stateEvent + " For FSM : " + m_fsm.ToString());
    }


    public override void OnExit()
    {
        base.OnExit();

        CLog.Add("State OnExit : " + m_stateEvent + " For FSM : " + m_fsm.ToString());
    }

    public void TransitionTo(StateEvents a_stateEvent)
    {
        m_fsm.TransitionTo(a_stateEvent);
    }

    public bool HasParent()
    {
        return m_parentState != null;
    }

    public void Init(CGameFSM a_fsm)
    {
        SetFSM(a_fsm);
        Init();
    }

    /// <summary>
    /// Sets the FSM and runs Init before registering, so the state is ready when the FSM first sees
    /// it.
    /// </summary>
    public void Init(CGameFSM a_fsm, StateEvents a_event)
    {
        Init(a_fsm);
        a_fsm.AddTransition(this, a_event);
    }

    //the return value might not be needed later on
    public CGameState RevertBackToParent()
    {
        // Without a parent this asserts and returns null with no transition taking place.
        CUtility.NullAssert(m_parentState, "null parent to revert for state: " + this.name);
        if (m_parentState != null)
        {
            m_fsm.TransitionTo(m_parentState.m_stateEvent);
        }

        return this.m_parentState;
    }

    public CGameState ParentState
    {
        get { return m_parentState; }
        set { m_parentState = value; }
    }

    //	MADE PUBLIC FOR THE EDITOR TO DISPLAY
    //	MIGHT BE BEST TO MOVE THIS TO PROTECTED AGAIN AFTER SETUP WITH THE EDITOR IS ALL GOOD
    [HideInInspector]
    public CGameState m_parentState = null;		//	Optional. Revert back to parent if anything happens.

    public StateEvents TransitionEvent
    {
        get { return m_stateEvent; }
        protected set { m_stateEvent = value; }
    }

    public StateEvents m_stateEvent = StateEvents.None;		//	ID

    /// <summary>
    /// Challenge log state of a challenge that was played out and cleared from the inbox.
    /// </summary>
    public const int CHALLENGE_COMPLETED = (int)CChallengesLog.EChallengeState.Clear;



    /// <summary>
    /// <para>Test Internet is Available or not.</para>
    /// </summary>
    public virtual void CheckInternetAvailability()
    {
        CGameFSM.GameFSM.CheckInternetAvailability();
    }


    /// <param name="a_isInternetAvailable">If set to <c>true</c> is internet available.</param>
    public virtual void IsInternetAvailableCallBack(bool a_isInternetAvailable)
    {
    }

    /// <summary>
    /// Base only logs. Overrides decide whether the press closes a popup, an overlay or the screen.
    /// </summary>
    public virtual void DeviceBackButtonPressed()
    {
        CLog.Add("Device Back Button Pressed for state : " + m_stateEvent.ToString());
    }


    /// <summary>
    /// Closes at most one overlay per call, checked in this fixed order; true means something was
    /// closed. The order decides which overlay the back button closes first when several are open.
    /// </summary>
    public bool CloseAdditiveScene()
    {
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NotEnoughMoneyScreen))
        {
            GameUIManager.HideNotEnoughMoneyPage();
            return true;
        }
        else if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SmsHelpPage))
        {
            GameUIManager.HideSmsHelpPage();
            return true;
        }
        else if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SmsRedeem))
        {
            GameUIManager.HideSmsRedeem();
            return true;
        }
        else if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SmsSentConfirmation))
        {
            GameUIManager.HideSmsSentConfirmation();
            return true;
        }
        else if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SmsPaymentConfirmation))
        {
            GameUIManager.HideSmsPaymentConfirmation();
            return true;
        }

        return false;
    }

    public virtual void OnRedeem()
    {
        GameUIManager.ShowSmsRedeem();
    }


    internal virtual void TransitionScreenDestroyed()
    {

    }

    /// <summary>
    /// Stores the chosen SMS product in static CGameData so that OnSmsPaymentConfirmation can read
    /// it after the confirmation page is shown.
    /// </summary>
    public virtual void OnSmsItemClicked(string a_productId, string a_inr, string a_diamondballs)
    {
        CLog.Add("productId : " + a_productId + " Cost: " + a_inr + " value : " + a_diamondballs);
        CGameData.s_SmsProductId = a_productId;
        CGameData.s_SmsCost = a_inr;
        CGameData.s_SmsValue = a_diamondballs;
        SetFlurryMappedEvents();
        GameUIManager.ShowSmsPaymentConfirmation();
    }

    /// <summary>
    /// Logs the intention-to-buy event keyed by the SMS cost. It is only sent on Android.
    /// </summary>
    private void SetFlurryMappedEvents()
    {
        string paramatername = "SMS_BILLING";
        string paramatervalue = CGameData.s_SmsCost;
        string flurryEventName = string.Empty;
        flurryEventName = CGameData.s_eFlurryEvent.SMS_INAPP_INTENTION_BUY_MAPPED.ToString();


        CLog.Add("FLURRY EVENT : " + flurryEventName + " : " + paramatername + " Item Name : " + paramatervalue);
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add(paramatername, paramatervalue);
        if (CPlatform.GetAndroidPlatform())
        {
            IXVANIAFlurryAnalyticsManager.SendMappedLogEvent(flurryEventName, parameters, true, false);
            parameters.Clear();
            parameters = null;
        }

    }


    public void OnSmsPaymentConfirmation()
    {
        int userId = SuperstarGameFSM.UserID;
        CLog.Add("OnSmsPaymentConfirmation Product id : " + CGameData.s_SmsProductId + " Cost inr : " + CGameData.s_SmsCost + " :: " + CGameData.s_SmsValue + " userId : " + userId);
        // A user id of 0 is replaced with 10000 before the request goes to the SMS billing server.
        if (SuperstarGameFSM.UserID == 0)
        {

            userId = 10000;
        }
        CSMSBillingManager.SendMessageToServer(userId.ToString(), CGameData.s_SmsProductId, CGameData.s_SmsCost, CGameData.s_SmsValue);
    }

}
