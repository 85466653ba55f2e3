/// <summary>
/// Buy confirmation dialog hooks: confirm, close, and setting the title and description text.
/// </summary>
public interface INGUIBuyConfirmationCallBack
{
	void OnBuyConfirmationClicked();

	void OnCloseButtonClicked();

	void AssignTextToScreen(string a_TitleText, string a_DescText);
}
