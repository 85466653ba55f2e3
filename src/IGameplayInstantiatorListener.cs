/// <summary>
/// Notified when the creation of gameplay objects is complete.
/// </summary>
public interface IGameplayInstantiatorListener
{
	void GameplayInstantiationComplete();
}
