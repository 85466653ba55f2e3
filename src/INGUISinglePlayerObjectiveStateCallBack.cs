/// <summary>
/// Continue and quit hooks for the single-player objective screen.
/// </summary>
public interface INGUISinglePlayerObjectiveStateCallBack
{
	void OnObjectiveContinueButtonClicked();

	void OnObjectiveQuitButtonClicked();
}
