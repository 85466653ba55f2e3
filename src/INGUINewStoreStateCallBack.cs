/// <summary>
/// Store screen contract: item clicks by object type, item and id, and submenu clicks that pass
/// this callback along. It also covers equip, buy and close-buy, currency top-ups, going back and
/// delayed character display. Both event hooks take a flag that defaults to true.
/// </summary>
public interface INGUINewStoreStateCallBack
{
	void OnEquipSelectedItem(CCustmizeObject m_obj);

	void OnItemClicked(CCustmizeObject.EStoreObjectType a_StoreObjectType, CStoreItemType StoreItem, int m_id);

	void OnBackToMainMenu();

	void OnSubMenuItemClick(CCustmizeObject a_obj, INGUINewStoreStateCallBack a_INGUINewStoreStateCallBack);

	void CloseBuyStoreItem();

	void OnBackToStorePage();

	void onBuyStoreItemClick(CCustmizeObject a_obj);

	void OnAddCoinsBtn();

	void OnAddCashBtn();

	void SetFlurryEventForBuyClick(CCustmizeObject a_obj, bool a_BuyClicked = true);

	void SetFlurryEventForPackageBuyClick(CCustmizeObject a_obj, bool a_BuyClicked = true);

	void ShowCharacterAfterMiliSec();
}
