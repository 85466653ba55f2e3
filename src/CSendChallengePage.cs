/*
 * Drives the post-round summary. ShowChallenge stores coin, score and modifier values, fills the
 * labels, runs three XP bars in sequence and pops the store and multiplier bubbles. Button
 * handlers forward to an assigned callback object, and the send and quit buttons fall back to
 * static GameUIManager calls when none is set. Bar and bubble animations run through iTween tweens
 * and coroutines that call back into this component by method name, and OnStop and OnDestroy end
 * the coroutines. AddCoins applies the coin total after a multiplier purchase and greys out the
 * multiplier button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Send challenge is also used by standalone
public class CSendChallengePage : CNguiPage
{
    public UIImageButton m_senchallengeBtn;
    public UIImageButton m_closeBtn;
    /// <summary>
    /// When null, send and quit take the standalone GameUIManager path, and the multiplier and
    /// store handlers do nothing.
    /// </summary>
    public INGUISendChallengeStateCallBack m_INGUISendChallengeStateCallBack;
    public UILabel m_ChallengeText;
    public int m_CashForBuyingMultiplier;
    public UILabel m_CoinsText;
    public UILabel m_ChallengeXPLbl;
    public UISprite m_PlayerFloor;
    public UISprite m_OpponentFloor;
    public UILabel m_sendchallenge;
    public UILabel m_quit;
    public UISprite m_combo;
    public UISprite m_xpbefore;
    public UISprite m_xpafter;
    public UISprite m_xptotal;
    private float m_firstBarDelay;
    private float m_secondBarDelay;
    private float m_thirdBarDelay;
    /// <summary>
    /// Full bar width in scale units; XpBars clamps every computed width to at most this.
    /// </summary>
    public float m_BarWidth = 179f;
    public float m_BarHeight = 24f;
    /// <summary>
    /// Fill durations in seconds; they also set the start delays of the bars that follow.
    /// </summary>
    public float m_firstBarFillRate = 1;
    public float m_secondBarFillRate = 1.5f;
    public float m_thirdBarFillRate = 2.5f;
    public UILabel m_CashLabel;
    public UILabel m_multipliercoins;    
    public GameObject m_doubler;
    public GameObject m_doubler2;
    public GameObject m_multiplier;
    public UIImageButton m_CoinsMultiplier;

    public  enum OnGoingAnimationStatus
    {
        VisibleCoins,
        EarnedCoins,
        CoinTransition,
        ScoreCoins,
        Modifier,
        Complete
    }

    public UIImageButton m_addrival;
    public TweenScale m_storebubble;
    public TweenScale m_multiplierbubble;
    public int m_scorecoins;
    public int m_totalcoins;
    public int m_earnedcoins;
    public int m_permanentmodifier;
    public int m_combomultiplier;
    public UIPanel m_panel;
    public ParticleSystem m_coinparticleSystem;
    public UISprite m_background;

    public CSendChallengePage.OnGoingAnimationStatus m_OnGoingAnimationStatus;


    /// <summary>
    /// Both bubbles start hidden so BubblePopUp can reveal them later.
    /// </summary>
    void Awake()
    {
        m_storebubble.gameObject.active = false;
        m_multiplierbubble.gameObject.active = false;
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_sendchallenge.text = CButtonNames.m_sendchallenge;
        NGUITools.SetActive(m_doubler, false);
        NGUITools.SetActive(m_doubler2, false);
        NGUITools.SetActive(m_multiplier, false);
       
        // Bars start collapsed to a near-zero width at full height until fillXpBars runs.
        m_xpbefore.transform.localScale = new Vector3(0.001f, m_BarHeight, 0.0f);

        m_xpafter.transform.localScale = new Vector3(0.001f, m_BarHeight, 0.0f);
        
        m_xptotal.transform.localScale = new Vector3(0.001f, m_BarHeight, 0.0f);

        m_ChallengeText.text = "0";        
        m_CoinsText.text = "0";
        m_ChallengeXPLbl.text = "0";
        m_multipliercoins.text = "0";
        ShowButtons(true);        
    }

    public void ShowChallenge(int a_coins, int a_xp, float a_beforPer, float a_afterPer, float a_totalper,int a_permanentmodifier,int a_combomultiplier,int a_earnedcoins,int a_scorecoins,int a_CashForBuyingMultiplier)
    {
        LORROTEC.CLog.Add("Inside ShowChallenge");
        LORROTEC.CLog.Add("ShowChallenge : " + a_coins + " xp : " + a_xp + " beforPer " + a_beforPer + " a_afterPer: " + a_afterPer + " a_permanentmodifier " + a_permanentmodifier + " a_combomultiplier " + a_combomultiplier + " a_earnedcoins " + a_earnedcoins + " a_scorecoins :" + a_scorecoins + " :: "+a_CashForBuyingMultiplier);
       
        // A total score of zero or less shows the send and quit buttons straight away; BubblePopUp
        // also shows them when it starts.
        if (CGameData.s_iTotalScore <= 0)
        {
            ShowButtons(true);
        }

        m_CashForBuyingMultiplier = a_CashForBuyingMultiplier;
        m_CashLabel.text = m_CashForBuyingMultiplier.ToString();
        m_earnedcoins = a_earnedcoins;
        m_scorecoins = a_scorecoins;
        m_totalcoins = a_coins;
        m_permanentmodifier = a_permanentmodifier;
        m_combomultiplier = a_combomultiplier;
        // Previews the multiplied payout: 120 coins with a combo multiplier of 2 shows 240.
        m_multipliercoins.text = (a_coins*a_combomultiplier).ToString();
        fillXpBars(a_beforPer, a_afterPer, a_totalper);
        m_ChallengeText.text = CGameData.s_iTotalScore.ToString();        
        m_CoinsText.text = a_coins.ToString();
        m_ChallengeXPLbl.text = a_xp.ToString();
        m_OnGoingAnimationStatus = OnGoingAnimationStatus.VisibleCoins;        
        // The modifier fields must be stored before this call, because ShowModifiers reads them.
        ShowModifiers();
        // The sprite name is built from the multiplier, so a multiplier of 2 selects
        // "multiplier_2".
        m_combo.spriteName = "multiplier_" + a_combomultiplier;
    }

    public void ActivateFloor(bool a_bool)
    {

        NGUITools.SetActive(m_PlayerFloor.gameObject, a_bool);
        NGUITools.SetActive(m_OpponentFloor.gameObject, a_bool);
    }



    public void OnSendChallengeButtonClicked()
    {
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTIPLAYER_SEND_CHALLENGE.ToString(), true, false);
        LORROTEC.CLog.Add("OnSendChallengeButtonClicked :");
        // Sets the shared exit status before the click is forwarded.
        CGameData.AdMobExitStatus = CGameData.eAdMobExitStatus.SendChallengeScreenCloseBtn;
        if (m_INGUISendChallengeStateCallBack != null)
        {
            m_INGUISendChallengeStateCallBack.OnSendChallengeButtonClicked();
        }
        else
        {
            //For standalone
            GameUIManager.OnSendChallengeButtonClicked();
        }        
    }

    public void OnChallengeQuitButtonClicked()
    {
        
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_CLOSE.ToString(), true, false);
        if (m_INGUISendChallengeStateCallBack != null)
        {
            m_INGUISendChallengeStateCallBack.OnChallengeQuitButtonClicked();
        }
        else
        {
            //For standalone
            GameUIManager.OnChallengeQuitButtonClicked();
        }
    }

    public void OnCoinMultiplayerClicked()
    {
        // There is no standalone fallback here: without a callback the click is ignored.
        if (m_INGUISendChallengeStateCallBack != null)
        {
            m_INGUISendChallengeStateCallBack.OnCoinMultiplayerClicked();
        }       
    }

    public void fillXpBars(float a_beforPer, float a_afterPer, float a_totalPer)
    {
        // The bars reset to a width of 0.1 before their tweens, which then start from 1.
        m_xpbefore.transform.localScale = new Vector3(0.1f, m_BarHeight, 0.0f);
        m_xpafter.transform.localScale = new Vector3(0.1f, m_BarHeight, 0.0f);
        m_xptotal.transform.localScale = new Vector3(0.1f, m_BarHeight, 0.0f);

        m_firstBarDelay = 0.0f;
        // Each bar waits for the earlier bars to finish: with fill rates 1, 1.5 and 2.5, the bars
        // run from 0 to 1 s, 1 to 2.5 s and 2.5 to 5 s.
        m_secondBarDelay = m_firstBarDelay + m_firstBarFillRate;
        m_thirdBarDelay = m_secondBarDelay + m_secondBarFillRate;
        float firstBarWidth = XpBars(a_beforPer);
        AnimatBeforeXpBars(firstBarWidth);
        float secondBarWidth = XpBars(a_afterPer);
        AnimatAfterXpBars(secondBarWidth);
        float thirdBarWidth = XpBars(a_totalPer);
        AnimatTotalXpBars(thirdBarWidth);
        LORROTEC.CLog.Add("bar width = " + firstBarWidth + " -- " + secondBarWidth + " -- " + thirdBarWidth);
    }

    /// <summary>
    /// Turns a percentage into a bar width: rounds it, raises it to at least 1, scales it by
    /// m_BarWidth and clamps it to between 1 and m_BarWidth. With a width of 179, 50.4 gives 50 and
    /// then 89.5; 0.3 gives 1 and then 1.79; 150 gives 268.5, clamped to 179.
    /// </summary>
    public float XpBars(float a_percentage)
    {
        float precentage = Mathf.Max(1, Mathf.RoundToInt(a_percentage));
        float barWidth = (this.m_BarWidth * precentage) / 100.0f;

        if (barWidth <= 1.0f)
        {
            barWidth = 1.0f;
        }
        else if (barWidth >= m_BarWidth)
        {
            barWidth = m_BarWidth;
        }

        return barWidth;
    }

    public void AnimatBeforeXpBars(float a_scale)
    {
        // Tweens the width from 1 to the target, calling UpdateBeforeXpBars on each step and
        // PlaySound when the delayed tween starts, so each bar gets its own start sound.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", a_scale, "delay", m_firstBarDelay, "time", m_firstBarFillRate, "easetype", iTween.EaseType.linear, "onupdate", "UpdateBeforeXpBars", "onstart", "PlaySound"));
    }

    public void UpdateBeforeXpBars(float a_scale)
    {
        // Only the x scale changes; the height stays m_BarHeight.
        m_xpbefore.transform.localScale = new Vector3(a_scale, m_BarHeight, 0.0f);
    }

    public void AnimatAfterXpBars(float a_scale)
    {
        // Same as the first bar, but delayed by m_secondBarDelay and lasting m_secondBarFillRate.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", a_scale, "delay", m_secondBarDelay, "time", m_secondBarFillRate, "easetype", iTween.EaseType.linear, "onupdate", "UpdateAfterXpBars", "onstart", "PlaySound"));
    }

    public void UpdateAfterXpBars(float a_scale)
    {
        m_xpafter.transform.localScale = new Vector3(a_scale, m_BarHeight, 0.0f);
    }

    public void AnimatTotalXpBars(float a_scale)
    {
        // The last bar, starting after both earlier bars finish.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", a_scale, "delay", m_thirdBarDelay, "time", m_thirdBarFillRate, "easetype", iTween.EaseType.linear, "onupdate", "UpdateTotalXpBars", "onstart", "PlaySound"));
    }

    public void UpdateTotalXpBars(float a_scale)
    {
        m_xptotal.transform.localScale = new Vector3(a_scale, m_BarHeight, 0.0f);
    }

    public void PlaySound()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_xp_bar_start);
    }

    public void OnCoinsAnimationComplete()
    {
        LORROTEC.CLog.Warn("OnCoinsAnimationComplete");
    }

    public void StartCoinTransition()
    {
        LORROTEC.CLog.Add("StartTransition");
    }

    /// <summary>
    /// Plays the coin particle effect and sound, then reports the coin animation as complete.
    /// </summary>
    public void EndCoinTransition()
    {
        LORROTEC.CLog.Add("EndCoinTransition");
        m_coinparticleSystem.gameObject.active = true;
        m_coinparticleSystem.Play();
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_coin_movement_outgoing);
        OnCoinsAnimationComplete();
    }

    public void ShowModifiers()
    {
        // The store bubble pops at 0 s and stays for 6 s; the multiplier bubble follows 0.5 s
        // later. With the 0.5 s reverse, the store bubble hides at 6.5 s and the multiplier bubble
        // at 7 s.
        float bubbleDelay = 0.0f;
        float alphavalue = 6f;
        float reversetime = 0.5f;
        float bubbleDelay2 = bubbleDelay + reversetime;
        StartCoroutine(BubblePopUp(m_storebubble, bubbleDelay,alphavalue,reversetime));
        if (m_combomultiplier > 0)
        {
            StartCoroutine(BubblePopUp(m_multiplierbubble, bubbleDelay2,alphavalue,reversetime));
            NGUITools.SetActive(m_multiplier, true);
        }
        // A permanent modifier above 1 shows a doubler icon, using the second variant when the
        // multiplier icon is shown too.
        if (m_permanentmodifier > 1)
        {
            if (m_combomultiplier > 0)
            {
                NGUITools.SetActive(m_doubler2, true);
            }
            else
            {
                NGUITools.SetActive(m_doubler, true);
            }
        }
    }

    /// <summary>
    /// Toggles whether the coin multiplier button can be pressed by switching its collider and its
    /// sprite set between normal and grey.
    /// </summary>
    public void EnableMultiplierButton(bool a_bool)
    {
        // The component is off while the sprite names change and is turned back on afterwards, so
        // its enable handling runs with the new names.
        m_CoinsMultiplier.enabled = false;
        if (a_bool)
        {
            m_CoinsMultiplier.GetComponent<BoxCollider>().enabled = true;
            m_CoinsMultiplier.normalSprite = "Multiplaier_button";
            m_CoinsMultiplier.hoverSprite = "Multiplaier_button";
            m_CoinsMultiplier.pressedSprite = "Multiplaier_button";
        }
        else
        {
            m_CoinsMultiplier.GetComponent<BoxCollider>().enabled = false;
            m_CoinsMultiplier.normalSprite = "Multiplaier_button_Grey";
            m_CoinsMultiplier.hoverSprite = "Multiplaier_button_Grey";
            m_CoinsMultiplier.pressedSprite = "Multiplaier_button_Grey";
        }
        m_CoinsMultiplier.enabled = true;
    }

    public void AddMultiplierCoins(int a_coins)
    {
        string coins = m_CoinsText.text;
        iTween.ValueTo(gameObject, iTween.Hash("from", coins, "to", a_coins, "time", 1, "easetype", iTween.EaseType.linear, "onupdate", "UpdateCoins"));
    }

    public void AddCoins(int a_coins)
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_coin_movement_incoming);
        // After coins are added, the multiplier button is greyed and its collider disabled, and
        // the multiplier preview resets to 0.
        EnableMultiplierButton(false);
        m_CoinsText.text = a_coins.ToString();
        m_multipliercoins.text = "0";

        LORROTEC.CLog.Add("AddCoins after multiplier : " + a_coins);
    }

    public void OnAddRivalClicked()
    {
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_RESULT_ADD_FRIEND.ToString(), true, false);

        if (m_INGUISendChallengeStateCallBack != null)
        {
            m_INGUISendChallengeStateCallBack.OnAddRivalClicked();
        }
        LORROTEC.CLog.Warn(CGameFSM.GameFSM.m_rivalset.ToString());
        // Once a rival is set, the add-rival button component is disabled; its object stays
        // visible unless HideAddrivalButton is called.
        if (CGameFSM.GameFSM.m_rivalset)
        {
            m_addrival.enabled = false;
        }
    }

    public void HideAddrivalButton()
    {
        NGUITools.SetActive(m_addrival.gameObject, false);
    }

    public void OnStoreButtonClicked()
    {
        if (m_INGUISendChallengeStateCallBack != null)
        {
            m_INGUISendChallengeStateCallBack.OnStoreButtonClicked();
        }
    }

    /// <summary>
    /// Shows one bubble: waits a_delay, reveals the send and quit buttons and the bubble, and plays
    /// it forward with a pop sound. It then waits a_wait, plays it in reverse, waits a_reversetime,
    /// and hides it with a second pop. The last wait only delays the end of the coroutine.
    /// </summary>
    public IEnumerator BubblePopUp(TweenScale a_bubble, float a_delay, float a_wait, float a_reversetime)
    {
        yield return new WaitForSeconds(a_delay);
        ShowButtons(true);
        NGUITools.SetActive(a_bubble.gameObject, true);
        a_bubble.Play(true);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_bubble_pop);
        yield return new WaitForSeconds(a_wait);
        a_bubble.Play(false);
        yield return new WaitForSeconds(a_reversetime);
        NGUITools.SetActive(a_bubble.gameObject, false);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_bubble_pop);
        yield return new WaitForSeconds(a_reversetime + 2);
    }

    protected override void OnStop()
    {
        base.OnStop();
        // Stopping coroutines here keeps a pending bubble from reappearing after the page stops.
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        // Stops any bubble sequence still pending when the object is destroyed.
        StopAllCoroutines();
    }

    public void CoinMultiplierAnimationEnd()
    {
    }

    /// <summary>
    /// Shows or hides the send and quit buttons together.
    /// </summary>
    void ShowButtons(bool a_visible)
    {
        NGUITools.SetActive(m_senchallengeBtn.gameObject, a_visible);
        NGUITools.SetActive(m_closeBtn.gameObject, a_visible);
    }
}
