/// <summary>
/// Objective screen hooks: continue, quit, custom match, add rival, and opponent loaded.
/// </summary>
public interface INGUIObjectiveStateCallBack
{
	void OnObjectiveContinueButtonClicked();

	void OnObjectiveQuitButtonClicked();

	void OnCustomMatchButtonClicked();

	void OnAddRivalClicked();

	void OpponentLoaded();
}
