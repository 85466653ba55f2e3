using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LORROTEC;

public class CBallFSM : CFSM
{
	public CBallState m_initialAction;

	private Transform m_BallFSMTransform;
	public IPowerUpSlowDownCallBack m_IPowerUpSlowDownCallBack;
	private IBallFSMListener m_IBallFSMListener;

	public CBallState m_currentState;
	public Dictionary<CBallState.StateEvents, CBallState> m_lstBallStates;
	public List<CBallState> m_actions;
	public CBall m_currentBall;
	public GameObject BallPrefab;

	public CDeliveryData m_CurrentDeliveryData;
	public List<CDeliveryData> m_ListOfDeliverys;

	[HideInInspector]
	public CDeliverySet m_VeryEasySet;
	[HideInInspector]
	public CDeliverySet m_EasySet;
	[HideInInspector]
	public CDeliverySet m_MediumSet;
	[HideInInspector]
	public CDeliverySet m_HardSet;
	[HideInInspector]
	public CDeliverySet m_VeryHardSet;
	[HideInInspector]
	public CDeliverySet m_CurrentDeliverySet;
	[HideInInspector]
	public CDeliverySet m_FullTossSet;
	[HideInInspector]
	public CDeliverySet m_InvisibleSet;
	[HideInInspector]
	public CDeliverySet m_SpikySet;
	[HideInInspector]
	public CDeliverySet m_TwoDeliverySet;
	[HideInInspector]
	public CDeliverySet m_TrickSet;
	[HideInInspector]
	public CDeliverySet m_FastSet;
	[HideInInspector]
	public CDeliverySet m_SlowSet;
	[HideInInspector]
	public CDeliverySet m_ElasticSet;
	[HideInInspector]
	public CDeliverySet m_GravitySet;

	private int[] m_SpecialDeliverySet;
	public GameObject m_BallModel;
	private int m_iDeliveryIndex;
	public bool m_UseDeliverySet;
	public int m_DeliveryIndexToBowl;
	public bool m_JustBowlThisDelivery;
	public int m_MaxSessionBalls;
	public int m_CurrentSessionBalls;
	private bool m_CoroutineStarted;

	public Vector2 HitDirection;
	public float PowerFactorFromSling;
	public CHitRegion.HitRegionKind PowerFactorRegion;
	public Transform m_GameFSMTransform;
	public CBallProjectileState m_projectileState;
	public CBallPauseState m_BallPauseState;
	public float m_deviationDegree;
	private float m_DelayAfterBounce;

	private List<GameObject> m_lstOfBallObjects = new List<GameObject>();
	private Vector3 m_vecStartPos = new Vector3(-0.2668855f, 2.114343f, 11.22453f);
	public int m_MaxBallCounts = 200;
	public float m_TimeInterval = 0.001f;
	
	#region getter setter

	public IBallFSMListener BallFSMListener
	{
		get
		{
			return m_IBallFSMListener;
		}
		set
		{
			m_IBallFSMListener = value;
		}
	}

	#region FSM initialization and other necessary functions

	public override void Init()
	{
		m_BallFSMTransform = this.transform;

		base.Init();
		m_currentState = null;
		m_lstBallStates = new Dictionary<CBallState.StateEvents, CBallState>();
		
		CLog.Add("FSM Ball Base Inited");

		if(null == m_actions)
			m_actions = new List<CBallState>();

		if(m_actions != null && m_actions.Count > 0)
		{
			for (int i = 0; i < m_actions.Count; i++)
			{
				if(m_actions[i] != null)
				{
					m_actions[i].Init(this);
					AddTransition(m_actions[i], m_actions[i].TransitionEvent);
				}
			}

		}
		
		if (m_initialAction != null)
		{
			TransitionTo(m_initialAction.TransitionEvent);
		}
		else if (m_actions != null && m_actions.Count > 0)
		{
            TransitionTo(m_actions[0].TransitionEvent);
		}

		CreateBall();

		InitializeAllBowlingSets();
		InitializeAllDeliverySet();

		if( null != m_BallLevelSets )
		{
			if( 0 != m_BallLevelSets.Count )
			{
				m_CurrentLevelSet = m_BallLevelSets[ 0 ];
			}
			else
			{
				CLog.Warn( "Ball Level Sets is not set i.e. it is zero" );
			}
		}
		else
		{
			CLog.Warn( "Ball Level Sets is null" );
		}


		m_CurrentSessionBalls = 0;

		ResetBallLevelSets();

		PowerFactorRegion = CHitRegion.HitRegionKind.EarlyMiss;
	}

	public void CreateBall()
	{
		if(m_currentBall == null)
		{
			GameObject l_newBall = CGameFSM.InstantiateGameObject( BallPrefab );
			l_newBall.transform.parent = m_BallFSMTransform.parent.transform;
			m_currentBall = (CBall)l_newBall.GetComponent("CBall");
			m_currentBall.DoStart();
			m_currentBall.m_BallFSM = this;
			m_currentBall.BallCollider = (SphereCollider)l_newBall.GetComponent("SphereCollider");
			m_currentBall.ToggleTrail(false);
		}
		CurrentBall.m_BallModel.OnStart();
	}

	public void AddTransition(CBallState a_state, CBallState.StateEvents a_stateEvent)
	{
#if !TEST
		CLog.Add("Ball FSM '" + this + "' is adding state: " + a_stateEvent);
#endif
		a_state.m_stateEvent = a_stateEvent;
		m_lstBallStates.Add(a_stateEvent, a_state);
	}

	public void TransitionTo(CBallState.StateEvents a_stateEvent)
	{
		foreach (KeyValuePair <CBallState.StateEvents,CBallState> l_pair in m_lstBallStates)
		{
			if(l_pair.Key == a_stateEvent)
			{
				CBallState l_State = l_pair.Value;

#if !TEST
				CLog.Add("Ball FSM '" + this + "' will transit to state: " + l_State.m_stateEvent + " from state: " + (m_currentState != null ? m_currentState.m_stateEvent.ToString() : "None"));
#endif
				
				TransitionTo(l_State);
				return;
			}
		}
	}

	private void TransitionTo(CBallState a_state)
	{
		CBallState l_OldState = null;
		
		if(m_currentState != null)
		{
			l_OldState = m_currentState;
			m_currentState.OnExit();
		}
		else
		{
			CLog.Add("current Stateis NULL");
		}
		
		m_currentState = a_state;
		
		m_currentState.OnEnter();

        if( null != BallFSMListener )
		{
			BallFSMListener.OnBallStateChanged(l_OldState, a_state);
		}
	}

	public CBallState GetCurrentState()
	{
		return m_currentState;
	}

	public CBallState CurrentState
	{
		get
		{
			return m_currentState;
		}
	}

	/// <summary>
	/// Gets the current state.
	/// </summary>
	/// <typeparam name="STATE">The 1st type parameter.</typeparam>
	/// <returns>The current state.</returns>

	public STATE GetCurrentState<STATE>() where STATE : CBallState
	{
		return (STATE)m_currentState;
	}
	
	/// <summary>
	/// Gets the state by transition event.
	/// </summary>
	/// <returns>The state by transition event.</returns>
	/// <param name="a_transitionEvent">A_transition event.</param>
	/// <typeparam name="STATE_TYPE">The 1st type parameter.</typeparam>

	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>( CBallState.StateEvents a_transitionEvent ) where STATE_TYPE : CBallState
	{
		CBallState a_state = null;

		if ( m_lstBallStates.TryGetValue( a_transitionEvent, out a_state ) )
		{
			return ( STATE_TYPE )a_state;
		}
		else
		{
			return null;
		}
	}
	

	public List<CBallState> ListOFActions
	{
		get
		{
			if(null == m_actions)
				m_actions = new List<CBallState>();

			return m_actions;
		}
		set
		{
			m_actions = value;
		}
	}
	
	#endregion Allocation and maintenance of the states.

	public CBallState.StateEvents TransitionEvent
	{
		get
		{
			return CurrentState.TransitionEvent;
		}
	}


	#region Base overrides for the FSM behaviour
	//Use this method for leaving one state and entering into a new state.
	public virtual void ChangeState(CBallState.StateEvents a_state)
	{
		if(CBallState.StateEvents.InHand == a_state )
		{
			m_CoroutineStarted = false;
			StopAllCoroutines();
		}

		TransitionTo(a_state);
	}


	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);


		if( null != InvalidBallFSM )
		{
			InvalidBallFSM.GameUpdate( a_fDeltaTime );
		}

		if(null != m_currentState)
		{
			if(m_currentBall != null)
			{
				m_currentState.GameUpdate(a_fDeltaTime);
				m_currentBall.GameUpdate(a_fDeltaTime);
			}
		}
		else
		{
			CLog.Add("No current State! for Ball FSM '");
		}
	}

	public override void LateGameUpdate(float a_fDeltaTime)
	{
		base.LateGameUpdate (a_fDeltaTime);

		if( null != InvalidBallFSM )
		{
			InvalidBallFSM.LateGameUpdate( a_fDeltaTime );
		}
		
		if(null != m_currentState)
		{
			if(m_currentBall != null)
			{
				m_currentState.LateGameUpdate(a_fDeltaTime);
				m_currentBall.LateGameUpdate(a_fDeltaTime);
			}
		}
	}
	
	#endregion
	#endregion


	#region Custom functions specific to Ball FSM

	public void MoveBallIntoHand(CCharacter a_CharacterToHoldBall)
	{
		CBallInHandState l_state = this.GetStateByTransitionEvent<CBallInHandState>(CBallState.StateEvents.InHand);

        //for multiple character bowler Cacthers
        l_state.m_ParentGameObject = a_CharacterToHoldBall.m_RightHandPosition;

		TransitionTo( CBallState.StateEvents.InHand );
	}

	public void LeaveHand()
	{
		if (CurrentBall != null)
		{
			CurrentBall.m_BallTransform.parent = m_BallFSMTransform;
			m_IPowerUpSlowDownCallBack.SlowDownWorld ();
        }
	}

	#region other ball related getter / setter

	public CBall CurrentBall
	{
		get
		{
			return m_currentBall;
		}
		set
		{
			m_currentBall = value;
		}
	}
	#endregion

	#endregion

	#region DeliveryData Related Implementations

	public CDeliveryData CurrentDeliveryData
	{
		get
		{
			if(null == m_CurrentDeliveryData)
			{
				CLog.Warn("Current Delivery data is null currently");
			}
			return m_CurrentDeliveryData;
		}
		set
		{
			m_CurrentDeliveryData = value;
		}
	}

	#region New Delivery Set implementation

	/// <summary>
	/// Initiazes all delivery sets.
	/// </summary>

	private void InitializeAllDeliverySet()
	{
		//Very Easy Delivery set
		m_VeryEasySet = new CDeliverySet ();
		m_EasySet = new CDeliverySet ();
		m_MediumSet = new CDeliverySet ();
		m_HardSet = new CDeliverySet ();
		m_VeryHardSet = new CDeliverySet ();
		m_FullTossSet = new CDeliverySet ();
		m_InvisibleSet = new CDeliverySet ();
		m_SpikySet = new CDeliverySet ();
		m_TwoDeliverySet = new CDeliverySet ();
		m_TrickSet = new CDeliverySet ();
		m_FastSet = new CDeliverySet ();
		m_SlowSet = new CDeliverySet ();
		m_ElasticSet = new CDeliverySet ();
		m_GravitySet = new CDeliverySet ();
		
		foreach(CDeliveryData l_DeliveryData in m_ListOfDeliverys)
		{
			switch(l_DeliveryData.m_eBallType)
			{
			case CDeliveryData.BallType.Normal:
				switch(l_DeliveryData.m_eDifficultySet)
				{
				case CGameData.eDifficultySet.VeryEasy:
					m_VeryEasySet.m_ListOfDeliverys.Add(l_DeliveryData);
					break;
				case CGameData.eDifficultySet.Easy:
					m_EasySet.m_ListOfDeliverys.Add(l_DeliveryData);
					break;
				case CGameData.eDifficultySet.Medium:
					m_MediumSet.m_ListOfDeliverys.Add(l_DeliveryData);
					break;
				case CGameData.eDifficultySet.Hard:
					m_HardSet.m_ListOfDeliverys.Add(l_DeliveryData);
					break;
				case CGameData.eDifficultySet.VeryHard:
					m_VeryHardSet.m_ListOfDeliverys.Add(l_DeliveryData);
					break;
				default:
					m_VeryEasySet.m_ListOfDeliverys.Add(l_DeliveryData);
					break;
				}
				break;
			case CDeliveryData.BallType.FullToss:
				m_FullTossSet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Invisible:
				m_InvisibleSet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Spiky:
				m_SpikySet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.TwoDeliveries:
				m_TwoDeliverySet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Trick:
				m_TrickSet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Fast:
				m_FastSet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Slow:
				m_SlowSet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Elastic:
				m_ElasticSet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			case CDeliveryData.BallType.Gravity:
				m_GravitySet.m_ListOfDeliverys.Add(l_DeliveryData);
				break;
			}
		}
		
		m_CurrentDeliverySet = m_VeryEasySet;
		CheckSpecialBallSet ();
		m_MaxSessionBalls = CGame.s_random.Next ( m_MaxSessionBalls, (m_MaxSessionBalls + 4) );
		
		m_SpecialDeliverySet = new int[ m_MaxSessionBalls ];
		
		SetSpecialDelivery ();
	}

	private void SetSpecialDelivery()
	{
		for (int i = 0; i < m_SpecialDeliverySet.Length; i++)
		{
			m_SpecialDeliverySet[i] = 0;
		}

		float l_fRange = (float)m_MaxSessionBalls / m_CurrentLevelSet.m_MinSpecialBalls;
		int l_a = 0;
		int l_b = 0;
		int l_RandomIndex = 0;

		for (int i = 0; i < (int)m_CurrentLevelSet.m_MinSpecialBalls; i++) 
		{
			l_b = Mathf.FloorToInt( (int)(l_a + l_fRange) );
			
			l_RandomIndex = CGame.s_random.Next(l_a, l_b);
			
			m_SpecialDeliverySet[ l_RandomIndex ] = 1;

			l_a = l_b;
		}
	}
	
	private void CheckSpecialBallSet()
	{
		int l_currentLevel = CGameFSM.GameFSM.XPObject.GetCurrentLevel ();
		if(l_currentLevel >= m_CurrentLevelSet.m_LeastLevel && 
		   l_currentLevel <= m_CurrentLevelSet.m_MaxLevel)
		{
			return;
		}

		for(int i = 0; i < m_BallLevelSets.Count; i++)
		{
			if(l_currentLevel >= m_BallLevelSets[i].m_LeastLevel && 
			   l_currentLevel <= m_BallLevelSets[i].m_MaxLevel)
			{
				m_CurrentLevelSet = m_BallLevelSets[i];
				return;
			}
		}
	}

	public void SetCurrentDeliverySet(CGameData.eDifficultySet a_difficulty)
	{
	}

	#endregion

	#region Other functions

	/// <summary>
	/// Sets the index of the delivery.
	/// </summary>
	public int DeliveryIndex
	{
		get
		{
			return m_iDeliveryIndex;
		}
		set
		{
			int l_IndexValue = value;
			if(l_IndexValue < m_ListOfDeliverys.Count)
			{
				m_iDeliveryIndex = l_IndexValue;
			}
			else
			{
				m_iDeliveryIndex = 0;
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Sets the delivery to bowl.
	/// </summary>

	public void SetDeliveryToBowl()
	{
		if( CGameData.m_bValneRelRequirements )
		{
			CurrentDeliveryData = m_ListOfDeliverys [ 0 ];
		}
		else
		{
			CurrentDeliveryData = m_ListOfDeliverys[ BallFSMListener.GetBallIndexFromAIFSM(m_CurrentSessionBalls) ];
		}

		if( m_bSplitterBall )
		{
			if( CurrentDeliveryData.m_eBallType == CDeliveryData.BallType.TwoDeliveries )
			{
				CurrentDeliveryData = m_ListOfDeliverys [ 0 ];
			}
		}

		if( m_JustBowlThisDelivery )
		{
			CurrentDeliveryData = m_ListOfDeliverys [ m_DeliveryIndexToBowl ];
		}		

		if( null != CurrentBall )
		{
			CurrentBall.m_BallModel.SetBallModel( CurrentDeliveryData.m_eBallType );
		}
		
		BallFSMListener.SetHitRegionModifiers( CurrentDeliveryData.m_HitRegionModifier, CurrentDeliveryData.m_HitRegionToModify );
		if(AnalyticsManager != null )
		{
			AnalyticsManager.PerBallData(CurrentDeliveryData.m_iDeliveryID, CurrentDeliveryData.m_eDifficultySet.ToString(),CurrentDeliveryData.m_eBallType.ToString());
		}
		++m_CurrentSessionBalls;
	}

	private CDeliverySet GetDeliverySet(CDeliveryData.BallType aType)
	{
		switch(aType)
		{
		case CDeliveryData.BallType.FullToss:
			return m_FullTossSet;
		case CDeliveryData.BallType.Invisible:
			return m_InvisibleSet;
		case CDeliveryData.BallType.Spiky:
			return m_SpikySet;
		case CDeliveryData.BallType.TwoDeliveries:
			return m_TwoDeliverySet;
		case CDeliveryData.BallType.Trick:
			return m_TrickSet;
		case CDeliveryData.BallType.Fast:
			return m_FastSet;
		case CDeliveryData.BallType.Slow:
			return m_SlowSet;
		case CDeliveryData.BallType.Elastic:
			return m_ElasticSet;
		case CDeliveryData.BallType.Gravity:
			return m_GravitySet;
		default:
			return m_VeryEasySet;
		}
	}

	private void InitializeAllBowlingSets()
	{
		
	}

	public void SetDeliveryToBowl(CDeliveryData a_DeliveryData)
	{
		CurrentDeliveryData = a_DeliveryData;
	}
	#endregion

	#region Projectile State Related Functions

	/// <summary>
	/// Sets the state of the projectile.
	/// </summary>
	/// <param name="a_state">A_state.</param>

	public void SetProjectileState(CBallProjectileState.BallProjectileState a_state)
	{
		CBallProjectileState l_state = this.GetStateByTransitionEvent<CBallProjectileState>( CBallState.StateEvents.Projectile );
		l_state.m_eProjectileState = a_state;

		if( CBallProjectileState.BallProjectileState.Fielding == a_state )
		{
			m_IPowerUpSlowDownCallBack.ResetWorldToNormalSpeed();
		}
	}
	
	/// <summary>
	/// Gets the state of the projectile.
	/// </summary>
	/// <returns>The projectile state.</returns>

	public CBallProjectileState.BallProjectileState GetProjectileState()
	{
		CBallProjectileState l_state = this.GetStateByTransitionEvent<CBallProjectileState>( CBallState.StateEvents.Projectile );
		return l_state.m_eProjectileState;
	}
	#endregion

	#region Fielding related functions
	/// <summary>
	/// Balls the state of the on fielding.
	/// </summary>
	public virtual void BallOnFieldingState()
	{
		if(m_CoroutineStarted == false)
		{
			SetDeleyAfterBounce();
			StartCoroutine( ResetBall() );
        }
        ReduceBallVelocity();
	}

	/// <summary>
	/// Balls the missed.
	/// </summary>
	public virtual void BallMissed()
	{
		BallFSMListener.BallMissed();
		m_IPowerUpSlowDownCallBack.ResetWorldToNormalSpeed();
	}

	#endregion

	#region Reset Ball related Functions

	/// <summary>
	/// Sets the delay after bounce.
	/// </summary>
	private void SetDeleyAfterBounce()
	{
		m_DelayAfterBounce = 0.5f;
	}

	public void ResetCoroutineBool()
	{
		m_CoroutineStarted = false;	
	}

	public IEnumerator ResetBall()
	{
		m_CoroutineStarted = true;

		yield return new WaitForSeconds(m_DelayAfterBounce);

        if (CurrentBall != null)
            BallFSMListener.AfterNormalBallPause(CurrentBall.transform.position);
    }
    //This function reduces the velocity of the ball on bounce . therby giving effect of low bounce
    private void ReduceBallVelocity()
    {
        if (CurrentBall != null)
        {
            Vector3 l_velocity = CurrentBall.m_rigidBody.velocity;

            l_velocity.x *= m_SpeedReduction;
            l_velocity.z *= m_SpeedReduction;

            l_velocity.y *= m_BounceReduction;

            CurrentBall.m_rigidBody.velocity = l_velocity;
        }
    }
    #endregion
	//Bounce Factor from the slider bar
	public float GetPowerOfShot
	{
		get
		{
			return m_projectileState.PowerFactor;
		}
	}

    #region Ball Related Special Actions
    internal void SetInvisibleBallBehaviour()
    {
        CurrentBall.ChangeBallMaterialAlpha(CurrentDeliveryData.m_InvisibleBallParameters.OneAlpha / 100f);
        float l_totalTime = CurrentDeliveryData.m_BeforeBounce.m_Time + CurrentDeliveryData.m_AfterBounce.m_Time;

        float l_firstTimeToReduce = (l_totalTime * CurrentDeliveryData.m_InvisibleBallParameters.OneTime) / 100f;
        float l_timeToReappear = l_firstTimeToReduce + (l_totalTime * CurrentDeliveryData.m_InvisibleBallParameters.TwoTime) / 100f;

        StartCoroutine(DisAppearBall(l_firstTimeToReduce));
        StartCoroutine(ReAppearBall(l_timeToReappear));
        m_InvisibleBallCouroutineStared = true;
    }

    private bool m_InvisibleBallCouroutineStared = false;

    public IEnumerator DisAppearBall(float a_time)
    {
        yield return new WaitForSeconds(a_time);
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.ball_disappear);
        if(m_InvisibleBallCouroutineStared)
            CurrentBall.FadeOutBall(0.4f);
    }
    public IEnumerator ReAppearBall(float a_time)
    {
        yield return new WaitForSeconds(a_time);
        if(m_InvisibleBallCouroutineStared)
            CurrentBall.FadeInBall(0.3f);
    }

    public void StopInvisibleBallCoRoutines()
    {
        m_InvisibleBallCouroutineStared = false;
        iTween.Stop(CurrentBall.gameObject);
    }

    #endregion


    #region Invalid Ball Functions
    [HideInInspector]
    public CBallLevelSets m_CurrentLevelSet;

    public List<CBallLevelSets> m_BallLevelSets;

    public GameObject InvalidBallPrefab;
    public CInvalidBallFSM InvalidBallFSM = null;

    public void CreateInvalidBall(CDeliveryData aData)
    {
        if (InvalidBallFSM == null)
        {
            GameObject BallFSMObj = (GameObject)Instantiate(InvalidBallPrefab);
            InvalidBallFSM = BallFSMObj.GetComponent<CInvalidBallFSM>();
            InvalidBallFSM.transform.parent = m_BallFSMTransform;
            InvalidBallFSM.BallFSMListener = BallFSMListener;
            InvalidBallFSM.Init();

        }
        InvalidBallFSM.BallPrefab = BallPrefab;
        InvalidBallFSM.InvalidBallPrefab = InvalidBallPrefab;
        InvalidBallFSM.CreateBall();
    }
    public void RemoveInvalidBall()
    {
        if (null != InvalidBallFSM)
        {
            InvalidBallFSM.RemoveAllReferences();
            Destroy(InvalidBallFSM.gameObject);
            InvalidBallFSM = null;
        }
		if( m_lstOfInvalidFSM.Count > 0 )
		{
			foreach( CInvalidBallFSM l_InvalidBallFSM in m_lstOfInvalidFSM )
			{
				l_InvalidBallFSM.RemoveAllReferences();
				Destroy(l_InvalidBallFSM.gameObject);
			}
			m_lstOfInvalidFSM.Clear();
		}
    }
    private CDeliveryData.BallType m_CurrentBallTypeFromBallButton;
    public bool m_bUseBallButtonChangeButton;
    internal void OnBallChangeButtonPressed(out string aString)
    {
        aString = string.Empty;
        switch (m_CurrentBallTypeFromBallButton)
        {
            case CDeliveryData.BallType.TwoDeliveries:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.FullToss;
                aString = "Full Toss";
                break;
            case CDeliveryData.BallType.FullToss:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Invisible;
                aString = "Invisible";
                break;
            case CDeliveryData.BallType.Invisible:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Spiky;
                aString = "Spiky";
                break;
            case CDeliveryData.BallType.Spiky:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Trick;
                aString = "Trick";
                break;
            case CDeliveryData.BallType.Trick:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Fast;
                aString = "Fast";
                break;
            case CDeliveryData.BallType.Fast:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Slow;
                aString = "Slow";
                break;
            case CDeliveryData.BallType.Slow:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Elastic;
                aString = "Elastic";
                break;
            case CDeliveryData.BallType.Elastic:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Gravity;
                aString = "Gravity";
                break;
            case CDeliveryData.BallType.Gravity:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.Normal;
                aString = "Normal";
                break;
            case CDeliveryData.BallType.Normal:
                m_CurrentBallTypeFromBallButton = CDeliveryData.BallType.TwoDeliveries;
                aString = "Two Deliveries";
                break;
            default:
                break;
        }
    }

    private CDeliveryData GetBallDataFromSet()
    {
        switch (m_CurrentBallTypeFromBallButton)
        {
            case CDeliveryData.BallType.TwoDeliveries:
                CLog.Add("Two Delivery Ball");
                return m_TwoDeliverySet.GetNextDelivery();
            case CDeliveryData.BallType.FullToss:
                CLog.Add("Full Toss Ball");
                return m_FullTossSet.GetNextDelivery();
            case CDeliveryData.BallType.Invisible:
                CLog.Add("Invisible Ball");
                return m_InvisibleSet.GetNextDelivery();
            case CDeliveryData.BallType.Spiky:
                CLog.Add("Spiky Ball");
                return m_SpikySet.GetNextDelivery();
            case CDeliveryData.BallType.Trick:
                CLog.Add("Trick Ball");
                return m_TrickSet.GetNextDelivery();
            case CDeliveryData.BallType.Fast:
                CLog.Add("Fast Ball");
                return m_FastSet.GetNextDelivery();
            case CDeliveryData.BallType.Slow:
                CLog.Add("Slow Ball");
                return m_SlowSet.GetNextDelivery();
            case CDeliveryData.BallType.Elastic:
                CLog.Add("Elastic Ball");
                return m_ElasticSet.GetNextDelivery();
            case CDeliveryData.BallType.Gravity:
                CLog.Add("Gravity Ball");
                return m_GravitySet.GetNextDelivery();
            case CDeliveryData.BallType.Normal:
                CLog.Add("In Normal Only Normal Ball");
                return m_CurrentDeliverySet.GetNextDelivery();
            default:
                CLog.Add("Default Ball " + m_CurrentBallTypeFromBallButton.ToString());
                return m_CurrentDeliverySet.GetNextDelivery();
        }
    }



    private void ResetBallLevelSets()
    {
        foreach (CBallLevelSets l_ballLevelSet in m_BallLevelSets)
        {
            l_ballLevelSet.m_BowledSpecialBalls = 0;
        }
    }
    public CAnalyticsManager m_AnalyticsManager;
    public CAnalyticsManager AnalyticsManager
    {
        get { return null; }
    }
    #endregion



    #region Ball Trajectory Stuff

    public GameObject m_BallForTrajectory;
    public GameObject m_ParentToHoldTrajectory;

    private Vector3 m_vecEndPosition;
    private float m_fTrajectory;
    private Vector2 m_OldDirection = Vector2.zero;
    private float m_OldPower = 0f;
    private ProjectileData m_ForTrajectory = null;
    private float m_TrajectoryForTrajectory; 
    private float m_TimeForTrajectory;

	#region Ball Secondary Information Helper
	
	public void CreateNewTrajectory( Vector2 a_direction , float a_slingPower )
    {
        m_CountStopper++;
        if (m_OldDirection != a_direction || m_OldPower != a_slingPower)
        {
            if(m_CountStopper >5)
            {
            m_OldDirection = a_direction;
            m_OldPower = a_slingPower;

            m_vecEndPosition = m_projectileState.GetEndPosition(a_direction, a_slingPower, m_vecStartPos, out m_TimeForTrajectory, out m_TrajectoryForTrajectory);
            m_ForTrajectory = new ProjectileData(m_TimeForTrajectory, m_TrajectoryForTrajectory, 0f);
            m_ForTrajectory.SetProjectileVariables(m_vecStartPos, m_vecEndPosition);
            m_ForTrajectory.GetProjectilePositions(m_vecStartPos, m_vecEndPosition);
            DestroyTrajectory();
            CreateNewTrajectory();
        }
    }
    }

    public void DestroyTrajectory()
    {
        int l_count = m_lstOfBallObjects.Count;
        for (int i = 0; i < l_count; i++)
        {
            Destroy(m_lstOfBallObjects[i]);
        }
        m_lstOfBallObjects.Clear();
    }

    private void CreateNewTrajectory()
    {
        for (int i = 0; i < m_ForTrajectory.m_lstOfPos.Count; ++i)
        {
            GameObject l_NewBallObject = Instantiate( m_BallForTrajectory ) as GameObject;
            l_NewBallObject.transform.parent = m_ParentToHoldTrajectory.transform;
            l_NewBallObject.transform.position = m_ForTrajectory.m_lstOfPos[i];
            m_lstOfBallObjects.Add(l_NewBallObject);
        }
    }
    #endregion

    int m_CountStopper = 10;
    private int m_BoosterPowerUp;

    #endregion Ball Trajectory Stuff



    #region Power Up Related stufff

    #region Magnetic Power Up Related 

    public bool m_bMagnetPowerActive = false;
    public float m_fDistanceToTestTo = 50f;

    private Vector3 m_NearestProbableTarget;
    public List<Transform> m_BoxTransforms;
    public int PowerUpBooster
    {
        get
        {
            return m_BoosterPowerUp;
        }
        set
        {
            m_BoosterPowerUp = value;
        }
    }

    public void SetAccuracyBooster( float a_PercentageIncrease )
    {
        m_projectileState.AccuracyBoostingFactor = a_PercentageIncrease;
    }
    public void ResetAccuracyBooster()
    {
        m_projectileState.AccuracyBoostingFactor = 1.0f;
    }

    public void ActivateMagnet(float a_Dist)
    {
        m_bMagnetPowerActive = true;
        m_fDistanceToTestTo = a_Dist;
    }

    //Deactivate Magnet Function 
    internal void DeActivateMagnet()
    {
        m_bMagnetPowerActive = false;
    }

    internal virtual void CheckForMagneticPowers(float a_Time,Vector3 a_FinalPos)
    {
        if (m_bMagnetPowerActive == false)
            return;

        StartCoroutine(MagneticBall(a_Time / 2f, a_FinalPos));
    }

    public IEnumerator MagneticBall( float a_Time , Vector3 a_FinalPos)
    {
          m_NearestProbableTarget = BallFSMListener.GetNearestProbableTarget(a_FinalPos, m_fDistanceToTestTo);
          if (m_NearestProbableTarget != Vector3.zero)
          {
              yield return new WaitForSeconds(a_Time);
              if (null != CurrentBall)
              {
                  m_projectileState.NewLocationToReachInTime(m_NearestProbableTarget, a_Time);
              }
          }
    }

    #endregion

    #region Multi Ball Power Up

    public float m_SpeedReduction = 0.2f;
    public float m_BounceReduction = 0.05f;

    internal void CheckSplitterMode(Vector2 a_CurrentDirection, float a_dist, float a_time, float a_trajectory)
    {
        if (m_bSplitterBall)
        {
            for (int i = 0; i < m_iMaxBallSplits; i++)
            {
                Vector2 l_NewDirection = GetDirection(i, a_CurrentDirection);
                CreateNewInvalidBall(l_NewDirection, a_dist, a_time, a_trajectory);
                CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.multi_shot);
            }
        }
    }

    private void CreateNewInvalidBall(Vector2 a_newDirection, float a_dist, float a_time, float a_trajectory)
    {
        CInvalidBallFSM l_InvalidBallFSM = CreateInvalidBall();
        m_lstOfInvalidFSM.Add(l_InvalidBallFSM);
        l_InvalidBallFSM.SetIntoAfterHitState(a_newDirection * a_dist, CurrentBall.transform.position, a_time, a_trajectory);
    }

    public bool m_bSplitterBall = true;
    public List<CInvalidBallFSM> m_lstOfInvalidFSM = new List<CInvalidBallFSM>();
    public int m_iMaxBallSplits = 1;
    private CInvalidBallFSM CreateInvalidBall()
    {
        GameObject BallFSMObj = (GameObject)Instantiate(InvalidBallPrefab);
        CInvalidBallFSM l_InvalidBallFSM = BallFSMObj.GetComponent<CInvalidBallFSM>();
        l_InvalidBallFSM.transform.parent = m_BallFSMTransform;
        l_InvalidBallFSM.BallFSMListener = BallFSMListener;
        l_InvalidBallFSM.Init();
        l_InvalidBallFSM.BallPrefab = BallPrefab;
        l_InvalidBallFSM.InvalidBallPrefab = InvalidBallPrefab;
        l_InvalidBallFSM.CreateBall();
        return l_InvalidBallFSM;
    }

    private Vector2 GetDirection(int i, Vector2 a_CurrentDirection)
    {
        float l_DegreesToReache;

        float l_CurrentDegreeOfBall = CGameData.GetAngleIn2DPlane(new Vector3(a_CurrentDirection.x, 0.0f, a_CurrentDirection.y));
        CLog.Warn(" Current Degree is : " + l_CurrentDegreeOfBall);
        bool l_bIsSlowerTurn = false;
        if (l_CurrentDegreeOfBall < 180)
        {
            l_bIsSlowerTurn = true;
        }
        if(l_bIsSlowerTurn)
        {
            l_DegreesToReache = (180.0f - l_CurrentDegreeOfBall) * 2.0f;
            CLog.Warn(" total Degree is : " + l_DegreesToReache);
            l_CurrentDegreeOfBall = (l_DegreesToReache / m_iMaxBallSplits) * (i + 1);
            CLog.Warn(" Degree is : " + l_CurrentDegreeOfBall);
        }
        else
        {
            l_DegreesToReache = (l_CurrentDegreeOfBall - 180) * 2.0f;
            CLog.Warn(" total Degree is : " + l_DegreesToReache);
            l_CurrentDegreeOfBall = ((l_DegreesToReache / m_iMaxBallSplits )* (i + 1)) * -1;
            CLog.Warn(" Degree is : " + l_CurrentDegreeOfBall);
        }

        Vector3 l_NewDirection = new Vector3(a_CurrentDirection.x, 0.0f, a_CurrentDirection.y);
        l_NewDirection = Quaternion.AngleAxis(l_CurrentDegreeOfBall, Vector3.up) * l_NewDirection;
        CLog.Warn(" new Degree is : " + CGameData.GetAngleIn2DPlane(l_NewDirection));

        return new Vector2(l_NewDirection.x, l_NewDirection.z);
    }
    #endregion

    #region Yorker Potion power up
    internal List<float> InvalidBallDistances(Vector3 BatsmanPosition , out List<Vector3> aPos)
    {
        List<float> l_Lst = new List<float>();
        aPos = new List<Vector3>();
        foreach (CInvalidBallFSM invalidFSM in m_lstOfInvalidFSM)
        {
            Vector3 l_InvalidBall = invalidFSM.CurrentBall.m_BallTransform.position;
            aPos.Add( l_InvalidBall );
            l_Lst.Add(Distance3D(BatsmanPosition.x, BatsmanPosition.y, BatsmanPosition.z, l_InvalidBall.x, l_InvalidBall.y, l_InvalidBall.z));
        }
        return l_Lst;
    }

    private float Distance3D(float x1,float y1,float z1,float x2,float y2,float z2)
    {
        float d = 0.0f;
        float sqrX = Mathf.Pow( x2-x1 , 2);
        float sqrY = Mathf.Pow( y2-y1 , 2);
        float sqrZ = Mathf.Pow( z2-z1 , 2);
        float hyp = sqrX + sqrY + sqrZ;
        d = Mathf.Sqrt(hyp);
        return d;
    }
    #endregion

    #endregion

}
