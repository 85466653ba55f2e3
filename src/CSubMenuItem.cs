using UnityEngine;

/// <summary>
/// One item in the list of the selected store category, cloned from the page's template by
/// CNewStorePage.AddSubMenuItems, which sets its icon and item.
/// </summary>
public class CSubMenuItem : MonoBehaviour
{
    public UISprite m_icon;

    public UIDraggablePanel m_SubDraggablePanel;

    public INGUINewStoreStateCallBack m_INGUINewStoreStateCallBack;

    /// <summary>
    /// The store item this entry shows.
    /// </summary>
    public CCustmizeObject m_obj;

    /// <summary>
    /// Shows the entry, its icon greyed while the player's level is below the item's required
    /// level. The page calls this again after a purchase or a level change.
    /// </summary>
    public void ShowIcons()
    {
        NGUITools.SetActive(gameObject, true);

        if (m_icon == null || m_obj == null)
        {
            return;
        }

        bool l_bLocked = CGameFSM.GameFSM != null && CGameFSM.GameFSM.XPObject != null
            && CGameFSM.GameFSM.XPObject.GetCurrentLevel() < m_obj.m_iRequireLevel;
        m_icon.color = l_bLocked ? Color.grey : Color.white;
    }

    /// <summary>
    /// A tap on the entry opens the item's buy page and previews it. During the store tutorial
    /// only the tutorial's item (9004) answers, as on the buy page.
    /// </summary>
    public void OnButtonReleased()
    {
        if (CGameData.TutorialStatus == CGameData.eTutorialStatus.StoreTutorial && m_obj != null && m_obj.m_iID != 9004)
        {
            return;
        }
        if (m_INGUINewStoreStateCallBack != null && m_obj != null)
        {
            m_INGUINewStoreStateCallBack.OnSubMenuItemClick(m_obj, m_INGUINewStoreStateCallBack);
        }
    }
}
