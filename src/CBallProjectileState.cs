/*
 * Flies the ball through one leg of its path each time the state is entered. OnEnter picks the
 * start point, end point, flight time and arc factors for the current sub-phase: before the
 * bounce, after the bounce, a fielded hit, or an invalid ball's fielding.
 * SetBallProjectileLaunchValues turns those into an initial velocity and a constant acceleration
 * that put the ball on the end point after m_Time seconds. LaunchBall sets that velocity, and
 * FixedUpdate keeps adding the acceleration until OnExit clears the flag. For a hit, the end point
 * comes from lookup tables that map sling power, hit-timing region and region penetration to a
 * travel distance and an arc factor, plus a random angular deviation. Hiding the ball once it
 * passes a z threshold, and restarting fielding from the spot where it was hidden, are tracked in
 * shared fields.
 */
using LORROTEC;
using UnityEngine;
using System;

/// <summary>
/// Ball FSM state reached through StateEvents.Projectile. Which leg it flies is read from
/// m_eProjectileState on entry, so whoever transitions here sets that field first.
/// </summary>
public class CBallProjectileState : CBallState
{
    /// <summary>
    /// Sub-phase of the flight. None has no case in OnEnter's switch, but GetTimeToReachZDepth
    /// treats it like BeforeBounce.
    /// </summary>
    public enum BallProjectileState
    {
        None,
        BeforeBounce,
        AfterBounce,
        Fielding,
        InternalMagnetPhysics,
        InvalidFeilding
    }

    public BallProjectileState m_eProjectileState;

    public float m_TrajectoryPerfect;
    public float m_TrajectoryGoodLate;
    public float m_TrajectoryGoodEarly;
    public float m_TrajectoryLate;
    public float m_TrajectoryEarly;

    /// <summary>
    /// Flight time in seconds of the current leg. Launch values, z-depth timing and the time
    /// mapping all divide by it or by its square, so it must be non-zero.
    /// </summary>
    public float m_Time = 1.0f;

    /// <summary>
    /// Initial vertical speed as a fraction of horizontal speed. With equal start and end heights
    /// the apex rises factor × distance / 4 above them, so 0.7 over 100 units peaks 17.5 units up.
    /// </summary>
    public float m_TrajectoryFactor = 0.1f;
    /// <summary>
    /// Extra sideways speed, as a fraction of the speed in the y-z plane, that the x acceleration
    /// then pulls back so the ball still lands on the end x. A fielded hit sets it to 0.
    /// </summary>
    public float m_SwingTrajectoryFactor = 0.1f;

    private Vector3 m_vecVelocity = Vector3.zero;
    /// <summary>
    /// Constant acceleration re-added every FixedUpdate while m_bApplyGravity is true.
    /// SetBallProjectileLaunchValues sets it, and NewLocationToReachInTime can replace it
    /// mid-flight.
    /// </summary>
    public Vector3 m_vecAcceleration = Vector3.zero;
    private Vector3 m_vecStartPos;
    private Vector3 m_vecEndPos;

    /// <summary>
    /// Landing point used only by the InvalidFeilding case. It is written from outside this file
    /// before that state is entered.
    /// </summary>
    public Vector3 m_vecEndPosForInvaildBalls;

    private float m_iPower;

    /// <summary>
    /// These three map a travel distance to a flight time linearly: 0 gives 0.7 s, 350 gives 2.5 s,
    /// and anything longer is capped at 2.5 s.
    /// </summary>
    public float m_fMaxDistanceTheBallToTravel = 350;
    public float m_fMaxTimeToTravelTheAboveDistance = 2.5f;
    public float m_fMinTimeForBallToStayInFlight = 0.7f;

    /// <summary>
    /// Once the ball's z passes this value during the after-bounce leg, it is hidden.
    /// </summary>
    public float m_ZToCompareWith = 10.5f;

    /// <summary>
    /// Hit direction before and after GetDeviatedDirection, with x mirrored and normalised. They
    /// are recorded on each fielded hit for other code to read.
    /// </summary>
    public Vector2 BeforeDirection;
    public Vector2 AfterDirection;
    Vector2 m_NormalisedDirection;

    /// <summary>
    /// True from LaunchBall until OnExit. While it is set, FixedUpdate keeps adding
    /// m_vecAcceleration.
    /// </summary>
    bool m_bApplyGravity = false;

    public Vector3 m_vecPosAtZDepth;
    float m_fTimeTravelledToReachADepth;
    /// <summary>
    /// Multiplies the per-region base deviation in GetDeviatedDirection. At its default of 0 every
    /// region's base deviation is 0, so only the random early/late spread is left.
    /// </summary>
    public float AccuracyBoostingFactor = 0;

    /// <summary>
    /// Position where HideBall took the ball out of view. Fielding restarts from here instead of a
    /// box transform while m_bBallInvisible is set.
    /// </summary>
    Vector3 m_HiddenBallStartPos = Vector3.zero;
    bool m_bBallInvisible = false;

    public override void Init()
    {
        base.Init();

        // Marks this state as the one registered for the Projectile event.
        TransitionEvent = StateEvents.Projectile;
    }

    public override void OnEnter()
    {
        base.OnEnter();

        //Create invalid balls if the following requirements are satisfied
        if(!m_BallFSM.m_bSplitterBall &&                                                  //Not a Splitters invalid balls
            m_BallFSM.CurrentDeliveryData.m_eBallType == CDeliveryData.BallType.TwoDeliveries && //One delivery is a two deliveries
            m_BallFSM.InvalidBallFSM == null )                                                 //There is no invalid ball
        {
            // The invalid ball is created only when none exists yet. It starts bowling from the
            // current ball position with delivery data looked up by index. Null data skips it.
            CDeliveryData l_InvalidData = m_BallFSM.BallFSMListener.GetDeliveryDataWithIndex(m_BallFSM.CurrentDeliveryData.m_InvalidDeliveryIndex);

            if (l_InvalidData != null)
            {
                m_BallFSM.CreateInvalidBall(l_InvalidData);
                m_BallFSM.InvalidBallFSM.StartBallBowling(m_BallFSM.CurrentBall.m_BallPosition, l_InvalidData);
            }
        }

        switch (m_eProjectileState)
        {
            case BallProjectileState.BeforeBounce:
                // Brings back a ball hidden during an earlier after-bounce leg. This does nothing
                // if it is visible.
                ShowBall();
                {
                    // A full toss has no bounce, so the after-bounce setup runs at once, flying
                    // from the current position straight to the end point.
                    if (m_BallFSM.CurrentDeliveryData.m_eBallType == CDeliveryData.BallType.FullToss)
                    {
                        m_eProjectileState = BallProjectileState.AfterBounce;
                        goto case BallProjectileState.AfterBounce;
                    }
                    else
                    {
                        m_vecStartPos = GetCurrentBall.transform.position;
                        m_vecEndPos = m_BallFSM.CurrentDeliveryData.BouncePosition;
                        m_Time = m_BallFSM.CurrentDeliveryData.m_BeforeBounce.m_Time;
                        m_TrajectoryFactor = m_BallFSM.CurrentDeliveryData.m_BeforeBounce.m_TrajectoryFactor;
                        m_SwingTrajectoryFactor = m_BallFSM.CurrentDeliveryData.m_BeforeBounce.m_SwingTrajectoryFactor;

                        // Start, end and time are already set at this point. The invisible
                        // delivery only changes how the ball is shown.
                        if (m_BallFSM.CurrentDeliveryData.m_eBallType == CDeliveryData.BallType.Invisible)
                            m_BallFSM.SetInvisibleBallBehaviour();
                    }
                }

                break;

            // Starts from wherever the ball is now: the bounce point after a before-bounce leg, or
            // the release point for a full toss. It uses the delivery's after-bounce time and arc
            // factors.
            case BallProjectileState.AfterBounce:
                {
                    m_vecStartPos = GetCurrentBall.transform.position;
                    m_vecEndPos = m_BallFSM.CurrentDeliveryData.EndPosition;
                    m_Time = m_BallFSM.CurrentDeliveryData.m_AfterBounce.m_Time;
                    m_TrajectoryFactor = m_BallFSM.CurrentDeliveryData.m_AfterBounce.m_TrajectoryFactor;
                    m_SwingTrajectoryFactor = m_BallFSM.CurrentDeliveryData.m_AfterBounce.m_SwingTrajectoryFactor;
                }

                break;

            case BallProjectileState.Fielding:
                // A floor of 0.1 keeps the sling-power lookup at 10% or more, which lands it in
                // row 1 or above of the distance table.
                if (m_BallFSM.PowerFactorFromSling < 0.1f)
                    m_BallFSM.PowerFactorFromSling = 0.1f;
                {
                    GetCurrentBall.ToggleTrail(true);
                    // The box index is m_iBoxID - 1, so box IDs count from 1. A hidden ball
                    // instead restarts where it disappeared.
                    if (m_bBallInvisible)
                        GetCurrentBall.transform.position = m_HiddenBallStartPos;
                    else
                        GetCurrentBall.transform.position = m_BallFSM.m_BoxTransforms[m_BallFSM.CurrentDeliveryData.m_iBoxID - 1].position;

                    m_vecStartPos = GetCurrentBall.transform.position;
                    // Also fills m_Time and m_TrajectoryFactor, and sets m_SwingTrajectoryFactor
                    // to 0. SetBallProjectileLaunchValues relies on these.
                    m_vecEndPos = GetEndPositionForDirection();

                    ShowBall();
                }

                break;

            // An invalid ball flies from where it is to the preset m_vecEndPosForInvaildBalls,
            // keeping whatever time and arc factors it already holds.
            case BallProjectileState.InvalidFeilding:
                {
                    GetCurrentBall.ToggleTrail(true);
                    m_vecStartPos = GetCurrentBall.transform.position;
                    m_vecEndPos = m_vecEndPosForInvaildBalls;
                }

                break;
        }

        // Launch values must be computed before LaunchBall, because LaunchBall only copies the
        // m_vecVelocity they produce.
        SetBallProjectileLaunchValues();
        LaunchBall();
    }

    /// <summary>
    /// Travel distance for the current hit. GetEndPositionForDirection and
    /// GetDistanceToBeTravelled2 write it on the FSM's projectile state.
    /// </summary>
    public float PowerFactor
    {
        get { return m_iPower; }
        set { m_iPower = value; }
    }



    /// <summary>
    /// Builds a fielded hit's landing point on the ground (y = 0). Distance comes from sling power,
    /// region and penetration. Direction is the FSM hit direction, mirrored in x and then deviated.
    /// It also sets m_Time and m_TrajectoryFactor and forces swing to 0 as side effects.
    /// </summary>
    private Vector3 GetEndPositionForDirection()
    {
        Vector3 l_vecEndPos = Vector3.zero;
        l_vecEndPos.y = 0.0f;

        // Distance in world units, roughly 30 to 350 before the power percentage increase.
        float l_Power = GetDistanceToBeTravelled(m_BallFSM.PowerFactorFromSling,
                                                 m_BallFSM.PowerFactorRegion,
                                                 m_BallFSM.BallFSMListener.GetPercentageOfRegionPenetration());

        m_BallFSM.m_projectileState.PowerFactor = l_Power;

        // Negating x mirrors the hit direction left to right after normalising. A zero
        // HitDirection stays zero, so the ball would land where it started.
        Vector2 l_Direction = m_BallFSM.HitDirection;
        l_Direction.Normalize();
        l_Direction.x = l_Direction.x * -1f;

        // Stored before deviation. AfterDirection below holds the rotated result, normalised after
        // it is stored.
        BeforeDirection = l_Direction;

        //Deviation
        l_Direction = GetDeviatedDirection(l_Direction);

        AfterDirection = l_Direction;
        l_Direction.Normalize();

        // The arc factor is looked up by the distance just stored as PowerFactor, so longer
        // perfect hits get flatter arcs.
        m_TrajectoryFactor = GetTrajectoryToTravel(m_BallFSM.m_projectileState.PowerFactor,
                                                    m_BallFSM.PowerFactorRegion,
                                                   m_BallFSM.BallFSMListener.GetPercentageOfRegionPenetration());

        // For example, a distance of 175 gives 175/350 × 1.8 + 0.7 = 1.6 s. A boosted distance of
        // 400 would give 2.76 s and is capped to 2.5 s.
        m_Time = (l_Power / m_fMaxDistanceTheBallToTravel) * (m_fMaxTimeToTravelTheAboveDistance - m_fMinTimeForBallToStayInFlight) + m_fMinTimeForBallToStayInFlight;
        if (m_Time > m_fMaxTimeToTravelTheAboveDistance)
            m_Time = m_fMaxTimeToTravelTheAboveDistance;


        // Receives the unit direction, before it is scaled by distance.
        m_BallFSM.CheckSplitterMode(l_Direction, l_Power, m_Time, m_TrajectoryFactor);

        // The landing point is offset in x and z from the ball's current position. The 2D y
        // component maps to world z.
        l_Direction *= l_Power;
        l_vecEndPos.x = l_Direction.x + (GetCurrentBall.transform.position.x);
        l_vecEndPos.z = l_Direction.y + (GetCurrentBall.transform.position.z);
        l_vecEndPos.y = 0.0f;

        // Fielded hits fly straight in the x-z plane. Only the vertical arc comes from
        // m_TrajectoryFactor.
        m_SwingTrajectoryFactor = 0.0f;

        //Apply magnetic power if any
        m_BallFSM.CheckForMagneticPowers(m_Time, l_vecEndPos);

        return l_vecEndPos;
    }

    /// <summary>
    /// Zeroing the velocity first and then applying a VelocityChange sets the velocity to exactly
    /// m_vecVelocity, regardless of mass or prior motion.
    /// </summary>
    private void LaunchBall()
    {
        GetCurrentBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetCurrentBall.GetComponent<Rigidbody>().AddForce(m_vecVelocity, ForceMode.VelocityChange);

        m_bApplyGravity = true;
    }

    /// <summary>
    /// While launched, adds the leg's constant acceleration with ForceMode.Acceleration, which
    /// ignores mass. Missing ball or rigidbody only logs a warning.
    /// </summary>
    void FixedUpdate()
    {
        if (m_bApplyGravity)
        {
            if (GetCurrentBall != null)
            {
                if (GetCurrentBall.GetComponent<Rigidbody>() != null)
                    GetCurrentBall.GetComponent<Rigidbody>().AddForce(m_vecAcceleration, ForceMode.Acceleration);
                else
                    CLog.Warn("RigidBody is null");
            }
            else
                CLog.Warn("Current ball is null");
        }

        // Only during the after-bounce leg, and only until the ball has been hidden once, is its z
        // compared against m_ZToCompareWith.
        switch (m_eProjectileState)
        {
            case BallProjectileState.AfterBounce:
                {
                    if (!m_bBallInvisible)
                        CheckIfballNeedsToBeInvisible();
                } break;
        }
    }


    /// <summary>
    /// Solves constant-acceleration kinematics, end = start + v·t + ½·a·t², for each axis. For
    /// example, a level 100-unit leg over 2 s with arc factor 0.5 gives horizontal speed 50, vy =
    /// 25 and ay = 2(0 − 50)/4 = −25. The ball is back at start height at t = 2 and peaks 12.5 up
    /// at t = 1.
    /// </summary>
    private void SetBallProjectileLaunchValues()
    {
        // The average velocity over the leg. Its x and z are kept as the base launch speeds, while
        // its y is replaced just below.
        Vector3 l_vecVelocity = (m_vecEndPos - m_vecStartPos) / m_Time;

        float l_fYVelocity = l_vecVelocity.y;
        float l_fXVelocity = l_vecVelocity.x;
        float l_fZVelocity = l_vecVelocity.z;


        // Zeroing y before dividing gives the horizontal speed, which the arc factor scales into
        // the initial upward speed.
        l_vecVelocity = m_vecEndPos - m_vecStartPos;
        l_vecVelocity.y = 0f;
        l_vecVelocity /= m_Time;
        l_fYVelocity = l_vecVelocity.magnitude * m_TrajectoryFactor;


        // This is the vertical acceleration that cancels the extra upward speed, so the ball still
        // reaches the end height at m_Time.
        m_vecAcceleration.y = (2 * (m_vecEndPos.y - m_vecStartPos.y - (l_fYVelocity * m_Time))) / (m_Time * m_Time);

        //Set X velocity and acceleration
        l_vecVelocity = m_vecEndPos - m_vecStartPos;
        // The speed in the y-z plane, scaled by the swing factor, is added on top of the average x
        // speed to make a sideways bulge.
        l_vecVelocity.x = 0f;
        l_vecVelocity /= m_Time;
        l_fXVelocity += l_vecVelocity.magnitude * m_SwingTrajectoryFactor;

        // This x acceleration pulls the swing back so the ball still ends on the end x. The bulge
        // at mid-leg is swing × the y-z distance / 4.
        m_vecAcceleration.x = (2 * (m_vecEndPos.x - m_vecStartPos.x - (l_fXVelocity * m_Time))) / (m_Time * m_Time);
        // l_vecVelocity.z is exactly Δz/t here, so this works out to zero and z moves at constant
        // speed. GetTimeToReachZDepth depends on that.
        m_vecAcceleration.z = (2 * (m_vecEndPos.z - m_vecStartPos.z - (l_vecVelocity.z * m_Time))) / (m_Time * m_Time);


        m_vecVelocity.y = l_fYVelocity;
        m_vecVelocity.x = l_fXVelocity;
        m_vecVelocity.z = l_fZVelocity;
    }


    /// <summary>
    /// Clearing the flag stops FixedUpdate from adding this leg's acceleration after the state
    /// ends. The game is also unpaused.
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();

        CGameFSM.GameFSM.PauseGame = false;

        m_bApplyGravity = false;
    }


    /// <summary>
    /// Estimates the seconds left until the ball's z reaches a_Zdepth, treating z as moving at
    /// constant speed within each leg. Before the bounce, if the depth lies past the bounce point,
    /// it adds the rest of this leg to the share of the after-bounce leg needed. Other sub-states
    /// return 0. Start and end z must differ.
    /// </summary>
    public float GetTimeToReachZDepth(float a_Zdepth)
    {
        float l_TimeToReachZDepth = 0.0f;    //Return value

        float l_StartZ = m_vecStartPos.z;
        float l_EndZ = m_vecEndPos.z;
        float l_Time = m_Time;
        float l_CurrentZ = GetCurrentBall.transform.position.z;

        switch (m_eProjectileState)
        {
            case BallProjectileState.None: // When the state is None, the ball is in Before bounce. Hence m_Before bounce switch case is executed
            case BallProjectileState.BeforeBounce:
                {
                    // For example, with start z 0, bounce z 20, time 1 s and current z 5, a depth
                    // of 10 gives 10/20 × 1 − 5/20 × 1 = 0.25 s.
                    if (l_EndZ >= a_Zdepth)
                    {
                        l_TimeToReachZDepth += ((a_Zdepth - l_StartZ) / (l_EndZ - l_StartZ)) * l_Time - ((l_CurrentZ - l_StartZ) / (l_EndZ - l_StartZ)) * l_Time;
                    }
                    else
                    {
                        // The time left in the before-bounce leg. Control then jumps to the
                        // after-bounce case, where m_eProjectileState is still BeforeBounce or
                        // None.
                        l_TimeToReachZDepth += (l_Time) - ((l_CurrentZ - l_StartZ) / (l_EndZ - l_StartZ)) * l_Time;

                        goto case BallProjectileState.AfterBounce;
                    }
                }

                break;

            case BallProjectileState.AfterBounce:
                {
                    l_EndZ = m_BallFSM.CurrentDeliveryData.EndPosition.z;
                    l_Time = m_BallFSM.CurrentDeliveryData.m_AfterBounce.m_Time;

                    // When arriving from before the bounce, the after-bounce leg is measured from
                    // the bounce point and has not started yet, so none of it is subtracted.
                    if (m_eProjectileState == BallProjectileState.BeforeBounce || m_eProjectileState == BallProjectileState.None)
                    {
                        l_StartZ = m_BallFSM.CurrentDeliveryData.BouncePosition.z;
                        m_fTimeTravelledToReachADepth = ((a_Zdepth - l_StartZ) / (l_EndZ - l_StartZ)) * l_Time;
                        l_TimeToReachZDepth += m_fTimeTravelledToReachADepth;
                    }
                    else
                    {
                        // Already after the bounce, l_StartZ is the leg's recorded start, and the
                        // part covered so far is subtracted. The small 0.001 s is then taken off
                        // the result.
                        m_fTimeTravelledToReachADepth = (((a_Zdepth - l_StartZ) / (l_EndZ - l_StartZ)) * l_Time) - (((l_CurrentZ - l_StartZ) / (l_EndZ - l_StartZ)) * l_Time);
                        l_TimeToReachZDepth += m_fTimeTravelledToReachADepth;
                        l_TimeToReachZDepth -= 0.001f;
                    }
                }

                break;
        }

        return l_TimeToReachZDepth;
    }

    /// <summary>
    /// Rounds a 0–1 power up to the next tenth as a percentage, for example 0.37 → 37 → bucket 3 →
    /// 40. Values of 1.0 and above return 100.
    /// </summary>
    private float GetCurrentPower(float a_Power)
    {
        float l_fTemp = a_Power * 100;

        switch ((int)(l_fTemp / 10))
        {
            case 0: return 10;
            case 1: return 20;
            case 2: return 30;
            case 3: return 40;
            case 4: return 50;
            case 5: return 60;
            case 6: return 70;
            case 7: return 80;
            case 8: return 90;
            case 9: return 100;

            default: return 100;
        }
    }

    /// <summary>
    /// Older table lookup for hit power. It finds the two sling-power rows around the current
    /// power, blends between them, and then blends across the region's column pair by penetration.
    /// Three percentage boosts are then added, and the result is stored as PowerFactor. Sling power
    /// must stay within 0–1, because a larger value steps past the last row and the array index
    /// throws.
    /// </summary>
    public float GetDistanceToBeTravelled2()
    {
        int[,] lookUpTable =
        {
                            { 10  , 9   , 18  , 45  , 18  , 9   , 0 }, //for a 10% sling power
						    { 30  , 17  , 54  , 120  , 58  , 17  , 0 }, //for a 30% sling power
						    { 50  , 25  , 92 ,  130 , 92  , 25   , 0 }, //for a 50% sling power
						    { 70  , 33  , 115 , 140 , 115 , 33   , 0 }, //for a 70% sling power
						    { 90  , 41  , 130 , 150 , 130 , 41   , 0 }, //for a 90% sling power
						    { 100 , 50  , 145 , 350 , 145 , 50   , 0 }, //for a 100% sling power
		};

        // Column 0 of each row is the sling-power percentage that row stands for.
        float l_SlingPower = m_BallFSM.PowerFactorFromSling * 100;
        int l_ColumnRow = 0, l_CompareColumRow = 0;


        float LowerSP = 0;
        float UpperSP = lookUpTable[l_ColumnRow, l_CompareColumRow];

        float LowerPDBR = 0;
        float UpperPDBR = 0;

        float LowerPDNR = 0;
        float UpperPDNR = 0;

        float LowerNewPDBR = 0;
        float LowerNewPDNR = 0;


        //Pass1
        while (LowerSP > l_SlingPower ||
                l_SlingPower > UpperSP)
        {
            l_ColumnRow++;
            LowerSP = UpperSP;
            UpperSP = lookUpTable[l_ColumnRow, l_CompareColumRow];
        }

        //Pass1 ends. We have now got the rows
        float l_RowRatio = ((l_SlingPower - LowerSP) / (UpperSP - LowerSP)) * 1.0f;

        switch (m_BallFSM.PowerFactorRegion)
        {
            case CHitRegion.HitRegionKind.Perfect:
                {
                    l_CompareColumRow = 3;

                    LowerPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow - 1];
                    UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow - 1];
                        UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;
            case CHitRegion.HitRegionKind.EarlyGood:
                {
                    l_CompareColumRow = 2;

                    LowerPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow - 1];
                    UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow - 1];
                        UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;
            case CHitRegion.HitRegionKind.LateGood:
                {
                    l_CompareColumRow = 4;

                    LowerPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow + 1];
                    UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow + 1];
                        UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;
            case CHitRegion.HitRegionKind.Early:
                {
                    l_CompareColumRow = 1;

                    LowerPDBR = 1;
                    UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = 1;
                        UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.Late:
                {
                    l_CompareColumRow = 5;

                    LowerPDBR = 1;
                    UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = 1;
                        UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.EarlyMiss:
                {
                    //wide only
                    l_CompareColumRow = 6;

                    LowerPDBR = 1;
                    UpperPDBR = 1;

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = 1;
                        UpperPDNR = 1;
                    }
                }

                break;
            case CHitRegion.HitRegionKind.LateMiss:
                {
                    //wide only
                    l_CompareColumRow = 6;

                    LowerPDBR = 1;
                    UpperPDBR = 1;

                    if (l_ColumnRow != 0)
                    {
                        LowerPDNR = 1;
                        UpperPDNR = 1;
                    }
                }

                break;
        }

        // The first row has no row above it, so its lower neighbours are fixed at 1.
        if (l_ColumnRow == 0) //First row
        {
            LowerPDNR = 1f;
            UpperPDNR = 1f;
        }

        //Pass2
        LowerNewPDBR = Mathf.Lerp(LowerPDNR, LowerPDBR, l_RowRatio);
        LowerNewPDNR = Mathf.Lerp(UpperPDNR, UpperPDBR, l_RowRatio);

        float l_Power = Mathf.Lerp(LowerNewPDBR, LowerNewPDNR, m_BallFSM.BallFSMListener.GetPercentageOfRegionPenetration());
        // All three boosts are taken from the unboosted value and summed. For example, 100 with
        // +10%, +5% and +20% gives 135, not a compounded figure.
        l_Power += l_Power * (m_BallFSM.BallFSMListener.GetPowerPercentageIncrease() / 100f) +
                   (l_Power * (m_BallFSM.CurrentDeliveryData.m_PowerModifier / 100f)) +
                   (l_Power * (SuperstarGameFSM.UserBatting.GetAdditionalPower() / 100f));


        m_BallFSM.m_projectileState.PowerFactor = l_Power;
        return l_Power;
    }

    //Get deviated direction as per the cricket type and power region.
    public Vector2 GetDeviatedDirection(Vector2 a_direction)
    {
        // Only case 2 of the switch below runs while this stays at 2.
        int l_DeviationType = 2;
        float l_EarlyLateDev = 0.0f;

        // Sets the signed base deviation in degrees: negative for early regions, positive for late
        // ones, and scaled by AccuracyBoostingFactor. For EarlyMiss, LateMiss or any other region,
        // m_BatAccuracyDeviation keeps its previous value and no random spread is added.
        switch (m_BallFSM.PowerFactorRegion)
        {
            case CHitRegion.HitRegionKind.Early:
                SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation = -15 * AccuracyBoostingFactor;
                l_EarlyLateDev = 5.0f;
                break;

            case CHitRegion.HitRegionKind.Late:
                SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation = 15 * AccuracyBoostingFactor;
                l_EarlyLateDev = 5.0f;
                break;

            case CHitRegion.HitRegionKind.EarlyGood:
                SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation = -5 * AccuracyBoostingFactor;
                l_EarlyLateDev = 2.5f;
                break;

            case CHitRegion.HitRegionKind.LateGood:
                SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation = 5 * AccuracyBoostingFactor;
                l_EarlyLateDev = 2.5f;
                break;

            case CHitRegion.HitRegionKind.Perfect:
                SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation = 0 * AccuracyBoostingFactor;
                l_EarlyLateDev = 0.0f;
                break;
        }

        Vector3 l_KinectPlayerPosition = m_BallFSM.CurrentBall.transform.position;

        switch (l_DeviationType)
        {
            case 1: //Projectile motion

                // Aim assist: the direction snaps to the first target whose heading lies within
                // half of m_AimAssistDeviation degrees. The angle is recorded and the method
                // returns at once. If no target qualifies, control falls through to the rotation
                // case.
                foreach (CTargetsDataStructure Target in m_BallFSM.BallFSMListener.GetListOfTargets())
                {
                    Vector3 l_DirectionToTarget = Target.m_vecPosition - l_KinectPlayerPosition;
                    float l_AngleToTarget = CGameData.GetAngleIn2DPlane(new Vector3(l_DirectionToTarget.x, 0.0f, l_DirectionToTarget.z));
                    float l_DeviatedAngle = l_AngleToTarget - CGameData.GetAngleIn2DPlane(new Vector3(a_direction.x, 0.0f, a_direction.y));

                    if (l_DeviatedAngle < 0.0f)
                        l_DeviatedAngle *= -1f;

                    if (l_DeviatedAngle <= (SuperstarGameFSM.UserBatting.m_AimAssistDeviation / 2f))
                    {
                        a_direction.x = l_DirectionToTarget.x;
                        a_direction.y = l_DirectionToTarget.z;

                        m_BallFSM.BallFSMListener.SetAngleOfHit(CGameData.GetAngleIn2DPlane(new Vector3(a_direction.x, 0.0f, a_direction.y)));
                        return a_direction;
                    }
                }

                goto case 0;

            case 0: //Rotation

                // Half the deviation remaining after the accuracy percentage is removed. Clamping
                // at 0 before the random sign flip means negative (early) deviations end up as 0.
                float l_DeviationValue = (SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation - (SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation *
                (m_BallFSM.BallFSMListener.GetAccuracyPercentIncrease() / 100f))) / 2;

                if (l_DeviationValue < 0.0f)
                    l_DeviationValue = 0.0f;


                // The int overload draws 1 to 99, so an odd draw flips the sign.
                int Temp = UnityEngine.Random.Range(1, 100);

                if (Temp % 2 == 1)
                    l_DeviationValue *= -1;

                Vector3 l_InputDirection = new Vector3(a_direction.x, 0.0f, a_direction.y);

                l_InputDirection = Quaternion.AngleAxis(l_DeviationValue, Vector3.up) * l_InputDirection;
                a_direction.x = l_InputDirection.x;
                a_direction.y = l_InputDirection.z;
                break;

            case 2: //Early/late random deviation

                // The base deviation after the accuracy percentage reduces it. For example, 15
                // with a 20% increase leaves 12.
                float l_DevRange1 = (SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation - (SuperstarGameFSM.UserBatting.m_BatAccuracyDeviation *
                (m_BallFSM.BallFSMListener.GetAccuracyPercentIncrease() / 100f)));

                // Next(1, 100) draws 1 to 99, and an odd draw makes the random spread negative.
                int Temp2 = CGame.s_random.Next(1, 100);

                if (Temp2 % 2 == 1)
                    l_EarlyLateDev *= -1;

                // Adds up to ±l_EarlyLateDev degrees. For example, Late with base 12 and a draw of
                // 0.6 turns by 15 or 9 degrees.
                l_DevRange1 += l_EarlyLateDev * (float)(CGame.s_random.NextDouble());

                Vector3 m_InputDirection2 = new Vector3(a_direction.x, 0.0f, a_direction.y);

                // Rotates about the world up axis by that many degrees. The 2D y component stands
                // for world z.
                m_InputDirection2 = Quaternion.AngleAxis(l_DevRange1, Vector3.up) * m_InputDirection2;
                a_direction.x = m_InputDirection2.x;
                a_direction.y = m_InputDirection2.z;
                break;
        }

        // The angle of the final deviated direction is reported to the listener.
        m_BallFSM.BallFSMListener.SetAngleOfHit(CGameData.GetAngleIn2DPlane(new Vector3(a_direction.x, 0.0f, a_direction.y)));
        return a_direction;
    }

    /// <summary>
    /// Simpler landing-point calculation with no tables or deviation. Distance runs linearly from
    /// 30 to 350 with sling power. The arc factor runs from 0.3 to 0.7, and the time uses the same
    /// distance-to-time mapping. For example, 0.5 gives distance 190, arc 0.5 and a time of about
    /// 1.68 s.
    /// </summary>
    public Vector3 GetEndPosition(Vector2 a_direction, float a_slingPower, Vector3 a_startPos, out float a_Time, out float a_TrajectoryFactor)
    {
        Vector3 l_vecEndPos = Vector3.zero;
        l_vecEndPos.y = 0.0f;

        // Mathf.Lerp clamps its t to 0–1, so sling power outside that range gives 30 or 350.
        float l_Power = Mathf.Lerp(30, 350, a_slingPower);

        a_direction.Normalize();
        a_direction.x = a_direction.x * -1f;
        a_direction.Normalize();

        a_direction *= l_Power;

        l_vecEndPos.x = a_direction.x + (a_startPos.x);
        l_vecEndPos.z = a_direction.y + (a_startPos.z);
        l_vecEndPos.y = 0.0f;

        a_TrajectoryFactor = Mathf.Lerp(0.3f, 0.7f, a_slingPower);

        a_Time = (l_Power / m_fMaxDistanceTheBallToTravel) * (m_fMaxTimeToTravelTheAboveDistance - m_fMinTimeForBallToStayInFlight) + m_fMinTimeForBallToStayInFlight;
        if (a_Time > m_fMaxTimeToTravelTheAboveDistance)
            a_Time = m_fMaxTimeToTravelTheAboveDistance;

        return l_vecEndPos;
    }

    /// <summary>
    /// Maps sling power (0–1), hit region and penetration (0–1) to a travel distance. Pass 1 finds
    /// the table row bracketing the power. Pass 2 blends the region's two columns between that row
    /// and the one above it, then blends between those two results by penetration. Only the
    /// listener's power percentage is added afterwards. Power above 1 steps past the last row and
    /// throws.
    /// </summary>
    public float GetDistanceToBeTravelled(float aSlingPower, CHitRegion.HitRegionKind aRegion, float aPenetration)
    {
        // Column 0 is the sling-power percentage. Columns 1 to 5 are distances for Early,
        // EarlyGood, Perfect, LateGood and Late, symmetric around Perfect. Column 6 is 0.
        int[,] lookUpTable =
        {
                            { 0		, 30	, 30	, 30	, 30	, 30	, 0 }, //for a 0% sling power, swing
                            { 10	, 35	, 40	, 45	, 40	, 35	, 0 }, //for a 10% sling power, swing
						    { 20	, 45	, 54	, 100	, 54	, 45	, 0 }, //for a 20% sling power, swing
						    { 30	, 47	, 70	, 110	, 70   , 47		, 0 }, //for a 30% sling power, swing
						    { 40	, 50	, 92	, 120	, 92   , 50		, 0 }, //for a 40% sling power, swing
						    { 50	, 55	, 100	, 125	, 100  , 55		, 0 }, //for a 50% sling power, swing
						    { 60	, 57	, 115	, 130	, 115  , 57		, 0 }, //for a 60% sling power, swing
						    { 70	, 62	, 122	, 150	, 122  , 62		, 0 }, //for a 70% sling power, swing
						    { 80	, 67	, 130	, 175	, 130  , 67		, 0 }, //for a 80% sling power, swing
						    { 90	, 70	, 150	, 230	, 150  , 70		, 0 }, //for a 90% sling power, swing
						    { 100	, 70	, 250	, 350	, 250  , 70		, 0 }, //for a 100% sling power, swing
		};

        float l_SlingPower = aSlingPower * 100f;
        int lColumnRow = 0, lCompareColumRow = 0;

        // The bracket starts as 0 to 0 and climbs row by row until the lower key ≤ power ≤ the
        // upper key. For example, 25% stops at row 3 (20–30), with a row ratio of 0.5.
        float lLowerSP = 0;
        float lUpperSP = lookUpTable[lColumnRow, lCompareColumRow];

        float lLowerPDBR = 0;
        float lUpperPDBR = 0;

        float lLowerPDNR = 0;
        float lUpperPDNR = 0;

        float lLowerNewPDBR = 0;
        float lLowerNewPDNR = 0;

        //Pass1
        while (lLowerSP > l_SlingPower ||
                l_SlingPower > lUpperSP)
        {
            lColumnRow++;
            lLowerSP = lUpperSP;
            lUpperSP = lookUpTable[lColumnRow, lCompareColumRow];
        }
        //Pass1 ends. We have now got the rows
        float l_RowRatio = ((l_SlingPower - lLowerSP) / (lUpperSP - lLowerSP)) * 1.0f;

        // Each region picks a lower and an upper value from this row (PDBR) and from the previous
        // row (PDNR). Perfect uses columns 2 and 3, EarlyGood columns 1 and 2, and LateGood
        // columns 5 and 4.
        switch (aRegion)
        {
            case CHitRegion.HitRegionKind.Perfect:
                {
                    lCompareColumRow = 3;

                    lLowerPDBR = lookUpTable[lColumnRow, lCompareColumRow - 1];
                    lUpperPDBR = lookUpTable[lColumnRow, lCompareColumRow];

                    if (lColumnRow != 0)
                    {
                        lLowerPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow - 1];
                        lUpperPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.EarlyGood:
                {
                    lCompareColumRow = 2;

                    lLowerPDBR = lookUpTable[lColumnRow, lCompareColumRow - 1];
                    lUpperPDBR = lookUpTable[lColumnRow, lCompareColumRow];

                    if (lColumnRow != 0)
                    {
                        lLowerPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow - 1];
                        lUpperPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.LateGood:
                {
                    lCompareColumRow = 4;

                    lLowerPDBR = lookUpTable[lColumnRow, lCompareColumRow + 1];
                    lUpperPDBR = lookUpTable[lColumnRow, lCompareColumRow];

                    if (lColumnRow != 0)
                    {
                        lLowerPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow + 1];
                        lUpperPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow];
                    }
                }

                break;
            case CHitRegion.HitRegionKind.Early:
                {
                    lCompareColumRow = 1;

                    // Early and Late have no weaker neighbour column, so their lower bound is the
                    // fixed minimum of 30.
                    lLowerPDBR = 30f;
                    lUpperPDBR = lookUpTable[lColumnRow, lCompareColumRow];

                    if (lColumnRow != 0)
                    {
                        lLowerPDNR = 30;
                        lUpperPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.Late:
                {
                    lCompareColumRow = 5;

                    lLowerPDBR = 30;
                    lUpperPDBR = lookUpTable[lColumnRow, lCompareColumRow];

                    if (lColumnRow != 0)
                    {
                        lLowerPDNR = 30;
                        lUpperPDNR = lookUpTable[lColumnRow - 1, lCompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.EarlyMiss:
            case CHitRegion.HitRegionKind.LateMiss:
                {
                    //wide only
                    lCompareColumRow = 6;

                    // Misses ignore the table and always travel the minimum of 30.
                    lLowerPDBR = 30;
                    lUpperPDBR = 30;

                    if (lColumnRow != 0)
                    {
                        lLowerPDNR = 30;
                        lUpperPDNR = 30;
                    }
                }

                break;
        }

        // Row 0 has no previous row, so both of its previous-row values are fixed at the minimum
        // of 30.
        if (lColumnRow == 0) //First row
        {
            lLowerPDNR = 30;
            lUpperPDNR = 30;
        }
        //Pass2

        float NewPDBR = Mathf.Lerp(lLowerPDNR, lLowerPDBR, l_RowRatio);
        // Worked example at 25% Perfect: lower lerp(54, 70, 0.5) = 62 and upper lerp(100, 110,
        // 0.5) = 105. Penetration 0.4 then gives 62 + 0.4 × 43 = 79.2.
        float NewPDNR = Mathf.Lerp(lUpperPDNR, lUpperPDBR, l_RowRatio);
        float DistanceToTravel = Mathf.Lerp(NewPDBR, NewPDNR, aPenetration);


        // Keeps the distance from falling below the lower blended bound, which matters only when
        // the upper bound is the smaller of the two.
        if (DistanceToTravel < NewPDBR)
            DistanceToTravel = NewPDBR;

        // A listener increase of 10% would turn 79.2 into 87.12.
        DistanceToTravel += DistanceToTravel * (m_BallFSM.BallFSMListener.GetPowerPercentageIncrease() / 100f);

        return DistanceToTravel;
    }

    /// <summary>
    /// Same two-pass table lookup as GetDistanceToBeTravelled, but keyed by travel distance and
    /// returning an arc factor, which is then scaled by the delivery's trajectory modifier
    /// percentage. Distances above 1000 step past the last row and throw.
    /// </summary>
    public float GetTrajectoryToTravel(float aDistance, CHitRegion.HitRegionKind aRegion, float aPenetration)
    {
        // Column 0 is the distance key. Columns 1 to 5 are arc factors for Early through Late.
        // Only the Perfect column changes beyond 350, falling to 0.2 at 1000.
        float[,] lookUpTable =
        {
			{ 10		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 }, //for a 10 distance
                        { 50		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 }, //for a 50 distance
						{ 100		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 }, //for a 100 distance
						{ 150		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 },//for a 150 distance
						{ 200		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 }, //for a 200 distance
						{ 250		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 }, //for a 250 distance
						{ 300		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 }, //for a 300 distance
						{ 350		, 0.55f	, 0.6f	, 0.7f	, 0.63f    , 0.55f		, 0 },//for a 350 distance
                        { 400		, 0.55f	, 0.6f	, 0.65f	, 0.63f    , 0.55f		, 0 }, //for a 400 distance
                        { 450		, 0.55f	, 0.6f	, 0.6f	, 0.63f    , 0.55f		, 0 }, //for a 450 distance
                        { 500		, 0.55f	, 0.6f	, 0.55f	, 0.63f    , 0.55f		, 0 }, //for a 500 distance
                        { 550		, 0.55f	, 0.6f	, 0.5f	, 0.63f    , 0.55f		, 0 }, //for a 550 distance
                        { 1000		, 0.55f	, 0.6f	, 0.2f	, 0.63f    , 0.55f		, 0 } //for a 1000 distance
                        
		};

        float l_Distance = aDistance;
        int l_ColumnRow = 0, l_CompareColumRow = 0;

        float l_LowerSP = 0;
        float l_UpperSP = lookUpTable[l_ColumnRow, l_CompareColumRow];

        float l_LowerPDBR = 0;
        float l_UpperPDBR = 0;

        float l_LowerPDNR = 0;
        float l_UpperPDNR = 0;

        float l_LowerNewPDBR = 0;
        float l_LowerNewPDNR = 0;

        //Pass1
        while (l_LowerSP > l_Distance ||
                l_Distance > l_UpperSP)
        {
            l_ColumnRow++;
            l_LowerSP = l_UpperSP;
            l_UpperSP = lookUpTable[l_ColumnRow, l_CompareColumRow];
        }
        //Pass1 ends. We have now got the rows
        float l_RowRatio = ((l_Distance - l_LowerSP) / (l_UpperSP - l_LowerSP)) * 1.0f;

        // For example, distance 79.2 sits in the 50–100 row with ratio 0.584. Perfect then blends
        // 0.6 to 0.7, and at penetration 0.4 that gives 0.64.
        switch (aRegion)
        {
            case CHitRegion.HitRegionKind.Perfect:
                {
                    l_CompareColumRow = 3;

                    l_LowerPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow - 1];
                    l_UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow - 1];
                        l_UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.EarlyGood:
                {
                    l_CompareColumRow = 2;

                    l_LowerPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow - 1];
                    l_UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow - 1];
                        l_UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.LateGood:
                {
                    l_CompareColumRow = 4;

                    l_LowerPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow + 1];
                    l_UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow + 1];
                        l_UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;


            case CHitRegion.HitRegionKind.Early:
                {
                    l_CompareColumRow = 1;

                    l_LowerPDBR = 1;
                    l_UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = 1;
                        l_UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.Late:
                {
                    l_CompareColumRow = 5;

                    l_LowerPDBR = 1;
                    l_UpperPDBR = lookUpTable[l_ColumnRow, l_CompareColumRow];

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = 1;
                        l_UpperPDNR = lookUpTable[l_ColumnRow - 1, l_CompareColumRow];
                    }
                }

                break;

            case CHitRegion.HitRegionKind.EarlyMiss:
                {
                    //wide only
                    l_CompareColumRow = 6;

                    // Misses fly with a flat arc factor of 0.1 whatever the distance.
                    l_LowerPDBR = 0.1f;
                    l_UpperPDBR = 0.1f;

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = 0.1f;
                        l_UpperPDNR = 0.1f;
                    }
                }

                break;
            case CHitRegion.HitRegionKind.LateMiss:
                {
                    //wide only
                    l_CompareColumRow = 6;

                    l_LowerPDBR = 0.1f;
                    l_UpperPDBR = 0.1f;

                    if (l_ColumnRow != 0)
                    {
                        l_LowerPDNR = 0.1f;
                        l_UpperPDNR = 0.1f;
                    }
                }

                break;
        }

        // Distances up to 10 fall in row 0, so its lower neighbours are fixed at 0.1 and the
        // factor ramps up from there.
        if (l_ColumnRow == 0) //First row
        {
            l_LowerPDNR = 0.1f;
            l_UpperPDNR = 0.1f;
        }
        //Pass2

        float fNewPDBR = Mathf.Lerp(l_LowerPDNR, l_LowerPDBR, l_RowRatio);
        float fNewPDNR = Mathf.Lerp(l_UpperPDNR, l_UpperPDBR, l_RowRatio);
        // Lerp clamps penetration to 0–1, so the result stays between the two blended bounds.
        float fAmountToDeviateFromStraight = Mathf.Lerp(fNewPDBR, fNewPDNR, aPenetration);


        // The modifier is a percentage: +20 turns 0.64 into 0.768.
        fAmountToDeviateFromStraight += fAmountToDeviateFromStraight * (m_BallFSM.CurrentDeliveryData.m_TrajectoryModifier / 100.0f);

        return fAmountToDeviateFromStraight;
    }

    //Called by Magnetic power
    internal void NewLocationToReachInTime(Vector3 m_NearestProbableTarget, float a_Time)
    {
        // Solves target = position + v·t + ½·a·t² for a, starting from the rigidbody's current
        // velocity. With that acceleration FixedUpdate bends the rest of the flight to reach the
        // target after a_Time seconds. a_Time must be non-zero.
        m_vecAcceleration = ((m_NearestProbableTarget - GetCurrentBall.transform.position - (GetCurrentBall.GetComponent<Rigidbody>().velocity * a_Time)) * 2) / (a_Time * a_Time);
    }


    public void CheckIfballNeedsToBeInvisible()
    {
        // Hides the ball once, and the flag stops FixedUpdate from checking again until ShowBall
        // clears it.
        if (GetCurrentBall.transform.position.z > m_ZToCompareWith)
        {
            HideBall();
            m_bBallInvisible = true;
        }
    }

    /// <summary>
    /// Records where the ball vanished, so the Fielding entry can relaunch it from this spot.
    /// </summary>
    void HideBall()
    {
        GetCurrentBall.HideBall();
        m_HiddenBallStartPos = GetCurrentBall.transform.position;
    }

    /// <summary>
    /// Shows the ball and clears the hidden flag, only if it was hidden.
    /// </summary>
    void ShowBall()
    {
        if (m_bBallInvisible)
        {
            GetCurrentBall.ShowBall();
            m_bBallInvisible = false;
        }
    }
}
