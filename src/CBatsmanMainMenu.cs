using System;
using UnityEngine;

/// <summary>
/// Striker menu state handling represents batsman idle animation in main menu
/// </summary>
public class CBatsmanMainMenu : CStrikeBatsmanState
{
	/// <summary>
	/// Sets the event id this state answers to, after the base Init has run so the base cannot
	/// overwrite it.
	/// </summary>
	public override void Init()
	{
		base.Init();
		TransitionEvent = StateEvents.BatsmanMainMenu;
	}

	/// <summary>
	/// OnEnter is overrided to hold required code while entering to striker menu batsman FSM state
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();

		// Plays on the store batsman clone, not the striker; nothing plays when the UI manager has
		// no clone.
		if (GetAnimationHandlerForStoreBatsman != null)
		{
			GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1, WrapMode.Once);
		}
	}

	/// <summary>
	/// GameUpdate is overrided to hold all required code to check and set needed logics on game renders
	/// </summary>
	/// <param name="a_fDeltaTime">time difference between two update calls</param>
	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);
		if (GetAnimationHandlerForStoreBatsman != null &&
			GetAnimationHandlerForStoreBatsman.m_Animation != null &&
			!GetAnimationHandlerForStoreBatsman.m_Animation.isPlaying)
		{
			// The shared random source is created lazily; the seed is the whole seconds since
			// startup, so two launches entered at the same second repeat the same sequence.
			if (CGame.s_random == null)
			{
				CGame.s_random = new System.Random((int)Time.realtimeSinceStartup);
			}

			int iRandomIndex = CGame.s_random.Next(0, 100);
			// Next(0, 100) gives 0..99, so values 61..99 (39 in 100) pick a filler and 0..60
			// replay the alert pose.
			if (iRandomIndex > 60)
			{
				PlayFillerAnimation(iRandomIndex);
			}
			else
			{
				GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Alert_Left_1, WrapMode.Once);
			}
		}
	}

	/// <summary>
	/// Function to play random filler idle animation
	/// </summary>
	/// <param name="a_iRandomValue">random number that triggered the filler</param>
	private void PlayFillerAnimation(int a_iRandomValue)
	{
		// Next(6) gives 0..5; cases 0 and 1 both play filler 1, so it comes up twice as often as
		// each other filler. The unused argument does not affect the choice.
		int iIndex = CGame.s_random.Next(6);
		switch (iIndex)
		{
			case 0:
			case 1:
			default:
				{
					GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Filler_1, WrapMode.Once);
					break;
				}
			case 2:
				{
					GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Filler_2, WrapMode.Once);
					break;
				}
			case 3:
				{
					GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Filler_3, WrapMode.Once);
					break;
				}
			case 4:
				{
					GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Filler_4, WrapMode.Once);
					break;
				}
			case 5:
				{
					GetAnimationHandlerForStoreBatsman.PlayAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Main_Menu_Filler_5, WrapMode.Once);
					break;
				}
		}
	}
}
