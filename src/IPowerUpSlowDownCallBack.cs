/// <summary>
/// Hooks to slow the world down and to restore it to normal speed.
/// </summary>
public interface IPowerUpSlowDownCallBack
{
	void SlowDownWorld();

	void ResetWorldToNormalSpeed();
}
