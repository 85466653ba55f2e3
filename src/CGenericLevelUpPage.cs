/*
 * ShowLevel turns off the sound manager's m_PlaySound while the page is up and records whether it
 * was on, so that OnStop can turn it back on. It shows the new level, counts the earned cash up
 * from 0 and fills the XP, level, coins and cash labels from the FSM. It also starts the store
 * bubble coroutine. Ok goes to the callback or, if there is none, to the UI manager. Store hides
 * the result pages and starts a store sync through the loading state.
 */
using UnityEngine;
using System.Collections;
using LORROTEC;

public class CGenericLevelUpPage : CNguiPage,INGUIGenericLevelUpStateCallBack
{
    public INGUIGenericLevelUpStateCallBack m_INGUIGenericLevelUpStateCallBack;
    public UILabel LevelNumTxt;
    public UILabel CashTxt;
    public TweenPosition m_anitext2;
    public UILabel      m_xpLabel;
    public UILabel      m_lvlLabel;
    public UILabel      m_coinsLabel;
    public UILabel      m_cashLabel;

    public TweenScale   m_storebubble;

    /// <summary>
    /// True means sound was on before ShowLevel turned it off, and tells OnStop to turn it back on.
    /// </summary>
    private bool m_SoundDisabled;

    public void ShowLevel(int a_level, int a_coins, int a_earnedcash)
    {
        m_SoundDisabled = false;
        
        if( CGameSoundManager.GetSoundManagerInstance().m_PlaySound )
        {
            m_SoundDisabled = true;
        }
        
        CGameSoundManager.GetSoundManagerInstance().m_PlaySound = false;

        if (a_level < 10)
        LevelNumTxt.text = string.Empty + a_level.ToString();
        else
        {
        LevelNumTxt.text = string.Empty+ a_level.ToString();
        }
        
        CashTxt.text = "0";
        ShowAnimationForCoinsCash(a_coins, a_earnedcash );

        string sXPPercent = "0000";
        string sLevelNum = "0000";
        string sCoins = "0000";
        string sCash = "0000";
        
        // The user level is synced with the current XP first, so the percentage and level read
        // next agree with each other.
        CGameFSM.GameFSM.XPObject.SetUserLevelWithCurrentXP();
        // A progress fraction of 0.456 becomes "45". A full bar gives "100", which is shown as 99.
        sXPPercent = ((int)(CGameFSM.GameFSM.XPObject.GetCurrentLvlProgreesionPercentage() * 100.0f)).ToString();
        
        if(sXPPercent == "100")
        {
            sXPPercent = "99";
        }
        
        sLevelNum = CGameFSM.GameFSM.XPObject.GetCurrentLevel().ToString();
        
        //update coins and cash
        CUserData userData = CGameFSM.GameFSM.GetUserData();
        
        // With no user data, the coins and cash labels keep the "0000" placeholder.
        if(userData != null)
        {
            sCoins = userData.Coins.ToString();
            sCash = userData.Cash.ToString();        
        }

        m_xpLabel.text = sXPPercent;
       	m_lvlLabel.text = sLevelNum;
        m_coinsLabel.text = sCoins;
        m_cashLabel.text = sCash;

        // The bubble appears after 2 s, plays forward, plays in reverse 2.5 s later and is hidden
        // 0.5 s after that.
        StartCoroutine(BubblePopUp(m_storebubble,2.0f, 2.5f, 0.5f));
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.level_up_music);
    }

    void ShowAnimationForCoinsCash(int a_coins, int a_cash )
    {
        // Counts from 0 to the earned cash in 1 s, and iTween calls UpdateCash by name with each
        // value. No completion callback is set.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", a_cash,
                                                        "time", 1, "easetype", iTween.EaseType.linear,
                                                        "onupdate", "UpdateCash"));
    }

    void UpdateCash( int a_cash )
    {
        CashTxt.text = "" + a_cash;
    }

    public void OnOkButtonClicked()
    {
        CLog.Add("OnOkbtn clicked");
        if( m_INGUIGenericLevelUpStateCallBack != null )
        {
            m_INGUIGenericLevelUpStateCallBack.OnOkButtonClicked();
        }
        else
        {
            GameUIManager.GenericLevelUpOkButtonClicked();
        }

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
    }

    /// <summary>
    /// The pages and the character are hidden and the loading type is set before the transition, so
    /// the loading state knows it is running a store sync.
    /// </summary>
    public void OnStoreButtonClick()
    {
        GameUIManager.HideMainMenuPage(false);
        GameUIManager.HideSendChallengePage();
        GameUIManager.HideNGUIPageByType(CNguiPage.ENguiPageType.WinLoose);
        GameUIManager.HideNGUIPageByType(CNguiPage.ENguiPageType.SinglePlayerResult);
        GameUIManager.HideGenericLevelUPPage();

        GameUIManager.ActivateCharacter(false);

        GameUIManager.SetInLoadingPageType(CGameUIManager.EInLoadingPageType.StoreSync);
        CGameFSM.GameFSM.TransitionTo(CGameState.StateEvents.NGUILoading);

        GameUIManager.DownloadStoreItems();
    }

    public void OnAddCashButtonClicked()
    {
        GameUIManager.ShowInAppPurchasePage();
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
    }

    /// <summary>
    /// Replaces the animated label with the user's real cash total and hides the floating text.
    /// </summary>
    public void OnCashAnimationComplete()
    {
        CUserData userData = CGameFSM.GameFSM.GetUserData();
        
        if(userData != null)
        {
            m_cashLabel.text = userData.Cash.ToString();
        }
        NGUITools.SetActiveSelf(m_anitext2.gameObject,false);
    }

	
	
	
	public IEnumerator BubblePopUp(TweenScale a_bubble,float a_delay, float a_wait ,float a_reversetime)
	{
		yield return new WaitForSeconds(a_delay);
		NGUITools.SetActive(a_bubble.gameObject,true);
		a_bubble.Play(true);
		
        yield return new WaitForSeconds(a_wait);
        a_bubble.Play(false);
        yield return new WaitForSeconds(a_reversetime);
        NGUITools.SetActive(a_bubble.gameObject,false);
	}	
	
	/// <summary>
	/// Stops the bubble coroutine and turns sound back on only if ShowLevel turned it off.
	/// </summary>
	protected override void OnStop()
    {
    	base.OnStop();
    	StopAllCoroutines();
    	
    	if( m_SoundDisabled )
    	{
    		CGameSoundManager.GetSoundManagerInstance().m_PlaySound = true;
    	}
    }
    
    void OnDestroy()
    {
        StopAllCoroutines();
    }
}
