/// <summary>
/// Profile card hooks for back, photo, stats and the PAT button.
/// </summary>
public interface INGUIProfileCardStateCallBack
{
	void OnBackButtonClicked();

	void OnPhotoClicked();

	void OnStatsClicked();

	void OnPATClicked();
}
