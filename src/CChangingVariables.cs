/*
 * Fills a scrolling grid with ten placeholder variable rows, "Var  : 0" to "Var  : 9", each with
 * its index as value and id. The template panel is filled before each clone, so every clone keeps
 * those values. Afterwards the scroll bar goes back to the top, and each child's localScale is set
 * to 320 by 320.
 */
using UnityEngine;
using LORROTEC;

public class CChangingVariables : CNguiPage
{
	public INGUIChangingVariablesStateCallBack m_INGUIChangingVariablesStateCallBack;
	public UIGrid 					m_RootGrid;
	public CVariablesPanel 			m_VariablePanel;
	public UIDraggablePanel 		m_DragPanel;
	
	
	public void OnApplyButtonClicked()
	{		
	
	}
	
	public void ShowVariablesList()
	{		
		ResetSettingsLog();
		
		for(int _i=0; _i < 10; _i++)
		{
			string name = "Var  : "+_i;
			m_VariablePanel.FillData(name, _i, _i);
			NGUITools.AddChild (m_RootGrid.gameObject, m_VariablePanel.gameObject);
		}
		
		if(m_DragPanel.verticalScrollBar)
		{
			m_DragPanel.verticalScrollBar.scrollValue=0f;
		}	
		
		m_RootGrid.repositionNow= true;
		ResetNewValues();
	}
	
	public void ResetNewValues()
	{
		if(m_RootGrid)
		{
		int _total = m_RootGrid.transform.childCount;
			
			// Scale is set from a Vector2, so the z component becomes 0.
			for(int _c = _total-1; _c >= 0; _c--)
			{
				Transform  _child = m_RootGrid.transform.GetChild(_c);
				_child.transform.localScale = new Vector2(320,320);
			}
		}
	}
	
	public void ResetSettingsLog()
	{	
		if(m_RootGrid)
		{
		int _total = m_RootGrid.transform.childCount;
			
			// Reverse order, because DestroyImmediate removes children at once.
			for(int _c = _total-1; _c >= 0; _c--)
			{
				Transform  _child = m_RootGrid.transform.GetChild(_c);
				DestroyImmediate(_child.gameObject);
					
				m_RootGrid.repositionNow= true;
			}
		}
	}		
}
