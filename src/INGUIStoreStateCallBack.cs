/// <summary>
/// The single back hook for the store screen.
/// </summary>
public interface INGUIStoreStateCallBack
{
	void OnBackButtonClick();
}
