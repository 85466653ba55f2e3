/*
 * Object queries and events: ball collider, timing percentage boosts, late misses and tutorial
 * good-region hits.
 */
using UnityEngine;

public interface IObjectListener
{
	GameObject GetBallCollider();

	int GetTimingPercentIncrease();

	int GetPerfectTimingPercentIncrease();

	void LateMissBallExit();

	void TutorialBallHitInGoodRegion();
}
