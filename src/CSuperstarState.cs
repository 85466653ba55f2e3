using UnityEngine;

/// <summary>
/// State of this game: reaches the game FSM and also gets the late update and the GUI pass.
/// </summary>
public class CSuperstarState : CState
{
	public CGameFSM SuperstarGameFSM
	{
		get { return CGameFSM.GameFSM; }
	}

	public virtual void LateGameUpdate(float a_fDeltaTime)
	{
	}

	public virtual void GameOnGUI()
	{
	}
}
