/// <summary>
/// The guest login button hook, plus a request to remove this state.
/// </summary>
public interface INGUIGuestLoginStateCallBack
{
	void OnGuestLoginButtonClicked();
	void RemoveState();
}
