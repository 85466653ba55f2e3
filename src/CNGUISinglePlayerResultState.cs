/*
 * Runs the single-player result screen after a match. On entry it builds the result prefab and
 * moves background music to the normal in-game track. Once pages are registered, it shows the
 * result page, logs an arcade or endless analytics event, and computes score, XP, coins and high
 * score for the page and the profile. Buttons lead to a sync through the loading state, the tip
 * screen before a replay, the store, or a paid coin multiplier. m_CanAutoPurchase links the
 * add-cash path to FillUpdatedCoinsCashData, and m_screenloaded gates the device back key.
 */
using UnityEngine;
using System.Collections.Generic;

public class CNGUISinglePlayerResultState : CNGUIPageState, INGUISinglePlayerResultPageCallBack {

    GameObject m_singleplayerresultScreen;
    /// <summary>
    /// Cash price of the coin multiplier, copied from SuperstarGameFSM when pages are added; both
    /// the multiplier button and FillUpdatedCoinsCashData compare the user's cash against it.
    /// </summary>
    public int m_CashForBuyingMultiplier;
    /// <summary>
    /// Becomes true only after the result page has been populated; DeviceBackButtonPressed ignores
    /// presses while it is false, and clears it before running OK.
    /// </summary>
    bool m_screenloaded = false;
    /// <summary>
    /// Set by OnAddCashButtonClicked and cleared on entry, exit, page hide and when the auto
    /// purchase fires, so one cash update triggers at most one multiplier purchase.
    /// </summary>
    bool m_CanAutoPurchase = false;
    public CMatchState m_MatchState;
    /// <summary>
    /// Result page taken from the active page list; used to fill in results and later to add
    /// multiplier coins.
    /// </summary>
    SinglePlayerResultPage m_ResultPage;

    public CNGUISinglePlayerResultState():base(){
    }

    public override void OnEnter() {
        base.OnEnter();
        m_CanAutoPurchase = false;
        m_screenloaded = false;

        LORROTEC.CLog.Add("Show Single Player Result screen");
        CreatePrefab(ENGUIPHScreen.NGUIPHSinglePlayerResultPane);

        // a is 1 when sound is on and 0 when muted, and is passed to each crossfade below.
        float a = 1.0f;
        if(!SoundManager.m_PlaySound) {
            a = 0.0f;
        }

        // Menu music or intense in-game music is crossfaded to the normal in-game track; when the
        // normal track is already the state, nothing is played.
        switch(SoundManager.m_BgSoundState) {
            case CGameSoundManager.eBgSoundState.Menu: {
                    SoundManager.CrossfadeSounds(SoundType.main_menu_music, SoundType.ingame_music_normal, a, 2.0f);
                }
                break;
            case CGameSoundManager.eBgSoundState.Ingame_Intense: {
                    SoundManager.CrossfadeSounds(SoundType.ingame_music_intense, SoundType.ingame_music_normal, a, 2.0f);
                }
                break;
            case CGameSoundManager.eBgSoundState.Ingame_Normal: {
                }
                break;
        }

        // Recorded after the switch, whichever case ran, so the normal in-game track is the
        // current background state from here on.
        SoundManager.m_BgSoundState = CGameSoundManager.eBgSoundState.Ingame_Normal;
    }

    public override void OnExit() {
        m_CanAutoPurchase = false;
        DestroyPrefab();
        m_screenloaded = false;
        SuperstarGameFSM.CancelRquest();
        
        base.OnExit();
    }

    public CMatchState MatchState {
        get {
            // On first read the FSM's current state is cast and cached; the cast throws
            // InvalidCastException if that state is not a CMatchState.
            if(m_MatchState == null) {
                m_MatchState = (CMatchState)CGameFSM.GameFSM.CurrentState;
            }
            return m_MatchState;
        }
    }

    public override void AddAllPagesToUIManagerList() {
        base.AddAllPagesToUIManagerList();
        if(GameUIManager != null) {
            m_CanAutoPurchase = false;
            ShowSinglePlayerResultPage();

            // The price is read before PopulateSinglePlayerResult, which passes it on to the page.
            m_CashForBuyingMultiplier = SuperstarGameFSM.m_CashForBuyingMultiplier;

            m_ResultPage = (SinglePlayerResultPage)GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.SinglePlayerResult);
            // The callback is assigned before the page is populated, so its buttons reach the
            // handlers in this state.
            m_ResultPage.m_INGUISinglePlayerResultPageCallBack = this;
			
			// Analytics choose the event from m_SwitchToGameState, while
			// PopulateSinglePlayerResult picks the high-score slot from m_GameModeLastStarted.
			if(SuperstarGameFSM.m_SwitchToGameState == CGameState.StateEvents.LimitedBall)
			{
				IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.ARCADE_RESULT.ToString(), true, false);
			}
			else if(SuperstarGameFSM.m_SwitchToGameState == CGameState.StateEvents.Endless)
			{
				IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.INFINITE_RESULT.ToString(), true, false);
			}
            PopulateSinglePlayerResult();
            
            m_screenloaded = true;
        }
    }

    /// <summary>
    /// Looks up the equipped stadium, loads its asset bundle by path and version, and instantiates
    /// the main asset; a missing bundle only logs a warning.
    /// </summary>
    public void AddStadium() {
        CCustmizeObject stadiumMesh = m_StoreManager.m_Store.GetObjectByID(m_StoreManager.m_Store.EquipStadiumID);
        string bundleName = DownloadManager.GetPathForAssetBundle(stadiumMesh.m_strAssetBundle, stadiumMesh.m_version);
        AssetBundle bundle = DownloadManager.getAssetBundle(bundleName, stadiumMesh.m_version);
        if(bundle != null) {
            GameObject model3D = (GameObject)bundle.mainAsset;
            Object.Instantiate(model3D);
        } else {
            LORROTEC.CLog.Warn("Stadium Bundle is NULL");
        }
    }

    public void ShowSinglePlayerResultPage() {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.pop_up_window);
        GameUIManager.ShowNGUIPageByType(CNguiPage.ENguiPageType.SinglePlayerResult);
    }
    

    public void PopulateSinglePlayerResult() {
        LORROTEC.CLog.Add("Populate Single Player Result ");

        int totalScore = CGameData.s_iTotalScore;
        // XP is the score times the XP multiplier, truncated to int and floored at zero; for
        // example, a score of 250 with a multiplier of 0.4 gives 100 XP.
        int userXp = (int)(totalScore * SuperstarGameFSM.m_XPScoreMultipler);
        if(userXp < 0){
            userXp = 0;
        }
        // Coins are the score times the coin multiplier plus session bonus coins, then times the
        // permanent modifier. For example, score 200, multiplier 0.5, bonus 10 and modifier 2 give
        // (100 + 10) * 2 = 220, while scoreCoins stays 100. Negatives are clamped only after this
        // multiplication.
        int userCoins = (int)(totalScore * SuperstarGameFSM.m_SPCoinMultipler) + GameUIManager.ArcadeGameListener.m_CoinsAdditionalEarnedInSession;
        int scoreCoins = (int)(totalScore * SuperstarGameFSM.m_SPCoinMultipler);
        userCoins *= CGameData.m_iPermentModifierValue;
        LORROTEC.CLog.Add("a_userCoins " + userCoins);
        LORROTEC.CLog.Add("a_scorecoins " + scoreCoins);
        if(userCoins < 0) {
            userCoins = 0;
        }
        if(scoreCoins < 0) {
            scoreCoins = 0;
        }

        LORROTEC.CLog.Add("Result Page 00000");

        // The list must hold at least three entries, read as fill, demote fill and pro fill for
        // the XP bar; fewer entries throw ArgumentOutOfRangeException.
        List<int> xpList = GameUIManager.GetPercentageOfBarOnXp(userXp);
        float xpfillpercentage = xpList[0];
        float xpdemotefillpercentage = xpList[1];
        float xpprofillpercentage = xpList[2];

        // Twice the mode's coin multiplier value; it goes to the page, and the same factor is
        // recomputed in OnCoinMultiplayerClicked.
        int multiply=SuperstarGameFSM.GetCurrentGameMode().GetValueOfCoinMultiplier() * 2;
        int unlockablevalue=CGameData.m_iPermentModifierValue;

        int HighScore=0;
        // Endless runs use the infinite high-score slot and its PlayerPrefs key, and every other
        // mode uses the arcade slot. A strictly higher score overwrites both, so HighScore ends as
        // the larger of the stored and the new score.
        if(SuperstarGameFSM.m_GameModeLastStarted == CGameState.StateEvents.Endless)
		{
			HighScore = CGameData.s_iSinglePlayerHighScoreCurrentDeviceInfinite;
			if(totalScore>HighScore)
			{
				CGameData.s_iSinglePlayerHighScoreCurrentDeviceInfinite=totalScore;
				HighScore=totalScore;
				PlayerPrefs.SetInt("SinglePlayerHighScoreEndless",totalScore);
			}		
		}
		else
		{
			HighScore = CGameData.s_iSinglePlayerHighScoreCurrentDeviceArcade;
			if(totalScore>HighScore)
			{
				CGameData.s_iSinglePlayerHighScoreCurrentDeviceArcade=totalScore;
				HighScore=totalScore;
				PlayerPrefs.SetInt("SinglePlayerHighScoreArcade",totalScore);
			}		
		}


        if(m_ResultPage != null) {
            m_ResultPage.ShowSinglePlayerWinLoose(userCoins, userXp, totalScore,xpfillpercentage,xpdemotefillpercentage,xpprofillpercentage,unlockablevalue,multiply,GameUIManager.ArcadeGameListener.m_CoinsAdditionalEarnedInSession,scoreCoins,m_CashForBuyingMultiplier,HighScore);
        }
        else {
            LORROTEC.CLog.Add("Result Page is NULL");
        }

        LORROTEC.CLog.Add("4. UpdateProfileData");
        // The profile gets the clamped coins and XP even when the page was null, since this step
        // runs after either branch.
        SuperstarGameFSM.UpdateProfileData(userCoins, 0, userXp,0, false);//Update coins and XP        
        SuperstarGameFSM.SetScore(totalScore);
        SuperstarGameFSM.GetCurrentGameMode().EndMatchDataAnalytics(userCoins, userXp);
    }
    
    //--------------------------------OK Button---------------------------------
    #region OK_BUTTON
    public void OnOkButtonClicked() {
        LORROTEC.CLog.Warn("Ok button clicked from  old single player sate");
        if(GameUIManager != null) {

            // OK hides the page and records the ad exit status. It then sets the loading page type
            // before moving to NGUILoading, and starts the offline sync last.
            HideSinglePlayerResultPage(false);
            CGameData.AdMobExitStatus = CGameData.eAdMobExitStatus.SinglePlayerResult; 

            GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.HHSinglePlayerSync);
            TransitionTo(CGameState.StateEvents.NGUILoading);
            SuperstarGameFSM.OfflineSyncData();
        }
    }

    /// <summary>
    /// Hiding also clears the auto-purchase flag, so a later cash update cannot buy the multiplier
    /// once the page is gone.
    /// </summary>
    public void HideSinglePlayerResultPage(bool a_ShowCharacter = false) {
        m_CanAutoPurchase = false;
        GameUIManager.HideNGUIPageByType(CNguiPage.ENguiPageType.SinglePlayerResult);
    }
    #endregion //OK_BUTTON
    //--------------------------------OK Button---------------------------------

    //------------------------------Replay Button-------------------------------
    #region REPLAY_BUTTON
    public void OnReplayButtonClicked() {
        if(GameUIManager != null) {
            HideSinglePlayerResultPage(false);
            // The tip screen type is set to InGame before the tip screen is shown.
            SuperstarGameFSM.m_TipScreenType = CNGUITipScreenPageHandler.ETipScreenType.InGame;

            GameUIManager.ShowTipScreen();
        }
    }
    #endregion //REPLAY_BUTTON
    //------------------------------Replay Button-------------------------------

    //------------------------------Store Button--------------------------------
    #region STORE_BUTTON
    public void OnStoreButtonClicked() {
        if(GameUIManager) {
            HideSinglePlayerResultPage(true);

            // The store path sets the FSM's current game mode to Multiplayer and the store-sync
            // loading type before entering NGUILoading and downloading store items.
            CGameFSM.GameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.Multiplayer;
            GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.StoreSync);
            TransitionTo(CGameState.StateEvents.NGUILoading);
            GameUIManager.DownloadStoreItems();
        }
    }
    #endregion //STORE_BUTTON
    //------------------------------Store Button--------------------------------



    //--------------------------Coin Multiplier Button--------------------------
    #region COIN_MULTIPLIER_BUTTON
    public void OnCoinMultiplayerClicked() {
        // The purchase needs at least m_CashForBuyingMultiplier cash, otherwise it opens the
        // add-cash path. Coins are recomputed from the score and the current mode's session bonus,
        // clamped, then multiplied by the permanent modifier; the award is those coins times
        // multiply. For example, 220 coins with multiply 4 award 880, and the page is told 220 +
        // 880 = 1100.
        CUserData userData = SuperstarGameFSM.GetUserData();
        if(userData.Cash >= m_CashForBuyingMultiplier) {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_MULTIPLIER.ToString(), true, false);

            int multiply = SuperstarGameFSM.GetCurrentGameMode().GetValueOfCoinMultiplier() * 2;
            int userCoins = (int)(CGameData.s_iTotalScore * SuperstarGameFSM.m_SPCoinMultipler) + SuperstarGameFSM.GetCurrentGameMode().m_CoinsAdditionalEarnedInSession;
            if(userCoins < 0) {
                userCoins = 0;
            }
            userCoins *= CGameData.m_iPermentModifierValue;
            int upgradedCoins = userCoins * multiply;

            // The cash deduction and the coin award go to the profile as two separate updates,
            // with cash first.
            SuperstarGameFSM.UpdateProfileData(0, -m_CashForBuyingMultiplier, 0,0, false);
            SuperstarGameFSM.UpdateProfileData(upgradedCoins, 0, 0,0, false);

            int totalCoins = userCoins + upgradedCoins;
            m_ResultPage.AddCoins(totalCoins);
        }
        else {
            OnAddCashButtonClicked();
        }
    }
    #endregion
    //--------------------------Coin Multiplier Button----------------------------


    //------------------------------Add Cash Button-----------------------------
    #region ADD_CASH_BUTTON
    public void OnAddCashButtonClicked() {
        // The flag is set before the purchase page opens, so FillUpdatedCoinsCashData can finish
        // the multiplier purchase once the cash arrives.
        m_CanAutoPurchase = true;
        GameUIManager.ShowInAppPurchasePage();
        LORROTEC.CLog.Add("Adding Cash");
    }
    #endregion ADD_CASH_BUTTON
    //------------------------------Add Cash Button-----------------------------

    //-----------------------------Extra Wicket Button--------------------------
    #region EXTRA_WICKET_BUTTON
    public void OnExtraWicketClicked() { }
    #endregion
    //-----------------------------Extra Wicket Button--------------------------


    public override void DeviceBackButtonPressed() {
        base.DeviceBackButtonPressed();
        // Back key order: an error popup is acknowledged first, then presses are ignored until the
        // page is loaded. After that, a closed additive scene, the tip screen or the in-app loader
        // each swallow the press, and an open purchase page is hidden. Only after all of these
        // does the key act as OK.
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.ErrorPopUp)) {
            SuperstarGameFSM.ErrorPopupOk();
            return;
        }

        if(m_screenloaded == false)
            return;
        bool IsSceneClosed = CloseAdditiveScene();
        if(IsSceneClosed == true)
            return;
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.TipScreen))
            return;
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppLoader))
            return;
        if(GameUIManager.GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.InAppPurchase)){
            GameUIManager.HideInAppPurchasePage();
            return;
        }
        // Cleared before OK so that repeated back presses cannot run OK a second time.
        m_screenloaded = false;
        
        OnOkButtonClicked();
    }

    public override void FillUpdatedCoinsCashData() {
        base.FillUpdatedCoinsCashData();
        CUserData playerdata = SuperstarGameFSM.GetUserData();
        LORROTEC.CLog.Add("FillUpdatedCoinsCashData in win loose page: " + playerdata.Cash + " :: " + playerdata.Coins);
        // The purchase resumes only when the cash is enough and the flag is set; the flag is
        // cleared first, so a cash update buys the multiplier once.
        if(playerdata.Cash >= m_CashForBuyingMultiplier && m_CanAutoPurchase) {
            LORROTEC.CLog.Add("Auto purchase should begin");
            m_CanAutoPurchase = false;
            OnCoinMultiplayerClicked();
        }
        else {
            LORROTEC.CLog.Add("USer still dont have enough cash : " + playerdata.Cash);
        }
    }
}
