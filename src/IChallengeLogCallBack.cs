/// <summary>
/// Asks the listener to refresh the challenge log for the given integer type.
/// </summary>
public interface IChallengeLogCallBack
{
	void RefreshChallengeLog(int a_type);
}
