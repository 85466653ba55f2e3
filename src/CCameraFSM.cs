/*
 * Finite-state machine for the game camera. Init registers each CCameraState in m_actions under
 * its TransitionEvent, then enters m_initialAction or, failing that, the first listed state. A
 * transition exits the current state, enters the new one and notifies the listener. Each
 * GameUpdate runs the current state, keeps the camera at or above m_YHeight (except in the store
 * camera), and then records position, rotation and FOV so that IsCameraChanged can compare the
 * last two updates. SetCamera picks a camera state after a hit, and the other helpers place the
 * camera for idle views or forward store camera switches.
 */
using UnityEngine;
using System.Collections.Generic;

using LORROTEC;
/// <summary>
/// Receives every camera state change along with the state that was left.
/// </summary>
public interface ICameraFSMListener
{
	
	void OnCameraStateChanged(CCameraState from, CCameraState to);
	
	CGame ArcadeGameListener{get;}
}

public class CCameraFSM : CFSM
{
	public  Camera m_UCamera;

	private ICameraFSMListener m_ICameraFSMListener = null;

	/// <summary>
	/// CBatHitCamera reads this on entry to choose its placement.
	/// </summary>
	public float m_fAngleHit = 0;
	public CHitRegion.HitRegionKind PowerFactorRegion;
	/// <summary>
	/// ChangeCamera cycles this between 0 and 1.
	/// </summary>
	public int m_iCameraType = 0;

	#region IMPLEMETE IReferences
	/// <summary>
	/// Holds the current and previous update's camera values; SetCameraChangedValue shifts them on
	/// each GameUpdate.
	/// </summary>
	private Vector3 m_CurrentPos = Vector3.zero;
	private Vector3 m_PreviosPos = Vector3.zero;
	private Quaternion m_CurrentRotation= Quaternion.identity;
	private Quaternion m_PreviosRotation = Quaternion.identity;
	private float m_CurrentFOV = 0f;
	private float m_PreviosFOV = 0f;
	/// <summary>
	/// SetCameraDirection sets this, in degrees within (-180,180], only while IdleMovingCamera is
	/// current.
	/// </summary>
	public float m_CameraAngle = 0f;
	#endregion IMPLEMETE IReferences
	/// <summary>
	/// The camera is pushed up to this height every update unless the store camera is active.
	/// </summary>
	public float m_YHeight = 1.5f;

	public GameObject UniqueCameraGameObject
	{
		get{
			return m_UCamera.gameObject;
		}
	}

	public Transform UniqueCameraTransform
	{
		get
		{
			return UniqueCameraGameObject.transform;
		}
	}

	public Vector3 UniqueCameraPosition
	{
		get
		{
			return UniqueCameraGameObject.transform.position;
		}
		set
		{
			UniqueCameraTransform.position = value;
		}
	}

	public ICameraFSMListener CameraFSMListener
	{
		set{ m_ICameraFSMListener = value;}
		get
		{
			return m_ICameraFSMListener;
		}
	}
	public CCameraState m_initialAction = null;
	public CCameraState m_currentState = null;

	/// <summary>
	/// This is rebuilt empty on each Init. Dictionary.Add throws if two states register the same
	/// event.
	/// </summary>
	public Dictionary<CCameraState.StateEvents, CCameraState> m_lstCameraStates = null;
	public List<CCameraState> m_actions;

	#region FSM CONTROL
	public override void Init ()
	{
		base.Init ();

		m_currentState = null;

		m_lstCameraStates = new Dictionary<CCameraState.StateEvents, CCameraState>();
		CLog.Add ( "FSM Internal Game Base Inited");
		
		if (m_actions == null)
		{
			m_actions = new List<CCameraState>();
		}
		
		// Null entries are skipped. Each remaining state gets this FSM before it is registered
		// under its own TransitionEvent. A state that never sets that event keeps the enum
		// default, Idle.
		if (m_actions != null && m_actions.Count > 0)
		{
			for (int i = 0; i < m_actions.Count; i++)
			{
				if (m_actions[i] != null)
				{
					m_actions[i].Init (this);
					this.AddTransition (m_actions[i], m_actions[i].TransitionEvent);
				}
			}
		}
		
		// m_initialAction is entered by its event, so it must also be listed in m_actions.
		// Otherwise the lookup finds nothing and no state is entered.
		if (m_initialAction != null)
		{
			this.TransitionTo (m_initialAction.TransitionEvent);
		}
		else if (m_actions != null && m_actions.Count > 0)
		{
			this.TransitionTo (m_actions[0].TransitionEvent);
		}
	}

	public void AddTransition(CCameraState a_state, CCameraState.StateEvents a_stateEvent)
	{
		CLog.Add("Internal Game FSM '" + this.ToString() + "' is adding state: " + a_stateEvent);
		// Overwrites the state's event with the key, so the two always match.
		a_state.m_stateEvent = a_stateEvent;
		m_lstCameraStates.Add(a_stateEvent, a_state);
	}
	
	/// <summary>
	/// Scans the dictionary for the event. An unregistered event is ignored and the current state
	/// stays.
	/// </summary>
	public void TransitionTo(CCameraState.StateEvents a_stateEvent)
	{
		foreach(KeyValuePair<CCameraState.StateEvents, CCameraState> _fsm in m_lstCameraStates)
		{
			if(_fsm.Key == a_stateEvent)
			{
				CCameraState _state = _fsm.Value;
				CLog.Add("Internal Game FSM '" + this.ToString() + "' will transit to state: " + _state.m_stateEvent + " from state: " + (m_currentState != null ? m_currentState.m_stateEvent.ToString() : "None") );
				
				this.TransitionTo(_state);
				return;
			}
		}
	}
	/// <summary>
	/// The old state exits before the new one enters. The listener receives null as the previous
	/// state on the first transition. Asking for the current state's own event exits and re-enters
	/// it.
	/// </summary>
	private void TransitionTo(CCameraState a_state)
	{
		CCameraState _previousState = null;
		if (m_currentState != null)
		{
			_previousState = m_currentState;
			m_currentState.OnExit();
		}
		else
		{
            CLog.Add("current State is NULL");
		}
		
		m_currentState = a_state;
		m_currentState.OnEnter();

		if(CameraFSMListener != null)
		{
			CameraFSMListener.OnCameraStateChanged(_previousState, a_state);
		}
	}
	
	
	public CCameraState GetCurrentState()
	{
		return m_currentState;
	}
	public CCameraState CurrentState
	{
		get
		{
			return m_currentState;
		}
	}
	/// <summary>
	/// Uses a direct cast, so asking for the wrong type throws InvalidCastException.
	/// </summary>
	public STATE GetCurrentState<STATE> () where STATE : CCameraState
	{
		return (STATE)m_currentState;
	}
	
	/// <summary>
	/// Returns null for an unregistered event. The cast throws if the registered state is of
	/// another type.
	/// </summary>
	public STATE_TYPE GetStateByTransitionEvent<STATE_TYPE>(CCameraState.StateEvents a_transitionEvent) where STATE_TYPE : CCameraState
	{
		CCameraState _state = null;
		if(m_lstCameraStates.TryGetValue(a_transitionEvent, out _state))
		{
			return (STATE_TYPE)_state;
		}
		else
		{
			return null;
		}
	}

	public List<CCameraState> ListOFActions {
		get {
			if(m_actions == null)
			{
				m_actions = new List<CCameraState>();
			}
			return m_actions;
		}
		set {
			m_actions = value;
		}
	}

	#endregion

	#region GETTER AND SETTER
	public CCameraState.StateEvents TransitionEvent
	{
		// Throws if no state has been entered yet.
		get{ return CurrentState.TransitionEvent;}
	}
	#endregion
	
	public virtual void ChangeState(CCameraState.StateEvents a_state)
	{
		TransitionTo(a_state);
	}
	
	
	// Update is called once per frame
	public override void GameUpdate(float a_fDeltaTime)
	{
		base.GameUpdate(a_fDeltaTime);

		// The height clamp and the change record run after the state's own update, so they see the
		// movement the state has just applied.
		if (m_currentState != null)
		{
			m_currentState.GameUpdate(a_fDeltaTime);
			CameraHeightLimitationForced();
			SetCameraChangedValue();
		}
		else
		{
			CLog.Add ("No current State! for Internal Game FSM '");
		}
	}

	private void CameraHeightLimitationForced()
	{
		// The store camera is exempt from the ground clamp.
		if(m_currentState.TransitionEvent != CCameraState.StateEvents.StoreCamera)
		{
			if(m_UCamera.transform.position.y < m_YHeight)
			{
				// making y axis as ground value
				// 1.5f is created while designing sliding ground
				Vector3 _newPos = m_UCamera.transform.position;
				_newPos.y = m_YHeight;
				m_UCamera.transform.position = _newPos;
			}
		}
	}

	/// <summary>
	/// Places the camera at one of three fixed views chosen by CIdleCamera.s_iCurrentCamera. Any
	/// other value leaves the origin, the identity rotation and a FOV of 0.
	/// </summary>
	public void ChangeCameraPosition()
	{
		Vector3 _newPos = Vector3.zero;
		Quaternion _newRotation = Quaternion.identity;
		float _fNewFOV = 0.0f;
		switch(CIdleCamera.s_iCurrentCamera)
		{
		case 0:
			_newPos = new Vector3(-0.6730985f, 2.182629f, 18.3469f);
			_newRotation = Quaternion.Euler(new Vector3(357.6556f, 180, 0));
			_fNewFOV = 45.0f;
			break;
		case 1:
			_newPos = new Vector3(-0.4715189f, 4.550625f, 14.18408f);
			_newRotation = Quaternion.Euler(new Vector3(24.20205f, 180f, 0));
			_fNewFOV = 80.0f;
			break;
		case 2:
			_newPos =new Vector3(-0.4715188f, 2.754168f, 15.45122f);
			_newRotation = Quaternion.Euler(new Vector3(357.6556f, 180f, 0));
			_fNewFOV = 80.0f;
			break;
		}
		
		m_UCamera.gameObject.transform.position = _newPos;
		m_UCamera.gameObject.transform.rotation = _newRotation;
		m_UCamera.fov = _fNewFOV;
	}

	/// <summary>
	/// The wrap at 2 makes m_iCameraType alternate 0, 1, 0. The Idle state is then entered, or
	/// re-entered if it is already current.
	/// </summary>
	public void ChangeCamera()
	{
		m_iCameraType++;
		if(m_iCameraType >= 2)
		{
			m_iCameraType = 0;
		}
		
		ChangeState(CCameraState.StateEvents.Idle);
	}

	/// <summary>
	/// Does nothing unless the store camera is current. A current state must exist, or reading its
	/// TransitionEvent throws.
	/// </summary>
	public void SwitchStoreCamera(CStoreCamera.eStoreCamera a_type)
	{
		if(m_currentState.TransitionEvent == CCameraState.StateEvents.StoreCamera)
		{
			CStoreCamera _storeState = m_currentState as CStoreCamera;
			
			_storeState.SwitchCamera(a_type);
		}
	}
	/// <summary>
	/// Current values are shifted to previous before the new ones are read, so after two updates
	/// IsCameraChanged compares this update with the one before.
	/// </summary>
	void SetCameraChangedValue()
	{
		m_PreviosPos = m_CurrentPos;
		m_PreviosRotation = m_CurrentRotation;
		m_PreviosFOV = m_CurrentFOV;
		m_CurrentPos = UniqueCameraPosition;
		m_CurrentRotation = UniqueCameraTransform.rotation ;
		m_CurrentFOV = m_UCamera.fov;
	}
	/// <summary>
	/// Any difference counts as a change. Unity's Vector3 and Quaternion equality allow a tiny
	/// tolerance, while FOV is compared exactly. Before the second update the comparison is against
	/// the zero starting values.
	/// </summary>
	public bool IsCameraChanged()
	{
		if ( m_CurrentFOV != m_PreviosFOV  ||  m_CurrentPos != m_PreviosPos  || m_CurrentRotation != m_PreviosRotation)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Always asks the global game FSM and does not use m_ICameraFSMListener.
	/// </summary>
	public CGame ArcadeGameListener
	{
		get
		{
			return CGameFSM.GameFSM.GetCurrentGameMode();
		}
	}

	
	/// <summary>
	/// An inner-region hit with power above 0.92 goes to FollowCamera whatever the angle. Otherwise
	/// the angle chooses the state: 90–130 LeftFirst, (130,170] LeftSecond, (170,190] Center,
	/// (190,230] RightSecond, and (230,270] RightFirst. Any other angle, such as 45 or 300, falls
	/// back to Center.
	/// </summary>
	internal void SetCamera (CHitRegion.HitRegionKind a_regionType, float a_fPowerFactorFromSling, float a_fAngleOfHit)
	{
		if(a_regionType == CHitRegion.HitRegionKind.INNER_REGION && a_fPowerFactorFromSling > 0.92f)
		{
			ChangeState(CCameraState.StateEvents.FollowCamera);
			return;
		}
		
		else if(a_fAngleOfHit >= 90 && a_fAngleOfHit <= 130)
		{
			ChangeState(CCameraState.StateEvents.LeftFirstCamera);
		}
		else if(a_fAngleOfHit > 130 && a_fAngleOfHit <= 170)
		{
			ChangeState(CCameraState.StateEvents.LeftSecondCamera);
		}
		else if(a_fAngleOfHit > 170 && a_fAngleOfHit <= 190)
		{
			ChangeState(CCameraState.StateEvents.CenterCamera);
		}
		else if(a_fAngleOfHit > 190 && a_fAngleOfHit <= 230)
		{
			ChangeState(CCameraState.StateEvents.RightSecondCamera);
		}
		else if(a_fAngleOfHit > 230 && a_fAngleOfHit <= 270)
		{
			ChangeState(CCameraState.StateEvents.RightFirstCamera);
		}
		else
		{
			ChangeState(CCameraState.StateEvents.CenterCamera);
		}

	}

	/// <summary>
	/// Has effect only while IdleMovingCamera is current. For example, direction (0,1) gives atan2
	/// = π/2, minus π/2 is 0, so the angle is 180. Direction (1,0) gives -π/2, which wraps to 270°,
	/// so the angle is 180 - 270 = -90.
	/// </summary>
	internal void SetCameraDirection(Vector2 a_direction)
	{
		if(CurrentState.m_stateEvent == CCameraState.StateEvents.IdleMovingCamera)
		{
			float _ang = Mathf.Atan2 (a_direction.y , a_direction.x) - Mathf.PI/2;
			if(_ang < 0.0)
				_ang += 2 * Mathf.PI;
			_ang = 180 - (Mathf.Rad2Deg * _ang);
			m_CameraAngle=_ang;
		}	
	}

	public void ActivateCameraBlur(bool a_ActivateBlur = false)
	{
	}
}
