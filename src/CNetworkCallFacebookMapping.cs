/*
 * Links the current user ID to a Facebook ID through Registration/FBMapping and handles the
 * server's reply. After the internet check passes, FacebookMapping builds a JSON body from
 * m_facebookID and m_facebookName and posts it. ParseCallback reads the field r. If r is a string
 * saying the ID is already mapped, a remap is started. If r is an object, its name goes into the
 * saved profile and the in-memory user data before the listener is notified.
 */
using UnityEngine;
using System.Text;
using LitJson;

public class CNetworkCallFacebookMapping : CNetworkHandler
{
    protected override void OnStart()
    {
        base.OnStart();

        if (m_GameFSMListener == null)
        {
            m_GameFSMListener = CGameFSM.GameFSM;
        }

        IsInternetAvailable();
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            FacebookMapping(m_facebookID, m_facebookName);

        }
        else
        {
            ShowErrorPopup(true, this);
        }
    }

    public void FacebookMapping(string fbuid, string fbname = null)
    {
        currentState = NetworkState.FB_MAPPING;

        string serviceName = "Registration";
        string actionName = "FBMapping";
        int uid = NetworkManager.UserID;

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);
        jw.WriteObjectStart();
        jw.WritePropertyName("uid");
        jw.Write(uid);
        jw.WritePropertyName("fb_uid");
        jw.Write(fbuid);
        // When fbname is null the body carries only uid and fb_uid.
        if (fbname != null)
        {
            jw.WritePropertyName("name");
            jw.Write(fbname);
        }

        jw.WriteObjectEnd();

        LORROTEC.CLog.Add("FacebookMapping sb: " + sb.ToString());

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
            LORROTEC.CLog.Add("ParseFacebookMapping :: " + www.text.ToString());

            JSON responseJson = new JSON(www.text.ToString());

            // If r is a string without the "already mapped" phrase, neither a remap nor the
            // listener is triggered.
            if (responseJson["r"].Type == JSONType.STRING)
            {
                string _sampleString = (string)responseJson["r"];
                if (_sampleString.Contains("already mapped with uid"))
                {
                    // For a message ending in "already mapped with uid 42", splitting on spaces
                    // and parsing the last word gives 42, which is passed to FacebookReMapping.
                    string[] splitString = _sampleString.Split(' ');

                    int unMapId = int.Parse(splitString[splitString.Length - 1]);
                    LORROTEC.CLog.Add("UnMapID :: " + unMapId);

                    CGameFSM.GameFSM.FacebookReMapping(unMapId);
                }
            }
            else
            {
                if (www != null)
                {
                    // The profile file is changed only if it already exists, but the listener is
                    // notified either way.
                    if (Serializer.Instance.FileExists("ProfileData.DAT"))
                    {
                        CUserData userData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
                        userData.StrName = (string)responseJson["r"]["name"];

                        CUserData pUserData = CGameFSM.GameFSM.GetUserData();
                        pUserData.StrName = userData.StrName;

                        LORROTEC.CLog.Add("ParseFacebookMapping :: Name: " + userData.StrName);

                        Serializer.Instance.SaveData<CUserData>(userData, "ProfileData.DAT");
                    }
                    m_GameFSMListener.FacebookMappingCallback();
                }
            }
        }
        catch (System.Exception e)
        {
            // Any exception in parsing, such as a last word that is not a number, still ends with
            // the listener being notified.
            LORROTEC.CLog.Warn("Exception: " + e.Message);
            m_GameFSMListener.FacebookMappingCallback();
        }
    }
}
