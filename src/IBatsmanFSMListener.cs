/// <summary>
/// Batsman state machine hooks: state changes, ball time to a hit depth, the shot hit callback,
/// delivery box and hit region.
/// </summary>
public interface IBatsmanFSMListener
{
	void OnBatsmanStateChanged(CBatsmanState a_prvState, CBatsmanState a_currentState);

	float GetBallTimeToReachHitFrameZDepth(float a_fHitFrameZDepth);

	void BatHitCallBackFromShotAnimation();

	int GetBoxIDFromDelivery();

	CHitRegion.HitRegionKind GetHitRegion();
}
