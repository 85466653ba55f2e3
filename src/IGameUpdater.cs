/// <summary>
/// Per-frame update with elapsed time, plus start, stop and display hooks.
/// </summary>
public interface IGameUpdater
{
	void GameUpdate(float a_fDeltaTime);

	void DoStart();

	void DoStop();

	void Display();
}
