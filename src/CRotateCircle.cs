/*
 * Runs a single weighted spin of a five-region daily bonus wheel. Start builds a weighted picker
 * from the current day's bonus entries. The first drag picks the outcome and sets a flag that
 * Update picks up on the next frame to start the rotation tween. When the tween completes, Reset
 * passes the won entry to the UI manager and allows another drag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CRotateCircle : MonoBehaviour
{
    public Transform target;
    public Transform m_Region_0;
    public Transform m_Region_1;
    public Transform m_Region_2;
    public Transform m_Region_3;
    public Transform m_Region_4;

    public int m_RegionNumber;

    public float speed = 1;

    private bool m_startdrag;


    private ProbabilityGenerator p;
    private bool m_Dragdone;
    public CGameUIManager m_GameUIManager;
    public CGameUIManager GameUIManager
    {
        get
        {
            // The manager is fetched from the game manager on first read and cached in the field.
            if (m_GameUIManager == null)
            {
                m_GameUIManager = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
            }
            return m_GameUIManager;
        }
    }
	// Use this for initialization
	void Start ()
    {
        GenerateRandomIndex();
	}

    public void ClearVariables()
    {
        p.Clear();
        p = null;
    }

    private void GenerateRandomIndex()
    {
        if (p != null)
            ClearVariables();

        // s_DailyBonusDay is one-based, so day 1 reads entry 0; that entry needs at least five
        // items.
        List<CDailyBonusDataVO> values = CGameData.s_DailyBonusData[CGameData.s_DailyBonusDay-1] as List<CDailyBonusDataVO>;
        p = new ProbabilityGenerator();

        // This region-to-entry pairing must match FetchRegionNumber, so a region's weight and its
        // displayed bonus come from the same entry.
        p.Add(0, values[2].m_Percentage); // Region 0
        p.Add(1, values[1].m_Percentage); // Region 1
        p.Add(2, values[0].m_Percentage); // Region 2
        p.Add(3, values[4].m_Percentage); // Region 3
        p.Add(4, values[3].m_Percentage); // Region 4
    }    

    void OnDrag(Vector2 delta)
    {
        UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
        if (target!= null && m_Dragdone == false && m_startdrag== false)
        {
            GameUIManager.DisableHandInDailyBonus();
            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.spin);
			
			m_startdrag = true;
            // m_Dragdone stays true until Reset, so drags during the spin are ignored.
            m_Dragdone = true;

            // The result is fixed before the wheel moves; the tween only displays it.
            m_RegionNumber = p.GetNext();
            IXVANIAFlurryAnalyticsManager.LogEvent(CGameData.s_eFlurryEvent.DAILY_SPIN.ToString(), true, false);
        }
        
    }

    private void Reset()
    {
        int histindex = FetchRegionNumber(m_RegionNumber);
        StartCoroutine(PauseForFewSeconds(false,histindex));
        GameUIManager.PostProcessingDisplayDailyBonus(histindex);
        m_Dragdone = false;
        CGameData.m_bIsDailyBonusDragged = false;
    }

    IEnumerator PauseForFewSeconds(bool p, int a_region)
    {
        yield return new WaitForSeconds(1.5f);
        GameUIManager.DisplayOfflineDailyBonusCongratsScreen(a_region);
    }

    private int FetchRegionNumber(int m_RegionNumber)
    {
        // Swaps 0 with 2 and 3 with 4, undoing the pairing used for the weights; unknown values
        // fall back to entry 0.
        switch (m_RegionNumber)
        {
            case 0:
                return 2;
            case 1:
                return 1;
            case 2:
                return 0;
            case 3:
                return 4;
            case 4:
                return 3;
            default:
                return 0;


        }
    }
    
	// Update is called once per frame
	void Update ()
    {
        if (m_startdrag)
        {
            m_startdrag = false;
            RotateFewAngle();
        }    
        
	}

    private void RotateFewAngle()
    {
        // Each target is ten backward turns plus 72 degrees per region, e.g. region 1 gives -3600
        // + 72 = -3528.
        int[] ZInLocalScale = { -3600, -3528, -3456, -3384, -3312 };
        CGameData.m_bIsDailyBonusDragged = true;
        // The tween's completion calls Reset by name, so renaming Reset stops the spin from
        // finishing.
        iTween.RotateTo(target.gameObject, iTween.Hash( "z", ZInLocalScale[m_RegionNumber], "easetype", iTween.EaseType.easeOutCirc, "time", 3.5f, "oncomplete", "Reset"));
    }
}
