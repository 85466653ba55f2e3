/*
 * Shows the current day's bonus regions and starts two looping hints: a spinning arrow and a hand
 * that slides back and forth. Both the bonus list and the day switch use
 * CGameData.s_DailyBonusDay, which is 1-based, to pick the current day.
 * DisplayCongratsScreen(region) credits coins or cash through the FSM and writes an offline sync
 * record. It then calls ApplyDayWiseBonus, which loads or creates DailyBonusData.DAT, stores this
 * day's reward, updates the day overlays and labels, and saves the file. Skip and back both stop
 * every tween and coroutine before calling the same method on the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LORROTEC;

public class CDailyBonusPage : CNguiPage
{
    /// <summary>
    /// The receiver for both exit buttons; when it is null, a click only stops the animations and
    /// logs the event.
    /// </summary>
    public INGUIDailyBonusStateCallBack m_INGUIDailyBonusStateCallBack;

    public UISprite m_RotateArrow;

    //UI Sprites
    public UISprite[] m_RegionSprites;
    public UISprite m_BatSprite;
    
    //UI Labels for each bonus
    public UILabel[] m_RegionCountLabels;
    public UILabel m_skip;
    public UILabel m_continue;

    public UICyteraButton m_BtnContinue;

    public UISprite m_DayOverlay_2; //For day 2
    public UISprite m_DayOverlay_3; //For day 3
    public UISprite m_DayOverlay_4; //For day 4
    public UISprite m_DayOverlay_5; //For day 5

    public UILabel m_DayNumber;

    public UIPanel m_SpinPanel;
    public UIPanel m_BatPanel;
    public UIImageButton m_SkipButton;
    public UIPanel m_SpinPurchasePanel;
    public UIPanel m_ClaimPanel;
    
    //bonus from local file
    public UILabel m_LblDay1Count;
    public UILabel m_LblDay2Count;
    public UILabel m_LblDay3Count;
    public UILabel m_LblDay4Count;
    public UILabel m_LblDay5Count;

    public UISprite m_Day1BonusSprite;
    public UISprite m_Day2BonusSprite;
    public UISprite m_Day3BonusSprite;
    public UISprite m_Day4BonusSprite;
    public UISprite m_Day5BonusSprite;

    public UISprite           m_Hand;

    public UIPanel m_TreasureChest;

    /// <summary>
    /// Inactive at start and while the congratulations panel is up; DisableHandInDailyBonus turns
    /// it on.
    /// </summary>
    public GameObject m_FaltuObject;
    
    /// <summary>
    /// Each member's ToString() is used directly as a sprite name, so renaming a member changes
    /// which atlas sprite is shown.
    /// </summary>
    private enum eBatSpriteName
    {
        daily_bonus_screen_bat,
        daily_bonus_screen_bat1
    }
    
    /// <summary>
    /// Replaced on every ApplyDayWiseBonus call, either by the saved file's contents or by a new
    /// record, and saved again at the end of that call.
    /// </summary>
    CDailyBonus m_DailyBonusData;

    
    protected override void OnStart()
    {
        base.OnStart();
        
        // AssignBonuses reads index s_DailyBonusDay - 1, so the day must already be set to at
        // least 1 before the page starts.
        AssignBonuses();
        RotateArrow();

        // Sets the starting state: the claim and continue UI are hidden, the bat is unlit and the
        // hand is hidden until its delay ends.
        SetFaltuObjectCollision(false);
        SetCongratulatePanel(false);
        SetIlluminateBatSprite(10, false);
        SetHandVisibility(false);

        m_skip.text = CButtonNames.m_dailybonus_skip;
        m_continue.text = CButtonNames.m_dailybonus_continue;
        // Called with the default argument, so the spin, skip, bat and purchase panels are all
        // shown.
        SetSpinPanelActive();

        InitiateHandAnimation();

    }

    /// <summary>
    /// Shows or hides the four spin-phase objects together; the congratulations panel calls this
    /// with false to clear them.
    /// </summary>
    private void SetSpinPanelActive(bool a_bActivate = true)
    {
        NGUITools.SetActive(m_SpinPanel.gameObject, a_bActivate);
        NGUITools.SetActive(m_SkipButton.gameObject, a_bActivate);
        NGUITools.SetActive(m_BatPanel.gameObject, a_bActivate);
        NGUITools.SetActive(m_SpinPurchasePanel.gameObject, a_bActivate);
    }

    /// <summary>
    /// Only the flag matters here: true plays the ka_ching sound and shows the lit bat sprite,
    /// while false shows the plain sprite and plays no sound.
    /// </summary>
    public void SetIlluminateBatSprite(int a_region, bool a_Illuminate = false)
    {
        if (a_Illuminate)
        {
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.ka_ching);
            m_BatSprite.spriteName = eBatSpriteName.daily_bonus_screen_bat1.ToString();
        }
        else
        {
            m_BatSprite.spriteName = eBatSpriteName.daily_bonus_screen_bat.ToString();
        }
    }

    /// <summary>
    /// Gets the day's list by using the 1-based day as an index; day 3 reads s_DailyBonusData[2].
    /// The loop runs over the list's Count, so region slots past that count keep the text and
    /// sprites they already had.
    /// </summary>
    void AssignBonuses()
    {
        //fetch proper list
        List<CDailyBonusDataVO> dataList = CGameData.s_DailyBonusData[CGameData.s_DailyBonusDay - 1] as List<CDailyBonusDataVO>;

        for( int iSprites = 0; iSprites < dataList.Count; iSprites++ )
        {

            m_RegionSprites[iSprites].spriteName = dataList[iSprites].m_SpriteId.ToString();
            m_RegionCountLabels[iSprites].text = dataList[iSprites].m_Count.ToString();
        }
        m_DayNumber.text = ((CGameData.s_DailyBonusDay)).ToString();

    }
    
    /// <summary>
    /// True plays the reward sound and hides the spin panels and m_FaltuObject, then shows the
    /// continue button and the claim panel. False only hides those two and does not bring the spin
    /// panels back.
    /// </summary>
    public void SetCongratulatePanel(bool a_Activate = false)
    {
        if(a_Activate)
        {
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.gratification);
            SetSpinPanelActive(false);
            SetFaltuObjectCollision(false);
        }

        NGUITools.SetActive(m_BtnContinue.gameObject, a_Activate);
        NGUITools.SetActive(m_ClaimPanel.gameObject, a_Activate);
    }

    /// <summary>
    /// Makes a loop with PauseArrow: this tween spins the arrow to z -720 in 1.5 s, and on
    /// completion iTween calls PauseArrow by name on this object. PauseArrow turns the arrow back
    /// to 0 and then calls this method again. Once m_bIsDailyBonusDragged is set, the next call
    /// starts no tween and the loop ends.
    /// </summary>
    private void RotateArrow()
    {
        if(!CGameData.m_bIsDailyBonusDragged)
        {
            m_RotateArrow.transform.localRotation = new Quaternion(0,0,0,0);
            // The callbacks are passed as strings, so renaming PauseArrow or RotateArrow breaks
            // the loop without any compile error.
            iTween.RotateTo( m_RotateArrow.gameObject, iTween.Hash("z", -720, "easetype", iTween.EaseType.easeInOutSine, "time", 1.5f, "oncomplete", "PauseArrow", "oncompletetarget", this.gameObject));
        }
    }
    
    private void PauseArrow()
    {
        iTween.RotateTo( m_RotateArrow.gameObject, iTween.Hash("z", 0, "easetype", iTween.EaseType.easeInSine, "time", 1.5f, "oncomplete", "RotateArrow", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// The same callback method as the back button; only the DAILY_SKIP analytics event differs.
    /// </summary>
    public void OnSkipButtonClicked()
    {
        PrepareExitFromDailyBonus();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.DAILY_SKIP.ToString(), true);
        if(m_INGUIDailyBonusStateCallBack != null)
        {
            m_INGUIDailyBonusStateCallBack.OnBackButtonClicked();
        }

    }

    /// <summary>
    /// Logs DAILY_COMPLETE rather than DAILY_SKIP and then leaves through the same callback.
    /// </summary>
    public void OnBackButtonClicked()
    {
        PrepareExitFromDailyBonus();
        IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.DAILY_COMPLETE.ToString(), true);
        if (m_INGUIDailyBonusStateCallBack != null)
        {
            m_INGUIDailyBonusStateCallBack.OnBackButtonClicked();
        }
    }

    #region HandBunnyAnimation
    
    public void InitiateHandAnimation()
    {
        StartCoroutine(WaitForSomeTime());
    }

    /// <summary>
    /// Waits 2 s before the hand appears and starts its first stroke.
    /// </summary>
    IEnumerator WaitForSomeTime()
    {
        yield return new WaitForSeconds(2);

        SetHandVisibility(true);

        StartHandAnimation();
    }

    /// <summary>
    /// The tween value goes from (-50,-100) to (-75,0) in 1 s. OnUpdateHand negates it, so the hand
    /// moves from local (50,100) to (75,0).
    /// </summary>
    public void StartHandAnimation()
    {
        Vector2 vecPositionStart = new Vector2(-50, -100);
        Vector2 vecPositionEnd = new Vector2(-75, 0);

        m_Hand.spriteName = "hand_02";


        // The values are reported to OnUpdateHand by name, and when the tween ends
        // OnCompleteLoopAnimation starts the 0.5 s pause.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", vecPositionStart, "to", vecPositionEnd,
                                                "time", 1.0f, "easetype", iTween.EaseType.linear,
                                                "oncomplete", "OnCompleteLoopAnimation", "onupdate", "OnUpdateHand",
                                                "oncompletetarget", this.gameObject));

    }

    void OnUpdateHand(Vector2 a_vec)
    {
        // Flips the sign of x and y and keeps the current z, so the hand's depth never changes.
        m_Hand.transform.localPosition = new Vector3(-1 * a_vec.x, -1 * a_vec.y, m_Hand.transform.localPosition.z);
    }

    void OnCompleteLoopAnimation()
    {
        LoopHandAnimation();
    }

    void LoopHandAnimation()
    {
        StartCoroutine(WaitForSomeLoopingTime());
    }

    /// <summary>
    /// A 0.5 s pause after the outward stroke; the return stroke has no pause after it.
    /// </summary>
    IEnumerator WaitForSomeLoopingTime()
    {
        yield return new WaitForSeconds(0.5f);

        StartLoopHandAnimation();
    }

    /// <summary>
    /// The return stroke goes from local (75,0) back to (50,100) with hand_01. Its completion calls
    /// StartHandAnimation, so one full cycle takes 1 s out, 0.5 s pause and 1 s back, and it
    /// repeats with no end.
    /// </summary>
    void StartLoopHandAnimation()
    {
        Vector2 vecPositionStart = new Vector2(-75, 0);
        Vector2 vecPositionEnd = new Vector2(-50, -100);

        m_Hand.spriteName = "hand_01";


        iTween.ValueTo(this.gameObject, iTween.Hash("from", vecPositionStart, "to", vecPositionEnd,
                                                "time", 1.0f, "easetype", iTween.EaseType.linear,
                                                "oncomplete", "OnCompleteInitLoopAnimation", "onupdate", "OnUpdateHand",
                                                "oncompletetarget", this.gameObject));
    }

    void OnCompleteInitLoopAnimation()
    {
        StartHandAnimation();
    }
    #endregion

    /// <summary>
    /// Stops both StopAllCoroutines and the tweens on this object, because at any moment the hand
    /// loop can be either waiting in a coroutine or running a tween.
    /// </summary>
    private void PrepareExitFromDailyBonus()
    {
        StopAllCoroutines();
        iTween.Stop(this.gameObject);
    }
    
    private void SetFaltuObjectCollision(bool a_bActivate = false)
    {
        NGUITools.SetActive(m_FaltuObject.gameObject, a_bActivate);
    }
    
    private void SetHandVisibility(bool a_bActivate = false)
    {
        NGUITools.SetActive(m_Hand.gameObject, a_bActivate);
    }
    
    /// <summary>
    /// Ends the hand loop the same way as an exit, then hides the hand, the skip button and the
    /// arrow, and turns m_FaltuObject on.
    /// </summary>
    public void DisableHandInDailyBonus()
    {
        SetFaltuObjectCollision(true);
        iTween.Stop(this.gameObject);
        StopAllCoroutines();
        SetHandVisibility(false);

        NGUITools.SetActive(m_SkipButton.gameObject, false);
        NGUITools.SetActive(m_RotateArrow.gameObject, false);
    }

    /// <summary>
    /// a_region is a 0-based index into the current day's list and must be less than its Count. For
    /// a Cash item with count 50, icash is 50 and icoins stays 0. An item of any other bonus type
    /// credits neither, but it is still recorded and shown.
    /// </summary>
    internal void DisplayCongratsScreen(int a_region)
    {
        //fetch proper list
        List<CDailyBonusDataVO> dataList = CGameData.s_DailyBonusData[CGameData.s_DailyBonusDay - 1] as List<CDailyBonusDataVO>;

        string sSpriteName = string.Empty;
        int icoins = 0;
        int icash = 0;
        sSpriteName = dataList[a_region].m_SpriteId.ToString();

        if (dataList[a_region].m_BonusType == CGameData.eDailyBonusType.Coin)
        {
            icoins = dataList[a_region].m_Count;
        }
        else if (dataList[a_region].m_BonusType == CGameData.eDailyBonusType.Cash)
        {
            icash = dataList[a_region].m_Count;
        }
        
        SetCongratulatePanel(true);

        //Update File as per the scratched daily bonus, and queue it for the server as any reward.
        CGameFSM.GameFSM.UpdateProfileData(icoins, icash, 0, 0, false);

        //save daily bonus to file for offline sync
        CUserData data = CGameFSM.GameFSM.GetUserData();
        CDailyBonusOffline dailyBonusData = new CDailyBonusOffline();
        dailyBonusData.CurrentCoins = data.Coins;
        dailyBonusData.CurrentCash = data.Cash;
        dailyBonusData.DailyBonusDateTime = System.DateTime.UtcNow;
        dailyBonusData.ItemId = dataList[a_region].m_InventoryId;
        
        CGameFSM.GameFSM.UpdatedailyBonusFileForOfflineSync(dailyBonusData);
        // Passes the raw count and the item's sprite name, so the day strip shows the same item
        // the player won.
        ApplyDayWiseBonus(dataList[a_region].m_Count, sSpriteName);
    }
    
    /// <summary>
    /// Uses the saved record so that earlier days' rewards survive. If no file exists, a new
    /// CDailyBonus starts with every day count at 0 and the labels show blank.
    /// </summary>
    void ApplyDayWiseBonus(int a_count, string a_spriteName)
    {
        if (Serializer.Instance.FileExists("DailyBonusData.DAT"))
        {
            m_DailyBonusData = Serializer.Instance.LoadData<CDailyBonus>("DailyBonusData.DAT");
        }
        else
        {
            m_DailyBonusData = new CDailyBonus();
        }

        string sCurrDayBonusBackgroundSpriteName = "daily_bonus_bg_overlay";
        string sDayDoneSpriteName = "q_icon";
        // Shown here for every day; only the day 5 case hides it again.
        NGUITools.SetActive(m_TreasureChest.gameObject, true);

        m_DailyBonusData.BonusDay = CGameData.s_DailyBonusDay;
        int currDay = CGameData.s_DailyBonusDay;
        // Sets only this day's count and sprite; the other days keep the values loaded from the
        // file. Overlay N gets the done icon when N is no more than the current day and the
        // background overlay otherwise, so day 3 marks overlays 2 and 3 done and leaves 4 and 5
        // plain. A day outside 1 to 5 matches no case and changes no overlay.
        switch (currDay)
        {
            // Day 1 has no overlay field, so all four overlays keep the background sprite.
            case 1:
                m_DailyBonusData.Day1Count      = a_count;
                m_DailyBonusData.Day1Sprite     = a_spriteName;
                
                m_DayOverlay_2.spriteName       = sCurrDayBonusBackgroundSpriteName;
                m_DayOverlay_3.spriteName       = sCurrDayBonusBackgroundSpriteName;
                m_DayOverlay_4.spriteName       = sCurrDayBonusBackgroundSpriteName;
                m_DayOverlay_5.spriteName       = sCurrDayBonusBackgroundSpriteName;
                break;

            case 2:
                m_DailyBonusData.Day2Count      = a_count;
                m_DailyBonusData.Day2Sprite     = a_spriteName;
                
                m_DailyBonusData.Day1Count      = m_DailyBonusData.Day1Count;
                m_DailyBonusData.Day3Count      = m_DailyBonusData.Day3Count;
                m_DailyBonusData.Day4Count      = m_DailyBonusData.Day4Count;
                m_DailyBonusData.Day5Count      = m_DailyBonusData.Day5Count;
                m_DailyBonusData.Day1Sprite     = m_DailyBonusData.Day1Sprite;
                m_DailyBonusData.Day3Sprite     = m_DailyBonusData.Day3Sprite;
                m_DailyBonusData.Day4Sprite     = m_DailyBonusData.Day4Sprite;
                m_DailyBonusData.Day5Sprite     = m_DailyBonusData.Day5Sprite;

                m_DayOverlay_2.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_3.spriteName       = sCurrDayBonusBackgroundSpriteName;
                m_DayOverlay_4.spriteName       = sCurrDayBonusBackgroundSpriteName;
                m_DayOverlay_5.spriteName       = sCurrDayBonusBackgroundSpriteName;
                break;

            case 3:
                m_DailyBonusData.Day3Count      = a_count;
                m_DailyBonusData.Day3Sprite     = a_spriteName;

                m_DailyBonusData.Day1Count      = m_DailyBonusData.Day1Count;
                m_DailyBonusData.Day2Count      = m_DailyBonusData.Day2Count;
                m_DailyBonusData.Day4Count      = m_DailyBonusData.Day4Count;
                m_DailyBonusData.Day5Count      = m_DailyBonusData.Day5Count;
                m_DailyBonusData.Day1Sprite     = m_DailyBonusData.Day1Sprite;
                m_DailyBonusData.Day2Sprite     = m_DailyBonusData.Day2Sprite;
                m_DailyBonusData.Day4Sprite     = m_DailyBonusData.Day4Sprite;
                m_DailyBonusData.Day5Sprite     = m_DailyBonusData.Day5Sprite;

                m_DayOverlay_2.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_3.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_4.spriteName       = sCurrDayBonusBackgroundSpriteName;
                m_DayOverlay_5.spriteName       = sCurrDayBonusBackgroundSpriteName;
                break;

            case 4:
                m_DailyBonusData.Day4Count      = a_count;
                m_DailyBonusData.Day4Sprite     = a_spriteName;

                m_DailyBonusData.Day1Count      = m_DailyBonusData.Day1Count;
                m_DailyBonusData.Day2Count      = m_DailyBonusData.Day2Count;
                m_DailyBonusData.Day3Count      = m_DailyBonusData.Day3Count;
                m_DailyBonusData.Day5Count      = m_DailyBonusData.Day5Count;
                m_DailyBonusData.Day1Sprite     = m_DailyBonusData.Day1Sprite;
                m_DailyBonusData.Day2Sprite     = m_DailyBonusData.Day2Sprite;
                m_DailyBonusData.Day3Sprite     = m_DailyBonusData.Day3Sprite;
                m_DailyBonusData.Day5Sprite     = m_DailyBonusData.Day5Sprite;

                m_DayOverlay_2.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_3.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_4.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_5.spriteName       = sCurrDayBonusBackgroundSpriteName;
                break;

            // The last day marks all four overlays done and hides the treasure chest.
            case 5:
                m_DailyBonusData.Day5Count      = a_count;
                m_DailyBonusData.Day5Sprite     = a_spriteName;
                
                m_DailyBonusData.Day1Count      = m_DailyBonusData.Day1Count;
                m_DailyBonusData.Day2Count      = m_DailyBonusData.Day2Count;
                m_DailyBonusData.Day3Count      = m_DailyBonusData.Day3Count;
                m_DailyBonusData.Day4Count      = m_DailyBonusData.Day4Count;
                m_DailyBonusData.Day1Sprite     = m_DailyBonusData.Day1Sprite;
                m_DailyBonusData.Day2Sprite     = m_DailyBonusData.Day2Sprite;
                m_DailyBonusData.Day3Sprite     = m_DailyBonusData.Day3Sprite;
                m_DailyBonusData.Day4Sprite     = m_DailyBonusData.Day4Sprite;

                m_DayOverlay_2.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_3.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_4.spriteName       = sDayDoneSpriteName;
                m_DayOverlay_5.spriteName       = sDayDoneSpriteName;
                NGUITools.SetActive(m_TreasureChest.gameObject, false);
                break;                
        }

        // A count of 0 means the day has not been won yet, so its label is left empty rather than
        // showing 0.
        if (m_DailyBonusData.Day5Count == 0)
            m_LblDay5Count.text = string.Empty;
        else
            m_LblDay5Count.text = "" + m_DailyBonusData.Day5Count;
        m_Day5BonusSprite.spriteName = m_DailyBonusData.Day5Sprite;

        if (m_DailyBonusData.Day4Count == 0)
            m_LblDay4Count.text = string.Empty;
        else
            m_LblDay4Count.text = "" + m_DailyBonusData.Day4Count;
        m_Day4BonusSprite.spriteName = m_DailyBonusData.Day4Sprite;

        if (m_DailyBonusData.Day3Count == 0)
            m_LblDay3Count.text = string.Empty;
        else
            m_LblDay3Count.text = "" + m_DailyBonusData.Day3Count;
        m_Day3BonusSprite.spriteName = m_DailyBonusData.Day3Sprite;

        if (m_DailyBonusData.Day2Count == 0)
            m_LblDay2Count.text = string.Empty;
        else
            m_LblDay2Count.text = "" + m_DailyBonusData.Day2Count;
        m_Day2BonusSprite.spriteName = m_DailyBonusData.Day2Sprite;

        if (m_DailyBonusData.Day1Count == 0)
            m_LblDay1Count.text = string.Empty;
        else
            m_LblDay1Count.text = "" + m_DailyBonusData.Day1Count;
        m_Day1BonusSprite.spriteName = m_DailyBonusData.Day1Sprite;

        // The stored time is written just before saving and is in UTC.
        m_DailyBonusData.DailyBonusDateTime = System.DateTime.UtcNow;

        Serializer.Instance.SaveData(m_DailyBonusData, "DailyBonusData.DAT");
    }
}
