/*
 * Creates one network request object per server call, keeps these requests in an active list, and
 * holds the player, opponent, challenge and leaderboard data they deal with. Most request methods
 * get a new handler from CreateNetworkCall, copy their arguments onto it and call DoStart. The
 * others set public fields on this manager, such as m_cash, m_itemID or m_listOfItemIds, and then
 * call SetNetworkCalls. Handlers leave the active list through DeleteNetworkCall,
 * RetryLastRequest, or the bulk cancel and delete methods. Offline queues for scores, operator
 * billing and purchases are appended to .DAT files through Serializer. OnStart has to run before
 * UserID is assigned, because the setter writes into UserData.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;


/// <summary>
/// Holds the active request handlers and the shared player data that requests and callbacks read
/// and write.
/// </summary>
public class CNetworkManager : CSuperstarGameManager
{
    /// <summary>
    /// CreateNetworkCall and RetryLastRequest give each new handler the next value as its CALL_ID.
    /// Because the counter is static, ids do not repeat across instances of this manager.
    /// DeleteNetworkCall(CNetworkHandler) finds a handler by its state together with this id.
    /// </summary>
    public static int m_NetworkHandlerNextId = 0;
		
    /// <summary>
    /// Fallback handler returned by the NetworkHandler property. SetTransactionRequest uses it. It
    /// never enters the active list, so CancelAnyExistingRequest and DeleteAllUnWantedNetworkCalls
    /// do not touch it.
    /// </summary>
    public CNetworkHandler m_networkHandler;

    private bool											m_isInternetAvailable;
    /// <summary>
    /// Every handler made by CreateNetworkCall or RetryLastRequest is added here. The list is
    /// created in OnStart and emptied by the two bulk methods or one entry at a time by
    /// DeleteNetworkCall.
    /// </summary>
    private List< CNetworkHandler >					            m_listOfActiveNetworkHandlers;
    public CUserData										m_UserData;
    COpponentData											m_opponentData;
    COpponentStoreData										m_opponentStoreData;
    /// <summary>
    /// Backing list for ChallengeLogDataList. Assigning through the property also writes
    /// ChallengeLogData.DAT.
    /// </summary>
    List< CChallengeLogData >								m_lstChallengeLogData;
    List< CRivalFriendsData >								m_lstRivalFriends;
    List< COpponentData >									m_lstWorldBulkFriends;
    List< COpponentData >									m_lstFBFriends;
    List< CLeaderBoardData >								m_lstLeaderBoardData;
    CChallengeLogData										m_CurrentChallengeData;
    List< CServerInAppResponseData >						m_listOfServerInAppResponseData;
    int														m_iUserID;
    int														m_iMatchID;
    int														m_iOpponentID;

    public int m_itemCategory;
    public string m_rankDate;
    public List<int> m_listOfItemIds;
    public string m_time;
    public string m_purchaseFlag;
    public int m_itemID;

    CStoreManager m_StoreMgr;

    public string m_itemType;

    public int m_coins;
    public int m_cash;
    public int m_xp;
    public int m_energy;
    public int m_rivalStartLimit;
    public int m_rivalEndLimit;

    /// <summary>
    /// Copied from the count stored in RivalsData.DAT. When it is zero, the file's entries are
    /// skipped.
    /// </summary>
    private int RivalsDataCount;
    /// <summary>
    /// Copied from the count stored in ChallengeLogData.DAT by CheckForChallengesData and
    /// GetChallengeDataFromFile. When it is zero, their loops over the file's entries are skipped.
    /// </summary>
    private int ChallangeDataCount;

    private CChallengeLogDataList m_challengeLogDataListObj;

    public bool m_OnlineFlow;
    public int m_region;

    /// <summary>
    /// Table of request prototypes. CreateNetworkCall scans it in order and clones the first entry
    /// whose m_NetworkCallType matches. A state with no entry gets no handler, and
    /// CreateNetworkCall returns null.
    /// </summary>
    public List<CNetworkCalls> m_lstOfNetworkHandler;

    /// <summary>
    /// Lazily created single handler, separate from the per-call handlers made by
    /// CreateNetworkCall.
    /// </summary>
    public CNetworkHandler NetworkHandler
    {
        get
        {
            // The fallback handler gets an object of its own under this manager instead of a
            // prefab, and it is not added to the active list; DoStart sets its URLs.
            if (m_networkHandler == null)
            {
                m_networkHandler = new GameObject("CNetworkHandler").AddComponent<CNetworkHandler>();
                m_networkHandler.transform.parent = this.transform;
                m_networkHandler.DoStart();
            }
            return m_networkHandler;
        }
    }

    public bool IsInternetAvailable
    {
        get
        {
            return m_isInternetAvailable;
        }
        set
        {
            m_isInternetAvailable = value;
        }
    }

    public List< CNetworkHandler > ListOfActiveNetworkHandlers
    {
        get
        {
            return m_listOfActiveNetworkHandlers;
        }
    }

    public CUserData UserData
    {
        get
        {
            return m_UserData;
        }
        set
        {
            m_UserData = value;
        }
    }

    public COpponentData OpponentData
    {
        get
        {
            return m_opponentData;
        }
        set
        {
            m_opponentData = value;
        }
    }

    public COpponentStoreData OpponentStoreData
    {
        get
        {
            return m_opponentStoreData;
        }
        set
        {
            m_opponentStoreData = value;
        }
    }

    /// <summary>
    /// The getter never returns null because it creates an empty list on first read. Items added
    /// through the getter, as CheckForChallengesData and GetChallengeDataFromFile do, are not saved
    /// until the list is assigned again.
    /// </summary>
    public List< CChallengeLogData > ChallengeLogDataList
    {
        get
        {
            if (m_lstChallengeLogData == null)
            {
                m_lstChallengeLogData = new List<CChallengeLogData>();
            }
            return m_lstChallengeLogData;
        }
        set
        {
            m_lstChallengeLogData = value;
            // The wrapper object is created once and reused. Each assignment points it at the new
            // list and rewrites the whole file.
            if (m_challengeLogDataListObj == null)
            {
                m_challengeLogDataListObj = new CChallengeLogDataList();
            }
            m_challengeLogDataListObj.ChallengeLogDataList = m_lstChallengeLogData;
            Serializer.Instance.SaveData(m_challengeLogDataListObj, "ChallengeLogData.DAT");
        }
    }

    public List< CRivalFriendsData > RivalFriendsList
    {
        get
        {
            return m_lstRivalFriends;
        }
        set
        {
            m_lstRivalFriends = value;
        }
    }

    public List< COpponentData > WorldBulkFriendsList
    {
        get
        {
            return m_lstWorldBulkFriends;
        }
        set
        {
            m_lstWorldBulkFriends = value;
        }
    }

    public List< COpponentData > FBFriendsList
    {
        get
        {
            return m_lstFBFriends;
        }
        set
        {
            m_lstFBFriends = value;
        }
    }

    /// <summary>
    /// Created empty on first read, so callers can add to it without a null check.
    /// </summary>
    public List< CLeaderBoardData > LeaderBoardDataList
    {
        get
        {
            if (m_lstLeaderBoardData == null)
            {
                m_lstLeaderBoardData = new List<CLeaderBoardData>();
            }
            return m_lstLeaderBoardData;
        }
        set
        {
            m_lstLeaderBoardData = value;
        }
    }

    public CChallengeLogData CurrentChallengeData
    {
        get
        {
            return m_CurrentChallengeData;
        }
        set
        {
            m_CurrentChallengeData = value;
        }
    }
	
	 /// <summary>
	 /// Created empty on first read, in the same way as the leaderboard list.
	 /// </summary>
	 public List<CServerInAppResponseData> ServerInAppResponseDataList
    {
        get {
            if (m_listOfServerInAppResponseData == null)
            {
                m_listOfServerInAppResponseData = new List<CServerInAppResponseData>();
            }
            return m_listOfServerInAppResponseData; }
        set { m_listOfServerInAppResponseData = value; }
    }
	
    public int UserID
    {
        get
        {
            // Zero means "not loaded yet". If the file holds an id of 0, every read loads the file
            // again and still returns 0.
            if (m_iUserID == 0 && Serializer.Instance.FileExists("UserLoginData.DAT"))
            {
                CUserLoginData a_userLoginData = Serializer.Instance.LoadData<CUserLoginData>("UserLoginData.DAT");
                m_iUserID = a_userLoginData.UserID;
            }


            return m_iUserID;
        }
        set
        {
            m_iUserID = value;

            // The login file is rewritten on each assignment, including an assignment of 0. It is
            // stored along with the device's unique identifier.
            CUserLoginData a_userLoginData = new CUserLoginData();
            a_userLoginData.UserID = value;
            a_userLoginData.UnityIdentifier = SystemInfo.deviceUniqueIdentifier;
            Serializer.Instance.SaveData(a_userLoginData, "UserLoginData.DAT");

            // The profile's id and display name are set to the numeric id only for a real id. This
            // needs UserData to be non-null, which OnStart ensures.
            if (m_iUserID != 0)
            {
                CUserData a_userData = UserData;
                a_userData.Id = m_iUserID;
                a_userData.StrName = string.Empty + m_iUserID;
            }
        }
    }

    public int MatchID
    {
        get
        {
            return m_iMatchID;
        }
        set
        {
            m_iMatchID = value;
        }
    }
	
    /// <summary>
    /// The active list is kept if it already exists. The user, opponent and opponent store objects
    /// are replaced with fresh ones on every start, which drops any data assigned earlier.
    /// </summary>
    override protected void OnStart()
    {
        base.OnStart();
		
        if (m_listOfActiveNetworkHandlers == null)
        {
            m_listOfActiveNetworkHandlers = new List<CNetworkHandler>();
        }
		
        m_UserData = new CUserData();
        m_opponentData = new  COpponentData();
        m_opponentStoreData = new  COpponentStoreData();
    }

	override protected void OnStop()
	{
		base.OnStop();
	}
	
    override protected void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
    }
	
    override protected void OnLateGameUpdate(float a_fDeltaTime)
    {
        base.OnLateGameUpdate(a_fDeltaTime);		
    }
	
	
	/// <summary>
	/// This and the other one-line request methods below put nothing on their handler. They only
	/// create it and start it.
	/// </summary>
	public void GetConfigData()
	{
		SetNetworkCalls(CNetworkHandler.NetworkState.GET_CONFIG_DATA);
	}

    public void SetGuestUser()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.SET_GUEST_LOGIN_STATE);
    }

    public void GetGuestUser()
    {
        CLog.Add("calling GET_GUEST_LOGIN_STATE");

        SetNetworkCalls(CNetworkHandler.NetworkState.GET_GUEST_LOGIN_STATE);
    }

    /// <summary>
    /// Arguments are copied onto the handler object itself, not onto this manager. Two requests of
    /// this kind in flight therefore do not overwrite each other's values.
    /// </summary>
    public void UnLinkFacebookAccount(string a_fbid)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.FB_UNLINK);
        a_call.m_facebookID = a_fbid;
        a_call.DoStart();
    }

    /// <summary>
    /// Reading UserID may load UserLoginData.DAT. The Facebook id and name come from the current
    /// UserData, and uid2 is the other account passed in.
    /// </summary>
    public void FacebookReMapping(int uid2)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.FB_RE_MAPPING);
        a_call.m_uid1 = UserID;
        a_call.m_uid2 = uid2;
        a_call.m_facebookID = UserData.FBId;
        a_call.m_mapUserIndex = 0;
        a_call.m_facebookName = UserData.FBName;
        a_call.DoStart();
    }

    /// <summary>
    /// a_fbname defaults to null, so a caller that only knows the id sends a null name.
    /// </summary>
    public void FacebookMapping(string a_fbid, string a_fbname = null)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.FB_MAPPING);
        a_call.m_facebookID = a_fbid;
        a_call.m_facebookName = a_fbname;
        a_call.DoStart();
    }

    /// <summary>
    /// a_limit is stored on the handler as m_limit, the same field GetWorldBulk uses.
    /// </summary>
    public void GetFBFriendList(int a_limit)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.GET_FB_FRIEND_LIST);
        a_call.m_limit = a_limit;
        a_call.DoStart();
    }

    public void SetFBFriendList(List<string> a_list)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.SET_FB_FRIEND_LIST);
        a_call.m_fbFriendsList = a_list;
        a_call.DoStart();
    }


    /// <summary>
    /// Goes through the NetworkHandler property, so it uses the single fallback handler rather than
    /// a new entry in the active list.
    /// </summary>
    public void SetTransactionRequest(string a_productid, string a_transactionid)
    {
        CLog.Add("########################## UserID : " + UserID);
        CLog.Add("%%%%%%%%%%%%%%% a_productid : " + a_productid);
        CLog.Add("$$$$$$$$$$$$$$$$$$ a_transactionid : " + a_transactionid);
        NetworkHandler.SetTransactionRequest(UserID, a_productid, a_transactionid);
    }

    public void GetCash()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.GET_CASH);
    }

    /// <summary>
    /// The amount is stored on this manager, not on a handler. Later calls that set m_cash, such as
    /// SetOwnedItemProperty or UpdateProfileData, replace it.
    /// </summary>
    public void ConvertCash(int cash)
    {
        m_cash = cash;
        SetNetworkCalls(CNetworkHandler.NetworkState.CONVERT_CASH);
    }

    public void GetOpponentStoreEquippedData(int a_oppid)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.GET_EQUIPPED_DATA_OF_OPPONENT);
        a_call.m_opponentID = a_oppid;
        a_call.DoStart();
    }


    /// <summary>
    /// Forwards to GetOpponentStoreEquippedData, so both names send GET_EQUIPPED_DATA_OF_OPPONENT.
    /// </summary>
    public void GetOpponentStoreData(int a_oppid)
    {
        GetOpponentStoreEquippedData(a_oppid);
    }

    public void GetChallegeLog()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.VIEW_CHALLENGES_STATE);
    }

    /// <summary>
    /// An oppID of 0 sends GET_WORLD_STATE with no opponent id. Any other value asks for that one
    /// opponent's data with GET_OPPONENT_PLAYER_DATA.
    /// </summary>
    public void GetWorldPlayer(int oppID = 0)
    {
        if (oppID == 0)
        {
            SetNetworkCalls(CNetworkHandler.NetworkState.GET_WORLD_STATE);
        }
        else
        {
            CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.GET_OPPONENT_PLAYER_DATA);
            a_call.m_opponentID = oppID;
            a_call.DoStart();
        }
    }

    public void GetWorldBulk(int a_limit)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.GET_WORLD_BULK);
        a_call.m_limit = a_limit;
        a_call.DoStart();
    }

    public void SetMatchData(CMatchData a_matchData)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.SET_MATCH_DATA);
        a_call.m_matchDataObj = a_matchData;
        a_call.DoStart();
    }

    /// <summary>
    /// Copies the five fields into a new record, appends it to the queue in
    /// OfflineOperatorBillingData.DAT (creating the queue if the file is missing), and writes the
    /// file back. The stored count is reset to the list length, so a file holding 2 records holds 3
    /// with a count of 3 after this call.
    /// </summary>
    public void OperatingBillingData(COfflineOperatorBillingData a_operatingBillingData)
    {
        COfflineOperatorBillingDataList a_operatingBillingDataList = null;
        COfflineOperatorBillingData a_operatingData = new COfflineOperatorBillingData();
        a_operatingData.Cash = a_operatingBillingData.Cash;
        a_operatingData.Money = a_operatingBillingData.Money;
        a_operatingData.ProductID = a_operatingBillingData.ProductID;
        a_operatingData.Status = a_operatingBillingData.Status;
        a_operatingData.TransactionID = a_operatingBillingData.TransactionID;
        if (Serializer.Instance.FileExists("OfflineOperatorBillingData.DAT"))
        {
            a_operatingBillingDataList = Serializer.Instance.LoadData<COfflineOperatorBillingDataList>("OfflineOperatorBillingData.DAT");
        }
        else
        {
            a_operatingBillingDataList = new COfflineOperatorBillingDataList();
            a_operatingBillingDataList.OfflineOperatorBillingDataList = new List<COfflineOperatorBillingData>();
        }
        a_operatingBillingDataList.OfflineOperatorBillingDataList.Add(a_operatingData);
        a_operatingBillingDataList.OfflineOperatorBillingDataCount = a_operatingBillingDataList.OfflineOperatorBillingDataList.Count;
        CLog.Add("OperatorBillingDataCount: " + a_operatingBillingDataList.OfflineOperatorBillingDataCount);
        Serializer.Instance.SaveData(a_operatingBillingDataList, "OfflineOperatorBillingData.DAT");
    }

    /// <summary>
    /// Sends the whole queued list on one handler, in contrast to OperatingBillingData, which only
    /// stores locally.
    /// </summary>
    public void OperatingBillingDataSync(List<COfflineOperatorBillingData> a_operatingBillingDataList)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.OPERATING_BILLING);
        a_call.m_listOfOfflineOperatingBillingData = a_operatingBillingDataList;
        a_call.DoStart();
    }

    public void StartNewChallenge(int target, int wickets, int balls, int t4, int t6, int c4, int c6, int mode)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.START_NEW_CHALLENGE_STATE);
        a_call.m_mode = mode;
        a_call.DoStart();
    }

    /// <summary>
    /// CurrentChallengeData is taken from the game FSM's challenge list at its current record index
    /// before the handler is created. An index outside the list throws, and then no request is
    /// made.
    /// </summary>
    public void SetChallengeResult(int target, int wickets, int balls, int t4, int t6, int c4, int c6, int mode)
    {
        CurrentChallengeData = CGameFSM.GameFSM.GetChallengeLogList()[CGameFSM.GameFSM.CurrentChallengeRecordIndex];

        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.SET_CHALLENGE_RESULT_STATE);
        a_call.m_mode = mode;
        a_call.DoStart();
    }

    /// <summary>
    /// Sets CurrentChallengeData the same way as SetChallengeResult, then starts
    /// CLOSE_CHALLENGE_STATE with no fields on the handler.
    /// </summary>
    public void CloseChallenge()
    {
        CurrentChallengeData = CGameFSM.GameFSM.GetChallengeLogList()[CGameFSM.GameFSM.CurrentChallengeRecordIndex];

        SetNetworkCalls(CNetworkHandler.NetworkState.CLOSE_CHALLENGE_STATE);
    }

    /// <summary>
    /// Both this and SetScoreSyncBulk use SET_SCORE. This one sets a single mode and score, and the
    /// bulk form sets only the list of queued offline scores.
    /// </summary>
    public void SetScoreSync(int a_score, int a_mode)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.SET_SCORE);
        a_call.m_mode = a_mode;
        a_call.m_score = a_score;
        a_call.DoStart();
    }

    public void SetScoreSyncBulk(List<COfflineScoreData> a_listOfOfflineScoreData)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.SET_SCORE);
        a_call.m_listOfOfflineScoreData = a_listOfOfflineScoreData;
        a_call.DoStart();
    }

    /// <summary>
    /// Appends one score to the queue in OfflineScoreData.DAT and keeps the stored count equal to
    /// the list length. The timestamp is kept exactly as the caller formatted it.
    /// </summary>
    public void SetScore(int a_score, int a_mode, string a_currentTimeStamp)
    {
        COfflineScoreDataList a_offlineScoreDataList = null;
        COfflineScoreData a_offlineScoreData = new COfflineScoreData();
        a_offlineScoreData.Score = a_score;
        a_offlineScoreData.Mode = a_mode;
        a_offlineScoreData.TimeStamp = a_currentTimeStamp;
        if (Serializer.Instance.FileExists("OfflineScoreData.DAT"))
        {
            a_offlineScoreDataList = Serializer.Instance.LoadData<COfflineScoreDataList>("OfflineScoreData.DAT");
        }
        else
        {
            a_offlineScoreDataList = new COfflineScoreDataList();
            a_offlineScoreDataList.OfflineScoreDataList = new List<COfflineScoreData>();
        }
        a_offlineScoreDataList.OfflineScoreDataList.Add(a_offlineScoreData);
        a_offlineScoreDataList.OfflineScoreDataCount = a_offlineScoreDataList.OfflineScoreDataList.Count;
        Serializer.Instance.SaveData(a_offlineScoreDataList, "OfflineScoreData.DAT");
    }

    /// <summary>
    /// The item id is stored on this manager before the request starts, as it also is for
    /// GetSpecificStoreItemWithOwned.
    /// </summary>
    public void GetSpecificStoreItem(int a_iItemId)
    {
        m_itemID = a_iItemId;
        SetNetworkCalls(CNetworkHandler.NetworkState.GET_SPECIFIC_STORE_ITEM);
    }

    public void GetSpecificStoreItemWithOwned(int a_iItemId)
    {
        m_itemID = a_iItemId;
        SetNetworkCalls(CNetworkHandler.NetworkState.GET_SPECIFIC_STORE_ITEM_WITH_OWNED);
    }

    public void SetUserInventory()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.SET_USER_INVENTORY);
    }

    /// <summary>
    /// Requests every category by setting m_itemCategory to StoreItemType.ALL before the call.
    /// </summary>
    public void GetStoreWithOwned()
    {
        m_itemCategory = (int)StoreItemType.ALL;
        SetNetworkCalls(CNetworkHandler.NetworkState.GET_ALL_STORE_ITEMS);
    }

    public void RetryLastRequest(CNetworkHandler a_object)
    {
        CLog.Add("RETEY::a_object.currentState: " + a_object.currentState);
        // Only a handler still in the active list is retried. The new handler is a copy of the
        // failed one, so every request field set on it is sent again; the failed one is then
        // deleted.
        if (m_listOfActiveNetworkHandlers != null && m_listOfActiveNetworkHandlers.Contains(a_object))
        {
            // Instantiate clones the failed handler's GameObject along with its component values.
            // The clone then gets a new CALL_ID, so DeleteNetworkCall, which matches on state plus
            // CALL_ID, removes the old handler and not the copy. The clone is made before the
            // delete, while the original object still exists.
            CNetworkHandler a_call = ((GameObject)Instantiate(a_object.gameObject)).GetComponent<CNetworkHandler>();
            a_call.transform.parent = this.transform;
            a_call.CALL_ID = m_NetworkHandlerNextId++;
            ListOfActiveNetworkHandlers.Add(a_call);
            DeleteNetworkCall(a_object);
            a_call.DoStart();
        }
    }

    /// <summary>
    /// The date uses the device's local day with no zero padding, so month 3 and day 5 give a
    /// string ending in "-3-5". The sub-mode is passed both to CreateNetworkCall and again as
    /// m_type, and the main mode is stored on the handler only.
    /// </summary>
    public void GetLeaderBoard(CNGUILeaderBoardState.ELeaderboardMode a_mode, CNGUILeaderBoardState.ELeaderboardSubMode a_subMode)
    {
        int a = System.DateTime.Today.Day;
        int b = System.DateTime.Today.Month;
        int c = System.DateTime.Today.Year;

        string currentDate = c + "-" + b + "-" + a;
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.GET_LEADERBOARD_DAILY, (int)a_subMode);
        a_call.m_selectedLeaderboardMode = a_mode;
        a_call.m_selectedLeaderboardSubMode = a_subMode;
        a_call.m_currentDate = currentDate;
        a_call.m_type = (int)a_subMode;
        a_call.DoStart();
    }

    public void SetDailyBonusSynchCall()
    {
    }

    public void GetDailyBonus()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.GET_DAILY_BONUS);
    }

    /// <summary>
    /// The caller's list is held by reference, not copied. The time string is stored on this
    /// manager beside it.
    /// </summary>
    public void SetDailyBonus(List<int> a_listOfItemIds, string a_time)
    {
        m_listOfItemIds = a_listOfItemIds;
        m_time = a_time;
        SetNetworkCalls(CNetworkHandler.NetworkState.SET_DAILY_BONUS);
    }

    public void SetDailyBonus_OnlineSynch(List<int> a_listOfItemIds, string a_time)
    {
        // No handler serves SET_DAILY_BONUS_ONLINE_SYNCH; the grant goes up as SET_DAILY_BONUS does.
        SetDailyBonus(a_listOfItemIds, a_time);
    }

    /// <summary>
    /// Assigns through the UserID property, so the login file is rewritten and, for a non-zero id,
    /// the profile's id and name change too.
    /// </summary>
    public void SetGuestUserCallBack(int uid)
    {
        UserID = uid;
    }

    /// <summary>
    /// Replaces the whole profile object, including the instance created in OnStart.
    /// </summary>
    public void GetGuestUserCallBack(CUserData data)
    {
        UserData = data;
    }

    public void GetWorldPlayerCallBack(COpponentData data)
    {
        m_opponentData = data;
    }

    /// <summary>
    /// The opponent id goes on the handler's m_opponentID, the same field the opponent data
    /// requests use.
    /// </summary>
    public void SetPokePushNotification(int a_oppID)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.SET_POKE_PUSH_NOTIFICATION);
        a_call.m_opponentID = a_oppID;
        a_call.DoStart();
    }

    /// <summary>
    /// Sends a queued offline purchase. ItemID, ExtraItemID, Cash, Coins and PurchaseFlag come from
    /// the record built in SetOwnedItemProperty.
    /// </summary>
    public void PurchaseItem(COfflineStoreData a_storeData)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.PURCHASE_ITEM);
        a_call.m_itemID = a_storeData.ItemID;
        a_call.m_extrasItemID = a_storeData.ExtraItemID;
        a_call.m_cash = a_storeData.Cash;
        a_call.m_coins = a_storeData.Coins;
        a_call.m_purchaseFlag = a_storeData.PurchaseFlag;
        a_call.DoStart();
    }

    /// <summary>
    /// Records an ownership locally and charges for it; no request is started here. A Gacha item
    /// also picks one bonus item, stored as the extra item id. The purchase is written to the
    /// offline owned file, the cost is taken from ProfileData.DAT, and the new balances go to the
    /// FSM's purchase callback.
    /// </summary>
    public void SetOwnedItemProperty(CCustmizeObject a_Object, bool a_bFlag)
    {
        int a_extraItemID = -1;
        CLog.Add("The Own Object ID is ---- " + a_Object.m_iID);

        if (a_Object.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Gacha)
        {
            // The store manager is looked up once and cached for later gacha rolls.
            if (m_StoreMgr == null)
            {
                m_StoreMgr = CGameManager.GetInstance<CStoreManager>();
            }
            
            //Get first Random
            float random = UnityEngine.Random.Range(0, 100);
            // Both arguments of the Random.Range call are ints, so the int overload returns 0 to
            // 99. Values 71 to 99 take this branch, which is 29 of the 100 results; 0 to 70 pick a
            // power-up in the else branch.
            if (random > 70)
            {
                //Bonus Item+Bomb
                //Get The Amount of Items which are not owned(in the bouns)
                int ItemCount = 0;
                // Counts the package items not yet owned, meaning m_iOwned is below 1.
                foreach (CCustmizeObject a_Object1 in a_Object.m_lstOfPackageItem)
                {
                    if (a_Object1.m_iOwned < 1)
                    {
                        ItemCount++;
                    }
                }
                if (ItemCount > 0)
                {
                    // Random.Range(int, int) leaves out the upper bound, so tempCount runs from 1
                    // to ItemCount and any unowned item can be picked.
                    int tempCount = UnityEngine.Random.Range(1, ItemCount + 1);
                    int tempCounter = 0;
                    // Walks the package again in list order and stops at the tempCount-th unowned
                    // item. For example, with ItemCount 3 and tempCount 2, the second unowned item
                    // found becomes the extra item.
                    foreach (CCustmizeObject a_Object1 in a_Object.m_lstOfPackageItem)
                    {
                        
                        if (a_Object1.m_iOwned < 1)
                        {
                            tempCounter++;
                            if (tempCounter == tempCount)
                            {
                                CCustmizeObject tempObj = a_Object1;
                                a_extraItemID = tempObj.m_iID;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // The int overload leaves out the upper bound, so any power-up can be picked.
                    // An empty power-up list makes the indexing throw.
                    int tempCount = UnityEngine.Random.Range(0, m_StoreMgr.m_Store.m_lstOfStorePowerUps.Count);

                    CCustmizeObject tempObj = m_StoreMgr.m_Store.m_lstOfStorePowerUps[tempCount];
                    a_extraItemID = tempObj.m_iID;
                }
            }
            else
            {
                //Bonus Item+Bomb
                //Get the Random Bomb ID
                int tempCount = UnityEngine.Random.Range(0, m_StoreMgr.m_Store.m_lstOfStorePowerUps.Count);

                // The int overload leaves out the upper bound, so every power-up can be picked. An
                // empty power-up list makes the indexing throw.
                CCustmizeObject tempObj = m_StoreMgr.m_Store.m_lstOfStorePowerUps[tempCount];
                a_extraItemID = tempObj.m_iID;
            }
        }

        // A true flag stores "n" and a false flag stores "y". The string is kept on this manager
        // and copied into the offline record below.
        if (a_bFlag)
        {
            m_purchaseFlag = "n";	//basicly for inapp purchase for gamecoins and gamecash and also for one time items which are in card package items
        }
        else
        {
            m_purchaseFlag = "y";
        }
        m_itemID = a_Object.m_iID;
        // Hard currency charges m_cash and Soft currency charges m_coins, with the other one set
        // to 0. None charges nothing and logs a warning.
        switch (a_Object.m_CurrencyType)
        {
            case CCustmizeObject.EStoreCurrencyType.Hard:
                {
                    m_cash = a_Object.m_iCost;
                    m_coins = 0;
                    break;
                }
            case CCustmizeObject.EStoreCurrencyType.Soft:
                {
                    m_cash = 0;
                    m_coins = a_Object.m_iCost;
                    break;
                }
            case CCustmizeObject.EStoreCurrencyType.None:
                {
                    CLog.Warn("currency type is NONE");
                    m_cash = 0;
                    m_coins = 0;
                    break;
                }
        }

        // ExtraItemID stays -1 for any item that is not Gacha, because only the gacha path assigns
        // it.
        COfflineStoreData a_storeData = new COfflineStoreData();
        a_storeData.Cash = m_cash;
        a_storeData.Coins = m_coins;
        a_storeData.ItemID = m_itemID;
        a_storeData.PurchaseFlag = m_purchaseFlag;
        a_storeData.ItemType = string.Empty;
        a_storeData.ExtraItemID = a_extraItemID;
        SuperstarGameFSM.UpdateOwnedFileForOfflineSync(a_storeData);

        //add coins/cash purchase 
        CUserData InGameUserData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
        // The cost is subtracted from the balances stored in the file, not from the in-memory
        // UserData. For example, a Hard item costing 50 with 200 stored cash leaves 150 in
        // ProfileData.DAT.
        InGameUserData.Cash -= m_cash;
        InGameUserData.Coins -= m_coins;
        Serializer.Instance.SaveData(InGameUserData, "ProfileData.DAT");


        // Passes the new balances as strings, together with the bought item and the bonus item id.
        SuperstarGameFSM.SetPurchaseCallback(InGameUserData.Coins.ToString(), InGameUserData.Cash.ToString(), m_itemID, a_extraItemID);
    }
	
    /// <summary>
    /// Chooses the request from the m_itemType string. "equipe" sends EQUIPPED_ITEM, "consume"
    /// sends CONSUME_ITEM, and any other value sends nothing.
    /// </summary>
    public void SetEquippedItemSyncCall(CCustmizeObject a_Object)
    {
        switch (m_itemType)
        {
            case "equipe":

                CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.EQUIPPED_ITEM);
                a_call.m_itemID = a_Object.m_iID;
                a_call.DoStart();
                break;


            case "consume":
                CNetworkHandler b_call = CreateNetworkCall(CNetworkHandler.NetworkState.CONSUME_ITEM);
                b_call.m_itemID = a_Object.m_iID;
                b_call.DoStart();
                break;
        }
    }

    public void EquippedItem(COfflineStoreData a_storeData)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.EQUIPPED_ITEM);
        a_call.m_itemID = a_storeData.ItemID;
        a_call.DoStart();
    }

    /// <summary>
    /// Same state as EquippedItem, but the handler gets a list of item ids instead of a single
    /// m_itemID.
    /// </summary>
    public void EquippedItemBulk(List<int> a_itemsList)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.EQUIPPED_ITEM);
        a_call.m_listOfItemIDs = a_itemsList;
        a_call.DoStart();
    }
    public void ConsumeItem(COfflineStoreData a_storeData)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.CONSUME_ITEM);
        a_call.m_itemID = a_storeData.ItemID;
        a_call.DoStart();
    }

    /// <summary>
    /// Same state as ConsumeItem, but it carries a list of ids in m_listOfItemIDs.
    /// </summary>
    public void ConsumeItemBulk(List<int> a_listOfItemIDs)
    {
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.CONSUME_ITEM);
        a_call.m_listOfItemIDs = a_listOfItemIDs;
        a_call.DoStart();
    }

    /// <summary>
    /// Reports the item as equipped to the FSM first, then queues it for offline sync. A power-up
    /// is recorded as "consume" and its record is passed along. Every other type is marked "equip",
    /// and the equip file update takes no record.
    /// </summary>
    public void SetEquippedItemProperty(CCustmizeObject a_Object)
    {
        SuperstarGameFSM.SetEquippedCallback(a_Object.m_iID, true);
        COfflineStoreData a_storeData = new COfflineStoreData();
        a_storeData.Cash = 0;
        a_storeData.Coins = 0;
        a_storeData.ItemID = a_Object.m_iID;
        a_storeData.PurchaseFlag = string.Empty;
        if (a_Object.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Powerups)
        {
            a_storeData.ItemType = "consume";
            SuperstarGameFSM.UpdateConsumeFileForOfflineSync(a_storeData);
        }
        else
        {
            a_storeData.ItemType = "equip";
            SuperstarGameFSM.UpdateEquipFileForOfflineSync();
        }
    }

    public void GetWorldPlayerStoreCallBack(COpponentStoreData data)
    {
        CLog.Add("^^^^^^^^^^^^^^^^^ NetworkManager :: GetWorldPlayerStoreCallBack: " + data.m_OpponentID);
        OpponentStoreData = data;
    }

    /// <summary>
    /// The update type stays 1 unless coins, cash or xp is negative. A negative energy alone keeps
    /// type 1; for example, coins -100 gives type 2. a_asynCall is passed through unchanged as
    /// m_isAsyncCall.
    /// </summary>
    public void UpdateProfileDataSyncCall(int a_coins = 0, int a_cash = 0, int a_xp = 0, int a_energy = 0, bool a_asynCall = false)
    {
        int a_updatetype = 1; // a_updatetype 1->sumAll 2->updateAll
		
        if (a_coins < 0 || a_cash < 0 || a_xp < 0)	//manage cost
        {
            a_updatetype = 2;
        }
        CNetworkHandler a_call = CreateNetworkCall(CNetworkHandler.NetworkState.UPDATE_PROFILE_DATA_SYNC);
        a_call.m_coins = a_coins;
        a_call.m_cash = a_cash;
        a_call.m_xp = a_xp;
        a_call.m_energy = a_energy;
        a_call.m_actionType = a_updatetype;
        a_call.m_isAsyncCall = a_asynCall;
        a_call.DoStart();
    }


    /// <summary>
    /// Adds each delta to the FSM's user data. XP is also fed to the XP object. A positive xp
    /// checks for a level-up, and zero or negative xp resets the level-up state. The result is then
    /// saved to ProfileData.DAT.
    /// </summary>
    public void UpdateProfileDataFile(int a_coins = 0, int a_cash = 0, int a_xp = 0, int a_energy = 0)
    {
        CUserData userData = SuperstarGameFSM.GetUserData();

        //add purchase
        userData.Cash += a_cash;
        userData.Coins += a_coins;
        userData.Xp += a_xp;
        userData.Energy += a_energy;
        SuperstarGameFSM.XPObject.AddXP(a_xp);

        if (a_xp > 0)
        {
            SuperstarGameFSM.CheckForLevelUp();
        }

        else
        {
            SuperstarGameFSM.XPObject.ResetLevelUp();
        }

        CLog.Add("UpdateProfileData :: ProfileData.DAT values :: coins: " + userData.Coins + ", cash: " + userData.Cash + ", xp: " + userData.Xp);
        Serializer.Instance.SaveData(userData, "ProfileData.DAT");
    }

    /// <summary>
    /// Stores the deltas on this manager and queues an offline record with action type 1 (add) or 2
    /// (when coins, cash or xp is negative). With a_asynCall true the change goes to the server
    /// only. Otherwise the profile file is updated locally and the profile callback fires. Either
    /// way the coins and cash display refresh runs last.
    /// </summary>
    public void UpdateProfileData(int a_coins, int a_cash, int a_xp, int a_energy, bool a_asynCall = false)
    {

        m_coins = a_coins;
        m_cash = a_cash;
        m_xp = a_xp;
        m_energy = a_energy;

        COfflineProfileData a_operatingData = new COfflineProfileData();
        a_operatingData.Cash = m_cash;
        a_operatingData.Coins = m_coins;
        a_operatingData.XP = m_xp;
        a_operatingData.Energy = m_energy;
        a_operatingData.ActionType = 1;	//1->profiledata increment  2->profiledataupdate
        if (a_coins < 0 || a_cash < 0 || a_xp < 0)	//manage cost
        {
            a_operatingData.ActionType = 2;
        }
        CLog.Add("UpdateProfileData :: ProfileOfflineData.DAT values  :: coins: " + a_operatingData.Coins + ", cash: " + a_operatingData.Cash + ", xp: " + a_operatingData.XP);
        SuperstarGameFSM.SaveOfflineProfileData_OfflineSync(a_operatingData);
        if (a_asynCall)
        {
            UpdateProfileDataSyncCall(a_coins, a_cash, a_xp, a_energy, a_asynCall);
        }
        else
        {
            UpdateProfileDataFile(a_coins, a_cash, a_xp, a_energy);
            SuperstarGameFSM.GetProfileDataCallBack();
        }

        SuperstarGameFSM.FillUpdatedCoinsCashData();
    }


    /// <summary>
    /// Sets the deltas on this manager and starts UPDATE_PROFILE_DATA. The value 1 passed as a_type
    /// separates this case from the after-bonus (2) and online-sync (3) updates below.
    /// </summary>
    internal void UpdateProfileDataB4DailyBonus_A(int a_coins, int a_cash, int a_xp)
    {
        // As in the other two daily-bonus updates, the handler sends the values set on this manager.
        m_coins = a_coins;
        m_cash = a_cash;
        m_xp = a_xp;
        SetNetworkCalls(CNetworkHandler.NetworkState.UPDATE_PROFILE_DATA, 1);
    }

    /// <summary>
    /// Same as the variant above, except the handler's m_type is 2.
    /// </summary>
    internal void UpdateProfileDataAfterDailyBonus(int a_coins, int a_cash, int a_xp)
    {
        m_coins = a_coins;
        m_cash = a_cash;
        m_xp = a_xp;
        //GET_DAILY_BONUS -> UpdateProfileDataAfterDailyBonus -> ProcessDailyBonus
        SetNetworkCalls(CNetworkHandler.NetworkState.UPDATE_PROFILE_DATA, 2);
    }
    /// <summary>
    /// Same again, with m_type set to 3.
    /// </summary>
    internal void UpdateProfileDataOnlineSynchDailyBonus(int a_coins, int a_cash, int a_xp)
    {
        m_coins = a_coins;
        m_cash = a_cash;
        m_xp = a_xp;
        //SET_DAILY_BONUS -> UpdateProfileDataOnlineSynchDailyBonus -> ProcessDailyBonus
        SetNetworkCalls(CNetworkHandler.NetworkState.UPDATE_PROFILE_DATA, 3);
    }


    public void CancelRquest()
    {

    }

    /// <summary>
    /// a_type is passed through to the handler's m_type.
    /// </summary>
    public void SetRivalList(int a_type)
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.SET_RIVAL_LIST, a_type);
    }

    /// <summary>
    /// Fixes the window on this manager to 0 through 10 before the request, so each call asks for
    /// the same first range.
    /// </summary>
    public void GetRivalList()
    {
        m_rivalStartLimit = 0;
        m_rivalEndLimit = 10;

        SetNetworkCalls(CNetworkHandler.NetworkState.GET_RIVAL_LIST);
    }

    /// <summary>
    /// Loads RivalsData.DAT with no check that the file exists and appends copies made with
    /// setValues to RivalFriendsList. Existing entries are not cleared, so loading twice gives each
    /// rival twice.
    /// </summary>
    public void GetRivalsDataFromFile()
    {

        CRivalFriendsDataList rivalsListObj = Serializer.Instance.LoadData<CRivalFriendsDataList>("RivalsData.DAT");

        if (RivalFriendsList == null)
        {
            RivalFriendsList = new List<CRivalFriendsData>();
        }

        RivalsDataCount = rivalsListObj.RivalsDataCount;
        if (RivalsDataCount > 0)
        {

            foreach (CRivalFriendsData CRF in rivalsListObj.RivalsDataList)
            {

                CRivalFriendsData Crfobj = new CRivalFriendsData();
                Crfobj.setValues(CRF);
                RivalFriendsList.Add(Crfobj);
            }
        }
        rivalsListObj = null;
    }

    /// <summary>
    /// The cached file is used only when it holds at least five entries in CHALLENGE_COMPLETED.
    /// With four completed and ten open, or with no file at all, the log is requested from the
    /// server instead. Loaded entries are added as they are and not copied, unlike in
    /// GetChallengeDataFromFile.
    /// </summary>
    public void CheckForChallengesData(List<CChallengeLogData> a_challengeList)
    {
        // check for data in the offline file and call for data on three cases:
        // 1 if there is no Data      2 if there is no data from last  5 challenges        3 if the data is old
        //Load from the file if it is there

        if (Serializer.Instance.FileExists("ChallengeLogData.DAT"))
        {

            CChallengeLogDataList challengeListObj = Serializer.Instance.LoadData<CChallengeLogDataList>("ChallengeLogData.DAT");
            ChallangeDataCount = challengeListObj.ChallangeDataCount;

            int completedChallenges = 0;
            if (ChallangeDataCount > 0)
            {
                foreach (CChallengeLogData CLDobj in challengeListObj.ChallengeLogDataList)
                {
                    if (CLDobj.State == CGameState.CHALLENGE_COMPLETED)
                    {
                        completedChallenges++;
                    }
                }
            }
            // Entries are added to the existing list through the getter, so they are appended to
            // any already held and the file is not rewritten.
            if (completedChallenges >= 5)
            {
                if (ChallengeLogDataList == null)
                {
                    ChallengeLogDataList = new List<CChallengeLogData>();
                }
                foreach (CChallengeLogData CLDPobj in challengeListObj.ChallengeLogDataList)
                {
                    ChallengeLogDataList.Add(CLDPobj);

                }
            }
            else
                GetChallegeLog();

            challengeListObj = null;
        }
        else
            GetChallegeLog();
    }

    /// <summary>
    /// Loads the challenge file with no existence check, copies each entry with setValues and
    /// appends the copies. The list is not cleared first.
    /// </summary>
    public void GetChallengeDataFromFile()
    {
        CChallengeLogDataList challengeListObj = Serializer.Instance.LoadData<CChallengeLogDataList>("ChallengeLogData.DAT");

        if (ChallengeLogDataList == null)
        {
            ChallengeLogDataList = new List<CChallengeLogData>();
        }

        ChallangeDataCount = challengeListObj.ChallangeDataCount;
        if (ChallangeDataCount > 0)
        {
            foreach (CChallengeLogData CLD in challengeListObj.ChallengeLogDataList)
            {
                CChallengeLogData Cldobj = new CChallengeLogData();
                Cldobj.setValues(CLD);
                ChallengeLogDataList.Add(Cldobj);

            }
        }
        challengeListObj = null;
    }

    public void CheckInternetAvailability()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.CHECK_INTERNET_AVAILABILITY);
    }

    public void GetRecommendationEngineAd()
    {
        SetNetworkCalls(CNetworkHandler.NetworkState.GET_RECOMMENDATION_ENGINE_AD);
    }

    /// <summary>
    /// Walks from the end so RemoveAt does not shift entries not yet visited. Each handler gets
    /// CancelRequest set, is deactivated, and is destroyed. Unity runs Destroy at the end of the
    /// frame, so the flag and the deactivation act first. The list ends empty.
    /// </summary>
    public void CancelAnyExistingRequest()
    {
        //delete all calls from the active list ..if any
        if (m_listOfActiveNetworkHandlers != null)
        {
            int index = m_listOfActiveNetworkHandlers.Count - 1;
            for (int i = index; i >= 0; i--)
            {
                CNetworkHandler NW_Obj = m_listOfActiveNetworkHandlers[i];
                CLog.Add("cancel request: " + NW_Obj.currentState);
                NW_Obj.CancelRequest = true;
                NW_Obj.gameObject.active = false;
                Destroy(NW_Obj.gameObject);
                m_listOfActiveNetworkHandlers.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Same backward sweep as CancelAnyExistingRequest, but CancelRequest is not set on the
    /// handlers.
    /// </summary>
    public void DeleteAllUnWantedNetworkCalls()
    {
        if (m_listOfActiveNetworkHandlers != null)
        {
            int index = m_listOfActiveNetworkHandlers.Count - 1;
            for (int i = index; i >= 0; i--)
            {
                CNetworkHandler NW_Obj = m_listOfActiveNetworkHandlers[i];
                NW_Obj.gameObject.active = false;
                Destroy(NW_Obj.gameObject);
                m_listOfActiveNetworkHandlers.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Matches on state and CALL_ID, not on the object reference, so a clone with a new id is not
    /// removed. Only the first match is destroyed and removed.
    /// </summary>
    public void DeleteNetworkCall(CNetworkHandler a_object)
    {
        if (m_listOfActiveNetworkHandlers != null)
        {
            int index = -1;
            for (int i = 0; i < m_listOfActiveNetworkHandlers.Count; i++)
            {
                CNetworkHandler NW_Obj = m_listOfActiveNetworkHandlers[i];
                if (NW_Obj.currentState == a_object.currentState && NW_Obj.CALL_ID == a_object.CALL_ID)
                {
                    NW_Obj.gameObject.active = false;
                    Destroy(NW_Obj.gameObject);
                    index = i;
                    break;
                }
            }
            // Only the matching handler is removed; when none matches, the list is left as it is.
            if (index >= 0)
            {
                CLog.Add("m_listOfActiveNetworkHandlers " + m_listOfActiveNetworkHandlers.Count);
                CLog.Add("index " + index);
                m_listOfActiveNetworkHandlers.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// Removes only the first handler in the given state. It calls DoStop before deactivating and
    /// destroying it. If that handler has no GameObject, the loop stops with index still -1 and
    /// nothing is removed.
    /// </summary>
    public void DeleteNetworkCall(CNetworkHandler.NetworkState a_state)
    {
        if (m_listOfActiveNetworkHandlers != null)
        {
            CLog.Add("no of calls: " + m_listOfActiveNetworkHandlers.Count);
            int index = -1;
            for (int i = 0; i < m_listOfActiveNetworkHandlers.Count; i++)
            {
                CNetworkHandler NW_Obj = m_listOfActiveNetworkHandlers[i];
                if (NW_Obj.currentState == a_state)
                {
                    CLog.Add("deleting " + NW_Obj.m_itemID);
                    if (NW_Obj.gameObject != null)
                    {
                        NW_Obj.DoStop();
                        NW_Obj.gameObject.active = false;
                        Destroy(NW_Obj.gameObject);
                        index = i;
                    }

                    break;
                }
            }
            if (index > -1)
            {
                CLog.Add("index -------------- " + index);
                if (m_listOfActiveNetworkHandlers[index] != null)
                {
                    m_listOfActiveNetworkHandlers.RemoveAt(index);
                }
            }
        }
    }

    //this will create new onjects corresponding net calls only and store their refference in a list

    public CNetworkHandler CreateNetworkCall(CNetworkHandler.NetworkState a_NetworkCalltype, int a_type = 0)
    {
        // Clones the first prototype whose type matches, parents it under this manager, gives it
        // the next CALL_ID and the caller's a_type, and adds it to the active list. Returns null
        // when the table is missing or has no matching entry.
        CNetworkHandler a_gameObject = null;
        if (m_lstOfNetworkHandler != null)
        {
            foreach (CNetworkCalls a_call in m_lstOfNetworkHandler)
            {
                if (a_call.m_NetworkCallType == a_NetworkCalltype) 
                {
                    GameObject gameObject = (GameObject)Instantiate(a_call.m_HandlerGameObject);

                    a_gameObject = gameObject.GetComponent<CNetworkHandler>();
                    a_gameObject.transform.parent = this.transform;
                    a_gameObject.CALL_ID = m_NetworkHandlerNextId++;
                    a_gameObject.m_type = a_type;
                    ListOfActiveNetworkHandlers.Add(a_gameObject);
                    break;
                }
            }
        }
        return a_gameObject;
    }

    /// <summary>
    /// Creates the handler and starts it straight away, for requests that need no fields set on the
    /// handler itself.
    /// </summary>
    public void SetNetworkCalls(CNetworkHandler.NetworkState a_NetworkCalltype, int a_type = 0)
    {
        CNetworkHandler a_call = CreateNetworkCall(a_NetworkCalltype, a_type);
        a_call.DoStart();
    }
 }
