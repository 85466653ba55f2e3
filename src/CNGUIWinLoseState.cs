/*
 * Drives the result screen after a multiplayer challenge. OnEnter loads the result prefab, logs an
 * analytics event and moves the background music to the normal in-game track. Once the pages are
 * registered, AddAllPagesToUIManagerList shows the result page, hooks its callbacks to this state
 * and calls ABCallBackWinLoose, which works out coins and XP, fills the page and writes them to
 * the profile. Button handlers then go to the objective, main menu, store or loading screen. A
 * paid multiplier can add more coins and is retried automatically after an in-app purchase tops up
 * cash.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LORROTEC;

public class CNGUIWinLoseState : CNGUIPageState, INGUIGenericLevelUpStateCallBack, INGUIWinLoseStateCallBack
{
    GameObject m_winlooseScreen;

    /// <summary>
    /// This is set once the result page is filled; until then the device back button only handles
    /// an error popup.
    /// </summary>
    bool m_screenloaded = false;

    /// <summary>
    /// This is set when the player is sent to buy cash for the multiplier; FillUpdatedCoinsCashData
    /// consumes it to retry the purchase once.
    /// </summary>
    bool m_CanAutoPurchase = false;

    /// <summary>
    /// Holds the cash cost of the multiplier, copied from the FSM when the page is built.
    /// </summary>
    public int m_CashForBuyingMultiplier;

    CWinLoosePage m_ResultPage;


    public override void OnEnter()
    {
        base.OnEnter();
        // Both flags start false on each entry, so nothing from an earlier visit carries over.
        m_CanAutoPurchase = false;
        m_screenloaded = false;
        CreatePrefab(ENGUIPHScreen.NGUIPHWinLoose);
        CLog.Add("CNGUIWinLoseState :: OnEnter");
        if (SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Claim)
        {
            // Claim challenges log a different result event from other challenges.
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTIPLAYER_CLAIM_RESULT.ToString(), true);
        }
        else
        {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTIPLAYER_RESULT.ToString(), true);
        }

        //Transition the music from Menu/Intense to normal
        float desiredVolume = 1.0f;
        // With sound off the crossfade still runs, but toward volume 0.
        if (!SoundManager.m_PlaySound)
            desiredVolume = 0.0f;

        // Only menu and intense music are faded; any other state keeps its track, and the state is
        // marked normal either way.
        switch (SoundManager.m_BgSoundState)
        {
            case CGameSoundManager.eBgSoundState.Menu:
                SoundManager.CrossfadeSounds(SoundType.main_menu_music, SoundType.ingame_music_normal, desiredVolume, 2.0f);
                break;

            case CGameSoundManager.eBgSoundState.Ingame_Intense:
                SoundManager.CrossfadeSounds(SoundType.ingame_music_intense, SoundType.ingame_music_normal, desiredVolume, 2.0f);
                break;
        }
        SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Ingame_Normal;

        // Sets the download state to WinLooseItem, the one case DownloadComplete acts on.
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.WinLooseItem;

    }


    public override void GetWorldPlayerStoreCallback(COpponentStoreData data)
    {
        base.GetWorldPlayerStoreCallback(data);

        CLog.Add("Get World Player Store Callbacks");
        SuperstarGameFSM.ShowOpponentPlayer();
    }

    public override void OnExit()
    {
        CLog.Add("win loose state destroyed");
        m_CanAutoPurchase = false;
        DestroyPrefab();
        m_screenloaded = false;
        // Cancels any pending FSM request and removes the opponent model before the base exit.
        SuperstarGameFSM.CancelRquest();
        GameUIManager.DestroyOpponenet3DModel();
        
        base.OnExit();
    }

    public override void OnLevelWasLoaded(int a_iLevel)
    {
        base.OnLevelWasLoaded(a_iLevel);
    }

    public override void checkForOpponentEquipItem(COpponentStoreData a_opponentStoreData)
    {
        base.checkForOpponentEquipItem(a_opponentStoreData);

        CLog.Add(">>>>>>>>>>>>>>>>>>>>>>>>>> Inside WinLoseState :: checkForOpponentEquipItem" + a_opponentStoreData.m_OpponentID);
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.WinLooseItem;
        StoreManager.Store.setOppentCharacterToDownload(a_opponentStoreData);
    }

    public override void DownloadComplete(CDownloadManager.EDownloadingStates a_state)
    {
        base.DownloadComplete(a_state);

        // Only WinLooseItem is handled; other download states get just the base handling.
        switch (a_state)
        {
            case CDownloadManager.EDownloadingStates.WinLooseItem:
                GameUIManager.ActivateCharacter(true);
                // Places the batsman at a fixed position with 0.45 scale, the same placement
                // ABCallBackWinLoose uses.
                GameUIManager.GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.82f, 1f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));
                
                GameUIManager.DownloadCompleteShowOpponentPlayer(a_state);           
                break;

        }
    }

    public override void AddAllPagesToUIManagerList()
    {
        base.AddAllPagesToUIManagerList();

        if (GameUIManager != null)
        {
            m_CanAutoPurchase = false;
            CLog.Add("win loose state madeeeee");

            ShowWinLosePage();
            // This is copied before ABCallBackWinLoose runs, because that method passes it to the
            // page.
            m_CashForBuyingMultiplier = SuperstarGameFSM.m_CashForBuyingMultiplier;
            m_ResultPage = (CWinLoosePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.WinLoose);
            // The page's button callbacks reach this state through this field.
            m_ResultPage.m_INGUIWinLoseStateCallBack = this;
            ABCallBackWinLoose();
            m_screenloaded = true;


        }
    }


    public void ABCallBackWinLoose()
    {
        CLog.Add("**************************** inside ABCallBackWinLoose");
        CWinLoosePage l_page = (CWinLoosePage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.WinLoose);

        int l_coinsGranted = 0;
        int l_XPGranted = 0;
        int l_scoreScored = 0;
        int l_OppTargetScore = 0;
        string l_resultText = string.Empty;
        bool l_SlotUnlocked = false;

        CGame.MatchStatus l_currentStatus = SuperstarGameFSM.GetCurrentGameMode().m_MatchStatus;
        List<CChallengeLogData> l_logList = SuperstarGameFSM.GetChallengeLogList();
        // The log entry at CurrentChallengeRecordIndex supplies the opponent's target score shown
        // on the page.
        CChallengeLogData l_Log = l_logList[SuperstarGameFSM.CurrentChallengeRecordIndex];
        CXPPoints lStats = SuperstarGameFSM.XPObject.GetCurrentLevelGrantStats();

        l_scoreScored = CGameData.s_iTotalScore;
        l_OppTargetScore = l_Log.iOppTarget;

        int l_cashForBuyingMultiplier = 0;

        CUserData l_udata = SuperstarGameFSM.GetUserData();

        // A status other than Win, Lose or Tie leaves zero coins and XP and an empty result text,
        // and no counter is incremented.
        switch (l_currentStatus)
        {
            case CGame.MatchStatus.Win:
                // Coins are (int)(base + modifier × score × permanent) + session coins, then
                // multiplied by the permanent value again further down. For example, base 100,
                // modifier 0.5, score 40, permanent 2 and session 10 give 140 + 10 = 150, then
                // 300.
                l_coinsGranted = (int)(lStats.m_iWinCoins + SuperstarGameFSM.m_MPCoinsScoreModifier * CGameData.s_iTotalScore * CGameData.m_iPermentModifierValue) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
                // The multiplier basis leaves out the score part and the permanent modifier.
                l_cashForBuyingMultiplier = lStats.m_iWinCoins + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
                // The score-based XP is truncated to int after multiplying by the XP multiplier.
                l_XPGranted = lStats.m_iWinXP + (int)(SuperstarGameFSM.m_MPXPScoreMultipler * CGameData.s_iTotalScore);
                l_resultText = "youwin_text";
                l_SlotUnlocked = false;
                l_udata.Wins++;
                break;
            case CGame.MatchStatus.Lose:
                l_coinsGranted = (int)(lStats.m_iLoseCoins + SuperstarGameFSM.m_MPCoinsScoreModifier * CGameData.s_iTotalScore * CGameData.m_iPermentModifierValue) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
                l_cashForBuyingMultiplier = lStats.m_iLoseCoins + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
                l_XPGranted = lStats.m_iLoseXP + (int)(SuperstarGameFSM.m_MPXPScoreMultipler * CGameData.s_iTotalScore);
                l_resultText = "youlose_text";
                l_SlotUnlocked = false;
                l_udata.Losses++;
                break;
            case CGame.MatchStatus.Tie:
                l_coinsGranted = (int)(lStats.m_iTieCoins + SuperstarGameFSM.m_MPCoinsScoreModifier * CGameData.s_iTotalScore * CGameData.m_iPermentModifierValue) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;

                l_cashForBuyingMultiplier = lStats.m_iTieCoins + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
                l_XPGranted = lStats.m_iTieXP + (int)(SuperstarGameFSM.m_MPXPScoreMultipler * CGameData.s_iTotalScore);
                l_resultText = "matchtie_text";
                l_SlotUnlocked = false;
                l_udata.Draws++;
                break;
        }

        CLog.Add("CGameData.s_iTotalScore : " + CGameData.s_iTotalScore);
        // This is score-only cash, floored at zero. It is passed to the page for display and not
        // added to the profile in this method.
        int l_cashGranted = (int)(SuperstarGameFSM.m_MPCoinsScoreModifier * CGameData.s_iTotalScore);

        if (l_cashGranted < 0)
        {
            l_cashGranted = 0;
        }


        // The list is read by index: 0 is the bar percentage, 1 the number of lines and 2 the
        // positive energy.
        List<int> l_xpDivision = GameUIManager.GetPercentageOfBarOnXp(l_XPGranted);
        float l_fNoOfLines = l_xpDivision[1];
        float l_fPercentageOfBar = l_xpDivision[0];
        float l_PositiveEnergy = l_xpDivision[2];

        // Twice the game mode's coin multiplier, the same factor OnCoinMultiplayerClicked applies.
        int l_powerUpMultiplayer = SuperstarGameFSM.GetCurrentGameMode().GetValueOfCoinMultiplier() * 2;

        int l_PermentBonusMultipler = CGameData.m_iPermentModifierValue;

        l_coinsGranted *= CGameData.m_iPermentModifierValue;

        l_page.ShowWinLoose(l_coinsGranted, l_XPGranted, l_scoreScored, l_OppTargetScore, l_resultText, l_SlotUnlocked, l_fPercentageOfBar, l_fNoOfLines, l_PositiveEnergy, l_PermentBonusMultipler, l_powerUpMultiplayer, l_cashForBuyingMultiplier, l_cashGranted, m_CashForBuyingMultiplier);
        GameUIManager.GetCurrentBatsmanGameObject(new Vector3(-1.07f, -0.82f, 1f), new Quaternion(0, 180, 0, 0), new Vector3(0.45f, 0.45f, 0.45f));

        // Coins go in the first argument and XP in the third; the win, loss and draw counters were
        // already bumped on the user data above.
        SuperstarGameFSM.UpdateProfileData(l_coinsGranted, 0, l_XPGranted, 0, false);

        if (SuperstarGameFSM.m_currentChallengeMode == CGameFSM.CurrentChallengeMode.Claim)
        {
            GameUIManager.HideChallengeInbox();
        }
        SuperstarGameFSM.GetCurrentGameMode().EndMatchDataAnalytics(l_coinsGranted, l_XPGranted);
    }

    public void ShowWinLosePage()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        GameUIManager.ShowNGUIPageByType(CNguiPage.ENguiPageType.WinLoose);
    }

    public void AddStadium()
    {
        // Loads the equipped stadium's asset bundle and instantiates its main asset; the instance
        // is not stored by this state.
        CCustmizeObject obj = m_StoreManager.m_Store.GetObjectByID(m_StoreManager.m_Store.EquipStadiumID);
        String name = DownloadManager.GetPathForAssetBundle(obj.m_strAssetBundle, obj.m_version);

        AssetBundle bundle = DownloadManager.getAssetBundle(name, obj.m_version);
        if (null != bundle)
        {
            GameObject l_asset = (GameObject)bundle.mainAsset;
            GameObject go = GameObject.Instantiate(l_asset) as GameObject;
        }
        else
        {
            CLog.Warn("Stadium Bundle is NULL");
        }

    }

    #region INGUIWinLoseStateCallBack Members

    public void OnReChallengeButtonClicked()
    {
        SoundManager.PlayDefaultMenuButtonSound();
       IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTIPLAYER_RE_CHALLENGE.ToString(), true);
        // The target score is set to 1 and the mode switched to Create before the opponent is
        // requested again and the state moves to the objective.
        CGameData.s_iTargetScore = 1;
        HideWinLosePage();
      

        ////MultiPlayer
        SuperstarGameFSM.m_currentChallengeMode = CGameFSM.CurrentChallengeMode.Create;
        GameUIManager.ActivateCharacter(true);
        SuperstarGameFSM.GetWorldPlayer(SuperstarGameFSM.GetOpponentData().iID);  
        
        TransitionTo(CGameState.StateEvents.NGUIObjective);
    }

    public void HideWinLosePage()
    {
        // Clearing the auto-purchase flag means cash that arrives after the page is hidden won't
        // trigger the multiplier.
        m_CanAutoPurchase = false;
        GameUIManager.ActivateCharacter(false);
        GameUIManager.HideNGUIPageByType(CNguiPage.ENguiPageType.WinLoose);
    }

    public void OnWinLooseContinueButtonClicked()
    {
        SoundManager.CloseCancelButtonSound();
        HideWinLosePage();
        GameUIManager.DestroyOpponenet3DModel();
        GameUIManager.ReturnToMainMenu();

    }

    public void OnWinLooseQuitButtonClicked()
    {
        SoundManager.CloseCancelButtonSound();
        HideWinLosePage();
        GameUIManager.DestroyOpponenet3DModel();
        //Add to sync queue
		
		GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.HHWinLoseSync);
        
		TransitionTo(CGameState.StateEvents.NGUILoading);
      
        SuperstarGameFSM.OfflineSyncData();
    }

    #endregion

    public override void DeviceBackButtonPressed()
    {
        base.DeviceBackButtonPressed();
        CLog.Add("DeviceBackButtonPressed from winloose...");
        // An error popup is handled even before the screen has loaded. After that, the checks run
        // in order and the first open overlay takes the press.
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp))
        {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }
        if (!m_screenloaded)
            return;
        bool hasClosedAdditiveScene = CloseAdditiveScene();
        if (hasClosedAdditiveScene)
            return;

        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen))
            return;
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.AddRivals))
        {
            GameUIManager.HideAddRivalsPage();
            return;
        }
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader))
            return;
        if (GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase))
        {
            GameUIManager.HideInAppPurchasePage();
            return;
        }
        // The flag is cleared before quitting, so further back presses return early instead of
        // quitting again.
        m_screenloaded = false;
        OnWinLooseQuitButtonClicked();
    }



    #region INGUIGenericLevelUpStateCallBack Members

    public void OnOkButtonClicked()
    {
        GameUIManager.GenericLevelUpOkButtonClicked();
    }

    public void SetOpponentData()
    {
        GameUIManager.SetOpponentData();
        GameUIManager.OpenMainMenuForContinue();
    }

    #endregion

    public void OnCoinMultiplayerClicked()
    {
        CUserData l_udata = SuperstarGameFSM.GetUserData();
        CLog.Warn(">>>>>>>>>>>>>>>>RESULT_MULTIPLIER : " + l_udata.Cash + " : " + m_CashForBuyingMultiplier);
        // The cost is checked against cash. When cash is short, the purchase page opens and
        // FillUpdatedCoinsCashData retries after cash updates.
        if (l_udata.Cash >= m_CashForBuyingMultiplier)
        {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_MULTIPLIER.ToString(), true);
            //Double the cash and take out CashForBuyingMultiplier from cash
            int l_powerUpMultiplayer = SuperstarGameFSM.GetCurrentGameMode().GetValueOfCoinMultiplier() * 2;
            int l_score = CGameData.s_iTotalScore;
            // Example: score 40, modifier 0.5 and session 10 give 30, and permanent 2 makes 60. A
            // coin multiplier of 1 gives a factor of 2, so 120 is added and the page shows 180.
            int l_cashGranted = (int)(l_score * SuperstarGameFSM.m_MPCoinsScoreModifier) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
            if (l_cashGranted < 0)
            {
                l_cashGranted = 0;
            }
            l_cashGranted *= CGameData.m_iPermentModifierValue;
            int l_cashToAdd = l_cashGranted * l_powerUpMultiplayer;
            // These are two separate updates: the cost is taken through the second argument, then
            // the bonus is added through the first.
            SuperstarGameFSM.UpdateProfileData(0, -m_CashForBuyingMultiplier, 0, 0, false);
            SuperstarGameFSM.UpdateProfileData(l_cashToAdd, 0, 0, 0, false);
            m_ResultPage.AddMultiplierCoins(l_cashGranted + l_cashToAdd);
        }
        else
        {
            OnAddCashButtonClicked();
        }
    }

    public void OnAddCashButtonClicked()
    {
        m_CanAutoPurchase = true;
        GameUIManager.ShowInAppPurchasePage();
        CLog.Add("Adding Cash");
    }

    public void OnAddRivalClicked()
    {
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_ADD_FRIEND.ToString(), true);
        GameUIManager.ShowAddRivalsPage();
    }

    public void PostProcessingOpponentCharacter()
    {
        DownloadManager.DownloadState = CDownloadManager.EDownloadingStates.WinLooseItem;
    }

    public void OnStoreButtonClicked()
    {
        SoundManager.PlayDefaultMenuButtonSound();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_STORE.ToString(), true);
        HideWinLosePage();
        GameUIManager.DestroyOpponenet3DModel();
        
		// Follows the same order as the quit path: loading page type, transition, then the store
		// items download.
		GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.StoreSync);
        
		TransitionTo(CGameState.StateEvents.NGUILoading);

        //Download all Items here
        GameUIManager.DownloadStoreItems();
    }

    public override void FillUpdatedCoinsCashData()
    {
        base.FillUpdatedCoinsCashData();
        CUserData l_udata = SuperstarGameFSM.GetUserData();
        CLog.Add("FillUpdatedCoinsCashData in win loose page: " + l_udata.Cash + " :: " + l_udata.Coins);
        // The flag is cleared before calling OnCoinMultiplayerClicked, so one cash update triggers
        // at most one purchase attempt.
        if (l_udata.Cash >= m_CashForBuyingMultiplier && m_CanAutoPurchase)
        {
            CLog.Add("Auto purchase should begin");
            m_CanAutoPurchase = false;
            OnCoinMultiplayerClicked();
        }
        else
        {
            CLog.Add("USer still dont have enough cash : " + l_udata.Cash);
        }

    }



}
