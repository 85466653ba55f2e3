/*
 * Sends the player's Facebook friend ids to the server and narrows NetworkManager.FBFriendsList to
 * the friends the server knows. After an internet check, SetFBFriendList posts m_fbFriendsList as
 * an array; without a connection the FSM callback fires at once. ParseCallback either nulls the
 * shared friend list, or builds opponent records from the reply, matches them by Facebook id
 * against the current list to copy the display name, and replaces the list with the matches. Every
 * path ends in SetFBFriendListCallBack.
 */
using System.Text;
using UnityEngine;
using LitJson;
using LORROTEC;
using System.Collections.Generic;

public class CNetworkCallSetFbFriendList : CNetworkHandler
{
    private CInAppManager InAppManager;

    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
            m_GameFSMListener = CGameFSM.GameFSM;

        IsInternetAvailable(string.Empty);
    }

    /// <summary>
    /// Is the internet available call back.
    /// </summary>
    /// <param name="a_internetAvialble">If set to <c>true</c> a_internet avialble.</param>
    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            SetFBFriendList(NetworkManager.UserID, m_fbFriendsList);
        }
        else
        {   
            m_GameFSMListener.SetFBFriendListCallBack();
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public CNetworkCallSetFbFriendList()
        : base()
    {

    }

    public void SetFBFriendList(int uid, List<string> a_fbFriendsList)
    {
        currentState = NetworkState.SET_FB_FRIEND_LIST;
        string serviceName = "Player";
        string actionName = "SetFbFriendList";
        StringBuilder sb = new StringBuilder();
        JsonWriter writer = new JsonWriter(sb);
        writer.WriteObjectStart();
        writer.WritePropertyName("uid"); writer.Write(uid);
        writer.WritePropertyName("fb_ids"); writer.WriteArrayStart();
        foreach(string fbFriend in a_fbFriendsList)
        {
            writer.Write(fbFriend);
        }
        writer.WriteArrayEnd();
        writer.WriteObjectEnd();
        CLog.Add("SetFBFriendList :: sb: " + sb.ToString());

        LoadPostRequest(serviceName, actionName, uid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        try
        {
            CLog.Add("ParseSetFBFriendList :: " + www.text.ToString());
            // If the reply text contains "140" anywhere, the shared friend list is cleared and set
            // to null instead of being parsed.
            if (www.text.ToString().Contains("140"))
            {
                NetworkManager.FBFriendsList.Clear();
                NetworkManager.FBFriendsList = null;
                
            }
            else
            {
                JSON jsonObj = new JSON(www.text.ToString());
                List<COpponentData> FBFriends = new List<COpponentData>();
                for (int i = 0; i < jsonObj["r"].Count; i++)
                {
                    COpponentData friend = new COpponentData();
                    // Each entry's id and xp must arrive as strings. A number or non-numeric text
                    // throws, and the catch below then nulls the list.
                    friend.iID = int.Parse((string)jsonObj["r"][i]["id"]);
                    friend.strFBId = (string)jsonObj["r"][i]["fb_uid"];
                    // Until a name is known, the record's name is its numeric id; for example, id
                    // 57 gives "57".
                    friend.strName = string.Empty + friend.iID;
                    friend.iXP = int.Parse((string)jsonObj["r"][i]["xp"]);
                    FBFriends.Add(friend);
                }
                // If the reply lists no friends, the existing list is kept unchanged.
                if (FBFriends.Count > 0)
                {
                    List<COpponentData> temp = new List<COpponentData>();
                    foreach (COpponentData friend in FBFriends)
                    {
                        // A server friend is kept once for each local entry with the same Facebook
                        // id and takes that entry's Facebook name. Server friends with no local
                        // match are dropped.
                        foreach (COpponentData fbFriend in NetworkManager.FBFriendsList)
                        {
                            if (friend.strFBId.Equals(fbFriend.strFBId))
                            {
                                friend.strFBName = fbFriend.strFBName;
                                temp.Add(friend);
                            }
                        }
                    }
                    CLog.Add("Before, Count Of FB Frineds: " + NetworkManager.FBFriendsList.Count);
                    NetworkManager.FBFriendsList = temp;
                    CLog.Add("After, Count Of FB Frineds: " + NetworkManager.FBFriendsList.Count);
                }
            }
            m_GameFSMListener.SetFBFriendListCallBack();
        }
        catch (System.Exception e)
        {
            CLog.Add("Exception: " + e.Message);
            // The list may already be null here, for example when the "140" branch ran before the
            // exception was thrown.
            if (NetworkManager.FBFriendsList != null) NetworkManager.FBFriendsList.Clear();
            NetworkManager.FBFriendsList = null;
            m_GameFSMListener.SetFBFriendListCallBack();
        }
    }
}
