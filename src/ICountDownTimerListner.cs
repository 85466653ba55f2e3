/// <summary>
/// Told when the countdown for the given timer type has finished.
/// </summary>
public interface ICountDownTimerListner
{
	void CountDownOver(CGameData.eTimerType a_TimerType);
}
