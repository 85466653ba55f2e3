/// <summary>
/// The single close hook for the not-enough-money popup.
/// </summary>
public interface INGUINotEnoughMoneyStateCallBack
{
	void OnCloseButtonClicked();
}
