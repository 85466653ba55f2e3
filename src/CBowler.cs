/*
 * Bowler character that copies the game FSM's bowler animations into its own list at start and
 * forwards the ball release to a listener.
 */
using System.Collections.Generic;
using UnityEngine;


public class CBowler:CSuperstarCharacter
{
	private IBowlerCallback m_IBowlerCallback;
	
	/// <summary>
	/// Sets the Animation component and the list before base.OnStart; SuperstarGameFSM must resolve
	/// to an FSM that is not null.
	/// </summary>
	protected override void OnStart()
	{
		m_AnimationHandler.m_Animation = gameObject.GetComponent<Animation>();
		m_AnimationHandler.m_Character=this;
		m_ListOFAnimation = new List<CGameAnimation>();
		
		if (SuperstarGameFSM == null) 
		{
			SuperstarGameFSM = CGameFSM.GameFSM;
		}
		
	    for (int i = 0; i < SuperstarGameFSM.m_BowlerAnimations.Count; i++) 
		{
			CGameAnimation anim = SuperstarGameFSM.m_BowlerAnimations[i];
			m_ListOFAnimation.Add (new CGameAnimation(anim.m_eAnimationType, anim.m_AnimationClip ));
		}
		
		base.OnStart();
	}
	
	public IBowlerCallback BowlerListener
	{
		get
		{
			return m_IBowlerCallback;
		}
		
		set
		{
			m_IBowlerCallback = value;
		}
	}

	/// <summary>
	/// Without a listener the call is dropped.
	/// </summary>
	public void BowlBall()
	{
		if (BowlerListener != null) 
		{
			BowlerListener.LaunchBallDuringBowling();
		}
	}
	
	void OnDestroy()
	{
		m_AnimationHandler.m_Animation.clip = null;
	}
}
