/*
 * Drives the challenge inbox screen with three tabs: incoming, sent and results. Tab clicks
 * forward to m_INGUIChallengeInboxStateCallBack, restyle the tabs, and show or hide the timer
 * column. m_CChallengeLogRef fills RootGrid with the rows when ShowChallenges is called. The up
 * and down buttons page the drag panel by m_gridLimit rows. checkWalls clamps each target and
 * hides the button at whichever edge is reached.
 */
using UnityEngine;
using LORROTEC;

public class CChallengeInboxPage : CNguiPage
{
    public INGUIChallengeInboxStateCallBack m_INGUIChallengeInboxStateCallBack;

    public CChallengesLog m_CChallengeLogRef;
    public UIDraggablePanel dragPanel;
    public UIGrid RootGrid;
    public CChallengeRecord m_challengeRecord;
    public UISprite m_incomingChallengeButtonSprite;
    public UISprite m_outgoingChallengeButtonSprite;
    public UISprite m_resultChallengeButtonSprite;
    public UIImageButton m_up;
    public UIImageButton m_down;
    public GameObject m_Loader;


    public GameObject m_lvl;
    public GameObject m_clock;
    public GameObject m_score;
    public GameObject m_inboxbig;
    public GameObject m_outboxbig;
    public GameObject m_resultbig;
    public GameObject m_inboxsmall;
    public GameObject m_outboxsmall;
    public GameObject m_resultsmall;
    public UISprite m_background;
    public UILabel m_inboxlabel;
    public UILabel m_outboxlabel;
    public UILabel m_resultlabel;

    private float ox;
    private float oy;
    /// <summary>
    /// Rows per page. One up or down press moves the panel by this many cell heights, and the down
    /// button appears only when the grid holds at least this many rows.
    /// </summary>
    public int m_gridLimit = 4;

    protected override void OnStart()
    {
        // oy is the smallest y that checkWalls lets the panel reach.
        oy = -14.65366f;
        m_incomingChallengeButtonSprite.spriteName = "inbox_button_up";

        Vector3 _scale = m_background.transform.localScale;

        // Stretches the background to the screen's aspect at the stage height. At 1920x1080 with a
        // stage height of 720, the width becomes 1280.
        _scale.x = Screen.width * GameUIManager.stageHeight / Screen.height;

        
        m_background.transform.localScale = _scale;
        setActiveAndInactiveButtons(true, false, false);
        // The loader stays visible until ShowChallenges runs.
        if (m_Loader != null)
        {
            NGUITools.SetActive(m_Loader.gameObject, true);
        }
    }
    private void setActiveAndInactiveButtons(bool a_bShowInbox, bool a_bShowOutbox, bool a_bShowResult)
    { 

    }

    /// <summary>
    /// The three tabs, valued as the iFacebookPage.EType codes that ShowChallenges(int) takes.
    /// </summary>
    public enum EChallengeStatus
    {
        Challenges_Sent = (int)iFacebookPage.EType.CHALLENGES_SENT,
        Incoming_Challenges = (int)iFacebookPage.EType.CHALLENGES_RECEIVED,
        Results = (int)iFacebookPage.EType.CHALLENGES_RESULTS,
    }

    /// <summary>
    /// Fills the list for one tab.
    /// </summary>
    public void ShowChallenges(EChallengeStatus a_type)
    {
        ShowChallenges((int)a_type);
    }

    public void ShowChallenges(int a_type)
    {
        if (m_Loader != null)
        {
            NGUITools.SetActive(m_Loader.gameObject, false);
        }

        // ShowChallenges always turns the timer column on, whichever tab it fills.
        ShowTimer(true);
        // The challenge log builds the rows into the grid; HideButtons then reads the resulting
        // row count.
        m_CChallengeLogRef.ShowChallenges(a_type, ref dragPanel, ref RootGrid, ref m_challengeRecord);
        HideButtons();
    }
    public void HideButtons()
    {
        // The list starts at the top, so up is hidden in both cases. Down is offered only when at
        // least m_gridLimit rows exist; 3 rows with a limit of 4 hide both buttons.
        if (RootGrid.transform.childCount >= m_gridLimit)
        {
            NGUITools.SetActive(m_up.gameObject, false);
            NGUITools.SetActive(m_down.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(m_up.gameObject, false);
            NGUITools.SetActive(m_down.gameObject, false);
        }
    }
    public void SelectTab(UISprite a_selectedtab, UILabel a_lbl)
    {
        // Every tab's label and sprite are reset to the unselected look before the chosen tab gets
        // the up sprite and its own label color.
        Color32 _col = new Color32(16, 16, 82, 255);

        m_inboxlabel.color = _col;
        m_outboxlabel.color = _col;
        m_resultlabel.color = _col;

        ChangeSprite(m_incomingChallengeButtonSprite, "inbox_button_down");
        ChangeSprite(m_outgoingChallengeButtonSprite, "inbox_button_down");
        ChangeSprite(m_resultChallengeButtonSprite, "inbox_button_down");


        a_selectedtab.spriteName = "inbox_button_up";

        _col = new Color32(33, 63, 3, 255);
        a_lbl.color = _col;

    }


    public void OnIncomingChallengesClick()
    {
        setActiveAndInactiveButtons(true, false, false);
    }

    /// <summary>
    /// The small-tab handlers notify the receiver, highlight the tab, play the click sound and set
    /// the timer. The plain Click versions only call setActiveAndInactiveButtons.
    /// </summary>
    public void OnIncomingChallengesSmallClick()
    {
        setActiveAndInactiveButtons(true, false, false);

        if (m_INGUIChallengeInboxStateCallBack != null)
        {
            m_INGUIChallengeInboxStateCallBack.OnIncomingChallengesClick();
        }
        SelectTab(m_incomingChallengeButtonSprite, m_inboxlabel);

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.mailbox_inbox_outbox_button);
        ShowTimer(true);
    }

    public void OnSentChallengesClick()
    {
        setActiveAndInactiveButtons(false, true, false);
    }

    public void OnSentChallengesSmallClick()
    {
        setActiveAndInactiveButtons(false, true, false);

        if (m_INGUIChallengeInboxStateCallBack != null)
        {
            m_INGUIChallengeInboxStateCallBack.OnSentChallengesClick();
        }

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.mailbox_inbox_outbox_button);
        SelectTab(m_outgoingChallengeButtonSprite, m_outboxlabel);

        ShowTimer(true);
    }


    public void OnResultChallengesClick()
    {
        setActiveAndInactiveButtons(false, false, true);

    }
    public void OnResultChallengesSmallClick()
    {
        setActiveAndInactiveButtons(false, false, true);

        if (m_INGUIChallengeInboxStateCallBack != null)
        {
            m_INGUIChallengeInboxStateCallBack.OnResultChallengesClick();
        }

        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.mailbox_inbox_outbox_button);
        SelectTab(m_resultChallengeButtonSprite, m_resultlabel);
        // Results rows hide the timer column.
        ShowTimer(false);
    }

    /// <summary>
    /// The sprite is disabled while its name changes and enabled again afterwards.
    /// </summary>
    public void ChangeSprite(UISprite a_sprite, string a_imgname)
    {
        a_sprite.enabled = false;
        a_sprite.spriteName = a_imgname;
        a_sprite.enabled = true;

    }


    public void SetParameter()
    {


    }

    public void OnUpButtonClicked()
    {
        CLog.Add("up");

        // Up lowers y by one page. With cellHeight 50 and a limit of 4, the target is 200 below
        // the current y, and checkWalls then clamps it.
        float _y = dragPanel.transform.localPosition.y - RootGrid.cellHeight * m_gridLimit;
        checkWalls(_y);
    }

    public void OnDownButtonClicked()
    {
        CLog.Add("down ");
        float _y = dragPanel.transform.localPosition.y + RootGrid.cellHeight * m_gridLimit;
        checkWalls(_y);
    }

    /// <summary>
    /// Clamps newy between oy and the list height minus 135, then springs the panel there. With 10
    /// rows of height 50 the bottom bound is 365. Both buttons are shown first, then the one at a
    /// reached edge is hidden. If the list is so short that the bottom bound falls below oy, the
    /// top check wins and newy becomes oy.
    /// </summary>
    public void checkWalls(float newy)
    {
        NGUITools.SetActive(m_up.gameObject, true);
        NGUITools.SetActive(m_down.gameObject, true);

        float height = (RootGrid.transform.childCount * RootGrid.cellHeight) -135;
        CLog.Warn("BOttom y : " + height + " :: " + dragPanel.transform.position +" :: "+dragPanel.transform.localPosition);
        if (newy <= oy)
        {
            CLog.Add("top border is getting restricted");
            newy = oy;
            NGUITools.SetActive(m_up.gameObject, false);
        }
        else if (newy >= height)
        {  
            CLog.Add("bottom border is getting restricted");
            newy = height;
            NGUITools.SetActive(m_down.gameObject, false);
        }
        Vector3 _lp = new Vector3(dragPanel.transform.localPosition.x, newy, -3);
        // SpringPanel animates to the target with strength 8, keeping z fixed at -3.
        SpringPanel.Begin(dragPanel.gameObject, _lp, 8f);
    }

    public void OnBackButtonClicked()
    {
        if (m_INGUIChallengeInboxStateCallBack != null)
        {
            m_INGUIChallengeInboxStateCallBack.OnBackButtonClicked();
        }
    }

    public void ShowTimer(bool a_bool)
    {

        // With the clock shown, m_lvl shifts left to make room; m_score goes back to the origin
        // either way.
        NGUITools.SetActive(m_clock, a_bool);
        if (a_bool)
        {
            m_lvl.transform.localPosition = new Vector3(-1.741118f, 0, 0);
            m_score.transform.localPosition = new Vector3(0, 0, 0);
        }
        else
        {
            m_lvl.transform.localPosition = new Vector3(22.25237f, 0, 0);
            m_score.transform.localPosition = new Vector3(0f, 0, 0);
        }
    }
}
