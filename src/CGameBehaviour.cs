using UnityEngine;

/// <summary>
/// Base for scripts driven by an outside loop: their owner calls DoStart, GameUpdate,
/// LateGameUpdate and DoStop, which run OnStart, OnGameUpdate, OnLateGameUpdate and OnStop. Unity's
/// own Start and Update messages do not reach these.
/// </summary>
public class CGameBehaviour : MonoBehaviour, IGameUpdater
{
	public void DoStart()
	{
		OnStart();
	}

	public void DoStop()
	{
		OnStop();
	}

	public void GameUpdate(float a_fDeltaTime)
	{
		OnGameUpdate(a_fDeltaTime);
	}

	public void LateGameUpdate(float a_fDeltaTime)
	{
		OnLateGameUpdate(a_fDeltaTime);
	}

	/// <summary>
	/// Nothing is drawn by the behaviour itself; NGUI and the cameras render.
	/// </summary>
	public void Display()
	{
	}

	protected virtual void OnStart()
	{
	}

	protected virtual void OnStop()
	{
	}

	protected virtual void OnGameUpdate(float a_fDeltaTime)
	{
	}

	protected virtual void OnLateGameUpdate(float a_fDeltaTime)
	{
	}
}
