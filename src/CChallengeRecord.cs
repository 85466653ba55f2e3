/*
 * One row of the challenge list, bound to an entry of CGameFSM.GameFSM.GetChallengeLogList() by
 * RecordID, which is an index into that list. FillData sets the labels and button sprites, and
 * Init works out the seconds left in a 24-hour window from the entry's StartTime. While the entry
 * is Pending or Waiting, Update counts that time down once per second, may enable the poke button
 * partway through, and marks the entry Forfiet at zero. Clicks are dispatched by the entry's
 * state, and the owning list is asked through IChallengeLogCallBack to rebuild.
 */
using UnityEngine;
using System;

public interface IChallengeLogCallBack 
{
	/// <summary>
	/// Asks the owner to rebuild the list tab whose type is given in a_val.
	/// </summary>
	void RefreshChallengeLog(int a_val);
}

public class CChallengeRecord : MonoBehaviour 
{
	/// <summary>
	/// Set by the list that builds this row; when it is null, a record that expires only logs
	/// instead of triggering a rebuild.
	/// </summary>
	public IChallengeLogCallBack m_IChallengeLogCallBackRef;
	public GameObject m_lvl;
	public GameObject m_clock;
	public GameObject m_score;

	/// <summary>
	/// Collects Time.deltaTime until more than one second has passed, then Update resets it to 0
	/// and drops the remainder.
	/// </summary>
	private float m_timer = 0f;
	private double startTime = 0;
	private bool m_enablePoke;
	private string currentTimeStampStr;
	private double currentTimeStamp;
	private double totalSecondsOfDay = 0;
	private double timeDifference = 0;
	/// <summary>
	/// Seconds left in the window; Init sets it, and Update lowers it by one per tick.
	/// </summary>
	private double remainingTime = 0;

	public UISprite				m_tick;
	public UILabel 				m_strNameLabel;
	public UILabel 				m_scorelabel;
	public UILabel 				m_strLevelValueLabel;
	public UILabel				m_strTimeRemainingLabel;
	public UIImageButton  		m_target;
	public BoxCollider			m_buttonCollider;
	public CCustomUIButtonMessage	m_targetMessage;
	public GameObject			m_timerObj;
	public GameObject			m_lvlObj;
	public 	GameObject			m_scoreObj;
	public int					m_currentType = 0;
	
	/// <summary>
	/// Index into the challenge log list; it must stay valid for that list, because every method
	/// here indexes the list with it.
	/// </summary>
	public int					m_iRecordId;

	public int RecordID
	{
		set
		{
			m_iRecordId = value;
		}
		
		get
		{
			return m_iRecordId;
		}
	}

	/// <summary>
	/// Reads PokeData.DAT from disk on each call and returns true only if an entry has this match's
	/// ID and IsPoke equal to 1. If the file is missing or has no list, the result is false.
	/// </summary>
	bool IsAlreadyPoke(CChallengeLogData a_challenge)
	{
		bool value = false;

		CPokeDataList pokeDataList = null;

		if (Serializer.Instance.FileExists("PokeData.DAT"))
		{
			pokeDataList = Serializer.Instance.LoadData<CPokeDataList>("PokeData.DAT");

			LORROTEC.CLog.Add("PokeData is exist: " + pokeDataList.PokeDataCount);
		}
		else
		{
			LORROTEC.CLog.Add("PokeData is not exist...");
		}
		
		if (pokeDataList != null && pokeDataList.PokeDataList != null)
		{
			foreach (CPokeData pokeData in pokeDataList.PokeDataList)
			{
				if (pokeData.MatchID == a_challenge.MatchID && pokeData.IsPoke == 1)
				{
					LORROTEC.CLog.Add(pokeData.MatchID + " is already poke...");
					value = true;
					break;
				}
			}
		}

		return value;
	}
	
	/// <summary>
	/// Init runs first, so the timer label and remainingTime match the entry before the button is
	/// styled. The button is disabled while its sprite names change and enabled again afterwards.
	/// </summary>
	public void FillData(string a_name, string a_buttonLabel, bool a_bool, bool a_showtick, int a_score, int a_level)
	{
		CChallengeLogData challengeLog = CGameFSM.GameFSM.GetChallengeLogList()[RecordID];
		Init();
		m_buttonCollider.enabled = true;
		m_strNameLabel.text = a_name;
		m_scorelabel.text = a_score.ToString();
		m_strLevelValueLabel.text = a_level.ToString();
		m_target.enabled = false;
		if(a_buttonLabel =="Accept") 
		{
			m_target.normalSprite = "play_btn_normal";
			m_target.hoverSprite = "play_btn_normal";
			m_target.pressedSprite = "Play_btn_bown";
		}
		else if (a_buttonLabel=="Open") 
		{
			m_target.normalSprite = "inv_icon_up";
			m_target.hoverSprite = "inv_icon_up";
			m_target.pressedSprite = "inv_icon_down";	
		}
		else if(a_buttonLabel=="Poke")
		{	
			LORROTEC.CLog.Add("POKE");
			m_target.normalSprite = "poke_button_up";
			m_target.hoverSprite = "poke_button_up";
			m_target.pressedSprite = "poke_button_down";


			// A Waiting entry starts with an inactive poke button and no collider. Update turns it
			// on later once the poke window opens.
			if (challengeLog.state == (int)CChallengesLog.EChallengeState.Waiting)
            {
				m_buttonCollider.enabled = false;
				m_target.normalSprite = "poke_button_inactive";
				m_target.hoverSprite = "poke_button_inactive";
				m_target.pressedSprite = "poke_button_inactive";
			}
		}

		m_target.enabled = true;
		ShowTimer(a_bool);
		ShowTick(a_showtick);
	}
	
	void DisablePokeRecord()
	{
		m_buttonCollider.enabled = false;
		m_target.normalSprite = "poke_button_inactive";
		m_target.hoverSprite = "poke_button_inactive";
		m_target.pressedSprite = "poke_button_inactive";
	}

	/// <summary>
	/// Sets the shared current record index and multiplayer mode before dispatching, so the UI
	/// manager's handlers see this record.
	/// </summary>
	public void OnChallengeRecordButtonClicked ()
	{

		CGameFSM.GameFSM.GetCurrentGameMode().ResetCoinMultiplier();
		
		CChallengeLogData   challengeLog = CGameFSM.GameFSM.GetChallengeLogList()[RecordID];
		var uimgr = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
		CGameFSM.GameFSM.CurrentChallengeRecordIndex = RecordID;
		uimgr.SetOpponentData();

		CGameFSM.GameFSM.CurrentGameMode = CGameFSM.ECurrentGameMode.Multiplayer;
		LORROTEC.CLog.Add("CGameFSM.GameFSM.CurrentGameMode: " + CGameFSM.GameFSM.CurrentGameMode + " --- ; " + challengeLog.state);
		
		CChallengesLog.EChallengeState challengeState = (CChallengesLog.EChallengeState)challengeLog.state;

		LORROTEC.CLog.Add("Current state : " + challengeState.ToString());

		// Expired, Progress and Clear have no case here, so a click in those states does nothing
		// after the shared setup above.
		switch(challengeLog.state)
		{
		case(int) CChallengesLog.EChallengeState.Pending:
			uimgr.OnAcceptClicked(RecordID, challengeLog);
		    break;
			
		case (int)CChallengesLog.EChallengeState.Win:
			uimgr.OnClaimClicked(RecordID, challengeLog, global::CGame.MatchStatus.Win);
			break;
		
		case (int)CChallengesLog.EChallengeState.Lose:
			uimgr.OnClaimClicked(RecordID, challengeLog, global::CGame.MatchStatus.Lose);
			break;
			
		case (int)CChallengesLog.EChallengeState.Draw:
			uimgr.OnClaimClicked(RecordID, challengeLog, global::CGame.MatchStatus.Tie);
			break;
			
		// A Forfiet entry is claimed as a win.
		case (int)CChallengesLog.EChallengeState.Forfiet:
			uimgr.OnClaimClicked(RecordID, challengeLog, global::CGame.MatchStatus.Win);
			break;
			
		// A poke can be sent once per click: the button is deactivated and the tick is shown right
		// away.
		case (int) CChallengesLog.EChallengeState.Waiting:
			uimgr.OnPokeClicked(challengeLog);
			DisablePokeRecord();
			ShowTick(true);
			break;
		}	
	}	
	
	/// <summary>
	/// Arming doOnce here lets Update fire the expiry handling a single time.
	/// </summary>
	void Start() 
	{
		m_enablePoke = false;
		doOnce = true;
		Init();
	}

	void Init()
	{
		CChallengeLogData challengeLog = CGameFSM.GameFSM.GetChallengeLogList()[RecordID];
		startTime = challengeLog.StartTime;
		currentTimeStampStr = CGameFSM.GameFSM.DateTimeToUnixTimestamp(System.DateTime.Now).ToString();
		currentTimeStamp = double.Parse(currentTimeStampStr);
		// Example: 3600 seconds after StartTime, remainingTime = 86400 - 3600 = 82800, so the
		// label shows "23h:00m".
		totalSecondsOfDay = 24 * 60 * 60;
		timeDifference = System.Math.Round(currentTimeStamp - startTime);
		remainingTime = totalSecondsOfDay - timeDifference;
		OnTimedEvent();
	}

	/// <summary>
	/// Sets the entry's state to Forfiet, so later rebuilds no longer show it as active, then asks
	/// the owner to rebuild the tab in m_currentType.
	/// </summary>
	public void DisableRecordWhenTimeIsZero()
	{
		CChallengeLogData challengeLog = CGameFSM.GameFSM.GetChallengeLogList()[RecordID];
		challengeLog.State = (int)CChallengesLog.EChallengeState.Forfiet;
		
		if (m_IChallengeLogCallBackRef != null)
			m_IChallengeLogCallBackRef.RefreshChallengeLog(m_currentType);
        else
        	LORROTEC.CLog.Add("m_IChallengeLogCallBackRef is null");
	}

	/// <summary>
	/// Stays false until Start runs, so a row that has not started cannot trigger expiry.
	/// </summary>
	private bool doOnce = false;
	void Update() 
	{
		CChallengeLogData challengeLog = CGameFSM.GameFSM.GetChallengeLogList()[RecordID];

		// Only Pending and Waiting entries count down; rows in other states keep the label Init
		// set.
		if (challengeLog.state == (int)CChallengesLog.EChallengeState.Pending || challengeLog.state == (int)CChallengesLog.EChallengeState.Waiting)
		{
			if (remainingTime>0)
			{
				m_timer += Time.deltaTime;

				if (m_timer>1.0f)
				{
					m_timer = 0;
					// The label is refreshed before the decrement, so it shows the value from the
					// previous tick.
					OnTimedEvent();
					remainingTime--;

					System.TimeSpan ts = System.TimeSpan.FromSeconds(remainingTime);
					// Example: with m_pokeHour 1 and m_pokeMin 0 the limits are 22 and 59, so the
					// check first passes when the countdown drops from 23:00:00 to 22:59:59.
					int m_iHoursConditionEnablePoke = (24-1) - CGameFSM.GameFSM.m_pokeHour;
					int m_iMinutesConditionEnablePoke = (60-1) - CGameFSM.GameFSM.m_pokeMin;

					// m_enablePoke latches on the first pass, whatever the state, so this check
					// runs at most once per row.
					if (!m_enablePoke && ts.Hours <= m_iHoursConditionEnablePoke && ts.Minutes <= m_iMinutesConditionEnablePoke)
					{
	                    m_enablePoke = true;

						if (challengeLog.state == (int)CChallengesLog.EChallengeState.Waiting && !IsAlreadyPoke(challengeLog))
						{
							m_buttonCollider.enabled = true;
							m_target.enabled = false;
							m_target.normalSprite = "poke_button_up";
							m_target.hoverSprite = "poke_button_up";
							m_target.pressedSprite = "poke_button_down";
							m_target.enabled = true;	
						}
					}
				}
			}
			else if (doOnce == true)
			{
				// Clearing the flag first means the later rebuild request happens only once, even
				// though Update keeps running while remainingTime stays at or below zero.
				doOnce = false;
				DisableRecordWhenTimeIsZero();
			}
		}
	}
	
	/// <summary>
	/// Only hours and minutes are shown. Days are dropped, which is harmless within a 24-hour
	/// window.
	/// </summary>
	void OnTimedEvent()
	{
		TimeSpan timeSpan = TimeSpan.FromSeconds(remainingTime);
		string timerStr = string.Format("{0:D2}h:{1:D2}m", timeSpan.Hours, timeSpan.Minutes);		

		if (m_strTimeRemainingLabel!=null)
			m_strTimeRemainingLabel.text = timerStr;
	}

	/// <summary>
	/// When the clock is hidden, the level widget moves right by a fixed offset; when the clock is
	/// shown, it returns to x = 0.
	/// </summary>
	public void ShowTimer(bool a_bool)
	{
		NGUITools.SetActive(m_clock, a_bool);
		
		if (a_bool)
		{
			m_lvl.transform.localPosition = new Vector3(0, 0, 0);
		}
		else
		{
			m_lvl.transform.localPosition = new Vector3(26.95019f, 0, 0);
		}
	}

	public void ShowTick(bool a_bool)
	{
		NGUITools.SetActive(m_tick.gameObject, a_bool);	
	}	
}
