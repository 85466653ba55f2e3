/// <summary>
/// Challenge inbox clicks for the incoming, sent and result lists, plus back.
/// </summary>
public interface INGUIChallengeInboxStateCallBack
{
	void OnIncomingChallengesClick();

	void OnSentChallengesClick();

	void OnResultChallengesClick();

	void OnBackButtonClicked();
}
