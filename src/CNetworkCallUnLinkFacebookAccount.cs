/*
 * Unlinks a Facebook id from the current account through the Registration service's UnLink action
 * and applies the display name the server returns. IsInternetAvailableCallBack sends m_facebookID
 * with NetworkManager.UserID when online and shows the error popup otherwise. ParseCallback writes
 * the returned name into both the saved profile file and the in-memory user data, then calls
 * FacebookUnlinkCallback.
 */
using UnityEngine;
using LitJson;
using System.Text;

public class CNetworkCallUnLinkFacebookAccount : CNetworkHandler
{

	public CNetworkCallUnLinkFacebookAccount ()
	{
	}


	protected override void OnStart ()
	{
		base.OnStart ();
		if (m_GameFSMListener == null) {
			m_GameFSMListener = CGameFSM.GameFSM;
		}
		IsInternetAvailable (string.Empty);
	}


	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		base.IsInternetAvailableCallBack (a_internetAvialble);
		if (a_internetAvialble) {
			UnLinkFacebook (m_facebookID);
		} else {
			ShowErrorPopup (true, this);
		}
	}


    public void UnLinkFacebook(string fbuid)
    {
        currentState = NetworkState.FB_UNLINK;


        string serviceName = "Registration";
        string actionName = "UnLink";


        int uid = NetworkManager.UserID;



        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jsonWriter = new JsonWriter(stringBuilder);


        jsonWriter.WriteObjectStart();

        // The user id goes under the key uid1, e.g. {"uid1":7,"fb_uid":...}.
        jsonWriter.WritePropertyName("uid1");
        jsonWriter.Write(uid);

        jsonWriter.WritePropertyName("fb_uid");
        jsonWriter.Write(fbuid);

        jsonWriter.WriteObjectEnd();

        LORROTEC.CLog.Add("FacebookMapping sb: " + stringBuilder.ToString());

        LoadPostRequest(serviceName, actionName, uid, stringBuilder);
    }



    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }




    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        LORROTEC.CLog.Add("ParseUnLinkFBID :: " + (www != null ? www.text : "null"));


        if (www != null)
        {
            JSON parsedString = new JSON(www.text.ToString());

            // Without ProfileData.DAT neither copy of the name is updated, but
            // FacebookUnlinkCallback still runs.
            if (Serializer.Instance.FileExists("ProfileData.DAT"))
            {
                CUserData a_oUserData = Serializer.Instance.LoadData<CUserData>("ProfileData.DAT");
                a_oUserData.StrName = (string)parsedString["r"]["name"];


                CUserData l_userData = CGameFSM.GameFSM.GetUserData();
                l_userData.StrName = (string)parsedString["r"]["name"];



                // Only the file copy needs saving, since the object from GetUserData was changed
                // in place.
                Serializer.Instance.SaveData<CUserData>(a_oUserData, "ProfileData.DAT");
            }

            m_GameFSMListener.FacebookUnlinkCallback();
        }
    }




}
