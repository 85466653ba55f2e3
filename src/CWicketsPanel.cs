/*
 * A mode panel that shows the mode text and, when a target score is set, a target label that
 * slides with a position tween. SetInitialValues chooses the background sprite from the game state
 * event and sets m_bShowTarget from CGameData.s_iTargetScore. BallHit plays the slide forward and
 * GameBusy plays it back, but only when a target is being shown.
 */
using UnityEngine;
using LORROTEC;

public class CWicketsPanel : MonoBehaviour
{

    public UILabel m_ModeValues;
    public string m_OtherThanTargetScore = "Target";
    public UILabel m_TargetLabel;
    public UISprite m_ModeBg;
    public string m_ArcadeBgName;
    public string m_EndlessBgName;
    public float m_HeightToShowAll;
    public float m_HeightToHideTarget;
    
    public TweenPosition m_positionTweener;

    bool m_bShowTarget;

    public void SetInitialValues(CGameState.StateEvents aState)
    {
        
        // Only Endless and LimitedBall set a background sprite. Any other event logs a warning and
        // keeps the current sprite.
        switch(aState)
        {
            case CGameState.StateEvents.Endless:
                {
                    m_ModeBg.spriteName = m_EndlessBgName;
                }
                break;
            case CGameState.StateEvents.LimitedBall:
                {
                    m_ModeBg.spriteName = m_ArcadeBgName;
                }
                break;
            default:
                CLog.Warn("In Game Hud is Initiated in the wrong State. POPAT!!!!!");
                break;
                
        }

        // The tween is reset before playing, so each start runs from the tween's beginning.
        m_positionTweener.Reset();
        
        // A target of 0 or 1 counts as no target. For example, a target of 50 slides the label in
        // and shows "50".
        if(CGameData.s_iTargetScore > 1)
        {
            m_positionTweener.Play(true);
            m_bShowTarget = true;
            m_TargetLabel.text = CGameData.s_iTargetScore.ToString();
        }
        else
        {
            m_positionTweener.Play(false);
            m_bShowTarget = false;
        }
    }

    public void BallHit()
    {
        if (m_bShowTarget)
        {
            m_positionTweener.Play(true);
        }
    }

    public void GameBusy()
    {
        if (m_bShowTarget)
        {
            m_positionTweener.Play(false);
        }
    }

    public void SetValuesForWicket(string aValues)
    {
        // The text comes straight from the HUD callback in each late update.
        m_ModeValues.text = aValues;
    }
}
