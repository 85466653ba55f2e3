/*
 * Posts currency and progress values from NetworkManager to the Player service's UpdateProfileData
 * action and loads the full profile from the reply into the game's user data. Unlike the sibling
 * calls, OnStart sends the request directly rather than first calling IsInternetAvailable.
 * IsInternetAvailableCallBack sends the same request again when given true and does nothing when
 * given false. ParseCallback overwrites the name, currencies, level and match statistics, then
 * calls GetProfileDataCallBack.
 */
using UnityEngine;
using LitJson;
using System.Text;


public class CNetworkCallUpdateProfileData : CNetworkHandler
{


    public CNetworkCallUpdateProfileData()
    {
    }


    protected override void OnStart()
    {
        base.OnStart();
        UpdateProfileData(NetworkManager.UserID, NetworkManager.m_coins , NetworkManager.m_cash , NetworkManager.m_xp , NetworkManager.m_energy); 
    }


    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            UpdateProfileData(NetworkManager.UserID, NetworkManager.m_coins, NetworkManager.m_cash, NetworkManager.m_xp, NetworkManager.m_energy); ;
        }
        else
        {
           
        }
    }



    public void UpdateProfileData(int uid , int a_coins , int a_cash , int a_xp , int a_energy)
    {
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        currentState = NetworkState.UPDATE_PROFILE_DATA;

        // userData is read only for the log line; the values sent are the method arguments.
        CUserData userData = CGameFSM.GameFSM.GetUserData();
            LORROTEC.CLog.Add("UpdateProfileData::Updated coins are : " + userData.Coins);

        string serviceName = "Player";
        string actionName = "UpdateProfileData";


        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        

        jsonWriter.WriteObjectStart();

        jsonWriter.WritePropertyName("userId");
        jsonWriter.Write(uid);

        jsonWriter.WritePropertyName("action");
        // Example body: {"userId":7,"action":"add","coins":50,"cash":0,"xp":10,"energy":1}; the
        // action is fixed to "add".
        jsonWriter.Write("add");

        jsonWriter.WritePropertyName("coins");
        jsonWriter.Write(a_coins);

        jsonWriter.WritePropertyName("cash");
        jsonWriter.Write(a_cash);

        jsonWriter.WritePropertyName("xp");
        jsonWriter.Write(a_xp);

        jsonWriter.WritePropertyName("energy");
        jsonWriter.Write(a_energy);

        jsonWriter.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, uid, stringBuilder);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        LORROTEC.CLog.Add("^^^^^^^^^^^^^^^^^^^^^^^^^^^^ ParseProfileData www: " + www.text);
        

        JSON jsonResult = new JSON(www.text.ToString());


        CUserData userData = CGameFSM.GameFSM.GetUserData();

        // Fields are assigned one by one, and each numeric one goes through int.Parse on a string
        // such as "150". A non-numeric value throws, leaving the earlier fields already updated
        // and GetProfileDataCallBack uncalled.
        userData.StrName = (string)jsonResult["name"];

        userData.Coins = int.Parse((string)jsonResult["coins"]);
        userData.Cash = int.Parse((string)jsonResult["cash"]);
        userData.Xp = int.Parse((string)jsonResult["xp"]);
        userData.Level = int.Parse((string)jsonResult["level"]);
        userData.Energy = int.Parse((string)jsonResult["energy"]);
        userData.Wins = int.Parse((string)jsonResult["wins"]);
        userData.Losses = int.Parse((string)jsonResult["losses"]);
        userData.Draws = int.Parse((string)jsonResult["draws"]);
        userData.Popularity = int.Parse((string)jsonResult["popularity"]);
        userData.Powershots = int.Parse((string)jsonResult["powershots"]);

        // The server keys total_four, total_six, total_wc and total_runs map onto T4, T6, Wickets
        // and Runs.
        userData.T4 = int.Parse((string)jsonResult["total_four"]);
        userData.T6 = int.Parse((string)jsonResult["total_six"]);
        userData.Wickets = int.Parse((string)jsonResult["total_wc"]);
        userData.Hundreads = int.Parse((string)jsonResult["hundreds"]);
        userData.Fifties = int.Parse((string)jsonResult["fifties"]);
        userData.Runs = int.Parse((string)jsonResult["total_runs"]);

        LORROTEC.CLog.Add(m_type + " Updated coins are : " + userData.Coins);


        m_GameFSMListener.GetProfileDataCallBack();
    }




}
