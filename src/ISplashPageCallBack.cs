/// <summary>
/// Asks the listener to remove the splash page.
/// </summary>
public interface ISplashPageCallBack
{
	void RemoveSplashPage();
}
