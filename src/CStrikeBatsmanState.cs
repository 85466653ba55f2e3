using LORROTEC;
using UnityEngine;

/// <summary>
/// Striker batsman FSM state is to handle main menu and shot play animation
/// </summary>
public class CStrikeBatsmanState : CBatsmanState
{
	/// <summary>
	/// Instance for Striker batsman FSM that inherit from base FSM
	/// </summary>
	private CStrikeBatsmanFSM m_StrikeBatsmanFSM;
	private CGameUIManager m_UiMgr;
	
	/// <summary>
	/// Property set/getter for the Striker batsman FSM
	/// </summary>
	public CStrikeBatsmanFSM StrikeBatsmanFSM
	{
		get { return m_StrikeBatsmanFSM; }
		set { m_StrikeBatsmanFSM = value; }
	}
	
	/// <summary>
	/// Property getter for the CBatsman class which is inherited by included characters
	/// </summary>
	public CBatsman GetCurrentStrikerBatsman
	{
		get
		{
			if (m_StrikeBatsmanFSM != null)
			{
				// Falls back to null with a log entry when no striker FSM is set, so callers have
				// to check for null.
				return m_StrikeBatsmanFSM.CurrentBatsman;
			}
			CLog.Add("Striker Batsman FSM is NULL");
			return null;
		}
	}

	/// <summary>
	/// Property to get equal animation handlers for current batsman
	/// </summary>
	public CAnimationHandler GetAnimationHandlerForCurrentBatsman
	{
		get
		{
			if (GetCurrentStrikerBatsman != null)
			{
				// Reads the handler through the FSM again after the null check on the batsman, not
				// through the value that was checked.
				return m_StrikeBatsmanFSM.CurrentBatsman.m_AnimationHandler;
			}
			CLog.Warn("Striker Batsman is NULL");
			return null;
		}
	}

	/// <summary>
	/// Property to get equal animation handlers for store Batsman
	/// </summary>
	public CAnimationHandler GetAnimationHandlerForStoreBatsman
	{
		get
		{
			if (GetStoreBatsman != null)
			{
				return GetStoreBatsman.m_AnimationHandler;
			}
			return null;
		}
	}

	/// <summary>
	/// Property to get the store Batsman
	/// </summary>
	public CBatsman GetStoreBatsman
	{
		get
		{
			if (m_UiMgr == null)
			{
				// The UI manager is looked up once and cached; if the lookup returns null, the
				// access below throws.
				m_UiMgr = CGameManager.GetInstance<CGameUIManager>();
			}
			if (m_UiMgr.BatsmanClone != null)
			{
				// GetComponent runs on every access, and this getter is called more than once each
				// frame from the menu update.
				return m_UiMgr.BatsmanClone.GetComponent<CBatsman>();
			}
			return null;
		}
	}
}
