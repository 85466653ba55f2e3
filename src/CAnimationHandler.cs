using UnityEngine;

///This class is to handle all the animations during the gameplay as well as non gameplay scenarios
[System.Serializable]
public class CAnimationHandler
{
	//Defines all the available animations
	public enum CharacterAnimation
	{
		None = 0,
		
		BowlerAnimation_Alert_1,
		BowlerAnimation_General_1,
		
		BatsmanAnimation_Alert_1,
		BatsmanAnimation_Anticipation_1,
		BatsmanAnimation_Box_1_On,
		BatsmanAnimation_Box_1_Straight,
		BatsmanAnimation_Box_1_Off,
		
		Traget_General_1,
		Trap_General_1,

		BatsmanAnimation_Main_Menu_Alert_Left_1,
		BatsmanAnimation_Verses_Taunt_Left_1,
		BatsmanAnimation_Verses_Taunt_Right_1,
		BatsmanAnimation_Main_Menu_Alert_Right_1,
		BatsmanAnimation_Win_1,
		BatsmanAnimation_Lose_1,
		
		BatsmanAnimation_Store_Shoe_1,
		BatsmanAnimation_Store_Head_1,
		BatsmanAnimation_Store_Torso_1,
		BatsmanAnimation_Store_Leg_1,
		BatsmanAnimation_Store_Bat_1,
					
		BatsmanAnimation_Win_Idle_1,
		BatsmanAnimation_Lose_Idle_1,
		
		BatsmanAnimation_Box_2_On,
		BatsmanAnimation_Box_2_Straight,
		BatsmanAnimation_Box_2_Off,
		
		BatsmanAnimation_Box_3_On,
		BatsmanAnimation_Box_3_Straight,
		BatsmanAnimation_Box_3_Off,
		
		BatsmanAnimation_Box_4_On,
		BatsmanAnimation_Box_4_Straight,
		BatsmanAnimation_Box_4_Off,
		
		BatsmanAnimation_Box_5_On,
		BatsmanAnimation_Box_5_Straight,
		BatsmanAnimation_Box_5_Off,
		BatsmanAnimation_Box_8_Off,
		
		BatsmanAnimation_Main_Menu_Filler_1,
		BatsmanAnimation_Main_Menu_Filler_2,
		BatsmanAnimation_Main_Menu_Filler_3,
		BatsmanAnimation_Main_Menu_Filler_4,
		BatsmanAnimation_Main_Menu_Filler_5,

		
	}
	//Defines the transitions types available for animations
	public enum AnimationTrasitionType
	{
		None,
		CrossFade,
		Blend
	}
	
	//This is a reference to the Character class currently playing the animations
	public CCharacter m_Character;
	
	//This is the handler for the animation
	public Animation m_Animation;
	
	//This is the animation name after set
	public string m_AnimationNameAfterSet;
	
	//Initializes
	public void Init()
	{ 
	}
	
	//This function returns the particular animation on the basis of character and animation state enum
	public AnimationState GetAnimation(CharacterAnimation a_ECharacterActions)
	{
		// An unmatched enum yields an empty name, and no state is returned for it.
		m_AnimationNameAfterSet = GetAnimationName(a_ECharacterActions);
		if(string.IsNullOrEmpty(m_AnimationNameAfterSet))
		{
			return null;
		}


		// Only warns, so a null component still reaches Play on the next line and throws there.
		if(m_Animation == null)
		{
			LORROTEC.CLog.Warn("Animation component is null!!!");	
		}
		
		// Play starts the clip first, and the speed and time are set on its state afterwards.
		m_Animation.Play(m_AnimationNameAfterSet);
		
		//Set animation to default speed
		m_Animation[m_AnimationNameAfterSet].speed = 1f;

		
		//used to reset the animation while switching between the animations
		m_Animation[m_AnimationNameAfterSet].time = 0.0f;
				
		//Now get the animation state
		return m_Animation[m_AnimationNameAfterSet];
			
	}
	
	//This function gets the particular string/name of the animation
	public string GetAnimationName(CharacterAnimation a_ECharacterActions)
	{
		string animationName = string.Empty;
		
		//Gets from the characters animation list
		
		foreach(CGameAnimation anim in m_Character.m_ListOFAnimation)
		{
			// The first matching entry wins, so duplicate entries for one type after it are
			// ignored; null entries are skipped.
			if(anim != null && anim.m_eAnimationType == a_ECharacterActions)
			{
		
				// Assumes a matching entry has a clip assigned, or this throws.
				animationName = anim.m_AnimationClip.name;
				return animationName;
			}
		}
		
		// Returns an empty string when no entry matches; no exception is thrown.
		return animationName;
	}
	
	//This function is used to play the animation and control all its attributes
	//Parameters passed :	The name of the animation clip
	//						Mode - Playing like once, ping pong effect, loop .. etc
	public void PlayAnimation(CharacterAnimation a_ECharacterActions, WrapMode a_mode)
	{
		string animationName = string.Empty;


		if(m_Character != null)
		{			
			//Get the name of the animation
			animationName = GetAnimationName(a_ECharacterActions);

			// The empty check guards the indexer lookup; m_Animation itself is not null-checked
			// here.
			if(!animationName.Equals(string.Empty)&&animationName!=null && m_Animation[animationName] != null)
			{
				m_Animation[animationName].wrapMode = a_mode;
				// Every clip goes on layer 0, so CrossFade fades out the other layer-0 clips.
				m_Animation[animationName].layer = 0;
				
				//Play the particular animation with all the settings
				m_Animation.CrossFade(animationName);
			}

		}
		
	}
	
	//Play the animation with the transition mode also!	
	public void PlayAnimation(CharacterAnimation a_ECharacterActions, WrapMode a_mode, CAnimationHandler.AnimationTrasitionType a_type)
	{
		string animationName = string.Empty;
		

		if(m_Character != null)
		{			
			//Get the name of the animation
			animationName = GetAnimationName(a_ECharacterActions);

			// Same guard as the two-argument overload, which always cross-fades.
			if(!animationName.Equals(string.Empty)&&animationName!=null && m_Animation[animationName] != null)
			{
				m_Animation[animationName].wrapMode = a_mode;
		
				m_Animation[animationName].layer = 0;
		
				switch(a_type)
				{
					case AnimationTrasitionType.None:
						m_Animation.Play(animationName);
						break;
					
					case AnimationTrasitionType.CrossFade:
						m_Animation.CrossFade(animationName);
						break;
						
					case AnimationTrasitionType.Blend:
						m_Animation.Blend(animationName);
						break;
						
					// Values outside the enum fall back to a cross-fade.
					default:
						m_Animation.CrossFade(animationName);
						break;
				}
			}
		}
	}
	
	
	//Plays the passed two animations in the queue
	public void PlayAnimation(CharacterAnimation a_FirstAnimationType, CharacterAnimation a_SecondAnimationType)
	{
		string firstAnimation		= string.Empty;
		string secondAnimation      = string.Empty;
		
		// Unlike the single-clip overloads, this one also checks the Animation component.
		if(m_Character != null && m_Animation != null)
		{
			//Get the first and second animation name
			firstAnimation  = GetAnimationName(a_FirstAnimationType);
			secondAnimation = GetAnimationName(a_SecondAnimationType);
			
			// An unmatched enum gives an empty name and the indexer lookup returns null, so that
			// clip is skipped.
			if(m_Animation[firstAnimation] != null)
			{
				m_Animation[firstAnimation].wrapMode = WrapMode.Once;
				m_Animation[firstAnimation].layer = 0;
				// A zero fade time switches to the first clip at once.
				m_Animation.CrossFade(firstAnimation, 0.0f);
			}
			
			if(m_Animation[secondAnimation] != null)
			{
				m_Animation[secondAnimation].wrapMode = WrapMode.Loop;
				m_Animation[secondAnimation].layer = 0;
				// CompleteOthers waits for the one-shot first clip to finish, then loops the
				// second, for example an action clip followed by its idle.
				m_Animation.CrossFadeQueued(secondAnimation, 0.0f, QueueMode.CompleteOthers);
			}
		}
	 
	}
}
