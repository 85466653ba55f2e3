using System;
using System.Collections;
using LORROTEC;
using UnityEngine;

/// <summary>
/// Striker batsman state for throw ball and handling shot animation
/// </summary>
public class CBatsmanShot : CStrikeBatsmanState, QuanoNiaCallBacks
{
	#region public members
	/// <summary>
	/// Character animation type that to be played in this striker batsman FSM state
	/// </summary>
	public CAnimationHandler.CharacterAnimation m_eAnimation;
	/// <summary>
	/// Ball ZDepth value to get time in which the ball can reached the hit frame
	/// </summary>
	public float m_fHitFrameZDepth;

	/// <summary>
	/// Enum to store shot direction value (eg : Straight for straight shot etc..)
	/// </summary>
	[HideInInspector]
	public eShotDirection m_ShotDirectionEnum;
	#endregion

	#region private members
	/// <summary>
	/// Input class to get shot direction that is set from ShotFSM
	/// </summary>
	private CKeyConversion m_ShotDirectionObject;
	/// <summary>
	/// AnimationState interface to access interactions and triggers
	/// </summary>
	private AnimationState m_ShotAnimation;
	/// <summary>
	/// Ball time that is required to reach the hit frame (from input class variables to equate time according to the required speed)
	/// </summary>
	private float m_fTimeToReachZDepth;
	/// <summary>
	/// eState for this Batsman FSM state
	/// </summary>
	private eAnimationState m_AnimationState = eAnimationState.Stopped;
	/// <summary>
	/// float to store time that is equavalent to total one shot animation (ie : 7 frames)
	/// </summary>
	private float m_Time7Frames = 0.0f;
	/// <summary>
	/// Total number of frames the one shot has
	/// </summary>
	private float m_fTotalFrame = 7.0f;
	/// <summary>
	/// FPS that is required to play each frame
	/// </summary>
	private float m_fTargetFPS = 30.0f;
	/// <summary>
	/// Time used if Hit callback is to be sent by the animation
	/// </summary>
	private float m_fTimeForHitCallBack;

	/// <summary>
	/// 0 means the hit callback is still pending and is sent from LateGameUpdate, 1 means it was
	/// already sent in SetAnimationSpeed, 2 means it is done for this shot.
	/// </summary>
	private int m_iSetNextFrame = 0;
	#endregion

	public override void Init()
	{
		base.Init();
		TransitionEvent = StateEvents.BatsmanShot;
	}

	/// <summary>
	/// OnEnter is overrided to hold required code while entering to BatsmanShot FSM state
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();
		// The bat trail is switched on for the whole shot and switched off again in OnExit.
		m_BatsmanFSM.CurrentBatsman.ShowBatTrail = true;

		//Taken input from CShotInput class instance
		m_ShotDirectionObject = SuperstarGameFSM.m_ShotInput.ShotDirectionObject;

		//To set the shot direction from taken input value
		SetShotDirection();

		//Animation will played if this is not null
		if (GetAnimationHandlerForCurrentBatsman != null)
		{
			//To get the animation to play
			m_eAnimation = m_BatsmanFSM.GetShotAnimation(m_ShotDirectionEnum);

			//To get the hit frame zdepth from CBatsmanFSM
			m_fHitFrameZDepth = m_BatsmanFSM.GetHitFrameZDepth();

			//Animation to play for the input character
			m_ShotAnimation = GetAnimationHandlerForCurrentBatsman.GetAnimation(m_eAnimation);

			//Equates the time taken by the ball to reach the zdepth of hit frame
			m_fTimeToReachZDepth = StrikeBatsmanFSM.BatsmanFSMListener.GetBallTimeToReachHitFrameZDepth(m_fHitFrameZDepth);

			//Sets the time to play animation according to the ball time to reach zdepth
			SetAnimationSpeed(m_fTimeToReachZDepth);
		}
		else
		{
			// With no handler, m_ShotAnimation stays as it was, and LateGameUpdate only does
			// nothing when it is null.
			CLog.Add("Animation Handle is NULL");
		}
		// Set even without an animation, so LateGameUpdate starts checking the frames from the
		// next late update.
		m_AnimationState = eAnimationState.Played;
	}

	/// <summary>
	/// Return the AninationState interfece
	/// </summary>
	/// <returns>Animation state interface that is currently handling</returns>
	public AnimationState GetCurrentAnimation()
	{
		return m_ShotAnimation;
	}

	/// <summary>
	/// From input object's state to set the shot direction
	/// </summary>
	private void SetShotDirection()
	{
		// All permutations of input conversion state KEY_CONVERSION_CENTER
		// is excluded since none of the shotplay animation available.
		switch (m_ShotDirectionObject.m_KeyState)
		{
			// The centre key state has no case, so the previous shot direction is kept for it.
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP:
				{
					m_ShotDirectionEnum = eShotDirection.Straight;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP_LEFT:
				{
					m_ShotDirectionEnum = eShotDirection.OffSide;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_UP_RIGHT:
				{
					m_ShotDirectionEnum = eShotDirection.LegSide;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_RIGHT:
				{
					m_ShotDirectionEnum = eShotDirection.LegSide;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN_RIGHT:
				{
					m_ShotDirectionEnum = eShotDirection.LegSide;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN_LEFT:
				{
					m_ShotDirectionEnum = eShotDirection.OffSide;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_LEFT:
				{
					m_ShotDirectionEnum = eShotDirection.OffSide;
					break;
				}
			case CShotInput.eKEY_CONVERSION_STATES.KEY_CONVERSION_DOWN:
				{
					m_ShotDirectionEnum = eShotDirection.Straight;
					break;
				}
		}
	}

	/// <summary>
	/// Function to set the animation speed depending on the ball speed variance
	/// </summary>
	/// <param name="m_fTimeToReachZDepth">Time taken for the ball to reach Zdepth</param>
	private void SetAnimationSpeed(float m_fTimeToReachZDepth)
	{
		if (m_ShotAnimation != null)
		{
			// Frames over frame rate gives the time of the hit frame, e.g. 7 / 30 = about 0.233 s
			// of clip time.
			m_Time7Frames = m_fTotalFrame / m_fTargetFPS;

			// Keeps the division below finite; a non-positive time becomes a very high speed,
			// which the default branch then clamps.
			if (m_fTimeToReachZDepth <= 0)
				m_fTimeToReachZDepth = 0.0001f;

			m_fTargetFPS = 30.0f;
			// Scales playback so the hit frame lines up with the ball; e.g. 0.233 / 0.466 s gives
			// speed 0.5.
			m_ShotAnimation.speed = m_Time7Frames / m_fTimeToReachZDepth;
			switch (m_BatsmanFSM.BatsmanFSMListener.GetHitRegion())
			{
				case CHitRegion.HitRegionKind.EarlyMiss:
					// A miss jumps straight to the hit frame and fires the bat callback at once,
					// so the per-frame check in LateGameUpdate does not fire it a second time.
					m_iSetNextFrame = 1;
					m_ShotAnimation.speed = 3.0f;
					m_ShotAnimation.time = m_Time7Frames;
					m_BatsmanFSM.BatsmanFSMListener.BatHitCallBackFromShotAnimation();
					break;

				case CHitRegion.HitRegionKind.LateMiss:
					m_iSetNextFrame = 1;
					m_ShotAnimation.speed = 1.0f;
					m_ShotAnimation.time = m_Time7Frames;
					m_BatsmanFSM.BatsmanFSMListener.BatHitCallBackFromShotAnimation();
					break;

				default:
					// Outside the range (0, 3.5] the timing is given up: playback runs at normal
					// speed from two frames before the hit frame, e.g. 0.233 - 2/30 = about 0.167
					// s.
					if (m_ShotAnimation.speed <= 0 || m_ShotAnimation.speed > 3.5f)
					{
						m_iSetNextFrame = 1;
						m_ShotAnimation.speed = 1.0f;
						m_ShotAnimation.time = m_Time7Frames - (m_ShotAnimation.speed * 1.0f / m_fTargetFPS * 2.0f);
						m_BatsmanFSM.BatsmanFSMListener.BatHitCallBackFromShotAnimation();
					}
					break;
			}
		}
	}
	/// <summary>
	/// Overrided LateGameUpdate to hold required code at this state in same framerate
	/// </summary>
	/// <param name="a_fDeltaTime"></param>
	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate(a_fDeltaTime);
		if (m_ShotAnimation == null)
		{
			return;
		}
		switch (m_AnimationState)
		{
			case eAnimationState.Played:
				{
					// Once past the hit frame, the rest of the clip plays at normal speed whatever
					// speed timed the swing.
					if (m_ShotAnimation.time >= m_Time7Frames)
					{
						m_ShotAnimation.speed = 1.0f;
					}
					else
					{
						switch (m_iSetNextFrame)
						{
							case 0:
								{
									// Looks two frames ahead; if that step would cross the hit
									// frame, the clip is pulled back just before it and the
									// callback fires exactly once.
									if ((m_ShotAnimation.time + m_ShotAnimation.speed * a_fDeltaTime * 2.0f) > (m_Time7Frames))
									{
										m_iSetNextFrame = 2;
										float fTimeToSet = m_Time7Frames - m_ShotAnimation.speed * a_fDeltaTime * 2.0f;
										// At a high speed the pull-back could go below zero, so it
										// is worked out again with speed 2 and playback is reset
										// to 1.
										if (fTimeToSet <= 0)
										{
											m_ShotAnimation.speed = 2.0f;
											fTimeToSet = m_Time7Frames - m_ShotAnimation.speed * a_fDeltaTime * 2.0f;
											m_ShotAnimation.speed = 1.0f;
										}
										m_ShotAnimation.time = fTimeToSet;
										m_BatsmanFSM.BatsmanFSMListener.BatHitCallBackFromShotAnimation();
									}
								}
								break;

							case 1:
								{
									m_iSetNextFrame = 2;
								}
								break;
						}
					}

					// Only one completion per shot, because the state drops to Stopped and the
					// outer switch then skips it.
					if (m_ShotAnimation.time >= m_ShotAnimation.length)
					{
						m_AnimationState = eAnimationState.Stopped;
						OncePlayedAnimationComplete(m_eAnimation);
					}
				}
				break;
		}
	}
	/// <summary>
	/// OnExit is overrided to hold required code while exiting BatsmanShot FSM state
	/// </summary>
	public override void OnExit()
	{
		// Reset so the next shot starts with its hit callback pending.
		m_iSetNextFrame = 0;
		m_BatsmanFSM.CurrentBatsman.ShowBatTrail = false;
		m_BatsmanFSM.CurrentBatsman.ToogleBatCollider(false);
		base.OnExit();
		// Stops a pending WaitAndCallback so it cannot change state after this one has exited.
		StopAllCoroutines();
	}

	/// <summary>
	/// Starts a coroutine to wait till the needed time
	/// </summary>
	/// <param name="a_time">Time in seconds to wait</param>
	/// <param name="a_anim">Animation that is to be played next</param>
	public void OncePlayedAnimation(float a_time, CAnimationHandler.CharacterAnimation a_anim)
	{
		StartCoroutine(WaitAndCallback(a_time, a_anim));
	}

	/// <summary>
	/// Waits the given time and then handles the completion of the animation
	/// </summary>
	/// <param name="waitTime"></param>
	/// <param name="a_anim"></param>
	/// <returns></returns>
	public IEnumerator WaitAndCallback(float waitTime, CAnimationHandler.CharacterAnimation a_anim)
	{
		yield return new WaitForSeconds(waitTime);
		OncePlayedAnimationComplete(a_anim);
	}

	/// <summary>
	/// Change state to Idle according to the animation
	/// </summary>
	/// <param name="a_anim">Just played animation</param>
	public void OncePlayedAnimationComplete(CAnimationHandler.CharacterAnimation a_anim)
	{
		// Alert and anticipation clips leave the state as it is; every other clip returns the
		// batsman to idle.
		switch (a_anim)
		{
			case CAnimationHandler.CharacterAnimation.BatsmanAnimation_Alert_1:
			case CAnimationHandler.CharacterAnimation.BatsmanAnimation_Anticipation_1:
				{
					break;
				}
			default:
				{
					m_BatsmanFSM.ChangeState(StateEvents.BatsmanIdle);
					break;
				}
		}
	}

	/// <summary>
	/// Enumerates animation states to handle callbacks
	/// </summary>
	enum eAnimationState
	{
		Played,
		Stopped
	}

	/// <summary>
	/// Enum of shot direction
	/// </summary>
	[HideInInspector]
	public enum eShotDirection
	{
		None,
		LegSide,
		OffSide,
		Straight
	}
}
