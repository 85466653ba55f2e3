/*
 * Loads an opponent's name and XP for the id in m_opponentID and passes them to the listener as
 * COpponentData. OnStart triggers a connectivity check. When online, GetOpponentPlayer posts
 * {"uid": id} to the Player service's GetGuestUser action; when offline, an error popup is shown
 * and no callback is made.
 */
using UnityEngine;
using System.Text;

public class CNetworkCallGetOpponentPlayer : CNetworkHandler
{
    public CNetworkCallGetOpponentPlayer()
    {
    }

    protected override void OnStart()
    {
        base.OnStart();

        LORROTEC.CLog.Warn("m heree.eeeeeee......eeeeeeeeeeeeeeeee   " + m_opponentID);

        IsInternetAvailable(string.Empty);
    }

    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            GetOpponentPlayer(m_opponentID);
        }
        else
        {
            LORROTEC.CLog.Warn("No internet Connection!  Go to main menu in SinglePlayer Mode");
            // The popup is the only signal on this path; the listener is not called.
            ShowErrorPopup(true, this);
        }
    }


    //------------------------------------------------------------------------------------------
    // Opponent Data Service call Methods
    //------------------------------------------------------------------------------------------
    public void GetOpponentPlayer(int oppid)
    {
        currentState = NetworkState.GET_OPPONENT_PLAYER_DATA;

        string serviceName = "Player";
        string actionName = "GetGuestUser";

        StringBuilder sb = new StringBuilder();
        LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
        writer.WriteObjectStart();

        writer.WritePropertyName("uid");
        // Written as a JSON number, so opponent 42 gives {"uid":42}.
        writer.Write(oppid);	//input

        writer.WriteObjectEnd();

        LORROTEC.CLog.Add("GetOppoentPlayer :: sb: " + sb.ToString());

        LoadPostRequest(serviceName, actionName, oppid, sb);
    }

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    /// <summary>
    /// xp is read as a string and parsed. The id comes from m_opponentID, not from the reply.
    /// </summary>
    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);
        {
            LORROTEC.CLog.Add("OpponentPlayerCallBack: " + www.text.ToString());

            JSON j = new JSON(www.text.ToString());
            COpponentData data = new COpponentData();

            data.iID = m_opponentID;
            data.strName = (string)(j["name"]);


            string valueStr = ((string)(j["xp"]));
            data.iXP = int.Parse(valueStr);

            // Without a listener, only a warning is logged and the parsed data is dropped.
            if (m_GameFSMListener != null)
            {
                m_GameFSMListener.GetWorldPlayerCallBack(data);

            }
            else
            {
                LORROTEC.CLog.Warn("m_GameFSMListener is null");
            }
        }
    }
}
