/*
 * Play direction values: Reverse is -1, Toggle 0 and Forward 1, so the sign of the value gives the
 * direction.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}
}
