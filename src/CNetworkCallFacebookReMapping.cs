/*
 * Asks the server through Registration/FbReMapping to remap a Facebook ID between two user IDs,
 * using values stored on the handler. After the internet check passes, the body is built from
 * m_uid1, m_uid2, m_facebookID, m_mapUserIndex and, if set, m_facebookName. When offline an error
 * popup is shown. On a response, if the profile file exists, r.name is copied into it and into the
 * FSM's user data, and then the listener is notified.
 */
using UnityEngine;
using System.Text;
using LitJson;

public class CNetworkCallFacebookReMapping : CNetworkHandler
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
            FacebookReMapping(m_uid1, m_uid2, m_facebookID, m_mapUserIndex, m_facebookName);
        }
        else
        {
            ShowErrorPopup(true, this);
        }
    }
    public void FacebookReMapping(int uid1, int uid2, string fbuid, int index, string fbname = null)
    {
        currentState = NetworkState.FB_RE_MAPPING;

        string serviceName = "Registration";
        string actionName = "FbReMapping";

        StringBuilder sb = new StringBuilder();
        JsonWriter jw = new JsonWriter(sb);
        jw.WriteObjectStart();
        jw.WritePropertyName("uid1");
        jw.Write(uid1);
        jw.WritePropertyName("uid2");
        jw.Write(uid2);
        jw.WritePropertyName("fb_uid");
        jw.Write(fbuid);
        jw.WritePropertyName("index");
        jw.Write(index);
        // The name field is added only when fbname is not null.
        if (fbname != null)
        {
            jw.WritePropertyName("name");
            jw.Write(fbname);
        }
        jw.WriteObjectEnd();

        LORROTEC.CLog.Add("FacebookReMapping sb: " + sb.ToString());

        // The request is sent under NetworkManager.UserID, not under either uid written in the
        // body.
        LoadPostRequest(serviceName, actionName, NetworkManager.UserID, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        // The listener is notified only when www is not null.
        if (www != null)
        {
            LORROTEC.CLog.Add("ParseFacebookReMapping :: " + www.text.ToString());

            JSON responseJson = new JSON(www.text.ToString());

            if (Serializer.Instance.FileExists("ProfileData.DAT"))
            {
                CUserData userData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
                userData.StrName = (string)responseJson["r"]["name"];
                
                CUserData pUserData = CGameFSM.GameFSM.GetUserData();
                pUserData.StrName = userData.StrName;
                
                LORROTEC.CLog.Add("ParseFacebookReMapping :: Name: " + userData.StrName);

                Serializer.Instance.SaveData<CUserData>(userData, "ProfileData.DAT");
            }

            m_GameFSMListener.FacebookReMappingCallback();
        }
    }
}
