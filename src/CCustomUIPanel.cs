/*
 * Extends NGUI's UIPanel with a page reference and a panel type, and shows or hides its whole game
 * object through NGUITools.SetActive.
 */
using UnityEngine;


public class CCustomUIPanel : UIPanel 
{
	public CNguiBasePage m_nguiBasePageRef;
	public CUIManager.ENguiPanelType m_PanelType;
	
	public CUIManager.ENguiPanelType PanelType
	{
		get 
		{
			return m_PanelType;
		}
	}
	
	public void ActivatePanel()
	{
		SetActive = true;
	}
	
	public void DeactivatePanel()
	{	
		SetActive = false;
	}
	
    bool SetActive
    {
        set 
		{
			NGUITools.SetActive(gameObject , value);
		}
    }
	
}
