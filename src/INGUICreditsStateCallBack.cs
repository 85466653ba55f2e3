/// <summary>
/// The single back-button hook for the credits screen.
/// </summary>
public interface INGUICreditsStateCallBack
{
	void OnBackButtonClicked();
}
