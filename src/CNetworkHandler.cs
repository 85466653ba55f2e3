/*
 * Sends form posts to a game server and polls each one once per frame in a coroutine, then routes
 * the result to the game state machine. OnStart picks live or development endpoints from a flag on
 * CGameFSM and sets the platform code sent with each call. LoadPostRequest stores the call's
 * class, method, uid and JSON body on the handler and posts them. WaitForPostRequest then hands a
 * good response to the overridable ParseCallback, or raises an error popup on failure or after the
 * timeout. Purchase receipts go to their own endpoint with their own wait loop, and a ping
 * endpoint drives IsInternetAvailableCallBack, all sharing the network manager's
 * IsInternetAvailable flag.
 */
using System.Collections;
using LitJson;
using UnityEngine;
using System.Text;
using LORROTEC;
using System.Collections.Generic;
using System;

public class CNetworkHandler : CGameBehaviour
{
	
	/// <summary>
	/// Kinds of server call a handler can make; in this class currentState is only printed in the
	/// connectivity log lines.
	/// </summary>
	public enum NetworkState
	{
		SET_GUEST_LOGIN_STATE, 
		GET_GUEST_LOGIN_STATE,
		START_NEW_MATCH_STATE,
		START_NEW_CHALLENGE_STATE,
		GET_WORLD_STATE,
		VIEW_CHALLENGES_STATE,
		SET_CHALLENGE_RESULT_STATE,
		CLOSE_CHALLENGE_STATE,
		UPDATE_PROFILE_DATA,
		UPDATE_ENERGY,
		GET_ALL_STORE_ITEMS,
		GET_SPECIFIC_STORE_ITEM,
		GET_SPECIFIC_STORE_ITEM_WITH_OWNED,
		GET_OPPONENT_STORE_ITEM_WITH_OWNED,
		PURCHASE_ITEM,
		EQUIPPED_ITEM,
		CONSUME_ITEM,
		GET_LEADERBOARD_ALL,
		GET_LEADERBOARD_DAILY,
		GET_LEADERBOARD_WEEKLY,
		GET_LEADERBOARD_MONTHLY,
		SET_RIVAL_LIST,
		GET_RIVAL_LIST,
		GET_DAILY_BONUS,
		SET_DAILY_BONUS,
		SET_DAILY_BONUS_ONLINE_SYNCH,
		GET_CASH,
		CONVERT_CASH,
		TOTAL_NETWORK_STATES,
		

		GET_PROFILE_DATA_B4_DB_A, //When loading game procedure
		GET_PROFILE_DATA_AFTER_DB, // After Daily Bonus
		GET_PROFILE_DATA_ONLINE_SYNCH_DAILY_BONUS, //After Online Synch Daily Bonus
		GET_LEADERBOARD_CITY,
		GET_LEADERBOARD_COUNTRY,
		GET_RECOMMENDATION_ENGINE_AD,
		GET_DAILY_BONUS_INTERNET_AVAILABILITY,
		GET_OPPONENT_PLAYER_DATA,
		SET_USER_INVENTORY,		
		GET_CONFIG_DATA,
		UPDATE_PROFILE_DATA_SYNC,
		SET_POKE_PUSH_NOTIFICATION,
		GET_WORLD_BULK,
		SET_SCORE,
		FB_MAPPING,
		SET_FB_FRIEND_LIST,
		GET_FB_FRIEND_LIST,
		CHECK_INTERNET_AVAILABILITY,
		GET_EQUIPPED_DATA_OF_OPPONENT,
		SET_MATCH_DATA,
		FB_RE_MAPPING,
		FB_UNLINK,
		OPERATING_BILLING,
		
	}

	/// <summary>
	/// Codes sent as the platform form field, so the explicit numbers are what each request reports
	/// to the server.
	/// </summary>
	public enum EPlatformID
	{
		Android = 4,
		IPHONE = 2,
		IPHONE_LITE = 6,
		IPAD = 3,
		IPAD_LITE = 7,
		WINDOWS_EDITOR = 10,

	}

	/// <summary>
	/// Seconds a post or ping wait loop allows before giving up; it is measured against Time.time,
	/// so it runs on scaled game time.
	/// </summary>
	private	const float timeout = 15f;
	/// <summary>
	/// Only used in OnStart, which sets the retry counter to one more than this limit, 1 + 3 = 4.
	/// </summary>
	private	const int m_iRetryRequestLimit = 3;
	
	/// <summary>
	/// OnStart overwrites all three endpoint fields, so these starting values only hold until then.
	/// </summary>
	private string URL = "https://www.cricket-game.example/index.php";
	private string pingURL = "https://www.cricket-game.example/ping.php";
	private string transactionURL = "https://www.cricket-game.example/inapp.php";
	
	private CNetworkManager m_NetworkManager;
	
	/// <summary>
	/// Looked up lazily through CGameManager and cached, so it works even when reached before
	/// OnStart.
	/// </summary>
	public CNetworkManager NetworkManager {
		get {
			if(m_NetworkManager == null) {
				m_NetworkManager = CGameManager.GetInstance<CNetworkManager>();
			}
			return m_NetworkManager;
		}
	}

	public  int m_type;
	public INetworkHandler m_GameFSMListener;
	
	/// <summary>
	/// DeleteNetworkCallObject destroys and removes entries from this list, and CancelRquest flags
	/// each entry for cancellation.
	/// </summary>
	public List<CNetworkCallObject> m_listOfNetworkCallObject;
	
	public string url
	{
		get 
		{  
			return URL;
		}
		set 
		{ 
			URL = value ;  
		}
	}
	
	public List<CNetworkCallObject> NetworkObjectList
	{
		get 
		{
			return m_listOfNetworkCallObject;
		}
	}
	
	/// <summary>
	/// Read once per frame by WaitForPostRequest; once true, the pending request is dropped without
	/// parsing and without an error popup.
	/// </summary>
	private bool m_cancelRequest;
	public int m_callId;
	
	public bool CancelRequest
	{
		get { return m_cancelRequest;}
		set { m_cancelRequest = value;}
	}
	
	public int CALL_ID
	{
		get { return m_callId;}
		set { m_callId = value;}
	}
	
	/// <summary>
	/// This field and the three after it hold the values of the latest LoadPostRequest, and each
	/// new call overwrites them.
	/// </summary>
	[HideInInspector]
	public string m_serviceName;
	public string m_actionName;
	public int m_uid;
	public StringBuilder m_sb;
	private int m_iRetryRequestCount;
	
	/// <summary>
	/// Defaults to Android; OnStart changes it only for the platforms its switch lists.
	/// </summary>
	public int PLATFORM = (int)EPlatformID.Android;
	
	
	public string m_itemType;
	public int m_itemID;
	public List<int> m_listOfItemIDs;
	public int m_extrasItemID;
	public int m_cash;
	public int m_coins;
	public string m_purchaseFlag;
	public int m_xp;
	public int m_energy;
	public int m_actionType;
	public bool m_isAsyncCall;
	public int m_opponentID;
	public CMatchData m_matchDataObj;
	public int m_mode;
	public int m_score;
	public List<COfflineScoreData> m_listOfOfflineScoreData;
	public List<COfflineOperatorBillingData> m_listOfOfflineOperatingBillingData;
	public int m_limit;
	public string m_currentDate;
	public bool m_OnlineFlow;
	public int m_region;
	
	public string m_facebookID;
	public string m_facebookName;
	public List<string> m_fbFriendsList;
	public int m_uid1;
	public int m_uid2;
	public int m_mapUserIndex;
	public CNGUILeaderBoardState.ELeaderboardMode m_selectedLeaderboardMode;
	public CNGUILeaderBoardState.ELeaderboardSubMode m_selectedLeaderboardSubMode;
	

	
	[HideInInspector]
	protected override void OnStart()
	{
		base.OnStart ();
		

		// All three endpoints are chosen together from the live flag; requests read these fields,
		// so this must run before any call is made.
		if(CGameFSM.GameFSM.LiveURL == true)
		{
			
			url = "https://www.cricket-game.example/index.php";
			pingURL = "https://www.cricket-game.example/ping.php";
			transactionURL = "https://www.cricket-game.example/inapp.php";

		}
		else {
			url = "https://dev.cricket-game.example/game/index.php";
			pingURL = "https://dev.cricket-game.example/game/ping.php";
			transactionURL = "https://dev.cricket-game.example/game/inapp.php";

		}
		
		// The macOS editor sends the iPhone code, and any platform not listed keeps the current
		// value, Android by default.
		switch(Application.platform)
		{
			
			case RuntimePlatform.IPhonePlayer :
					PLATFORM = (int)EPlatformID.IPHONE;
					break;
					
			case RuntimePlatform.OSXEditor :
					PLATFORM = (int)EPlatformID.IPHONE;
					break;
					
			case RuntimePlatform.Android :
					PLATFORM = (int)EPlatformID.Android;
					break;
			
			case RuntimePlatform.WindowsEditor :
					PLATFORM = (int)EPlatformID.WINDOWS_EDITOR;
					break;
		}
		
		
		// Clears any cancel flag left set from an earlier run before new requests start.
		CancelRequest = false;
		m_iRetryRequestCount = 1 + m_iRetryRequestLimit;
	}
	
	protected override void OnStop()
	{
		base.OnStop ();
		// Stops every pending wait loop on this behaviour, so no parse callback or popup fires
		// after the stop.
		StopAllCoroutines();
	}
	

	
	public NetworkState currentState;
	
	//-----------------------------------------Set Transaction---------------------------------------//		
	public void SetTransactionRequest(int a_uid,string a_productid,string a_transactionid)
	{
		
		
		CLog.Warn("transaction request ......" + transactionURL);
		
		// The body is a JSON object holding the user, product and transaction ids plus the device
		// identifier. It goes as the single varpost field to the transaction endpoint, not the
		// game API.
		WWWForm form = new WWWForm();
		StringBuilder sb = new StringBuilder();
		JsonWriter jsonwriter = new JsonWriter(sb);
		jsonwriter.WriteObjectStart();
			
			jsonwriter.WritePropertyName("userId");
			jsonwriter.Write(a_uid);
			jsonwriter.WritePropertyName("productId");
			jsonwriter.Write(a_productid);
			jsonwriter.WritePropertyName("transactionId");
			jsonwriter.Write(a_transactionid);
			
			
			jsonwriter.WritePropertyName("imei");
			jsonwriter.Write(SystemInfo.deviceUniqueIdentifier);
			
			
		jsonwriter.WriteObjectEnd();

		form.AddField( "varpost", sb.ToString() );

		CLog.Warn(string.Empty + sb.ToString());
	
		WWW www = new WWW(transactionURL,form);
		// The result arrives through WaitForTransactionRequest, which calls
		// ServerInAppRequestCallback only on success.
		StartCoroutine( WaitForTransactionRequest(www));
	}



	//-------------------------------------------wait for Transaction---------------------------------------------//
	IEnumerator WaitForTransactionRequest(WWW a_www)
	{
		// This loop has no timeout and polls each frame until the request completes.
		while(true)
		{
			if(a_www.isDone)
			{
				CLog.Add("Response: "+ a_www.text.ToString() );
				// Success needs both no error and a non-empty body; an empty body with no error
				// falls to the warning branch.
				if((a_www.error == null) && (a_www.text.Length > 0) )
				{
					CLog.Add("Transaction Response: "+ a_www.text.ToString() );
					
					JSON data = new JSON(a_www.text.ToString());
					
					/*{
						"userId": "",
						"productId": "",
						"transactionId": ""
					}
					*/
					string a_UserID = data["userId"];
					// The three ids come back from the response and are passed on as strings,
					// although userId was sent as a number.
					string a_productID = data["productId"];
					string a_TransID = data["transactionId"];
					
					CLog.Add("a_UserID: " + a_UserID + ", a_productID: " + a_productID + ", a_TransIDL: " + a_TransID);
					CGameFSM.GameFSM.ServerInAppRequestCallback(a_UserID,a_productID,a_TransID);
				}
				else
				{
					CLog.Warn("Error: "+ a_www.error);
				}
				
				a_www.Dispose();
				a_www = null;
			
				StopCoroutine("WaitForTransactionRequest");
				break;
			}
			yield return new WaitForEndOfFrame();
		}
	}
	//-----------------------------Error PopUp -------------------------
	
	/// <summary>
	/// For Network Error Show Error Popup.
	/// </summary>
	/// <param name="a_object">A_object.</param>
	public virtual void ShowErrorPopup(bool isErrorPopup,CNetworkHandler a_object)
	{
		// Whatever the arguments, this records a network error and shows the popup with this
		// handler.
		CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.NetworkError;
		CGameFSM.GameFSM.ShowErrorPopup(true,this);
	}

	public void populateStoreManagerList( )
	{
		
		// Clears the waiting-for-internet flag before the store manager runs its offline check.
		CGameFSM.GameFSM.m_WaitingForInternet = false;
		CStoreManager l_storeManager = CGameManager.GetInstance<CStoreManager>();
		if(l_storeManager != null)
		{
			l_storeManager.CheckForOffline();
		}
		else
		{
			CLog.Warn("store manager is null");
		}
		
		
	}
	public  void GetNetworkCallObjectListDataFromFile() 
	{
		
	}
	public void RetryLastRequest(CNetworkCallObject a_object)
	{

	}

	/// <summary>
	/// Falls back to the game state machine as listener on first use. The form carries class,
	/// method, uid and platform, plus postdata only when a body is given, so a null StringBuilder
	/// posts just four fields.
	/// </summary>
	public virtual void LoadPostRequest( string a_serviceName,string a_actionName,int a_uid, StringBuilder a_sb )
	{
		CLog.Warn("url: " + url + ", a_actionName: " + a_actionName);
		if(m_GameFSMListener == null)
		{
			m_GameFSMListener = CGameFSM.GameFSM;
		}

		m_serviceName = a_serviceName;
		m_actionName = a_actionName;
		m_uid = a_uid;
	
		m_sb = a_sb;
		WWWForm form = new WWWForm();
		form.AddField( "class", m_serviceName );
		form.AddField( "method", m_actionName );
		form.AddField( "uid",  m_uid );
		form.AddField( "platform", PLATFORM );
		if(m_sb != null)
		{
			form.AddField("postdata",m_sb.ToString());
		}
		WWW www = new WWW(url,form);
		// Each coroutine keeps its own WWW, but the call fields above are shared, so a second call
		// started before the first returns replaces them.
		StartCoroutine( WaitForPostRequest(www) );
	}
	/// <summary>
	/// A call with no JSON body: only class, method, uid and platform are posted.
	/// </summary>
	public void LoadPostRequest( string a_serviceName,string a_actionName,int a_uid )
	{
		LoadPostRequest(a_serviceName, a_actionName, a_uid, null);
	}

	public void InternetNotAvailableError()
	{
		CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.NetworkError;
		CGameFSM.GameFSM.ShowErrorPopup(true,this);
	
	}
	public IEnumerator WaitForPostRequest(WWW a_www)
	{
		// Start point for the timeout check further down the loop.
		float startTime = Time.time;
		
		while(true)
		{
			// Cancel is checked before completion, so a response that arrived in the same frame is
			// still thrown away and the network is marked as unavailable.
			if(CancelRequest == true)
			{
				NetworkManager.IsInternetAvailable = false;
				a_www.Dispose();
				
				a_www = null;
				StopCoroutine("WaitForPostRequest");
				break;
			}
			
			if(a_www.isDone)
			{
				CLog.Add("Got the response...");
				// ParseCallback runs before Dispose, so an override has to read the response text
				// inside that call.
				if(a_www.error == null)
				{
					NetworkManager.IsInternetAvailable = true;
					ParseCallback(a_www,this);
					a_www.Dispose();
					
					a_www = null;
					StopCoroutine("WaitForPostRequest");
				}
				else
				{
					string l_error = a_www.error;
					CLog.Add("www error!: " + a_www.error + ", " + a_www.error.Contains("500 Internal Server Error"));
					a_www.Dispose();
					a_www = null;
					StopCoroutine("WaitForPostRequest");
					
					// A 500 status is found by searching the error text, and any other error
					// counts as a network error. For example, "500 Internal Server Error" gives
					// InternalServerError500 and "404 Not Found" gives NetworkError.
					CGameFSM.GameFSM.m_errorType = l_error.Contains("500 Internal Server Error") ? CGameFSM.EErrorType.InternalServerError500 : CGameFSM.EErrorType.NetworkError;
					CGameFSM.GameFSM.ShowErrorPopup(true,this);
					
					NetworkManager.IsInternetAvailable = false;
					
				}
				break;
			}
			// A timeout shows the network-error popup but leaves IsInternetAvailable as it was.
			if(Time.time - startTime > timeout)
			{
				CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.NetworkError;
				CGameFSM.GameFSM.ShowErrorPopup(true,this);
				CLog.Add("Network Handler Unload Called Here");
				break;
			
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	public virtual void ParseCallback( WWW www,CNetworkHandler a_object)
	{
		// The base implementation only drops this call from the active list. Overrides that parse
		// the response should call it or remove the call themselves.
		NetworkManager.DeleteNetworkCall(a_object);
	}

	
	/// <summary>
	/// The epoch is treated as UTC and shifted to local time before subtracting, so a local value
	/// gives Unix seconds. For example, in a zone two hours ahead of UTC the epoch becomes 02:00
	/// local, and a local value ten seconds after that returns 10.
	/// </summary>
	double ConvertToTimestamp(System.DateTime value)
	{
		
		System.TimeSpan span = (  value - new System.DateTime(1970,1,1,0,0,0,0).ToLocalTime() );
		
		return span.TotalSeconds;
	}
	
	public void AddChallengeRecordManually()
	{
		// Builds a challenge record from the current match id, user, opponent and the total score
		// and wickets, with the other stats set to zero or empty. It then appends the record
		// straight to the state machine's challenge list.
		CChallengeLogData l_ChallengeData = new CChallengeLogData();
		
		CUserData l_UserData = CGameFSM.GameFSM.GetUserData();
		COpponentData l_OpponentData = CGameFSM.GameFSM.GetOpponentData();
		
		
		l_ChallengeData.iMatchId 		= CGameFSM.GameFSM.MatchID;
		l_ChallengeData.iUid 			= l_UserData.Id; 
		l_ChallengeData.iOpponentId 	= l_OpponentData.iID; 
			
			l_ChallengeData.strFB_uid 		= string.Empty;
			l_ChallengeData.strFB_op_uid 	= string.Empty;
		
		l_ChallengeData.strName 		= l_UserData.StrName;
		l_ChallengeData.strOppName  	= l_OpponentData.strName;
		
		l_ChallengeData.iTarget		= CGameData.s_iTotalScore;
		l_ChallengeData.iOppTarget 	= 0; 
		l_ChallengeData.iWickets 		= CGameData.s_iTotalWicket; 
		l_ChallengeData.oppwickets 	= 0; 
		l_ChallengeData.balls			= 0;
		l_ChallengeData.oppballs 		= 0;
		
		l_ChallengeData.c4 			= 0;
		l_ChallengeData.oppc4 		= 0;
		l_ChallengeData.c6 			= 0;
		l_ChallengeData.oppc6 		= 0; 
		l_ChallengeData.t4 			= 0; 
		l_ChallengeData.oppt4 		= 0;
		l_ChallengeData.t6 			= 0; 
		l_ChallengeData.oppt6			= 0;
	
		l_ChallengeData.oppxp 		= l_OpponentData.iXP;

		l_ChallengeData.strUserpic 	= string.Empty;
		l_ChallengeData.strOppuserpic = string.Empty;

		// A locally added record is a sent challenge, so it waits for the opponent.
		l_ChallengeData.state 		= (int)CChallengesLog.EChallengeState.Waiting;
		
		
		// The timestamp is turned into a string and parsed back, so start holds the current time
		// as Unix seconds in double form.
		string l_newCurrentDate 		= CGameFSM.GameFSM.DateTimeToUnixTimestamp(System.DateTime.Now).ToString();
		l_ChallengeData.start 		= double.Parse(l_newCurrentDate);
		
		CLog.Add("Start Time: " + CGameFSM.GameFSM.UnixTimeStampToDateTime(l_ChallengeData.start));
		
		l_ChallengeData.strChallenegtype = string.Empty;
		l_ChallengeData.balltrace 	= 0;
		l_ChallengeData.win			= 0;
		l_ChallengeData.oppwin 	 	= 0;
		l_ChallengeData.claimtime 	= 0; 
		
		List<CChallengeLogData> l_listOfChallengeLogData = CGameFSM.GameFSM.GetChallengeLogList();
		
		l_listOfChallengeLogData.Add(l_ChallengeData);
	}
	
	public void RemoveRecordManually()
	{
		List<CChallengeLogData> l_listOfChallengeLogData = CGameFSM.GameFSM.GetChallengeLogList();
		// Removes by the stored current index, and List.RemoveAt throws if that index is outside
		// the list.
		l_listOfChallengeLogData.RemoveAt(CGameFSM.GameFSM.CurrentChallengeRecordIndex);
	}
	
	


	
	private CGameFSM m_GameFSM;
	public CGameFSM GameFSM
	{
		get
		{
			if(m_GameFSM == null)
			{
				m_GameFSM = CGameFSM.GameFSM;
			}
			return m_GameFSM;
		}
	}
	
	private int NetworkCallObjectDataCount = 0;
	
	private CNetworkCallObjectList m_NetworkCallObjectListObj;
	
	public CGameUIManager GameUIManager;
	
	/// <summary>
	/// Matches by reference, deactivates the first match's GameObject and queues it for
	/// destruction. The entry is removed only after the loop, and nothing happens when no entry
	/// matches.
	/// </summary>
	public void DeleteNetworkCallObject(CNetworkCallObject a_object)
	{
		int l_index = -1;
		for(int i = 0 ; i < m_listOfNetworkCallObject.Count ; i++)
		{
			CNetworkCallObject l_NetworkCallObject = m_listOfNetworkCallObject[i];
			if(l_NetworkCallObject != null)
			{
				if( l_NetworkCallObject == a_object)
				{
					l_NetworkCallObject.gameObject.active = false;
					Destroy(l_NetworkCallObject.gameObject);
					l_index = i;
					break;
				}
			}
		}
		
		//Need to remove here
		if(l_index >= 0)
		{
			m_listOfNetworkCallObject.RemoveAt(l_index);
		}
	}

	/// <summary>
	/// Sets CancelRequest on every listed call object, and does nothing when the list is null or
	/// empty.
	/// </summary>
	public void CancelRquest()
	{

		if(m_listOfNetworkCallObject != null && m_listOfNetworkCallObject.Count > 0)
		{
			for(int i = 0 ; i < m_listOfNetworkCallObject.Count ; i++)
			{
				m_listOfNetworkCallObject[i].CancelRequest = true;
			}
		}
	}

	/// <summary>
	/// Sends a GET to the ping endpoint; the wait loop always receives an empty state whatever
	/// a_state holds, and the answer arrives through IsInternetAvailableCallBack.
	/// </summary>
	public void IsInternetAvailable(string a_state = "")
	{
		WWW pingWW = new WWW(pingURL);
		StartCoroutine( WaitForInternetStatus(pingWW ,string.Empty) );
		
	}
	
	IEnumerator WaitForInternetStatus(WWW a_www, string a_state =  "")
	{
		float startTime = Time.time;
		
		CLog.Add("WaitForInternetStatus: " + currentState.ToString());
		while(true)
		{
			if(a_www.isDone)
			{
				if(a_www.error == null)
				{
					// Only a body that reads "true" after trimming and lowercasing counts as
					// online. For example, " TRUE\n" passes, while "ok" or an empty body fails.
					if(a_www.text.Trim().ToLower().ToString().Equals("true") == true)
					{
						NetworkManager.IsInternetAvailable = true;
						IsInternetAvailableCallBack(true);
					}
					else
					{
						NetworkManager.IsInternetAvailable = false;
						IsInternetAvailableCallBack(false);
						CLog.Add("IsInternetAvailable from WaitForInternetStatus is false");
					}
				}
				else
				{
					NetworkManager.IsInternetAvailable = false;
					IsInternetAvailableCallBack(false);
					CLog.Add(" server response is not correct so IsInternetAvailable is false");
				}
				
				
				a_www.Dispose();
				a_www = null;
				break;
			}
			
			// A timeout counts as offline, so the flag is cleared and the callback gets false.
			if(Time.time - startTime >  timeout)
			{
				NetworkManager.IsInternetAvailable = false;
				CLog.Add(currentState.ToString() + " :: Time out so IsInternetAvailable is false");
				IsInternetAvailableCallBack(false);
				break;
				
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// On failure this clears the waiting-for-internet flag; on success the base version only logs.
	/// </summary>
	public virtual void IsInternetAvailableCallBack(bool a_internetAvialble)
	{
		CLog.Add("IsInternetAvailableCallBack : " + a_internetAvialble);
		
		if(!a_internetAvialble)
		{
			CGameFSM.GameFSM.m_WaitingForInternet = false;
		}
	}

}
