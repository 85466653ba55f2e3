/*
 * Behaviour that holds a CBowlerFSM. CurrentBowler reads and writes through BowlerFSM, so
 * BowlerFSM must be assigned before CurrentBowler is used.
 */
using UnityEngine;

public class CBowling  :CGameBehaviour
{
	#region GETTER AND SETTER

	public CBowlerFSM m_BowlerFSM;

	public CBowlerFSM BowlerFSM
	{
		set
		{
			m_BowlerFSM = value;
		}
		get
		{
			return m_BowlerFSM;
		}
	}

	public CBowler CurrentBowler
	{
		get
		{
			return BowlerFSM.CurrentBowler;
		}
		set
		{
			BowlerFSM.CurrentBowler = value;
		}
	}
	#endregion
}
