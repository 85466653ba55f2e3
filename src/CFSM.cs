using UnityEngine;

/// <summary>
/// Base of the state machines. Each concrete FSM keeps its own typed states and transitions; its
/// owner calls Init once and then GameUpdate and LateGameUpdate every frame.
/// </summary>
public class CFSM : MonoBehaviour
{
	public virtual void Init()
	{
	}

	public virtual void GameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}
}
