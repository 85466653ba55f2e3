/*
 * Draws a small radar of the current pattern. SetPattern destroys the previous markers, then
 * creates trap, target and bonus-time markers as children and maps each world x/z position into
 * the radar's local area; outer-depth traps get a rotated piece at a fixed spot instead.
 * SetDirection turns the aim arrow toward the shot direction and passes the power on. CGameData
 * settings decide which markers are built and, in LateUpdate, whether the radar's widgets are
 * enabled. OnStart creates the marker list, so it must run before SetPattern.
 */
using UnityEngine;
using LORROTEC;
using System.Collections.Generic;

public class CTrapTargetRadar : MonoBehaviour
{
	public CAimArrowRadarUI 			m_AimRadar;
	public CTimerRadarUI 			    m_TimerRadar;

    Vector2								m_vecDirection = Vector2.zero;

    /// <summary>
    /// World distance that maps to the radar's edge; positions farther out land outside the
    /// m_ScaleX by m_ScaleY area, as nothing clamps them.
    /// </summary>
    public float						m_MaxDist = 250f;

    public float						m_ScaleX;
    public float						m_ScaleY;

    public GameObject					m_InfiniteTrap;
	public GameObject					m_TrapPrefab;
	public GameObject					m_TargetPrefab;
	public GameObject					m_TimingPrefab;

    /// <summary>
    /// Owns every marker created by SetPattern; it is null until OnStart runs.
    /// </summary>
    List<GameObject>					m_InstantiatedObjects;

    public void OnStart()
    {
		CGameUIManager aUI = CGameManager.GetInstance<CGameUIManager>();
        if (m_InstantiatedObjects == null)
        {
            m_InstantiatedObjects = new List<GameObject>();
        }
		
		// Both branches first hide m_TimerRadar; with the switch set, the object returned by
		// GetTimerRadar is then activated.
		if(CGameData.s_bSwitchTrapTargetTimer)
		{
			// swap trap and target timer
			NGUITools.SetActiveSelf(m_TimerRadar.gameObject, false);
			NGUITools.SetActiveSelf(GetTimerRadar().gameObject, true);
			
		}
		else
		{
			NGUITools.SetActiveSelf(m_TimerRadar.gameObject, false);
		}
    }

    public void SetDirection( Vector2 a_direction, float a_power)
    {
        // The arrow angle is only recomputed when the direction changes, but the power is
        // forwarded on every call.
        if (m_vecDirection != a_direction )
        {
            // Example: direction (0,1) gives π/2 − π/2 = 0, so z is 180°; direction (1,0) gives
            // −π/2, wrapped to 3π/2, so z is 180 − 270 = −90°.
            float angle = Mathf.Atan2(a_direction.y, a_direction.x) - Mathf.PI / 2;
            if (angle < 0.0f) { angle += Mathf.PI * 2; }
            angle = ( Mathf.PI ) * Mathf.Rad2Deg - angle * Mathf.Rad2Deg;

            m_AimRadar.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
            m_vecDirection = a_direction;
        }
        m_AimRadar.SetAimArrowUI(a_power);
    }
	
	public void SetRemainingTime(float a_Timer)
	{
		GetTimerRadar().SetTimerRadarUI ( a_Timer);
	}
	
	public CTimerRadarUI GetTimerRadar()
	{
		if (CGameData.s_TimerOption == CGameData.s_eTimerOption.Option1)
			return m_TimerRadar;
		
		return m_TimerRadar;
	}

    public void SetPattern(CPattern a_pattern)
    {
        // Old markers are always cleared first, even when the setting below means no new ones are
        // built.
        DestoryAllObject();
		
		if(CGameData.s_PatternSetting == CGameData.ePatternSetting.No_Patterns)
			return;

        foreach (CTrapsDataStructure a_trap in a_pattern.m_ListOfTraps)
        {
			if(a_trap.m_eHitObjectDepth == CTrapsTargetManager.eHitObjectsDepth.Outer)
			{
				SetNewInfiniteTrap(a_trap);				
			}
			else
			{
           		SetNewTrap(a_trap); 
			}
        }

        foreach (CTargetsDataStructure a_target in a_pattern.m_ListOfTargets)
        {
			if( a_target.m_eType == CTargets.eTargetType.BonusTime)
			{
				SetNewTimingTarget(a_target); 
			}
			else
			{
				SetNewTarget(a_target); 
			}
        }
    }

    void DestoryAllObject()
    {
        // DestroyImmediate removes the markers right away, not at the end of the frame, so old and
        // new markers never exist together.
        for(int i = m_InstantiatedObjects.Count - 1; i >=0 ; i--)
        {
            DestroyImmediate(m_InstantiatedObjects[i]);
        }
        m_InstantiatedObjects.Clear();
    }

    void SetNewTrap( CTrapsDataStructure a_trap)
    {
		if(CGameData.s_PatternSetting == CGameData.ePatternSetting.Only_Targets)
			return;		
		
        GameObject aObj = (GameObject)Instantiate(m_TrapPrefab);
        aObj.transform.parent = transform ;
		aObj.transform.localScale = new Vector3(13f,13f,1.0f);
		
        m_InstantiatedObjects.Add(aObj);

        Vector3 aPosition = Vector3.zero;
        //Use the formula to calculate the position 
		
        aPosition.x = ((-1 * a_trap.m_vecPosition.x  - (-1 * m_MaxDist)) / (m_MaxDist - (-1 * m_MaxDist))) * ((m_ScaleX / 2) - (-1 * m_ScaleX / 2))  + (-1 * m_ScaleX / 2) ;
        aPosition.y = ((-1 * a_trap.m_vecPosition.z - (-1 * m_MaxDist)) / (m_MaxDist - (-1 * m_MaxDist))) * ((m_ScaleY / 2) - (-1 * m_ScaleY / 2)) + (-1 * m_ScaleY / 2);
		
		aObj.transform.localPosition = aPosition;
    }
	
	
	void SetNewInfiniteTrap( CTrapsDataStructure a_trap)
    {
		if(CGameData.s_PatternSetting == CGameData.ePatternSetting.Only_Targets)
			return;
       
	    GameObject aObj = (GameObject)Instantiate(m_InfiniteTrap);
        aObj.transform.parent = transform ;
		// Outer traps are not placed by position; they share one fixed scale and offset and differ
		// only by the rotation below.
		aObj.transform.localScale = new Vector3(33,113,1);
		
		aObj.transform.localPosition = new Vector3(0,-57,0);
		
        m_InstantiatedObjects.Add(aObj);
		
		// x is negated here as in the marker mapping, so the piece points toward the same side the
		// markers are mirrored to; e.g. x 0, z 100 gives atan2 = π/2, then 0, then z rotation
		// 180°.
		float angle = Mathf.Atan2(a_trap.m_vecPosition.z, a_trap.m_vecPosition.x*-1) - Mathf.PI / 2;
		
		if (angle < 0.0f) { angle += Mathf.PI * 2; }
            angle = ( Mathf.PI ) * Mathf.Rad2Deg - angle * Mathf.Rad2Deg;
		
		aObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
	}
	
	
	
	
	void SetNewTarget( CTargetsDataStructure a_target)
    {
		if(CGameData.s_PatternSetting == CGameData.ePatternSetting.Only_Traps)
			return;		
		
        GameObject aObj = (GameObject)Instantiate(m_TargetPrefab);
		
		// Only Option3 uses the green ball sprite; every other timer option uses blue.
		if(CGameData.s_TimerOption == CGameData.s_eTimerOption.Option3)
		{
			aObj.GetComponent<UISprite>().spriteName = "targetradar_ball_green";
		}
		else
		{
			aObj.GetComponent<UISprite>().spriteName = "targetradar_ball_blue";
		}
		
        aObj.transform.parent = transform ;
        aObj.transform.localScale = new Vector3(13f,13f,1.0f);
		
        m_InstantiatedObjects.Add(aObj);

        Vector3 aPosition = Vector3.zero;

        //Use the formula to calculate the position
        aPosition.x = ((-1 * a_target.m_vecPosition.x  - (-1 * m_MaxDist)) / (m_MaxDist - (-1 * m_MaxDist)))  * ((m_ScaleX / 2) - (-1 * m_ScaleX / 2))  + (-1 * m_ScaleX / 2) ;
        aPosition.y = ((-1 * a_target.m_vecPosition.z - (-1 * m_MaxDist)) / (m_MaxDist - (-1 * m_MaxDist))) * ((m_ScaleY / 2) - (-1 * m_ScaleY / 2))  + (-1 * m_ScaleY / 2);
		
		aObj.transform.localPosition = aPosition;
    }
	
	void SetNewTimingTarget( CTargetsDataStructure a_target)
    {
		if(CGameData.s_PatternSetting == CGameData.ePatternSetting.Only_Traps)
			return;		
		
        GameObject aObj = (GameObject)Instantiate(m_TimingPrefab);
        aObj.transform.parent = transform ;
		// Bonus-time markers use a slightly larger, non-square scale than ordinary targets, which
		// use 13 by 13; the position mapping is the same.
		aObj.transform.localScale = new Vector3(15f,16f,1.0f);
		
        m_InstantiatedObjects.Add(aObj);

        Vector3 aPosition = Vector3.zero;

        //Use the formula to calculate the position
        aPosition.x = ((-1 * a_target.m_vecPosition.x  - (-1 * m_MaxDist)) / (m_MaxDist - (-1 * m_MaxDist)))  * ((m_ScaleX / 2) - (-1 * m_ScaleX / 2))  + (-1 * m_ScaleX / 2) ;
        aPosition.y = ((-1 * a_target.m_vecPosition.z - (-1 * m_MaxDist)) / (m_MaxDist - (-1 * m_MaxDist))) * ((m_ScaleY / 2) - (-1 * m_ScaleY / 2))  + (-1 * m_ScaleY / 2);
		
		aObj.transform.localPosition = aPosition;
    }
	
	void LateUpdate()
	{
		// Visibility is reapplied every frame, so a change of setting takes effect at once; the
		// object itself stays active and only its widgets are shown or hidden.
		if(	CGameData.s_RadarVisibilty == CGameData.eRadarVisibility.All)
		{
			SetWidgetsEnabled(true);
		}
		else
		{
			SetWidgetsEnabled(false);
		}
	}
	
	void SetWidgetsEnabled(bool a_bEnabled)
	{
		// Passing true includes inactive children. Enabled is only written when it differs, so the
		// per-frame call changes nothing once the widgets match the setting.
		foreach (UIWidget aWidget in GetComponentsInChildren<UIWidget>(true))
		{
			if (aWidget.enabled != a_bEnabled)
				aWidget.enabled = a_bEnabled;
		}
	}
}
