/// <summary>
/// Loadout buttons for the last-20-seconds, power and accuracy add-ons, and for continuing.
/// </summary>
public interface INGUILoadoutStateCallBack
{
	void OnLast20SecButtonClicked();

	void OnPowerAddButtonClicked();

	void OnAccuracyAddButtonClicked();

	void OnContinueButtonClicked();
}
