/// <summary>
/// Level-up screen hooks for rechallenging or accepting with OK.
/// </summary>
public interface INGUILevelUpStateCallBack
{
	void OnReChallengeButtonClicked();

	void OnOkButtonClicked();
}
