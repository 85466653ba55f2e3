/*
 * Gives hittable scene objects the ball collider, the camera, the current ball state and a
 * camera-change check. It also takes their hit reports for targets and traps, with position,
 * points and coins, and for vehicles and golden targets with position.
 */
using UnityEngine;

public interface IHitObjects
{
	Collider GetBallColliderForHitObjects();

	Camera GetCamera();

	void OnTargetHit(CTargets.eTargetType a_eType, Vector3 a_Pos, int a_Points, int a_Coins);

	void OnTrapHit(CTraps.eTrapType a_eType, Vector3 a_Pos, CTrapsTargetManager.eHitObjectsDepth a_eHitObjectDepth, int a_Points, int a_Coins);

	CBallState.StateEvents CurrentBallState();

	bool IsCameraChanged();

	void OnVehicleHit(CTargets.eTargetType a_eType, Vector3 a_Pos);

	void OnGoldenTargetHit(Vector3 a_Pos);
}
