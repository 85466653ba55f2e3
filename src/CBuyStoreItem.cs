/*
 * Drives the detail page for one store item. DisplayData stores a CCustmizeObject and a callback,
 * picks the sub-window by the item's object type, and sets price, lock, badge and button state
 * from the user's level and ownership. ShowDifferenceInBars compares the item's accuracy, power
 * and timing with an equipped item and scales three groups of bars to show a gain or a loss.
 * Button handlers pass user actions to the callback stored by DisplayData, and most of them return
 * early during the store tutorial. OnGameUpdate spins the guide arrows, rotates the character
 * during a drag, and counts down the locked-item highlight. DisplayData must run before the
 * handlers and ShowDifferenceInBars, because they read m_obj.
 */
using System.Collections.Generic;
using UnityEngine;

public class CBuyStoreItem : CNguiPage {
    public UISprite m_arrow;
    public UISprite m_arrow2;
    /// <summary>
    /// Z angle in degrees for the spinning arrows. OnGameUpdate lowers it by 100 per second and
    /// wraps it back to 0 at -360.
    /// </summary>
    public float m_rotation;
    /// <summary>
    /// Copied from GameUIManager.CharacterArrowSetting by ShowHideArrow. The arrows spin in
    /// OnGameUpdate only while it equals 1.
    /// </summary>
    public int m_CharacterArrowSetting;
    public UIImageButton m_Lock;
    public UIImageButton m_Equip;
    public UIImageButton m_Buy;
    /// <summary>
    /// Receives every user action on this page. DisplayData sets it, and each handler checks it for
    /// null before using it.
    /// </summary>
    public INGUINewStoreStateCallBack m_INGUINewStoreStateCallBack;
    public float m_offsetx;
    public GameObject m_go;
    public GameObject m_cashpanel;
    public GameObject m_coinspanel;
    public UISprite m_powerBar;
    public UISprite m_timingBar;
    public UISprite m_accuracyBar;
    public UISprite m_positiveDiffPowerBar;
    public UISprite m_positiveDiffTimingBar;
    public UISprite m_positiveDiffAccuracyBar;
    public UISprite m_negativeDiffPowerBar;
    public UISprite m_negativeDiffTimingBar;
    public UISprite m_negativeDiffAccuracyBar;
    public UISprite m_currency;
    public GameObject m_icon;
    public UISprite m_texture;
    public UILabel m_cashprice;
    public UILabel m_coinsprice;
    public UISprite m_priceTexture;
    public UILabel m_itemname;
    public CUserData UserData;
    public CCustmizeObject m_obj;
    public UILabel m_CoinLabel;
    public UILabel m_CashLabel;
    public UISprite m_Sale;
    public UISprite m_Pacakge;
    public UILabel m_EnergyDiff;
    public UILabel m_AccuracyDiff;
    public UILabel m_TimingDiff;
    public string _type;
    public UISprite m_iconbg;
    public UILabel m_equip;
    public UILabel m_buy;
    public UILabel m_levelreq;
    public UILabel m_powerupDetails;
    public UILabel m_AccuracyValue;
    public UILabel m_EnergyValue;
    public UILabel m_TimingValue;
    /// <summary>
    /// Seconds the locked background stays at full alpha after a buy attempt on a locked item.
    /// onBuyButtonClick copies it into m_timer.
    /// </summary>
    public int m_maxtimer = 2;
    public GameObject m_PowerupWindow;
    public GameObject m_StoreItemWindow;
    public GameObject m_mystryboxWindow;
    public GameObject m_coinMultiplierWindow;
    public UILabel m_mystryboxDescription;
    public UILabel m_coinmultiplierDetails;
    public UISprite m_gachaImage;
    public UISprite m_coinImage;
    public UISprite m_lockedbg;
    public GameObject m_lv;
    /// <summary>
    /// True while the locked-item highlight countdown runs. OnGameUpdate clears it when m_timer
    /// reaches 0.
    /// </summary>
    private bool canUpdateTimer;
    public float m_timer;
    public UISprite m_accuracystat;
    public UISprite m_powerstat;
    public UISprite m_timingstat;
    public UILabel m_HHvalue;
    /// <summary>
    /// Sprite names that SetHHPanelIcon chooses from by the item's name.
    /// </summary>
    private string m_magnetIcon = "icon_magnet_hhpanel";
    private string m_powerIcon = "icon_power_hhpanel";
    private string m_timingIcon = "icon_timer_hhpanel";
    private string m_splitterIcon = "icon_splitter_hhpanel";
    private string m_slomoIcon = "icon_slomo_hhpanel";
    public TweenPosition m_HHPanel;
    public UISprite m_HHpanelIcon;
    public UIPanel m_BubblePanel;
    public UIAnchor m_BubblePanelAnchor;
    public UILabel m_BubbleText;
    public UIPanel m_InvBubblePanel;
    public UIAnchor m_InvBubblePanelAnchor;
    public UILabel m_InvBubbleText;
    public UIImageButton m_DiamondBtn;
    public UIImageButton m_BackBtn;
    public GameObject m_TutorialBackBtn;
    private CStoreManager m_storeManager;
    /// <summary>
    /// Set by CharacterPanelClicked and cleared on click release. While it is set, each frame's
    /// mouse movement rotates the character.
    /// </summary>
    private bool m_bCharacterRotationActive;
    private static Dictionary<string, int> en;
    /// <summary>
    /// ToString on these values gives the sprite name assigned to the stat arrow icons.
    /// </summary>
    public enum ArrowSprites {
        minus_stat_small,
        plus_stat_small
    }
    /// <summary>
    /// Clears the timer flag and offset, syncs the arrows with the global setting, shows the user's
    /// current cash and coins, and hides the tutorial bubbles before any item is displayed.
    /// </summary>
    protected override void OnStart() {
        base.OnStart();
        canUpdateTimer = false;
        m_offsetx = 0;
        ShowHideArrow();
        CUserData user = CGameFSM.GameFSM.GetUserData();
        m_CashLabel.text = user.Cash.ToString();
        m_CoinLabel.text = user.Coins.ToString();
        m_equip.text = CButtonNames.m_buystore_equip;
        m_buy.text = CButtonNames.m_buystore_buy;
        SetTutorialStuff();
    }
    /// <summary>
    /// Writes the given strings into the cash and coin labels exactly as passed, with no formatting
    /// or parsing.
    /// </summary>
    public void ShowUpdatedCashCoinsValue(string a_hardCurrency, string a_softCurrency) {
        m_CashLabel.text = a_hardCurrency;
        m_CoinLabel.text = a_softCurrency;
    }
    /// <summary>
    /// Stores the item and callback, then rebuilds every part of the page from them. refreshPage
    /// calls it again with the stored values.
    /// </summary>
    public void DisplayData(CCustmizeObject a_obj, INGUINewStoreStateCallBack a_INGUINewStoreStateCallBack) {
        NGUITools.SetActive(m_TutorialBackBtn, false);
        _type = CGameData.Build_type;
        m_obj = a_obj;
        m_INGUINewStoreStateCallBack = a_INGUINewStoreStateCallBack;
        // Has to come after the m_obj assignment, because the window choice and ShowHHPanel read
        // m_obj.
        SetPowerOrItemWindowOrMystryBoxWindowOrCoinMultiplier();
        UserData = CGameFSM.GameFSM.GetUserData();
        if (a_obj.m_Atlas != null) {
            // The sprite is hidden while its atlas and name change. It is shown again after
            // MakePixelPerfect resizes it.
            m_texture.enabled = false;
            m_texture.atlas = m_obj.m_Atlas;
            // Drops the last 8 characters of the icon file name to get the sprite name, so the
            // name needs at least 8 characters or Remove throws. For example, a 12-character name
            // keeps its first 4 characters.
            string imageName = m_obj.m_strIconImage.Remove(m_obj.m_strIconImage.Length - 8);
            LORROTEC.CLog.Warn(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> imageName : "+imageName);
            m_texture.spriteName = imageName;
            m_texture.MakePixelPerfect();
            m_texture.enabled = true;
            LORROTEC.CLog.Add(" a_obj.m_Atlas  : " + imageName + " :: " + m_obj.m_Atlas.ToString());
        } else {
            LORROTEC.CLog.Add(" a_obj.m_Atlas is null : ");
        }
       
        m_powerupDetails.text = m_obj.m_strPowerUpDesription;
        m_coinmultiplierDetails.text = "Porker will help you earn 2X coins in the game forever!";
        m_itemname.text = m_obj.StoreObjectName;
        m_levelreq.text = m_obj.m_iRequireLevel.ToString();
        // In the store tutorial, only item 9004 shows the buy bubble, and only while it is
        // unowned. The back button is hidden, which leaves no back route from this page.
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial && m_obj.m_iID == 9004) {
            if (m_obj.m_iOwned == 0)
                SetBubbleState(0);
            NGUITools.SetActive(m_BackBtn.gameObject, false);
        }
        else {
            NGUITools.SetActive(m_BubblePanel.gameObject, false);
            NGUITools.SetActive(m_BackBtn.gameObject, true);
        }

        // Soft-currency items show the coin price panel and hard-currency items show the cash
        // panel. Any other currency type leaves both panels as they were.
        if (m_obj.m_CurrencyType == CCustmizeObject.EStoreCurrencyType.Soft) {
            NGUITools.SetActive(m_coinspanel.gameObject, true);
            NGUITools.SetActive(m_cashpanel.gameObject, false);
            m_coinsprice.text = "" + m_obj.m_iCost;
        }

        if (m_obj.m_CurrencyType == CCustmizeObject.EStoreCurrencyType.Hard) {
            NGUITools.SetActive(m_coinspanel.gameObject, false);
            NGUITools.SetActive(m_cashpanel.gameObject, true);
            m_cashprice.text = "" + m_obj.m_iCost;
        }

        // Both badges start hidden. The package and sale badges come back only on the Buy path.
        m_Pacakge.alpha = 0;
        m_Sale.alpha = 0;
        // Owned items show Equip instead of Buy. Powerups keep the Buy button whatever the owned
        // count, and ShowHHPanel shows their count instead.
        if (m_obj.m_iOwned > 0 && m_obj.StoreObjectType != CCustmizeObject.EStoreObjectType.Powerups) {
            NGUITools.SetActive(m_Equip.gameObject, true);
            NGUITools.SetActive(m_Buy.gameObject, false);
        }
        else {
            NGUITools.SetActive(m_Equip.gameObject, false);
            NGUITools.SetActive(m_Buy.gameObject, true);
            if (m_obj.m_bIsPackage) {
                m_Pacakge.alpha = 1;
            }
            if (m_obj.m_iDiscount > 0) {
                m_Sale.alpha = 1;
            }
        }

        // Below the required level, the locked background is shown at 0.2 alpha. The Lock button
        // is hidden on both paths.
        int userLevel = GetUserLevel();
        if (userLevel >= m_obj.m_iRequireLevel) {
            NGUITools.SetActive(m_Lock.gameObject, false);
            NGUITools.SetActive(m_lockedbg.gameObject, false);
        }
        else {
            m_lockedbg.alpha = 0.2f;
            NGUITools.SetActive(m_Lock.gameObject, false);
            NGUITools.SetActive(m_lockedbg.gameObject, true);
        }
        // Sets the icon background color: white for owned and equipped, orange for owned but not
        // equipped, red for unowned, and grey for unowned and above the user's level. For example,
        // an unowned item that needs level 5 gets grey at user level 3.
        Color32 bgcolor = new Color32(255, 255, 255, 255);
        if (m_obj.m_iOwned > 0) {
            if (m_obj.m_iEquip == 1) {
                bgcolor = new Color32(255, 255, 255, 255);
            }
            else { bgcolor = new Color32(241, 90, 36, 255); }
        }
        else {
            bgcolor = new Color32(255, 0, 0, 255);
            if (userLevel < m_obj.m_iRequireLevel) {
                bgcolor = new Color32(84, 84, 84, 255);
            }
        }
        m_iconbg.color = bgcolor;
        Color32 color = new Color32(127, 201, 239, 255);
        m_itemname.color = color;
    }
    /// <summary>
    /// Runs after the tutorial purchase. refreshPage redraws a powerup item. Buy and Back are
    /// hidden after that, because DisplayData can show them again. The tutorial back button is
    /// enabled last, because DisplayData hides it.
    /// </summary>
    public void ActivateAfterPurchaseTutorial() {
        refreshPage();
        NGUITools.SetActive(m_Buy.gameObject, false);
        NGUITools.SetActive(m_BackBtn.gameObject, false);
        StartCoroutine(ChangeBubblePosToBackBtn());
        NGUITools.SetActive(m_TutorialBackBtn, true);
    }
    /// <summary>
    /// Shows one tutorial hint bubble for a_Pos. Position 0 points at Buy and hides itself after 4
    /// seconds. Position 1 shows the item count hint and switches to 2 after 2 seconds. Position 2
    /// points at the back route. Any other value just hides both bubbles. Outside the store
    /// tutorial and the just-purchased state, both bubbles are hidden and a_Pos is ignored.
    /// </summary>
    public void SetBubbleState(int a_Pos) {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial || CGameData.JustPurchasedInTutorial) {
            // Both bubbles are hidden first, so only the one selected below ends up visible.
            NGUITools.SetActive(m_BubblePanel.gameObject, false);
            NGUITools.SetActive(m_InvBubblePanel.gameObject, false);
            

            switch (a_Pos) {
                case 0:
                    m_BubblePanelAnchor.relativeOffset = new Vector2(-0.21f, 0.10f);
                    m_BubbleText.text = "Buy\nSplitter";
                    CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.bubble_sound);
                    NGUITools.SetActive(m_BubblePanel.gameObject, true);
                    StartCoroutine(HideBubble());
                    break;

                case 1:
                    m_InvBubblePanelAnchor.relativeOffset = new Vector2(0.53f, 0.72f);
                    m_InvBubbleText.text = "Number of \n Splitter";
                    CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.bubble_sound);
                    NGUITools.SetActive(m_InvBubblePanel.gameObject, true);
                    NGUITools.SetActive(m_BackBtn.gameObject, false);
                    StartCoroutine(ChangeBubblePosToBackBtn());
                    break;

                case 2:
                    m_InvBubblePanelAnchor.relativeOffset = new Vector2(0.09f, 0.09f);
                    m_InvBubbleText.text = "Go back to\nMain Menu";
                    CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.bubble_sound);
                    NGUITools.SetActive(m_BackBtn.gameObject, false);
                    NGUITools.SetActive(m_InvBubblePanel.gameObject, true);
                    break;

                default:
                    break;
            }
            // After the tutorial purchase, Buy stays hidden whichever bubble was chosen.
            if (CGameData.JustPurchasedInTutorial) {
                NGUITools.SetActive(m_Buy.gameObject, false);
            }
        }
        else {
            NGUITools.SetActive(m_BubblePanel.gameObject, false);
            NGUITools.SetActive(m_InvBubblePanel.gameObject, false);
        }
    }

    /// <summary>
    /// Hides the buy bubble 4 seconds after SetBubbleState(0) shows it.
    /// </summary>
    private System.Collections.IEnumerator HideBubble() {
        yield return new WaitForSeconds(4f);
        NGUITools.SetActive(m_BubblePanel.gameObject, false);
    }
        /// <summary>
        /// Waits 2 seconds, then switches to bubble position 2. SetBubbleState checks the tutorial
        /// flags again, so if they were cleared in the meantime it hides the bubbles instead.
        /// </summary>
        private System.Collections.IEnumerator ChangeBubblePosToBackBtn()
        {
        yield return new WaitForSeconds(2f);
        NGUITools.SetActive(m_InvBubblePanel.gameObject, true);
        SetBubbleState(2);
    }


    /// <summary>
    /// For each of accuracy, power and timing, diff is this item's stat minus the equipped item's
    /// stat. Equal stats hide the arrow and show only the base bar. On a gain, the base bar stays
    /// at the equipped value and the positive bar reaches the new value. On a loss, the base bar
    /// shows the new value and the negative bar the equipped value. Each bar adds the matching
    /// total. Example: accuracy 30 against equipped 20 with a total of 10 gives base 30, positive
    /// 40, diff label 10 and value label 40.
    /// </summary>
    public void ShowDifferenceInBars(float a_EquippedItemAccuracy, float a_EquippedItemPower, float a_EquippedItemTiming, float totalEquippedAccuracy, float totalEquippedPower, float totalEquippedTiming) {
        // Stays 0, so it adds nothing to the bar lengths below.
        float newfloatvalue = 0;
        float diff = m_obj.m_iAccuracy - a_EquippedItemAccuracy;
        m_AccuracyDiff.text = string.Empty;
        m_EnergyDiff.text = string.Empty;
        m_TimingDiff.text = string.Empty;

        // The stat icons are disabled while their sprites change and are all enabled again at the
        // end. Their GameObjects are reactivated here and turned off again only for stats with no
        // difference.
        m_accuracystat.enabled = false;
        m_powerstat.enabled = false;
        m_timingstat.enabled = false;

        m_accuracystat.gameObject.active = true;
        m_powerstat.gameObject.active = true;
        m_timingstat.gameObject.active = true;

        if (diff == 0) {
            m_accuracystat.gameObject.active = false;
            m_accuracystat.spriteName = ArrowSprites.plus_stat_small.ToString();
            ScaleBars(m_negativeDiffAccuracyBar, 0);
            ScaleBars(m_positiveDiffAccuracyBar, 0);
            ScaleBars(m_accuracyBar, (a_EquippedItemAccuracy + totalEquippedAccuracy));

        }
        else {
            if (diff > 0) {
                m_accuracystat.spriteName = ArrowSprites.plus_stat_small.ToString();
                ScaleBars(m_negativeDiffAccuracyBar, 0);
                ScaleBars(m_positiveDiffAccuracyBar, (m_obj.m_iAccuracy + newfloatvalue + totalEquippedAccuracy));
                m_AccuracyDiff.text = diff.ToString();
                ScaleBars(m_accuracyBar, (a_EquippedItemAccuracy + totalEquippedAccuracy));

            }
            else {
                m_accuracystat.spriteName = ArrowSprites.minus_stat_small.ToString();
                ScaleBars(m_positiveDiffAccuracyBar, 0);
                ScaleBars(m_accuracyBar, (m_obj.m_iAccuracy + newfloatvalue + totalEquippedAccuracy));
                ScaleBars(m_negativeDiffAccuracyBar, (a_EquippedItemAccuracy + totalEquippedAccuracy));
                // The label shows the size of the loss without a sign. The minus arrow sprite
                // carries the direction.
                m_AccuracyDiff.text = Mathf.Abs(diff).ToString();
            }
        }
        // The value label shows this item's stat plus the equipped total, not the difference.
        setTextLabel(m_AccuracyValue, m_obj.m_iAccuracy + totalEquippedAccuracy, -120);

        // Power follows the same three cases as accuracy, writing to the energy labels.
        diff = m_obj.m_iPower - a_EquippedItemPower;
        if (diff == 0) {
            m_powerstat.gameObject.active = false;
            m_powerstat.spriteName = ArrowSprites.plus_stat_small.ToString();
            ScaleBars(m_negativeDiffPowerBar, 0);
            ScaleBars(m_positiveDiffPowerBar, 0);
            ScaleBars(m_powerBar, (a_EquippedItemPower + totalEquippedPower));

        }
        else {
            if (diff > 0) {
                m_powerstat.spriteName = ArrowSprites.plus_stat_small.ToString();
                ScaleBars(m_negativeDiffPowerBar, 0);
                ScaleBars(m_positiveDiffPowerBar, (m_obj.m_iPower + newfloatvalue + totalEquippedPower));
                m_EnergyDiff.text = diff.ToString();
                ScaleBars(m_powerBar, (a_EquippedItemPower + totalEquippedPower));

            }
            else {
                m_powerstat.spriteName = ArrowSprites.minus_stat_small.ToString();
                ScaleBars(m_positiveDiffPowerBar, 0);
                m_EnergyDiff.text = Mathf.Abs(diff).ToString();
                ScaleBars(m_powerBar, (m_obj.m_iPower + newfloatvalue + totalEquippedPower));
                ScaleBars(m_negativeDiffPowerBar, (a_EquippedItemPower + totalEquippedPower));
            }
        }
        setTextLabel(m_EnergyValue, m_obj.m_iPower + totalEquippedPower, -60);

        // Timing follows the same three cases, writing to the timing labels.
        diff = m_obj.m_iTiming - a_EquippedItemTiming;
        if (diff == 0) {
            m_timingstat.gameObject.active = false;
            m_timingstat.spriteName = ArrowSprites.plus_stat_small.ToString();
            ScaleBars(m_positiveDiffTimingBar, 0);
            ScaleBars(m_negativeDiffTimingBar, 0);
            ScaleBars(m_timingBar, (a_EquippedItemTiming + totalEquippedTiming));

        }
        else {
            if (diff > 0) {
                m_timingstat.spriteName = ArrowSprites.plus_stat_small.ToString();
                ScaleBars(m_negativeDiffTimingBar, 0);
                ScaleBars(m_positiveDiffTimingBar, (m_obj.m_iTiming + newfloatvalue + totalEquippedTiming));
                ScaleBars(m_timingBar, (a_EquippedItemTiming + totalEquippedTiming));
                m_TimingDiff.text = diff.ToString();

            }
            else {
                m_timingstat.spriteName = ArrowSprites.minus_stat_small.ToString();
                ScaleBars(m_positiveDiffTimingBar, 0);
                ScaleBars(m_timingBar, (m_obj.m_iTiming + newfloatvalue + totalEquippedTiming));
                ScaleBars(m_negativeDiffTimingBar, (a_EquippedItemTiming + totalEquippedTiming));
                m_TimingDiff.text = Mathf.Abs(diff).ToString();
            }
        }
        setTextLabel(m_TimingValue, m_obj.m_iTiming + totalEquippedTiming, -180);
        m_accuracystat.enabled = true;
        m_powerstat.enabled = true;
        m_timingstat.enabled = true;
    }

    /// <summary>
    /// Maps a stat value to a bar width. The value is clamped to 0..100 and scaled so that 100
    /// gives an x scale of 80. For example, 45 gives 36 and 150 gives 80. Zero or negative values
    /// give 0.1, keeping the scale non-zero. Only the x scale changes; y is kept.
    /// </summary>
    public void ScaleBars(UISprite a_bar, float a_value) {
        int maxValue = 100;
        float max = 80;
        if (a_value <= 0) {
            a_value = 0;
        }
        if (a_value != 0) {
            if (a_value >= maxValue) {
                a_value = maxValue;
            }
            float updateValue = ((max * a_value) / maxValue);
            a_bar.transform.localScale = new Vector2(updateValue, a_bar.transform.localScale.y);
        }
        else {
            a_bar.transform.localScale = new Vector2(.1f, a_bar.transform.localScale.y);
        }
    }

    /// <summary>
    /// Ignored during the store tutorial. Otherwise it passes false to both buy-click event
    /// setters, then asks the callback to close this page.
    /// </summary>
    public void OnOkButtonClicked() {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
            return;

        CGameSoundManager.GetSoundManagerInstance().BackButtonSound();
        if (m_INGUINewStoreStateCallBack != null) {
            m_INGUINewStoreStateCallBack.SetFlurryEventForBuyClick(m_obj, false);
            m_INGUINewStoreStateCallBack.SetFlurryEventForPackageBuyClick(m_obj, false);
            m_INGUINewStoreStateCallBack.CloseBuyStoreItem();
        }
        else {
            LORROTEC.CLog.Warn("Listener is Null");
        }
    }

    /// <summary>
    /// Ends the post-purchase tutorial step. It logs the continue event, clears
    /// JustPurchasedInTutorial, closes this page and goes to the main menu. With the flag cleared,
    /// a pending ChangeBubblePosToBackBtn hides the bubbles instead of showing them. The click
    /// sound plays even when no callback is set.
    /// </summary>
    public void OnTutorialBackButtonClicked() {
        if (m_INGUINewStoreStateCallBack != null) {
            LORROTEC.CLog.Add("OnTutorialBackButtonClicked");
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_STORE_CONTINUE.ToString(), true, false);
            CGameData.JustPurchasedInTutorial = false;
            m_INGUINewStoreStateCallBack.CloseBuyStoreItem();
            m_INGUINewStoreStateCallBack.OnBackToMainMenu();
        }
        else {
            LORROTEC.CLog.Warn("OnTutorialBackButtonClicked Listener is Null");
        }
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
    }
    /// <summary>
    /// Ignored during the store tutorial. Otherwise it returns to the store list page.
    /// </summary>
    public void OnBackButtonClicked() {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
            return;

        if (m_INGUINewStoreStateCallBack != null) {
            CDownloadManager manager = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
            // Leaving is blocked only while the download list holds two or more entries; a count
            // of 1 still allows it.
            if (manager.m_lstOfDownloadObject != null && manager.m_lstOfDownloadObject.Count > 1) {
                return;
            }
            m_INGUINewStoreStateCallBack.OnBackToStorePage();

        }
        else {
            LORROTEC.CLog.Warn("Listener is Null");
        }
    }

    /// <summary>
    /// Blocks buying any item other than 9004 during the store tutorial. Also blocks buying 9004
    /// after the tutorial is completed while JustPurchasedInTutorial is still set.
    /// </summary>
    public void onBuyButtonClick() {
        
        if ((CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial && m_obj.m_iID != 9004) || (CGameData.TutorialStatus == CGameData.eTutorialStatus.Completed && m_obj.m_iID == 9004 && CGameData.JustPurchasedInTutorial))
            return;


 
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial && m_obj.m_iID == 9004) {
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.TUTORIAL_STORE_BUY.ToString(), true, false);
        }

        if (m_INGUINewStoreStateCallBack != null) {
            m_INGUINewStoreStateCallBack.SetFlurryEventForBuyClick(m_obj, true);
            m_INGUINewStoreStateCallBack.SetFlurryEventForPackageBuyClick(m_obj, true);
            // A user below the required level makes no purchase. Instead, the locked background
            // goes to full alpha for m_maxtimer seconds and the level badge zooms from 1 to 1.3
            // over 0.5 seconds. OnGameUpdate later restores alpha 0.3 and scale 1.
            int userLevel = GetUserLevel();
            if (userLevel >= m_obj.m_iRequireLevel) {
                if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial && m_obj.m_iID == 9004) {
                    NGUITools.SetActive(m_BubblePanel.gameObject, false);
                }

                // The callback performs the purchase; this page only forwards the item.
                m_INGUINewStoreStateCallBack.onBuyStoreItemClick(m_obj);
            }
            else {
                IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.STORE_ITEM_BUY_LOCKED.ToString(), true, false);
                m_lockedbg.alpha = 1f;
                m_timer = m_maxtimer;
                canUpdateTimer = true;
                m_lv.transform.localScale = new Vector3(1f, 1f, 0);
                // iTween calls ZoomInLevel by name through the onupdate key with each interpolated
                // value, so renaming that method stops the zoom.
                iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 1.3f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "ZoomInLevel"));
            }
        }
        else {
            LORROTEC.CLog.Warn("m_INGUINewStoreStateCallBack is NULL");
        }
    }

    /// <summary>
    /// Receives values from 1 to 1.3 from the iTween started in onBuyButtonClick and applies each
    /// one to the badge's x and y scale, with z set to 0.
    /// </summary>
    public void ZoomInLevel(float a_zoomin) {
        m_lv.transform.localScale = new Vector3(a_zoomin, a_zoomin, 0);
    }

    /// <summary>
    /// Ignored during the store tutorial. Otherwise it equips the item and returns to the store
    /// page. It then runs OnBackButtonClicked, which asks the callback for the store page again, or
    /// only logs a warning when no callback is set.
    /// </summary>
    public void OnEquipButtonClick() {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
            return;

        if (m_INGUINewStoreStateCallBack != null) {
            m_INGUINewStoreStateCallBack.OnEquipSelectedItem(m_obj);
            m_INGUINewStoreStateCallBack.OnBackToStorePage();
        }
        OnBackButtonClicked();
    }

    /// <summary>
    /// Outside the store tutorial, forwards to the callback. The click sound plays even when no
    /// callback is set.
    /// </summary>
    public void OnAddCashBtn() {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
            return;

        if (m_INGUINewStoreStateCallBack != null) {
            m_INGUINewStoreStateCallBack.OnAddCashBtn();
        }
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
    }

    /// <summary>
    /// Same flow as OnAddCashBtn, for coins.
    /// </summary>
    public void OnAddCoinsBtn() {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
            return;

        if (m_INGUINewStoreStateCallBack != null) {
            m_INGUINewStoreStateCallBack.OnAddCoinsBtn();
        }
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_click);
    }

    /// <summary>
    /// Runs three independent per-frame tasks. The arrows are tilted 70 degrees on x and spin at
    /// 100 degrees per second. The second arrow is turned 180 degrees on y and offset by 90 on z.
    /// At 60 fps, m_rotation drops by about 1.67 per frame.
    /// </summary>
    protected override void OnGameUpdate(float a_fDeltaTime) {
        base.OnGameUpdate(a_fDeltaTime);
        if (m_CharacterArrowSetting == 1) {
            m_arrow.transform.rotation = Quaternion.Euler(new Vector3(70, 0, m_rotation));
            m_arrow2.transform.rotation = Quaternion.Euler(new Vector3(70, 180f, m_rotation + 90));
            m_rotation -= 100 * a_fDeltaTime;
            if (m_rotation <= -360) {
                m_rotation = 0;
            }
        }
        // A character drag ends on the frame the click is released. Until then, the mouse change
        // each frame rotates the character. The store manager is looked up on first need and
        // cached.
        if (m_bCharacterRotationActive) {
            if (CGameInputManager.GetInputManagerInstance().IsClickNewlyReleasedWithoutUseUp()) {
                m_bCharacterRotationActive = false;
            }
            else {
                if (m_storeManager == null) {
                    m_storeManager = LORROTEC.CGameManager.GetInstance<CStoreManager>();
                }
                if (m_storeManager != null) {
                    m_storeManager.RotateCharacter(CGameInputManager.GetInputManagerInstance().CurrentFrameMouseChange());
                }
            }
        }
        // Counts down the locked highlight started in onBuyButtonClick. At zero, it sets the
        // locked background to alpha 0.3 and resets the badge scale.
        if (canUpdateTimer) {
            m_timer -= a_fDeltaTime;
            if (m_timer <= 0) {
                canUpdateTimer = false;
                m_timer = 0;
                m_lockedbg.alpha = .3f;
                m_lv.transform.localScale = new Vector3(1f, 1f, 0);
            }
        }
    }

    /// <summary>
    /// Starts character rotation and sets the global arrow setting to 0, so ShowHideArrow hides the
    /// arrows and OnGameUpdate stops spinning them.
    /// </summary>
    void CharacterPanelClicked() {
        m_bCharacterRotationActive = true;
        GameUIManager.CharacterArrowSetting = 0;
        ShowHideArrow();
    }

    private int GetUserLevel() {
        return CGameFSM.GameFSM.XPObject.GetCurrentLevel();
    }

    /// <summary>
    /// Activates one of four sub-windows by object type: Powerups, Gacha, PermentModifier, or the
    /// item window for any other type. Only the powerup path also runs ShowHHPanel.
    /// </summary>
    public void SetPowerOrItemWindowOrMystryBoxWindowOrCoinMultiplier() {
        if (m_obj.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Powerups) {
            m_PowerupWindow.active = true;
            m_StoreItemWindow.active = false;
            m_mystryboxWindow.active = false;
            m_coinMultiplierWindow.active = false;
            ShowHHPanel();
        }
        else if (m_obj.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Gacha) {
            m_PowerupWindow.active = false;
            m_StoreItemWindow.active = false;
            m_mystryboxWindow.active = true;
            m_coinMultiplierWindow.active = false;
        }
        else if (m_obj.m_StoreObjectType == CCustmizeObject.EStoreObjectType.PermentModifier) {
            m_StoreItemWindow.active = false;
            m_PowerupWindow.active = false;
            m_mystryboxWindow.active = false;
            m_coinMultiplierWindow.active = true;
        }
        else {
            m_StoreItemWindow.active = true;
            m_PowerupWindow.active = false;
            m_mystryboxWindow.active = false;
            m_coinMultiplierWindow.active = false;
        }
    }

    /// <summary>
    /// Shows the owned count and icon, and plays the panel's slide-in tween only when at least one
    /// is owned. With zero owned, the panel's active state is left as it was.
    /// </summary>
    public void ShowHHPanel() {
        m_HHvalue.text = m_obj.m_iOwned.ToString();
        SetHHPanelIcon();
        LORROTEC.CLog.Warn(">>>>>>>>>>>>>>>>>>>>>>>#############" + m_obj.m_iOwned);
        if (m_obj.m_iOwned > 0) {
            // Reset rewinds the tween, so it plays from its start each time the page is shown.
            m_HHPanel.Reset();
            m_HHPanel.gameObject.active = true;
            m_HHPanel.Play(true);
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_swoosh);
        }
}

/// <summary>
/// Matches the item's name exactly against five names. Any other name, including one that differs
/// only in case, gets the magnet icon.
/// </summary>
public void SetHHPanelIcon() {
        switch(m_obj.m_strName) {
            case "Magnet":
                m_HHpanelIcon.spriteName = m_magnetIcon;
                break;
            case "Timing Booster":
                m_HHpanelIcon.spriteName = m_timingIcon;
                break;
            case "Power Booster":
                m_HHpanelIcon.spriteName = m_powerIcon;
                break;
            case "Splitter":
                m_HHpanelIcon.spriteName = m_splitterIcon;
                break;
            case "Slow Motion":
                m_HHpanelIcon.spriteName = m_slomoIcon;
                break;
            default:
                m_HHpanelIcon.spriteName = m_magnetIcon;
                break;
        }
    }

    /// <summary>
    /// Writes the value as text using float ToString, so 40 shows as 40 and 12.5 as 12.5.
    /// </summary>
    private void setTextLabel(UILabel a_label, float a_Value, float a_ypos) {
        LORROTEC.CLog.Warn("setTextLabel : "+a_Value);
        float max = 100.0f;
        a_label.text = a_Value.ToString();
    }

    /// <summary>
    /// Copies the global arrow setting into m_CharacterArrowSetting, which controls the spin in
    /// OnGameUpdate. Both arrows are shown only when the setting is 1.
    /// </summary>
    public void ShowHideArrow() {
        m_CharacterArrowSetting = GameUIManager.CharacterArrowSetting;
        if (GameUIManager.CharacterArrowSetting == 1) {
            NGUITools.SetActive(m_arrow.gameObject, true);
            NGUITools.SetActive(m_arrow2.gameObject, true);
        }
        else {
            NGUITools.SetActive(m_arrow.gameObject, false);
            NGUITools.SetActive(m_arrow2.gameObject, false);
        }
    }

    /// <summary>
    /// Hides both bubbles at start. During the store tutorial, it also hides the diamond button.
    /// </summary>
    void SetTutorialStuff()
    {
        NGUITools.SetActive(m_BubblePanel.gameObject, false);
        NGUITools.SetActive(m_InvBubblePanel.gameObject, false);
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial)
        {
            NGUITools.SetActive(m_DiamondBtn.gameObject, false);
        }
    }
    /// <summary>
    /// Redraws the page with the stored item and callback, but only for a powerup item. Other items
    /// and a null m_obj leave the page unchanged.
    /// </summary>
    public void refreshPage() {

        if(m_obj!=null && m_obj.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Powerups) {
            LORROTEC.CLog.Warn(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>REFRESHHHHHHHHHHHHHHHHHHHHH");
            DisplayData(m_obj, m_INGUINewStoreStateCallBack);
        }
    }
}
