/// <summary>
/// The single back-button hook for the daily bonus screen.
/// </summary>
public interface INGUIDailyBonusStateCallBack
{
	void OnBackButtonClicked();
}
