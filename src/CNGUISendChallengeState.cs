/*
 * Drives the post-match send-challenge screen. Entering creates the page handler prefab and
 * crossfades the background music to normal in-game music. AddAllPagesToUIManagerList then shows
 * the page and wires this state as its callback. ABCallBackSendChallenge then credits the match's
 * cash and XP and feeds the totals to the page. From there the player can send the challenge,
 * quit, buy a coin multiplier, add rivals or go to the store. When cash is short,
 * OnAddCashButtonClicked arms m_CanAutoPurchase so FillUpdatedCoinsCashData retries the multiplier
 * purchase once the balance covers it, while m_screenloaded keeps the device back button inert
 * until the page is wired.
 */
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CNGUISendChallengeState : CNGUIPageState, INGUIGenericLevelUpStateCallBack, INGUISendChallengeStateCallBack
{
    GameObject m_sendchallengeScreen;

    /// <summary>
    /// Cost of the coin multiplier, copied from the game FSM when the page is set up and compared
    /// against the user's cash before buying.
    /// </summary>
    public int m_CashForBuyingMultiplier;
    /// <summary>
    /// Set once the page is wired; cleared on entry, on exit and by the back press that quits.
    /// </summary>
    bool m_screenloaded;
    /// <summary>
    /// Armed by OnAddCashButtonClicked; cleared on entry, exit, page setup, send, quit and when the
    /// auto purchase fires.
    /// </summary>
    bool m_CanAutoPurchase;

    public CNGUISendChallengeState()
    {

    }

    public override void OnEnter()
    {
        m_screenloaded = false;
        m_CanAutoPurchase = false;
        base.OnEnter();
        CreatePrefab(CNGUIPageState.ENGUIPHScreen.NGUIPHSendChallenge);
        // Target volume for the crossfade: 1 with sound on, 0 with sound off, so the music state
        // still switches while muted.
        float sound = 1.0f;
        if (!SoundManager.m_PlaySound)
        {
            sound = 0.0f;
        }
        // Crossfades from whichever background track is playing; if normal in-game music is
        // already on, nothing changes.
        switch (SoundManager.m_BgSoundState)
        {
            case CGameSoundManager.eBgSoundState.Menu:
                SoundManager.CrossfadeSounds(SoundType.main_menu_music, SoundType.ingame_music_normal, sound, 2.0f);
                break;
            case CGameSoundManager.eBgSoundState.Ingame_Intense:
                SoundManager.CrossfadeSounds(SoundType.ingame_music_intense, SoundType.ingame_music_normal, sound, 2.0f);
                break;
            case CGameSoundManager.eBgSoundState.Ingame_Normal:
                break;
        }
        // Recorded afterwards so later screens see normal in-game music as the current track.
        SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Ingame_Normal;
    }

    public override void OnLevelWasLoaded(int a_iLevel)
    {
        base.OnLevelWasLoaded(a_iLevel);
    }

	public override void GetWorldPlayerStoreCallback(COpponentStoreData data)
	{
		base.GetWorldPlayerStoreCallback(data);
		SuperstarGameFSM.ShowOpponentPlayer();
	}

    public override void checkForOpponentEquipItem(COpponentStoreData data)
    {
        base.checkForOpponentEquipItem(data);
        // DownloadComplete here acts only on SendChallenge, so the state is set before the
        // opponent character download is queued.
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.SendChallenge;
        StoreManager.Store.setOppentCharacterToDownload(data);
    }

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state)
    {
        base.DownloadComplete(a_state);
        switch(a_state)
        {
            case CDownloadManager.EDownloadingStates.SendChallenge:
                GameUIManager.DownloadCompleteShowOpponentPlayer(a_state);
                break;
        }
        
    }

    public override void OnExit()
    {
        m_CanAutoPurchase = false;
        DestroyPrefab();
        m_screenloaded = false;
        SuperstarGameFSM.CancelRquest();
        GameUIManager.DestroyOpponenet3DModel();
        base.OnExit();
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();

        if ((GameUIManager != null))
        {
            m_CanAutoPurchase = false;
            ShowSendChallengePage();
            // Copied before ABCallBackSendChallenge runs, which passes it to the page.
            m_CashForBuyingMultiplier = SuperstarGameFSM.m_CashForBuyingMultiplier;
            CSendChallengePage m_CSendChallengePageRef = (CSendChallengePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SendChallenge);
            m_CSendChallengePageRef.m_INGUISendChallengeStateCallBack = this;

            ABCallBackSendChallenge();
            // Set last so back presses are ignored until the page exists and its totals are shown.
            m_screenloaded = true;
        }
    }

    public void ShowSendChallengePage()
    {
        CGameSoundManager gameSoundManager = CGameSoundManager.GetSoundManagerInstance();
        gameSoundManager.PlaySound(SoundType.pop_up_window);
        GameUIManager.ShowNGUIPageByType(CNguiPage.ENguiPageType.SendChallenge);
    }

    public void ABCallBackSendChallenge()
    {
		// XP granted scales the session total score by the FSM's XP multiplier, truncated to int;
		// a multiplier of 0.1 on 300 points gives 30.
		int m_ChallengeGranted = (int)(SuperstarGameFSM.m_MPXPScoreMultipler * CGameData.s_iTotalScore); ;
		// Cash is the truncated coin score plus coins earned extra in the session, then multiplied
		// by the permanent modifier: 0.5 on 300 points gives 150, plus 20 extra is 170, and a
		// permanent modifier of 2 makes 340.
		int cashGained = ((int)((SuperstarGameFSM.m_MPCoinsScoreModifier * CGameData.s_iTotalScore))) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
		cashGained *= CGameData.m_iPermentModifierValue;
		// Credits the cash and XP to the profile before the page shows them.
		SuperstarGameFSM.UpdateProfileData(cashGained, 0, m_ChallengeGranted, 0 , false);
        
        // The helper's three values are used, in order, as two bar percentages and an XP-complete
        // value.
        List<int> XpData = GameUIManager.GetPercentageOfBarOnXp(m_ChallengeGranted);
        float m_Percentage0 = XpData[0];
        float m_Percentage1 = XpData[1];
        float m_xpcomplete= XpData[2];
      
        // The multiplier shown is twice the game mode's coin multiplier value, the same formula
        // used when buying it.
        int m_CoinMultiplierCash = SuperstarGameFSM.GetCurrentGameMode().GetValueOfCoinMultiplier() * 2;
		
		int m_FenvaRioPermanentModifier = CGameData.m_iPermentModifierValue;
		
		// Score-only coins, without the session extras or permanent modifier, clamped at 0 for
		// display.
		int currentCash = (int)(SuperstarGameFSM.m_MPCoinsScoreModifier * CGameData.s_iTotalScore);
		if (currentCash < 0)
			currentCash = 0;
        CSendChallengePage m_CSendChallengePageRef = (CSendChallengePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SendChallenge);

        if (m_CSendChallengePageRef == null)
        {
            CLog.Add("SendChallengePageRef is NULL");
        }
        else
        {
			m_CSendChallengePageRef.ShowChallenge(cashGained, m_ChallengeGranted, m_Percentage0, m_Percentage1, m_xpcomplete, m_FenvaRioPermanentModifier , m_CoinMultiplierCash , SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession , currentCash , m_CashForBuyingMultiplier);
        }

        // Moves the common background to the depth the UI manager keeps for it.
        CNguiPage commonBgScreen = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.CommonBackground);
        if (commonBgScreen != null)
        {
            commonBgScreen.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, GameUIManager.m_CommonBgDepth);
        }

        // Reports the same cash and XP amounts credited above.
        SuperstarGameFSM.GetCurrentGameMode().EndMatchDataAnalytics(cashGained, m_ChallengeGranted);
    }
	
	/// <summary>
	/// Looks up the equipped stadium in the store, fetches its asset bundle by path and version,
	/// and instantiates the bundle's main asset; a missing bundle only logs a warning.
	/// </summary>
	public void AddStadium()
	{
		CCustmizeObject m_CreditGenericModel;
		m_CreditGenericModel = m_StoreManager.m_Store.GetObjectByID(m_StoreManager.m_Store.EquipStadiumID);
		string m_filePathGenericModel = DownloadManager.GetPathForAssetBundle(m_CreditGenericModel.m_strAssetBundle, m_CreditGenericModel.m_version);
		AssetBundle bundle = DownloadManager.getAssetBundle(m_filePathGenericModel, m_CreditGenericModel.m_version);
		
		if(bundle != null)
		{
			 GameObject stadiumObject = (GameObject)bundle.mainAsset;
			 GameObject.Instantiate(stadiumObject);
		}
		else
		{
			CLog.Warn("Stadium Bundle is NULL");
		}
	}

    public void OnSendChallengeButtonClicked()
    {
        m_CanAutoPurchase = false;
        // Sending grants the set-challenge XP on top of the match XP credited when the page was
        // set up.
        int XpGranted = SuperstarGameFSM.XPObject.GetSetChallengeXP();
        SuperstarGameFSM.UpdateProfileData(0, 0, XpGranted, 0, false);
        // Records where the exit happened before the UI manager handles the send.
        CGameData.AdMobExitStatus = CGameData.eAdMobExitStatus.SendChallengeScreenSendBtn;
        GameUIManager.OnSendChallengeButtonClicked();
    }

    public void OnChallengeQuitButtonClicked()
    {
        m_CanAutoPurchase = false;
        GameUIManager.OnChallengeQuitButtonClicked();
    }

    public void OnOkButtonClicked()
    {
        GameUIManager.GenericLevelUpOkButtonClicked();
    }

    public void OnCoinMultiplayerClicked()
    {
        CUserData userData = SuperstarGameFSM.GetUserData();
        CLog.Add("UserData : " + userData.Cash + " -- : " + m_CashForBuyingMultiplier);
        // Buying needs cash at least equal to the cost; otherwise the flow goes to the in-app
        // purchase page.
        if (userData.Cash >= m_CashForBuyingMultiplier)
        {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_MULTIPLIER.ToString(), true, false);
            int m_CoinMultiplierCash = SuperstarGameFSM.GetCurrentGameMode().GetValueOfCoinMultiplier() * 2;

            int m_totalScore = CGameData.s_iTotalScore;
            // Same formula as ABCallBackSendChallenge but clamped at 0 before the permanent
            // modifier: 300 points at 0.5 plus 20 extra is 170, times 2 is 340.
            int m_CashProfitIfNoQuitPressed = ((int)((m_totalScore) * SuperstarGameFSM.m_MPCoinsScoreModifier)) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
            if (m_CashProfitIfNoQuitPressed < 0)
                m_CashProfitIfNoQuitPressed = 0;
			
			m_CashProfitIfNoQuitPressed *= CGameData.m_iPermentModifierValue;
			
			// With a coin multiplier value of 1 the factor is 2, so 340 becomes 680.
			int m_CashProfitIfMultiplierPressed = m_CashProfitIfNoQuitPressed * m_CoinMultiplierCash;
            // The cost goes through the second argument and the multiplied profit through the
            // first, as two separate updates.
            SuperstarGameFSM.UpdateProfileData(0, -m_CashForBuyingMultiplier, 0, 0, false);
			SuperstarGameFSM.UpdateProfileData(m_CashProfitIfMultiplierPressed, 0, 0, 0, false);

            CSendChallengePage m_CSendChallengePageRef = (CSendChallengePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SendChallenge);

            // The page adds base plus multiplied profit, 340 + 680 = 1020 in the example, while
            // only the multiplied part is credited here.
            int coinToBeAdded =(m_CashProfitIfNoQuitPressed + m_CashProfitIfMultiplierPressed);
            m_CSendChallengePageRef.AddCoins(coinToBeAdded);

            
        }
        else
        {
            OnAddCashButtonClicked();
        }
    }

    public void OnAddCashButtonClicked()
    {
        // Arms the auto purchase so a later cash refresh that covers the cost buys the multiplier
        // without another click.
        m_CanAutoPurchase = true;
        GameUIManager.ShowInAppPurchasePage();
        CLog.Add("Adding Cash");
    }

    public void OnAddRivalClicked()
    {
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_ADD_FRIEND.ToString(), true, false);
        GameUIManager.ShowAddRivalsPage();
    }

	public override void DeviceBackButtonPressed(){
		base.DeviceBackButtonPressed ();
		CNguiPage errorPopUpRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp);
		if (errorPopUpRef != null) {
			SuperstarGameFSM.ErrorPopupOk ();
			return;
		}

        // Ignores back until AddAllPagesToUIManagerList has finished setting up the page.
        if (m_screenloaded == false)
        {
            return;
        }

        bool isAdditiveSceneClose = CloseAdditiveScene();
        if (isAdditiveSceneClose == true)
            return;

		// Open tip, not-enough-money, loading and in-app loader pages swallow the press;
		// add-rivals and in-app purchase pages are hidden instead; only with none of them open
		// does back quit.
		CNguiPage TipsScreenPopUpRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen);
		if (TipsScreenPopUpRef != null)
			return;
		
		
		CNguiPage m_AddRivalPageRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddRivals);
		if (m_AddRivalPageRef != null) {
			GameUIManager.HideAddRivalsPage ();
			return;
		}

		CNguiPage m_NotEnoughMoneyScreenRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NotEnoughMoneyScreen);
		if (m_NotEnoughMoneyScreenRef != null) {
			return;	
		}

		CNguiPage m_UILoadingPageRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.Loading);
		if (m_UILoadingPageRef != null) {
			return;	
		}

		CNguiPage m_UIInAppLoaderRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader);
		if (m_UIInAppLoaderRef != null) {
			return;	
		}

		CNguiPage m_UIInAppPurchaseRef = GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase);
		if (m_UIInAppPurchaseRef != null) {
			GameUIManager.HideInAppPurchasePage();
			return;	
		}

        // Cleared before quitting so further back presses are ignored while the quit runs.
        m_screenloaded = false;
        OnChallengeQuitButtonClicked();
	}

    public void OnStoreButtonClicked()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        GameUIManager.HideSendChallengePage();
        GameUIManager.DestroyOpponenet3DModel();
        GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.StoreSync);
        TransitionTo(CGameState.StateEvents.NGUILoading);
        GameUIManager.DownloadStoreItems();
    }

    public override void FillUpdatedCoinsCashData()
    {
        base.FillUpdatedCoinsCashData();
        CUserData m_inAppCurrentData = SuperstarGameFSM.GetUserData();
        CLog.Add("FillUpdatedCoinsCashData in send challenge: " + m_inAppCurrentData.Cash + " :: " + m_inAppCurrentData.Coins);
        // Fires only when armed by OnAddCashButtonClicked and the refreshed cash covers the cost.
        if (m_inAppCurrentData.Cash >= m_CashForBuyingMultiplier && (m_CanAutoPurchase == true))
        {
            CLog.Add("Auto purchase should begin");
            // Disarmed before the purchase so the next cash refresh cannot buy the multiplier a
            // second time.
            m_CanAutoPurchase = false;
            OnCoinMultiplayerClicked();
        }
        else
        {
            CLog.Add("USer still dont have enough cash : " + m_inAppCurrentData.Cash);
        }
    }
}
