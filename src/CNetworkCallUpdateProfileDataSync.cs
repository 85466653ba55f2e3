/*
 * Replays queued offline profile changes to the Player service's UpdateProfileData action and pops
 * the sent entry from its queue file once the server replies. The values sent come from the
 * handler's own fields (m_coins, m_cash, m_xp, m_energy, m_actionType) rather than from
 * NetworkManager. In ParseCallback, m_actionType 1 trims AddProfileOfflineData.DAT and 2 trims
 * SubtractProfileOfflineData.DAT, each then calling the matching CGameFSM sync method. For an
 * asynchronous call, the values are first written to the profile file through NetworkManager.
 */
using System;
using UnityEngine;
using LitJson;
using System.Text;

public class CNetworkCallUpdateProfileDataSync : CNetworkHandler {


    public CNetworkCallUpdateProfileDataSync()
    {
    }


    protected override void OnStart()
    {
        base.OnStart();
        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }
        IsInternetAvailable(string.Empty);
    }


    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            UpdateProfileDataSync(NetworkManager.UserID, m_coins, m_cash, m_xp, m_energy, m_actionType); ;
        }
        else
        {
            // Offline the call unregisters itself and sends nothing; the queue files are left
            // untouched.
            NetworkManager.DeleteNetworkCall(this);

            populateStoreManagerList();
        }
    }



    /// <summary>
    /// a_actionType is not written to the body, which always says "add"; it only steers which queue
    /// ParseCallback trims.
    /// </summary>
    public void UpdateProfileDataSync(int uid, int a_coins, int a_cash, int a_xp, int a_energy , int a_actionType)
    {

        currentState = NetworkState.UPDATE_PROFILE_DATA_SYNC;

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

        LORROTEC.CLog.Add("UpdateProfileDataSync, sb: " + stringBuilder.ToString());

        LoadPostRequest(serviceName, actionName, uid, stringBuilder);

        

    }


    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        LORROTEC.CLog.Add("^^^^^^^^^^^^^^^^^^^^^^^^^^^^ ParseProfileDataSync www: " + www.text);

        // Only an asynchronous call also applies the sent values to the local profile file through
        // NetworkManager.UpdateProfileDataFile.
        if (m_isAsyncCall)
        {
            NetworkManager.UpdateProfileDataFile(m_coins, m_cash, m_xp, m_energy);
        }


        // The reply body is not inspected here, so any response trims the queue. An action type
        // other than 1 or 2 trims nothing and makes no sync callback.
        switch (m_actionType)
        {
            case 1:
                ParseAddProfileData(www);
                break;
            case 2:
                ParseSubtractProfileData(www);
                break;
        }




    }





    private void ParseAddProfileData(WWW a_www)
    {
        try
        {
            if (Serializer.Instance.FileExists("AddProfileOfflineData.DAT"))
            {
                COfflineProfileDataList l_OfflineProfileData = Serializer.Instance.LoadData<COfflineProfileDataList>("AddProfileOfflineData.DAT");

                // Entry 0 is taken to be the one just sent; e.g. a queue of 2 drops to 1 and is
                // saved. At 0 the file is deleted before OfflineProfileData_AddSync runs.
                l_OfflineProfileData.OfflineProfileDataList.RemoveAt(0);

                l_OfflineProfileData.OfflineProfileDataCount = l_OfflineProfileData.OfflineProfileDataList.Count;

                Serializer.Instance.SaveData<COfflineProfileDataList>(l_OfflineProfileData, "AddProfileOfflineData.DAT");

                if (l_OfflineProfileData.OfflineProfileDataCount <= 0)
                {
                    Serializer.Instance.DeleteFile("AddProfileOfflineData.DAT");
                }

                CGameFSM.GameFSM.OfflineProfileData_AddSync();
            }
        }
        catch (Exception e)
        {
            // Load or save errors are only logged, and OfflineProfileData_AddSync is not called.
            LORROTEC.CLog.Warn("Error: Invalid response :: " + e.ToString());
        }

    }



    private void ParseSubtractProfileData(WWW a_www)
    {
        try
        {
            if (Serializer.Instance.FileExists("SubtractProfileOfflineData.DAT"))
            {
                COfflineProfileDataList l_OfflineProfileData = Serializer.Instance.LoadData<COfflineProfileDataList>("SubtractProfileOfflineData.DAT");

                // Same trimming as ParseAddProfileData but on the subtract queue, ending with
                // OfflineProfileData_SubtractSync.
                l_OfflineProfileData.OfflineProfileDataList.RemoveAt(0);

                l_OfflineProfileData.OfflineProfileDataCount = l_OfflineProfileData.OfflineProfileDataList.Count;

                Serializer.Instance.SaveData<COfflineProfileDataList>(l_OfflineProfileData, "SubtractProfileOfflineData.DAT");

                if (l_OfflineProfileData.OfflineProfileDataCount <= 0)
                {
                    Serializer.Instance.DeleteFile("SubtractProfileOfflineData.DAT");
                }

                CGameFSM.GameFSM.OfflineProfileData_SubtractSync();
            }
        }
        catch (Exception e)
        {
            LORROTEC.CLog.Warn("Error: Invalid response :: " + e.ToString());
        }

    }
}
