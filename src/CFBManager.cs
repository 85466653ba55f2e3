using System.Collections.Generic;
using LORROTEC;
using UnityEngine;

/// <summary>
/// Social-network sign-in over the Facebook SDK. A sign-in keeps its token in PlayerPrefs
/// "FacebookAccessToken" (the key the pages test for a linked account), puts the player's social
/// id and name in the profile and the friends in CNetworkManager.FBFriendsList, then maps the
/// account on the game server. The game FSM carries the flow on from the mapping callbacks and
/// resumes where CurrentFacebookCategory says; a cancelled sign-in resumes there unlinked.
/// </summary>
public class CFBManager
{
	public enum EFacebookCategory
	{
		Friendlist,
		CustomMatch,
		Leaderboard,
		GrabCoins100,
		FbFriendSelection,
		FbLandingScreen,
		Profile,
		Login
	}

	private const string c_strAccessTokenKey = "FacebookAccessToken";
	private const string c_strPermissions = "email,user_friends";

	private EFacebookCategory m_eCurrentFacebookCategory = EFacebookCategory.Friendlist;

	/// <summary>
	/// Where the flow resumes once sign-in and mapping end; set through
	/// CGameFSM.SetCurrentFacebookCategoryToLoad before FBLogin or FBInit.
	/// </summary>
	public EFacebookCategory CurrentFacebookCategory
	{
		get { return m_eCurrentFacebookCategory; }
		set { m_eCurrentFacebookCategory = value; }
	}

	private CNetworkManager NetworkManager
	{
		get { return CGameManager.GetInstance<CNetworkManager>(); }
	}

	/// <summary>
	/// Opens the sign-in dialog (initialising the SDK first when needed).
	/// </summary>
	public void FBLogin()
	{
		CLog.Add("CFBManager :: FBLogin, category: " + m_eCurrentFacebookCategory);
		if (FB.IsInitialized)
		{
			FB.Login(c_strPermissions, OnLoginComplete);
		}
		else
		{
			FB.Init(() => FB.Login(c_strPermissions, OnLoginComplete));
		}
	}

	/// <summary>
	/// Used when a token is stored: initialises the SDK and goes on with the session it restores,
	/// or signs in again when there is none.
	/// </summary>
	public void FBInit()
	{
		CLog.Add("CFBManager :: FBInit, category: " + m_eCurrentFacebookCategory);
		FB.Init(OnInitComplete);
	}

	/// <summary>
	/// Signs out, forgets the stored token and unlinks the account from the player on the server.
	/// </summary>
	public void FBLogout()
	{
		CLog.Add("CFBManager :: FBLogout");
		FB.Logout();
		PlayerPrefs.DeleteKey(c_strAccessTokenKey);
		PlayerPrefs.Save();
		CUserData l_userData = NetworkManager.UserData;
		NetworkManager.UnLinkFacebookAccount(l_userData != null ? l_userData.FBId : string.Empty);
	}

	private void OnInitComplete()
	{
		if (FB.IsLoggedIn)
		{
			FetchPlayer();
		}
		else
		{
			FB.Login(c_strPermissions, OnLoginComplete);
		}
	}

	private void OnLoginComplete(FBResult a_result)
	{
		if (a_result.Error != null || !FB.IsLoggedIn)
		{
			CLog.Warn("CFBManager :: sign-in cancelled or failed: " + (a_result.Error ?? a_result.Text));
			// A stored token that no longer signs in is forgotten, so the pages show the account
			// as unlinked.
			PlayerPrefs.DeleteKey(c_strAccessTokenKey);
			CGameFSM.GameFSM.ResumeFacebookFlow(false);
			return;
		}
		PlayerPrefs.SetString(c_strAccessTokenKey, FB.AccessToken);
		PlayerPrefs.Save();
		FetchPlayer();
	}

	private void FetchPlayer()
	{
		FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, OnPlayerFetched);
	}

	private void OnPlayerFetched(FBResult a_result)
	{
		if (a_result.Error != null)
		{
			CLog.Warn("CFBManager :: player fetch failed: " + a_result.Error);
			CGameFSM.GameFSM.ResumeFacebookFlow(false);
			return;
		}
		JSON l_json = new JSON(a_result.Text);
		string l_strId = (string)l_json["id"];
		string l_strName = (string)l_json["name"];

		// The social id and name are kept in memory and in the saved profile; remapping reads
		// them from there.
		CUserData l_userData = NetworkManager.UserData;
		if (l_userData != null)
		{
			l_userData.FBId = l_strId;
			l_userData.FBName = l_strName;
		}
		if (Serializer.Instance.FileExists("ProfileData.DAT"))
		{
			CUserData l_savedData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
			l_savedData.FBId = l_strId;
			l_savedData.FBName = l_strName;
			Serializer.Instance.SaveData<CUserData>(l_savedData, "ProfileData.DAT");
		}

		FB.API("/me/friends", Facebook.HttpMethod.GET, a_friends => OnFriendsFetched(a_friends, l_strId, l_strName));
	}

	private void OnFriendsFetched(FBResult a_result, string a_strId, string a_strName)
	{
		// The server's friend reply is matched against this list, so it is filled before the
		// mapping; a failed fetch leaves it empty.
		List<COpponentData> l_friends = new List<COpponentData>();
		if (a_result.Error == null)
		{
			JSON l_json = new JSON(a_result.Text);
			for (int i = 0; i < l_json["data"].Count; i++)
			{
				COpponentData l_friend = new COpponentData();
				l_friend.strFBId = (string)l_json["data"][i]["id"];
				l_friend.strFBName = (string)l_json["data"][i]["name"];
				l_friend.strName = l_friend.strFBName;
				l_friends.Add(l_friend);
			}
		}
		else
		{
			CLog.Warn("CFBManager :: friends fetch failed: " + a_result.Error);
		}
		NetworkManager.FBFriendsList = l_friends;
		NetworkManager.FacebookMapping(a_strId, a_strName);
	}
}
