/*
 * Drives an NGUI results page after a match. ShowWinLoose receives coins, XP, scores and bar
 * percentages, fills the labels, colours the outcome message, starts three staggered XP bar tweens
 * and pops the modifier bubbles. The animations run through iTween value tweens, which call back
 * into this object's methods by name, and through coroutines, which OnStop and OnDestroy cancel.
 * Button clicks are forwarded to m_INGUIWinLoseStateCallBack when it is set. OnStart resets the
 * bars and labels to zero, so it has to run before ShowWinLoose fills them.
 */
using System.Collections;
using LORROTEC;
using UnityEngine;

public class CWinLoosePage : CNguiPage
{
	/// <summary>
	/// Receives the forwarded button clicks and the SetOpponentData request. Every forwarding
	/// method skips the call while this is null.
	/// </summary>
	public INGUIWinLoseStateCallBack m_INGUIWinLoseStateCallBack;

	public UISprite m_background;

	public UILabel m_CoinsText;

	public UILabel m_Xp;

	public UILabel m_UserScore;

	public UILabel m_OppUserScore;

	public UISprite m_PlayerFloor;

	public UISprite m_OpponentFloor;

	public UIImageButton m_WinLooseContinue;

	public UIImageButton m_RechallengeBtn;

	public UILabel m_rechallenge;

	public UILabel m_continue;

	public UILabel m_uscore;

	public UILabel m_oscore;

	public UILabel m_msg;

	public UISprite m_combo;

	public UISprite m_xpbefore;

	public UISprite m_xpafter;

	public UISprite m_xptotal;

	/// <summary>
	/// Full XP bar width in local scale units. XpBars clamps each bar to it.
	/// </summary>
	public float m_BarWidth = 179f;

	public float m_BarHeight = 24f;

	/// <summary>
	/// Seconds each bar tween takes. fillXpBars also chains these into the start delays, so bar two
	/// starts when bar one ends and bar three when bar two ends.
	/// </summary>
	public float m_firstBarFillRate = 1f;

	public float m_secondBarFillRate = 1.5f;

	public float m_thirdBarFillRate = 2.5f;

	private float m_firstBarDelay;

	private float m_secondBarDelay;

	private float m_thirdBarDelay;

	public int m_CashForBuyingMultiplier;

	public UIImageButton m_CoinsMultiplier;

	public UILabel m_CashLabel;

	public UILabel m_multipliercoins;

	public GameObject m_doubler;

	public GameObject m_doubler2;

	public GameObject m_multiplier;

	public TweenScale m_storebubble;

	public TweenScale m_multiplierbubble;

	/// <summary>
	/// Values cached by ShowWinLoose. ShowModifiers reads m_combomultiplier and m_permanentmodifier
	/// to choose which badges and bubbles to show.
	/// </summary>
	public int m_scorecoins;

	public int m_totalcoins;

	public int m_earnedcoins;

	public int m_permanentmodifier;

	public int m_combomultiplier;

	public UISprite m_stadium;

	public UIPanel m_panel;

	public ParticleSystem m_coinparticleSystem;

	/// <summary>
	/// Set to VisibleCoins by ShowWinLoose. No other value is assigned in this class.
	/// </summary>
	public CWinLoosePage.OnGoingAnimationStatus m_OnGoingAnimationStatus;

	public UIImageButton m_addrival;

	private void Awake()
	{
		// Both bubbles start hidden and appear only through BubblePopUp.
		m_storebubble.gameObject.SetActive(false);
		m_multiplierbubble.gameObject.SetActive(false);
	}

	protected override void OnStart()
	{
		base.OnStart();
		// The background shows only when GameUIManager.challengeResult is set. The flag is then
		// cleared, so the next start of the page hides the background unless something sets the
		// flag again.
		if (GameUIManager.challengeResult)
		{
			m_background.gameObject.SetActive(true);
			GameUIManager.challengeResult = false;
		}
		else
		{
			m_background.gameObject.SetActive(false);
		}
		m_rechallenge.text = CButtonNames.m_winloose_rechallenge;
		NGUITools.SetActive(m_doubler, false);
		NGUITools.SetActive(m_doubler2, false);
		NGUITools.SetActive(m_multiplier, false);
		// All three bars collapse to a sliver and every counter reads zero until ShowWinLoose
		// fills them.
		m_xpbefore.transform.localScale = new Vector3(0.001f, m_BarHeight, 0f);
		m_xpafter.transform.localScale = new Vector3(0.001f, m_BarHeight, 0f);
		m_xptotal.transform.localScale = new Vector3(0.001f, m_BarHeight, 0f);
		m_CoinsText.text = "0";
		m_Xp.text = "0";
		m_UserScore.text = "0";
		m_multipliercoins.text = "0";
		this.ShowButtons(true);
	}

	public void ActivateFloor(bool a_bool)
	{
		NGUITools.SetActive(this.m_PlayerFloor.gameObject, a_bool);
		NGUITools.SetActive(this.m_OpponentFloor.gameObject, a_bool);
	}

	public void ShowWinLoose(int a_coins, int a_xp, int a_userscore, int a_oppuserscore, string a_state, bool a_quit, float a_beforPer, float a_afterPer, float a_totalper, int a_permanentmodifier, int a_combomultiplier, int a_earnedcoins, int a_scorecoins, int a_CashForBuyingMultiplier)
	{
		// ShowButtons(true) also runs in OnStart and again in BubblePopUp, so the buttons end up
		// visible for any score.
		if (a_userscore <= 0)
		{
			this.ShowButtons(true);
		}
		this.m_CashForBuyingMultiplier = a_CashForBuyingMultiplier;
		this.m_earnedcoins = a_earnedcoins;
		this.m_scorecoins = a_scorecoins;
		this.m_totalcoins = a_coins;
		this.m_permanentmodifier = a_permanentmodifier;
		this.m_combomultiplier = a_combomultiplier;
		CLog.Add(string.Concat(new object[]
		{
			"ShowWinLoose : ",
			a_coins,
			" xp : ",
			a_xp,
			" userscore : ",
			a_userscore,
			" oppuserscore: ",
			a_oppuserscore,
			" beforPer ",
			a_beforPer,
			" a_afterPer: ",
			a_afterPer,
			" a_permanentmodifier ",
			a_permanentmodifier,
			" a_combomultiplier ",
			a_combomultiplier,
			" a_earnedcoins ",
			a_earnedcoins,
			" a_scorecoins :",
			a_scorecoins,
			" m_CashForBuyingMultiplier :: ",
			this.m_CashForBuyingMultiplier
		}));
		// The colour starts all zero. A state string other than the three below leaves the message
		// text unchanged and makes its colour opaque black. A tie uses the same red as a loss.
		Color color = new Color();
		if (a_state == "youwin_text")
		{
			color.r = 0.32941177f;
			color.g = 1f;
			color.b = 0f;
			this.m_msg.text = "YOU WON";
		}
		else if (a_state == "youlose_text")
		{
			color.r = 1f;
			color.g = 0.25882354f;
			color.b = 0.25882354f;
			this.m_msg.text = "YOU LOST";
		}
		else if (a_state == "matchtie_text")
		{
			color.r = 1f;
			color.g = 0.25882354f;
			color.b = 0.25882354f;
			this.m_msg.text = "MATCH TIE";
		}
		color.a = 1f;
		this.m_msg.color = color;
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.SetOpponentData();
		}
		this.fillXpBars(a_beforPer, a_afterPer, a_totalper);
		// The sprite name is built from the combo value: 3 gives "multiplier_3". A sprite with
		// that name must exist in the atlas.
		this.m_combo.spriteName = "multiplier_" + a_combomultiplier;
		this.m_OppUserScore.text = a_oppuserscore.ToString();
		this.m_CashLabel.text = this.m_CashForBuyingMultiplier.ToString();
		this.m_CoinsText.text = a_coins.ToString();
		this.m_Xp.text = a_xp.ToString();
		this.m_UserScore.text = a_userscore.ToString();
		// The multiplier preview is coins times combo: 120 coins with combo 2 shows 240, and combo
		// 0 shows 0.
		this.m_multipliercoins.text = string.Empty + a_coins * a_combomultiplier;
		this.m_OnGoingAnimationStatus = CWinLoosePage.OnGoingAnimationStatus.VisibleCoins;
		this.ShowModifiers();
	}

	public void AddMultiplierCoins(int a_coins)
	{
		// Greys out the multiplier button so it cannot be used twice. The total label then shows
		// the new amount, and the preview resets to 0.
		this.EnableMultiplierButton(false);
		CLog.Add("AddCoins after multiplier : " + a_coins);
		this.m_CoinsText.text = string.Empty + a_coins;
		this.m_multipliercoins.text = "0";
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_coin_movement_incoming);
	}

	private void ShowAnimationForCoinsXP(int a_coins, int a_xp)
	{
		// Counts both labels up from zero over one second, and the two tweens run at the same
		// time. iTween calls UpdateCoins and UpdateXp by name on each update.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0,
			"to",
			a_coins,
			"time",
			1,
			"easetype",
			iTween.EaseType.linear,
			"onupdate",
			"UpdateCoins"
		}));
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0,
			"to",
			a_xp,
			"time",
			1,
			"easetype",
			iTween.EaseType.linear,
			"onupdate",
			"UpdateXp"
		}));
	}

	private void UpdateCoins(int a_coins)
	{
		this.m_CoinsText.text = a_coins.ToString();
	}

	private void UpdateXp(int a_xp)
	{
		// During the count-up the XP label gets a "+ " prefix, while ShowWinLoose writes the bare
		// number.
		this.m_Xp.text = "+ " + a_xp.ToString();
	}

	public void OnReChallengeButtonClicked()
	{
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.OnReChallengeButtonClicked();
		}
	}

	public void OnWinLooseQuitButtonClicked()
	{
		// The exit status and the analytics event are recorded before delegating, whether or not a
		// callback is set.
		CGameData.AdMobExitStatus = CGameData.eAdMobExitStatus.WinLoseScreenCloseBtn;
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.RESULT_CLOSE.ToString(), true, false);
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.OnWinLooseQuitButtonClicked();
		}
	}

	public void OnWinLooseContinueButtonClicked()
	{
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.OnWinLooseContinueButtonClicked();
		}
	}

	public void ShowCombo(int a_sprite)
	{
		this.m_combo.spriteName = "multiplier_" + a_sprite.ToString();
	}

	public void OnCoinMultiplayerClicked()
	{
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.OnCoinMultiplayerClicked();
		}
	}

	public void fillXpBars(float a_beforPer, float a_afterPer, float a_totalPer)
	{
		// The bars are reset to 0.1 wide, and each tween then starts from 1. With the default
		// rates the delays are 0, then 0+1 = 1, then 1+1.5 = 2.5. The third bar fills for 2.5 s,
		// so all three finish at 5 s.
		this.m_xpbefore.transform.localScale = new Vector3(0.1f, this.m_BarHeight, 0f);
		this.m_xpafter.transform.localScale = new Vector3(0.1f, this.m_BarHeight, 0f);
		this.m_xptotal.transform.localScale = new Vector3(0.1f, this.m_BarHeight, 0f);
		this.m_firstBarDelay = 0f;
		this.m_secondBarDelay = this.m_firstBarDelay + this.m_firstBarFillRate;
		this.m_thirdBarDelay = this.m_secondBarDelay + this.m_secondBarFillRate;
		// Each percentage is converted to a width by XpBars before its tween starts.
		float a_scale = this.XpBars(a_beforPer);
		this.AnimatBeforeXpBars(a_scale);
		float a_scale2 = this.XpBars(a_afterPer);
		this.AnimatAfterXpBars(a_scale2);
		float a_scale3 = this.XpBars(a_totalPer);
		this.AnimatTotalXpBars(a_scale3);
		CLog.Add(string.Concat(new object[]
		{
			"bar width = ",
			a_scale,
			" -- ",
			a_scale2,
			" -- ",
			a_scale3
		}));
	}

	public float XpBars(float a_percentage)
	{
		// The percentage is rounded and floored at 1, then scaled. For example, 50.4 gives 50, so
		// 179*50/100 = 89.5. Zero or a negative value gives 1, so 1.79. 150 gives 268.5, which
		// clamps to 179. Because num is at least 1, the lower clamp matters only when m_BarWidth
		// is below 100.
		float num = (float)Mathf.Max(1, Mathf.RoundToInt(a_percentage));
		float result = this.m_BarWidth * num / 100f;
		if (result <= 1f)
		{
			result = 1f;
		}
		else if (result >= this.m_BarWidth)
		{
			result = this.m_BarWidth;
		}
		return result;
	}

	public void AnimatBeforeXpBars(float a_scale)
	{
		// iTween looks up onupdate and onstart by method name on this game object. Renaming
		// UpdateBeforeXpBars or PlaySound stops the bar from moving or the sound from playing,
		// with no compile error. The same holds for the other two bars.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			a_scale,
			"delay",
			this.m_firstBarDelay,
			"time",
			this.m_firstBarFillRate,
			"easetype",
			iTween.EaseType.linear,
			"onupdate",
			"UpdateBeforeXpBars",
			"onstart",
			"PlaySound"
		}));
	}

	public void UpdateBeforeXpBars(float a_scale)
	{
		this.m_xpbefore.transform.localScale = new Vector3(a_scale, this.m_BarHeight, 0f);
	}

	public void AnimatAfterXpBars(float a_scale)
	{
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			a_scale,
			"delay",
			this.m_secondBarDelay,
			"time",
			this.m_secondBarFillRate,
			"easetype",
			iTween.EaseType.linear,
			"onupdate",
			"UpdateAfterXpBars",
			"onstart",
			"PlaySound"
		}));
	}

	public void UpdateAfterXpBars(float a_scale)
	{
		this.m_xpafter.transform.localScale = new Vector3(a_scale, this.m_BarHeight, 0f);
	}

	public void AnimatTotalXpBars(float a_scale)
	{
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			1,
			"to",
			a_scale,
			"delay",
			this.m_thirdBarDelay,
			"time",
			this.m_thirdBarFillRate,
			"easetype",
			iTween.EaseType.linear,
			"onupdate",
			"UpdateTotalXpBars",
			"onstart",
			"PlaySound"
		}));
	}

	public void UpdateTotalXpBars(float a_scale)
	{
		this.m_xptotal.transform.localScale = new Vector3(a_scale, this.m_BarHeight, 0f);
	}

	/// <summary>
	/// Called by iTween as each bar tween starts, so the sound plays three times, at each bar's
	/// delay.
	/// </summary>
	public void PlaySound()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_xp_bar_start);
	}

	public void OnCoinsAnimationComplete()
	{
		CLog.Warn("OnCoinsAnimationComplete");
	}

	public void StartCoinTransition()
	{
		CLog.Add("StartTransition");
	}

	public void EndCoinTransition()
	{
		CLog.Add("EndCoinTransition");
		// The particle object is activated first, because a particle system on an inactive object
		// does not play.
		this.m_coinparticleSystem.gameObject.active = true;
		this.m_coinparticleSystem.Play();
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_coin_movement_outgoing);
		this.OnCoinsAnimationComplete();
	}

	public void ShowModifiers()
	{
		// The store bubble pops immediately. The multiplier bubble follows half a second later,
		// and only when the combo is positive.
		float num = 0f;
		float num2 = num + 0.5f;
		base.StartCoroutine(this.BubblePopUp(this.m_storebubble, num, 6f, 0.5f));
		if (this.m_combomultiplier > 0)
		{
			NGUITools.SetActive(this.m_multiplier, true);
			base.StartCoroutine(this.BubblePopUp(this.m_multiplierbubble, num2, 6f, 0.5f));
		}
		// A permanent modifier above 1 shows a doubler badge. doubler2 is used when the multiplier
		// badge is also showing; otherwise doubler is used.
		if (this.m_permanentmodifier > 1)
		{
			if (this.m_combomultiplier > 0)
			{
				NGUITools.SetActive(this.m_doubler2, true);
			}
			else
			{
				NGUITools.SetActive(this.m_doubler, true);
			}
		}
	}

	public void EnableMultiplierButton(bool a_bool)
	{
		// The component is turned off while the collider and all three sprite names are switched,
		// then turned back on at the end. true makes the button clickable with normal art; false
		// blocks clicks and greys it.
		this.m_CoinsMultiplier.enabled = false;
		if (a_bool)
		{
			this.m_CoinsMultiplier.GetComponent<BoxCollider>().enabled = true;
			this.m_CoinsMultiplier.normalSprite = "Multiplaier_button";
			this.m_CoinsMultiplier.hoverSprite = "Multiplaier_button";
			this.m_CoinsMultiplier.pressedSprite = "Multiplaier_button";
		}
		else
		{
			this.m_CoinsMultiplier.GetComponent<BoxCollider>().enabled = false;
			this.m_CoinsMultiplier.normalSprite = "Multiplaier_button_Grey";
			this.m_CoinsMultiplier.hoverSprite = "Multiplaier_button_Grey";
			this.m_CoinsMultiplier.pressedSprite = "Multiplaier_button_Grey";
		}
		this.m_CoinsMultiplier.enabled = true;
	}

	public void OnAddRivalClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.MULTI_RESULT_ADD_FRIEND.ToString(), true, false);
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.OnAddRivalClicked();
		}
		CLog.Warn(CGameFSM.GameFSM.m_rivalset.ToString());
		// After forwarding the click, the button is disabled if the state machine reports the
		// rival as set.
		if (CGameFSM.g_fsm.m_rivalset)
		{
			this.m_addrival.enabled = false;
		}
	}

	public void HideAddrivalButton()
	{
		NGUITools.SetActive(this.m_addrival.gameObject, false);
	}

	public void ShowStadium(bool a_bool)
	{
		NGUITools.SetActive(this.m_stadium.gameObject, a_bool);
	}

	public void OnStoreButtonClicked()
	{
		if (this.m_INGUIWinLoseStateCallBack != null)
		{
			this.m_INGUIWinLoseStateCallBack.OnStoreButtonClicked();
		}
	}

	/// <summary>
	/// With delay 0.5, wait 6 and reverse 0.5, the bubble pops at 0.5 s, starts shrinking at 6.5 s
	/// and hides at 7 s. A pop sound plays when it appears and again when it hides.
	/// </summary>
	public IEnumerator BubblePopUp(TweenScale a_bubble, float a_delay, float a_wait, float a_reversetime)
	{
		yield return new WaitForSeconds(a_delay);
		this.ShowButtons(true);
		NGUITools.SetActive(a_bubble.gameObject, true);
		a_bubble.Play(true);
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_bubble_pop);
		yield return new WaitForSeconds(a_wait);
		a_bubble.Play(false);
		yield return new WaitForSeconds(a_reversetime);
		NGUITools.SetActive(a_bubble.gameObject, false);
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.result_bubble_pop);
		yield break;
	}

	protected override void OnStop()
	{
		base.OnStop();
		// Stops pending BubblePopUp coroutines, so bubbles don't pop or hide after the page has
		// stopped.
		base.StopAllCoroutines();
	}

	private void OnDestroy()
	{
		base.StopAllCoroutines();
	}

	public void CoinMultiplierAnimationEnd()
	{
	}

	/// <summary>
	/// Rechallenge and continue are always shown or hidden together.
	/// </summary>
	private void ShowButtons(bool a_visible)
	{
		NGUITools.SetActive(this.m_RechallengeBtn.gameObject, a_visible);
		NGUITools.SetActive(this.m_WinLooseContinue.gameObject, a_visible);
	}

	public enum OnGoingAnimationStatus
	{
		VisibleCoins,
		EarnedCoins,
		CoinTransition,
		ScoreCoins,
		Modifier,
		Complete
	}
}
