/// <summary>
/// Facebook screen hooks for going back and for connecting an account.
/// </summary>
public interface INGUIFacebookScreenStateCallBack
{
	void OnBackButtonClicked();

	void OnConnectAccountClicked();
}
