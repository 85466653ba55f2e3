/// <summary>
/// Friend selection hooks: back, plus three buttons for friend-list sources.
/// </summary>
public interface INGUIFriendSelectionStateCallBack
{
	void OnBackButtonClicked();

	void OnHitOutFriendsClick();

	void OnFbFriendsClick();

	void OnWorldFriendsClick();
}
