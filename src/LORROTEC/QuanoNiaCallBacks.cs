/*
 * Animation timing hooks: a notice after an animation plays with a time, an IEnumerator that waits
 * and then calls back, and a completion notice for the character animation.
 */
using System.Collections;

namespace LORROTEC
{
	public interface QuanoNiaCallBacks
	{
		void OncePlayedAnimation(float a_time, CAnimationHandler.CharacterAnimation a_anim);

		IEnumerator WaitAndCallback(float waitTime, CAnimationHandler.CharacterAnimation a_anim);

		void OncePlayedAnimationComplete(CAnimationHandler.CharacterAnimation a_anim);
	}
}
