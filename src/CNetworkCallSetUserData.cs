/*
 * Registers a guest account with the Registration service's SetGuestUser action and hands the uid
 * from the reply to the game state machine. After the connectivity check in OnStart,
 * IsInternetAvailableCallBack sends the request when online; offline it picks one of three
 * outcomes from CGameFSM flags. ParseCallback reads "uid" from the reply and passes it to
 * SetGuestUserCallBack.
 */
using System;
using UnityEngine;
using LitJson;
using System.Text;


public class CNetworkCallSetUserData : CNetworkHandler
{


    public CNetworkCallSetUserData()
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

            LORROTEC.CLog.Add("network available...");

            SetGuestUser();

        }
        else
        {

            LORROTEC.CLog.Add("no internet connection...");

            // The order of checks matters offline. A refresh reports uid 0 to
            // SetGuestUserCallBack. A get-cash call shows the error popup and keeps the call
            // registered. Any other case unregisters the call and calls populateStoreManagerList.
            if (CGameFSM.GameFSM.m_isRefreshClicked)
            {
                NetworkManager.DeleteNetworkCall(this);
                m_GameFSMListener.SetGuestUserCallBack(0);
            }
            else if (CGameFSM.GameFSM.m_isGetCashCall)
            {
                ShowErrorPopup(true, this);
            }
            else
            {
                NetworkManager.DeleteNetworkCall(this);

                populateStoreManagerList();
            }
        }
    }


    public void SetGuestUser()
    {
        currentState = NetworkState.SET_GUEST_LOGIN_STATE;

        string serviceName = "Registration";
        string actionName = "SetGuestUser";

        // There is no user yet, so 0 goes out both as the body's uid and as the uid argument of
        // LoadPostRequest.
        int attempt = 0;


        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jsonWriter = new JsonWriter(stringBuilder);

        jsonWriter.WriteObjectStart();

        jsonWriter.WritePropertyName("uid");
        jsonWriter.Write(attempt);

        jsonWriter.WritePropertyName("platform");
        jsonWriter.Write(PLATFORM);

        jsonWriter.WritePropertyName("device_token");
        LORROTEC.CLog.Add("Push notification : 4 : " + CGameData.DEVICE_TOKEN);
        jsonWriter.Write(CGameData.DEVICE_TOKEN);

        jsonWriter.WritePropertyName("deviceid");
        // deviceid is sent empty; the unityid field carries SystemInfo.deviceUniqueIdentifier.
        jsonWriter.Write(string.Empty);

        jsonWriter.WritePropertyName("unityid");
        jsonWriter.Write(SystemInfo.deviceUniqueIdentifier);
        LORROTEC.CLog.Add(">>>>>>>>>>>>>>>>>>>>> unityid  : " + SystemInfo.deviceUniqueIdentifier);

        jsonWriter.WriteObjectEnd();

        LoadPostRequest(serviceName, actionName, attempt, stringBuilder);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www,CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);
        JSON jsonResult = new JSON(www.text.ToString());

        int uid = 0;		


        // The uid may arrive as a JSON string or an integer; "42" and 42 both give 42. Any other
        // type leaves 0, which SetGuestUserCallBack receives just as in the offline refresh case.
        if (jsonResult["uid"].Type == JSONType.STRING)
        {
            string strUid = (string)jsonResult["uid"];
            uid = int.Parse(strUid);
        }
        else if (jsonResult["uid"].Type == JSONType.INTEGER)
        {
            uid = (int)jsonResult["uid"];
        }



        m_GameFSMListener.SetGuestUserCallBack(uid);
    }









}
