using UnityEngine;

/// <summary>
/// One category of the store carousel (bats, head gear, power-ups...), cloned from the page's
/// template by CNewStorePage.ShowStoreItems, which fills every field.
/// </summary>
public class CStoreMenuItem : MonoBehaviour
{
    public INGUINewStoreStateCallBack m_INGUINewStoreStateCallBack;

    public UIDraggablePanel m_DraggablePanel;

    public UIGrid m_RootGrid;

    /// <summary>
    /// The category row whose items this entry opens.
    /// </summary>
    public CStoreItemType StoreItem;

    public CCustmizeObject.EStoreObjectType m_StoreObjectType;

    public UISprite m_Icon;

    /// <summary>
    /// Category title shown above the carousel while this entry is selected.
    /// </summary>
    public string m_strCategory;

    /// <summary>
    /// The category's EStoreObjectType as a number.
    /// </summary>
    public int m_id;

    /// <summary>
    /// Shows the entry once its fields are filled; the template it was cloned from stays hidden.
    /// </summary>
    public void ShowStoreMenuItem()
    {
        NGUITools.SetActive(gameObject, true);
    }

    /// <summary>
    /// A tap selects the category as the page's arrows do: the page shows its heading, springs the
    /// carousel to it and lists its items.
    /// </summary>
    public void OnButtonClick()
    {
        CNewStorePage l_page = (CNewStorePage)LORROTEC.CGameManager.GetInstance<CGameUIManager>().GetNguiPageFromActiveListByType(CNguiPage.ENguiPageType.NewStore);
        l_page.OnGetStoreItem(m_StoreObjectType);
    }
}
