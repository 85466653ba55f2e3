/// <summary>
/// The challenge inbox tabs; CChallengesLog.ShowChallenges compares these codes with the tab it is
/// asked to fill, and CChallengeInboxPage.EChallengeStatus takes the same values.
/// </summary>
public class iFacebookPage
{
	public enum EType
	{
		CHALLENGES_SENT = 0,
		CHALLENGES_RECEIVED = 1,
		CHALLENGES_RESULTS = 2,
	}
}
