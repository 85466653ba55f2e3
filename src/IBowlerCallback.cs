/// <summary>
/// A single hook that asks for the ball to be launched during bowling.
/// </summary>
public interface IBowlerCallback
{
	void LaunchBallDuringBowling();
}
