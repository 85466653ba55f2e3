/*
 * Store category button. A click reports its category type to the callback, swaps the background
 * sprite and springs the draggable panel toward this item.
 */
using UnityEngine;
using LORROTEC;

public class CStoreItem : CStoreObject
{
	public UIDraggablePanel m_DraggablePanel;
	public UIImageButton m_Button;
	public string m_NormalButton;
	public string m_HoverButton;
	public string m_ClickButton;
	public UISprite m_Sprite;
	public CCustmizeObject.EStoreObjectType m_StoreObjectType;
	CStoreManager m_storeManager;
	IStoreItemCallBacks m_IStoreItemCallBacks;
	
	public IStoreItemCallBacks IStoreItem
	{
		get { return m_IStoreItemCallBacks;}
		set { m_IStoreItemCallBacks = value;}
	}
	
	public void OnButtonClick()
	{
		if (m_IStoreItemCallBacks != null) 
		{
			m_IStoreItemCallBacks.OnStoreItemSelected (m_StoreObjectType);
		}
		ChangeSpriteBackground ("storebox_1");
		// Converts this item's world position into the panel's local space. Only the target's y
		// follows the item; x and z are fixed, and the whole target is negated for the spring.
		Vector3 off = m_DraggablePanel.transform.worldToLocalMatrix.MultiplyPoint3x4(this.transform.position);
		Vector3 final = new Vector3(91f, off.y, 1f);
		SpringPanel.Begin(m_DraggablePanel.gameObject, -final, 8);
	}
	
	public void ChangeSpriteBackground(string a_spritename)
	{
		if (m_Sprite!=null)
		{
			m_Sprite.spriteName = a_spritename;
		}
		else
		{
			CLog.Add("Please assign the BackGround");
		}
	}
	
}
