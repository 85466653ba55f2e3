/*
 * Lets the ball state machine reach the rest of the game. It sends state changes, hit angle,
 * misses and bat contact start and end. It asks for the bat collider, the AI state, delivery data
 * by index, boost percentages, targets and a nearest target within a distance.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IBallFSMListener
{
	void OnBallStateChanged(CBallState a_prvState, CBallState a_currentState);

	void AfterNormalBallPause(Vector3 a_BallPosition);

	void BallMissed();

	void SetAngleOfHit(float a_fAngleOfHit);

	float GetDistanceToBeTravelled();

	Collider GetBatCollider();

	void BatBallInContact();

	void BatBallLoseContact();

	CAIStates.StateEvents GetCurrentAIState();

	/// <summary>
	/// Sets one modifier value for the hit region that aRegion selects.
	/// </summary>
	void SetHitRegionModifiers(float aValue, CDeliveryData.eHitRegionToModify aRegion);

	CDeliveryData GetDeliveryDataWithIndex(int aIndex);

	float GetPercentageOfRegionPenetration();

	float GetPowerPercentageIncrease();

	float GetAimAssistPercentIncrease();

	float GetAccuracyPercentIncrease();

	List<CTargetsDataStructure> GetListOfTargets();

	Vector3 GetNearestProbableTarget(Vector3 a_FinalPos, float a_fDistanceToTestTo);

	int GetBallIndexFromAIFSM(int aCurrentBall);
}
