/*
 * Declares a GUI page with a direction setting for page in and out animations. The animation
 * methods have empty bodies, so calling any of them changes nothing.
 */
using UnityEngine;

public class CGuiPage : CBaseGuiPage 
{
    /// <summary>
    /// HideInInspector keeps the field out of the Unity inspector, but it stays public and
    /// serialized.
    /// </summary>
    [HideInInspector]
    public EPageInOutAnimationDirection m_pageInOutAnimationDirection;
    /// <summary>
    /// Left is 0, and Right, Up and Down take 1, 2 and 3 implicitly. Reordering the members changes
    /// the stored values.
    /// </summary>
    public enum EPageInOutAnimationDirection
    { 
        Left = 0,
        Right,
        Up,
        Down,
    };

    public CGuiPage() 
    { 
        
    }

    // Animation
    public void pageInAnimation(CCustomUIPanel a_panel, EPageInOutAnimationDirection a_direction)
    {
    }

    private void pageInAnimationFromLeft(CCustomUIPanel a_panel)
    {
    }

    private void pageInAnimationFromRight(CCustomUIPanel a_panel)
    {
    }

    private void pageInAnimationFromUp(CCustomUIPanel a_panel)
    {
    } 

    private void pageInAnimationFromDown(CCustomUIPanel a_panel)
    {
    } 

    public void pageOutAnimation(CCustomUIPanel a_panel, EPageInOutAnimationDirection a_direction)
    {
    }
    
    private void pageOutAnimationToLeft(CCustomUIPanel a_panel)
    {
    }

    private void pageOutAnimationToRight(CCustomUIPanel a_panel)
    {
    }

    private void pageOutAnimationToUp(CCustomUIPanel a_panel)
    {
    }

    private void pageOutAnimationToDown(CCustomUIPanel a_panel)
    {
    }
}
