/*
 * Turns a press, drag and release of the pointer into a sling pull. ClickNewlyPressed records the
 * start point; OnUpdate, called each frame, then tracks the pointer and reports to ISlingListener
 * through the pressed, moved, released and reset callbacks. The state moves from Idle to Moved
 * once the drag gives nonzero power, then to Released when the click ends, and stays there until
 * ResetSlingObject. In tutorial mode, the pointer comes from the UI manager's scripted position,
 * and both setting the game in motion and cancelling a pull follow tutorial flags.
 */
using UnityEngine;

public class CSling
{
    #region VectorVariables 
    /// <summary>
    /// All positions come from GetMousePosition, in screen pixels with y counted downward from the
    /// top.
    /// </summary>
    public Vector2 m_vecStartPos;
    public Vector2 m_vecCurrentPos;
    public Vector2 m_vecPrevPos;
    /// <summary>
    /// Set to start minus current, so it points opposite to the drag; any upward component is
    /// clamped to zero in OnUpdate.
    /// </summary>
    public Vector2 m_vecDirection;
    #endregion
    #region privateData
    private ISlingListener m_iSlingInterface;
    #endregion
    #region enums
	public enum SlingObjectStates
	{
		Idle,
		Pressed,
        Moved,
        Released
	};

	public SlingObjectStates m_eState;
		#endregion
	#region publicdata
    public ISlingListener SlingInterface
    {    
        get
        {
            if (m_iSlingInterface == null)
            {
                LORROTEC.CLog.Warn("Sling Interface is called but the value set is null currently");
            }
            return m_iSlingInterface;
        }
        set
        {
            m_iSlingInterface = value;
        }
    }
	#endregion

	#region MainFunctioning
    /// <summary>
    /// True from an accepted press until release or cancel; OnUpdate does nothing while it is
    /// false.
    /// </summary>
    private bool m_bButtonClicked;

    public void OnUpdate(float a_fDeltaTime)
    {
        if (m_bButtonClicked)
        {
            m_vecCurrentPos = GetMousePosition();
            switch (m_eState)
            {
                case SlingObjectStates.Idle:
                    {   
                        // Power is nonzero only from 5% of screen height onward. Below
                        // minBaseDist, power is dist/(0.2·H)·0.2, and that reaches the 0.05 floor
                        // at dist = 0.05·H.
                        if (CurrentPower() > 0)
                        {
                            m_eState = SlingObjectStates.Moved;
                            CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.player_sling_pull_2);
                            if (!CGameData.TutorialMode)
                            {
                                SlingInterface.SetGameInMotion();
                            }
                            else if (CGameData.TutorialMode && CGameData.LastTutorialScreen == CGameData.eTutorialScreens.FirstBowlingState)
                            {
                                CGameData.TutorialSetGameInMotion = false;
                                SlingInterface.SetGameInMotion();
                            }
                            // Falls into Moved so that the movement in the frame that engaged the
                            // sling is reported right away.
                            goto case SlingObjectStates.Moved;
                        }
                        else
                        {
                            // Releasing before the drag gives any power cancels the pull and
                            // resets the sling without a release event.
                            if (!CGameData.TutorialMode && CGameInputManager.GetInputManagerInstance().IsClickNewlyReleasedWithoutUseUp())
                            {
                                m_bButtonClicked = false;
                                ResetSlingObject();
                            }
                            else if (CGameData.TutorialMode && !CGameUIManager.GetGameUIManagerInstance().UseHandPosition)
                            {
                                // In the tutorial, the pull is cancelled once the scripted hand
                                // position no longer drives the pointer.
                                m_bButtonClicked = false;
                                ResetSlingObject();
                            }
                        }
                    }break;
                case SlingObjectStates.Moved:
                    {
                        if (!CGameData.TutorialMode && CGameInputManager.GetInputManagerInstance().IsClickNewlyReleasedWithoutUseUp())
                        {
                            m_bButtonClicked = false;
                            SlingReleased();
                            if (CGameData.LastTutorialScreen == CGameData.eTutorialScreens.SecondSlingDragAndRelease)
                            {
                                Time.timeScale = 1;
                            }
                        }
                        else
                        {

                            // SlingMoved fires only when the pointer has actually moved since the
                            // last report, not every frame.
                            if (m_vecCurrentPos != m_vecPrevPos)
                            {
                                m_vecPrevPos = m_vecCurrentPos;
                                m_vecDirection = m_vecStartPos - m_vecCurrentPos;
                                // With y counted downward, a positive y means the pointer is above
                                // the start point. That component is zeroed, so only downward
                                // pulls add vertical direction.
                                if (m_vecDirection.y > 0)
                                {
                                    m_vecDirection.y = 0;
                                }
                                SlingInterface.SlingMoved(m_vecDirection,CurrentPower());
                            }
                        }
                    }break; 
                // Input is ignored here until ResetSlingObject, and ClickNewlyPressed also refuses
                // presses while in this state.
                case SlingObjectStates.Released:
                    {
                    }break; 
            }
        }

    }
    #endregion
    #region helperFunctions

    Vector2 GetMousePosition()
    {
        Vector3 touchPosition = CGameData.TutorialMode == true ? CGameUIManager.GetGameUIManagerInstance().TutorialSlingMousePosition : (Vector3)CGameInputManager.GetInputManagerInstance().GetMousePosition();
        // The y value is mirrored against Screen.height, so stored positions grow downward from
        // the top of the screen.
        touchPosition.y = Screen.height - touchPosition.y;
        return (Vector2)touchPosition;
    }

    
    public void OnStart()
    {
        m_eState = SlingObjectStates.Idle;
        m_bButtonClicked = false;
    }
    #endregion
    #region triggerFunctions

    public void ClickNewlyPressed()
    {
        // Repeated presses while a press is held, or after a release, are ignored until a reset.
        if (!m_bButtonClicked && m_eState != SlingObjectStates.Released)
        {
            m_bButtonClicked = true;
            m_vecStartPos = GetMousePosition();
            SlingInterface.ButtonPressed();
        }
    }

    public void ResetSlingObject()
    {
        m_bButtonClicked = false;
        // Zeroing the start and current points makes CurrentPower return 0 until the next press.
        m_vecStartPos = m_vecCurrentPos = m_vecPrevPos = m_vecDirection = Vector2.zero;
        m_eState = SlingObjectStates.Idle;
        SlingInterface.ResetSlingUI();
    }

    /// <summary>
    /// Maps drag length to a power from 0 to 1. With Screen.height 1000, scrnSpecificDist is 400
    /// and minBaseDist is 200: a drag of 100 gives 0.1, 200 gives 0.2, 300 gives 0.5·0.8+0.2 = 0.6,
    /// 400 or more gives 1, and anything under 50 falls below 0.05 and becomes 0.
    /// </summary>
    float CurrentPower()
    {
        float dist = (m_vecCurrentPos - m_vecStartPos).magnitude;
        float power = 0.0f;
        float scrnSpecificDist = Screen.height * 0.4f;
        float minBaseDist = scrnSpecificDist * 0.5f;
        float minDragPower = 0.2f;
        if (dist >= minBaseDist)
        {
            power = (((dist - minBaseDist) / (scrnSpecificDist - minBaseDist)) * (1 - minDragPower)) + minDragPower ;
            if(power > 1)
            {power = 1;}
        }
        else
        {
            if(dist==0)
            {
                power = 0.0f;
            }
            else
            {
                power = (dist / minBaseDist) * minDragPower;
            }
            if(power > minDragPower)
            {
                power = minDragPower;
            }
        }
        if(power < 0.05f)
        {
            power = 0.0f;
        }
        return power;
    }
	public	void SlingReleased()
    {
		// The state is set before the listener is told, so the listener already sees Released.
		m_eState = SlingObjectStates.Released;
		SlingInterface.SlingReleased();
	}
    #endregion
}
