using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the UI manager: keeps the page templates that loaded page handlers register, from which
/// pages are shown by type. init() runs when the manager starts.
/// </summary>
public class CUIManager : CSuperstarGameManager
{
	/// <summary>
	/// Kind of a custom UI panel (set on the panel in the inspector).
	/// </summary>
	public enum ENguiPanelType
	{
	}

	/// <summary>
	/// Page templates; a shown page is a clone of the first template of its type.
	/// </summary>
	public List<CNguiPage> m_lstNguiPages = new List<CNguiPage>();

	protected override void OnStart()
	{
		base.OnStart();
		init();
	}

	/// <summary>
	/// Keeps an inspector-assigned template list instead of replacing it.
	/// </summary>
	public virtual void init()
	{
		if (m_lstNguiPages == null)
		{
			m_lstNguiPages = new List<CNguiPage>();
		}
	}

	/// <summary>
	/// A template already registered, or null, is not added again.
	/// </summary>
	public void AddPage(CNguiPage a_page)
	{
		if (a_page != null && !m_lstNguiPages.Contains(a_page))
		{
			m_lstNguiPages.Add(a_page);
		}
	}

	public void RemovePage(CNguiPage a_page)
	{
		m_lstNguiPages.Remove(a_page);
	}

	public virtual void GameUpdate()
	{
	}

	public virtual void LoadGenericPage()
	{
	}

	public virtual void UnloadGenericPage()
	{
	}
}
