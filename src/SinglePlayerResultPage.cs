/*
 * Single-player results screen. ShowSinglePlayerWinLoose stores the round's coin, modifier and
 * multiplier values and fills the score, coin, XP and high-score labels. It then starts three
 * iTween animations that fill the XP bars one after another, and finally calls ShowModifiers,
 * which pops up timed bubbles and doubler icons. Button presses go to an optional page callback,
 * except the coin multiplier, which first checks the player's cash against its price when offline.
 * Create and EndCoinTransition spawn animated coin objects in a 40-slot array and later hide them.
 */
using LORROTEC;
using System.Collections;
using UnityEngine;

public class SinglePlayerResultPage : CNguiPage
{
    /// <summary>
    /// Full XP bar width in scale units: XpBars maps 100 percent to this width and clamps results
    /// to it.
    /// </summary>
    public float m_BarWidth = 179f;
    public float m_BarHeight = 24f;
    /// <summary>
    /// Duration in seconds of each of the three XP bar tweens.
    /// </summary>
    public float m_firstBarFillRate = 1f;
    public float m_secondBarFillRate = 1.5f;
    public float m_thirdBarFillRate = 2.5f;
    /// <summary>
    /// Time a bubble stays fully shown before BubblePopUp scales it back down.
    /// </summary>
    public float bubbleWaitTime = 6f;
    /// <summary>
    /// Only VisibleCoins is ever assigned in this class, by ShowSinglePlayerWinLoose.
    /// </summary>
    public OnGoingAnimationStatus m_OnGoingAnimationStatus;
    public INGUISinglePlayerResultPageCallBack m_INGUISinglePlayerResultPageCallBack;
    public UILabel m_ScoreTextValue;
    public UILabel m_CoinsTextValue;
    public UILabel m_XpTextValue;
    public UILabel m_UserHiScore;
    /// <summary>
    /// Cash price of the coin multiplier, checked against the player's cash when offline.
    /// </summary>
    public int m_CashForBuyingMultiplier;
    public UIImageButton m_replayBtn;
    public UIImageButton m_closeBtn;

    public UILabel m_okBtn;
    public UILabel m_replay;
    

    public UISprite m_combo;
    public UISprite m_background;
    public UISprite m_xpbefore;
    public UISprite m_xpafter;
    public UISprite m_xptotal;
    private float m_firstBarDelay;
    private float m_secondBarDelay;
    private float m_thirdBarDelay;
    public UIImageButton m_CoinsMultiplier;
    public UILabel m_CoinLabel;
    public UILabel m_multipliercoins;
    public GameObject m_doubler;
    public GameObject m_doubler2;
    public GameObject m_multiplier;
    public TweenScale m_storebubble;
    public TweenScale m_multiplierbubble;


    /// <summary>
    /// Round values copied in by ShowSinglePlayerWinLoose. ShowModifiers reads the two modifier
    /// fields, and SpawnCoins reads m_userScore.
    /// </summary>
    public int m_scorecoins;
    public int m_totalcoins;
    public int m_earnedcoins;
    public int m_permanentmodifier;
    public int m_combomultiplier;
    public int m_userScore;

    public UIPanel m_panel;


    public enum OnGoingAnimationStatus
    {
        VisibleCoins,
        EarnedCoins,
        CoinTransition,
        ScoreCoins,
        Modifier,
        Complete
    }

    public ParticleSystem m_coinparticleSystem;
    int m;
    public int m_Leastnumcoins;
    public int m_Midnumcoins;
    public int m_Maxnumcoins;
    int coinsCreation;

    //Spawning Coins
    GameObject[] list = new GameObject[40];

    /// <summary>
    /// Extra delay added per coin in Create, spacing the coin tweens 0.1 seconds apart; the clones
    /// are kept in the 40-slot list array.
    /// </summary>
    float delayBetweenTwo = 0.1f;

    /// <summary>
    /// The bubbles start hidden, so they appear only when BubblePopUp activates them.
    /// </summary>
    void Awake()
    {
        m_storebubble.gameObject.SetActive(false);
        m_multiplierbubble.gameObject.SetActive(false);
    }

    protected override void OnStart()
    {
        base.OnStart();
        m_replay.text = CButtonNames.m_singlePlayerResultScreen_replay;
        NGUITools.SetActive(m_doubler, false);
        NGUITools.SetActive(m_doubler2, false);
        NGUITools.SetActive(m_multiplier, false);
        // The bars start at a near-zero width until fillXpBars sets them up.
        m_xpbefore.transform.localScale = new Vector3(0.001f, m_BarHeight, 0);
        m_xpafter.transform.localScale = new Vector3(0.001f, m_BarHeight, 0);
        m_xptotal.transform.localScale = new Vector3(0.001f, m_BarHeight, 0);
        m_ScoreTextValue.text = "0";
        m_CoinsTextValue.text = "0";
        m_XpTextValue.text = "0";
        ShowButtons(true);
    }

    public void EnableMultiplierButton(bool a_bool) {
        // The button component is off while its collider and three sprites change and is turned
        // back on at the end. NGUI delivers clicks only to objects with an enabled collider.
        m_CoinsMultiplier.enabled = false; // Initially Disable the Button for Sure
        if (a_bool) {
            m_CoinsMultiplier.GetComponent<BoxCollider>().enabled = true;
            m_CoinsMultiplier.normalSprite = "Multiplaier_button";
            m_CoinsMultiplier.hoverSprite = "Multiplaier_button";
            m_CoinsMultiplier.pressedSprite = "Multiplaier_button";
        }
        else {
            m_CoinsMultiplier.GetComponent<BoxCollider>().enabled = false;
            m_CoinsMultiplier.normalSprite = "Multiplaier_button_Grey";
            m_CoinsMultiplier.hoverSprite = "Multiplaier_button_Grey";
            m_CoinsMultiplier.pressedSprite = "Multiplaier_button_Grey";
        }
        m_CoinsMultiplier.enabled = true;
    }

    /// <summary>
    /// It calls ShowModifiers last, because ShowModifiers reads the modifier and multiplier fields
    /// set here.
    /// </summary>
    public void ShowSinglePlayerWinLoose(int a_coins, int a_xp, int a_userscore, float a_beforPer , float a_afterPer , float a_totalper, int a_permanentmodifier, int a_combomultiplier, int a_earnedcoins, int a_scorecoins, int a_CashForBuyingMultiplier,int a_HiScore)
    {
            CLog.Add("Inside single player result screen");
            CLog.Add("ShowSinglePlayerWinLoose : " + a_coins + " xp : " + a_xp + " userscore : " + a_userscore + " beforPer " + a_beforPer + " a_afterPer: " + a_afterPer+ " a_permanentmodifier: " + a_permanentmodifier+  " a_combomultiplier " + a_combomultiplier + " :: " + a_earnedcoins + " :: " + a_CashForBuyingMultiplier);

        // A zero or negative score shows the replay and close buttons straight away.
        if (a_userscore <= 0) {
            ShowButtons(true);
        }

			m_earnedcoins = a_earnedcoins;
			m_scorecoins = a_scorecoins;
			m_totalcoins = a_coins;
			m_permanentmodifier = a_permanentmodifier;
			m_combomultiplier = a_combomultiplier;
			m_CashForBuyingMultiplier = a_CashForBuyingMultiplier;

			fillXpBars(a_beforPer, a_afterPer, a_totalper);
			// The sprite name carries the multiplier value, so a multiplier of 2 selects
			// multiplier_2.
			m_combo.spriteName = "multiplier_" + a_combomultiplier;
			m_ScoreTextValue.text = a_userscore.ToString();
			m_CoinsTextValue.text = a_coins.ToString();
			m_XpTextValue.text = a_xp.ToString();
			m_CoinLabel.text = m_CashForBuyingMultiplier.ToString();
			m_UserHiScore.text = a_HiScore.ToString();

			// This previews the coins after the multiplier: 40 coins with a multiplier of 3 shows
			// 120.
			m_multipliercoins.text = (a_coins*a_combomultiplier).ToString();
			m_userScore = a_userscore;

			m_OnGoingAnimationStatus = OnGoingAnimationStatus.VisibleCoins;
		
		ShowModifiers();
    }

    public void OnOkButtonClicked()
    {
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_CLOSE.ToString(), true, false);
        if (m_INGUISinglePlayerResultPageCallBack != null)
        {
            m_INGUISinglePlayerResultPageCallBack.OnOkButtonClicked();
        }
    }

    public void OnReplayButtonClicked()
    {
        if (m_INGUISinglePlayerResultPageCallBack != null)
        {
            m_INGUISinglePlayerResultPageCallBack.OnReplayButtonClicked();
        }
    }

    public void OnCoinMultiplayerClicked()
    {
        CUserData m_userdata = CGameFSM.GameFSM.GetUserData();
        // Offline, the cash check happens here: with 5 cash and a price of 10, the
        // not-enough-money page opens for hard currency and the callback is skipped. Online, the
        // press goes straight to the callback.
        if (!CGameFSM.GameFSM.NetworkManager.IsInternetAvailable) {
            if (m_userdata.Cash < m_CashForBuyingMultiplier) {
                GameUIManager.m_NotEnoughMoneyPageCheck = CGameData.eNotEnoughMoneyType.Error;
                GameUIManager.m_NotEnoughMoneyPageCheckCurrency = CCustmizeObject.EStoreCurrencyType.Hard;
                GameUIManager.ShowNotEnoughMoneyPage(true);
                GameUIManager.ABCallNotEnoughMoneyScreen();
            }
            else {
                CLog.Add("OnCoinMultiplayerClicked");
                if (m_INGUISinglePlayerResultPageCallBack != null) {
                    m_INGUISinglePlayerResultPageCallBack.OnCoinMultiplayerClicked();
                }
            }
        }
        else {
            CLog.Add("OnCoinMultiplayerClicked");
            if (m_INGUISinglePlayerResultPageCallBack != null) {
                m_INGUISinglePlayerResultPageCallBack.OnCoinMultiplayerClicked();
            }
        }
    }

	public void fillXpBars(float a_beforPer, float a_afterPer, float a_totalPer) {
		// Each bar is set to width 0.1 and stays there until its own delayed tween starts, which
		// then animates it from 1 to its target width.
		m_xpbefore.transform.localScale = new Vector3(0.1f, m_BarHeight, 0);
		m_xpafter.transform.localScale = new Vector3(0.1f, m_BarHeight, 0);
		m_xptotal.transform.localScale = new Vector3(0.1f, m_BarHeight, 0);

            m_firstBarDelay = 0;
            // Each delay is the previous bar's start plus its fill time, so a bar begins as the
            // one before it finishes; the defaults give starts of 0, 1 and 2.5 seconds.
            m_secondBarDelay = m_firstBarDelay+m_firstBarFillRate;
            m_thirdBarDelay = m_secondBarDelay + m_secondBarFillRate;
            float beforePer = XpBars(a_beforPer);
            AnimatBeforeXpBars(beforePer);

            float afterScale = XpBars(a_afterPer);
            AnimatAfterXpBars(afterScale);

            float totalScale = XpBars(a_totalPer);
            AnimatTotalXpBars(totalScale);

            CLog.Add("bar width = " + beforePer + " -- " + afterScale + " -- " + totalScale);

	}

    /// <summary>
    /// Turns a percentage into a bar width. The percentage is rounded, raised to at least 1, scaled
    /// by m_BarWidth/100 and clamped to [1, m_BarWidth]. With a width of 179: 50 gives 89.5, 0.3
    /// rounds to 0, becomes 1 and gives 1.79, and 150 gives 268.5, clamped to 179.
    /// </summary>
    public float XpBars(float a_percentage)
    {
        float per = Mathf.Max(1, Mathf.RoundToInt(a_percentage));
        float baseX = (m_BarWidth * per) / 100;
        if (baseX <= 1)
        {
            baseX = 1;
        }
        else if (baseX >= m_BarWidth)
        {
            baseX = m_BarWidth;
        }
        return baseX;
    }

    public void AnimatBeforeXpBars(float a_scale)
    {
        // iTween calls the onupdate and onstart methods by name on this GameObject, so renaming
        // UpdateBeforeXpBars or PlaySound stops them from being called.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", a_scale, "delay", m_firstBarDelay, "time", m_firstBarFillRate, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateBeforeXpBars", "onstart", "PlaySound"));
    }

    public void UpdateBeforeXpBars(float a_scale)
    {
        m_xpbefore.transform.localScale = new Vector3(a_scale, m_BarHeight, 0);
    }

    public void AnimatAfterXpBars(float a_scale)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", a_scale, "delay", m_secondBarDelay, "time", m_secondBarFillRate, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateAfterXpBars", "onstart", "PlaySound"));
    }

    public void UpdateAfterXpBars(float a_scale)
    {
        m_xpafter.transform.localScale = new Vector3(a_scale, m_BarHeight, 0);
    }
	
	public void AnimatTotalXpBars(float a_scale) {
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", a_scale, "delay", m_thirdBarDelay, "time", m_thirdBarFillRate, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "UpdateTotalXpBars", "onstart", "PlaySound"));
	}
	
	public void UpdateTotalXpBars(float a_scale) {
		m_xptotal.transform.localScale = new Vector3(a_scale, m_BarHeight, 0);
	}

	public void PlaySound() {
		// This is the onstart hook of each bar tween, so it plays once per bar.
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_xp_bar_start);
	}

    public void OnCoinsAnimationComplete()
    {
        CLog.Warn("OnCoinsAnimationComplete");
    }

    public void StartCoinTransition()
    {
    }

    /// <summary>
    /// From the 20th call on, when the counter first exceeds 19, every spawned coin in list is
    /// hidden, and the panel is moved back to its origin and deactivated.
    /// </summary>
    public void EndCoinTransition()
    {
        m++;
        // Each call replays the coin particle effect and sound before the counter check.
        m_coinparticleSystem.gameObject.SetActive(true);
        m_coinparticleSystem.Play();
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_coin_movement_outgoing);
        OnCoinsAnimationComplete();
        CLog.Add(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> MMMMMMMMMMMMMMMMMM" + m);
        if (m > 19)
        {
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] != null)
                {
                    list[i].gameObject.SetActive(false);
                }
            }

            m_panel.transform.localPosition = Vector3.zero;
            m_panel.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// The store bubble pops at once; the multiplier bubble pops half a second later, and only when
    /// the combo multiplier is positive.
    /// </summary>
    public void ShowModifiers() {
        float firstBubbleDelay = 0;
        float secondBubbleDelay = firstBubbleDelay + 0.5f;

		StartCoroutine(BubblePopUp(m_storebubble, firstBubbleDelay, bubbleWaitTime, 0.5f));
        if (m_combomultiplier > 0) {
            NGUITools.SetActive(m_multiplier, true);
            StartCoroutine(BubblePopUp(m_multiplierbubble, secondBubbleDelay, bubbleWaitTime, 0.5f));
        }

        // A permanent modifier above 1 shows one doubler icon: doubler2 when the multiplier icon
        // is also shown, and doubler otherwise.
        if (m_permanentmodifier > 1) {
            if (m_combomultiplier > 0) {
                NGUITools.SetActive(m_doubler2, true);
            }
            else {
                NGUITools.SetActive(m_doubler, true);
            }
        }       
    }

    /// <summary>
    /// Shows a_coins as the coin total, greys out the multiplier button and sets the multiplier
    /// preview label to 0.
    /// </summary>
    public void AddCoins(int a_coins)
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_coin_movement_incoming);
        EnableMultiplierButton(false);
        m_CoinsTextValue.text=a_coins.ToString();
        m_multipliercoins.text = "0";
        CLog.Add("AddCoins after multiplier : "+a_coins);
    }


    public void OnStoreButtonClicked()
    {
        if (m_INGUISinglePlayerResultPageCallBack != null)
        {
            m_INGUISinglePlayerResultPageCallBack.OnStoreButtonClicked();
        }
    }

	/// <summary>
	/// Sequence: wait, show the bubble and scale it up, hold it for a_wait, scale it down, then
	/// wait a_reversetime and hide it.
	/// </summary>
	public IEnumerator BubblePopUp(TweenScale a_bubble, float a_delay, float a_wait, float a_reversetime) {
		yield return new WaitForSeconds(a_delay);
		// The buttons are shown as each bubble appears, so they are visible by the time the first
		// bubble pops.
		ShowButtons(true);
		NGUITools.SetActive(a_bubble.gameObject, true);
		a_bubble.Play(true);
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_bubble_pop);
		yield return new WaitForSeconds(a_wait);
		a_bubble.Play(false);
		yield return new WaitForSeconds(a_reversetime);
		NGUITools.SetActive(a_bubble.gameObject, false);
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_bubble_pop);
	}

    protected override void OnStop()
    {
        base.OnStop();
        // Stopping the coroutines ends any running BubblePopUp, so no bubble is shown or hidden
        // after the page stops or is destroyed.
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    public void CoinMultiplierAnimationEnd()
    {        
       
    }

    public void SpawnCoins()
    {
        // A zero score is first raised to 1. For any positive score all three comparisons hold
        // (score 10: 10/7.5 is about 1.33, below 10), and each later assignment overwrites the one
        // before, so CreateCoins receives 3. For a negative score the outer test fails and
        // coinsCreation keeps its previous value.
        if (m_userScore == 0)
        {
            m_userScore = 1;
        }

        if (m_userScore / 7.5f < m_userScore)
        {
            if (m_userScore / 5 < m_userScore)
            {
                if (m_userScore / 2.5f < m_userScore)
                {
                    coinsCreation = 1;
                }
                
                coinsCreation = 2;
            }
           
            coinsCreation = 3;
        }
              
        CreateCoins(coinsCreation);
    }
    public void CreateCoins(int coinNum)
    {
    }

    public void Create(int num, TweenPosition m_animetdCoins)
    {
        // Each clone takes the template's delay after 0.1 seconds is added to it, so the clones
        // start one after another, and the template keeps the raised delay for later calls. Clones
        // are stored in list from index 0, so num must not exceed 40.
        for (int i = 0; i < num; i++)
        {
            m_animetdCoins.delay = m_animetdCoins.delay + delayBetweenTwo;
            GameObject l_spawnObject = (GameObject)Instantiate(m_animetdCoins.gameObject);
            l_spawnObject.transform.parent = m_panel.transform;
            l_spawnObject.transform.localScale = new Vector3(1, 1, 1);

            l_spawnObject.gameObject.SetActive(true);
            l_spawnObject.GetComponent<TweenPosition>().Play(true);

            CLog.Add(">>>>>>>>>>>>>>TEMPCOIN CREATED");
            list[i] = l_spawnObject;
        }
    }

    /// <summary>
    /// Shows or hides the replay and close buttons together.
    /// </summary>
    private void ShowButtons(bool a_visible) {
        NGUITools.SetActive(m_replayBtn.gameObject, a_visible);
        NGUITools.SetActive(m_closeBtn.gameObject, a_visible);
    }
}
