using UnityEngine;

/// <summary>
/// Base of every FSM state. The FSM calls Init when it registers the state, OnEnter and OnExit on
/// transitions, and GameUpdate every frame while the state is current.
/// </summary>
public class CState : MonoBehaviour
{
	public virtual void Init()
	{
	}

	public virtual void OnEnter()
	{
	}

	public virtual void OnExit()
	{
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
	}
}
