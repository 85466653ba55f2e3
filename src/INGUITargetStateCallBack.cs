/// <summary>
/// Target screen hooks: continue, quit, opponent character setup, and opponent loaded.
/// </summary>
public interface INGUITargetStateCallBack
{
	void OnTargetContinueButtonClicked();

	void OnTargetQuitButtonClicked();

	void PostProcessingOpponentCharacter();

	void OpponentLoaded();
}
