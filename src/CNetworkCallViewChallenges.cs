/*
 * Fetches the user's challenge log from the Challenges service's ViewChallenges action and turns
 * the reply's "c" array into a list of CChallengeLogData for CGameFSM. IsInternetAvailableCallBack
 * sends the request when online. Offline, it hands SetChallengeLogList a null during a refresh and
 * shows the error popup otherwise. ParseCallback reads each array element field by field, parsing
 * numbers held as strings. A single failing field aborts the whole list and shows the error popup
 * with GameServerError set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Text;


public class CNetworkCallViewChallenges : CNetworkHandler
{
    public CNetworkCallViewChallenges()
    {
    }



    protected override void OnStart()
    {
        base.OnStart();
        IsInternetAvailable(string.Empty);
    }


    public override void IsInternetAvailableCallBack(bool a_internetAvialble)
    {
        base.IsInternetAvailableCallBack(a_internetAvialble);

        if (a_internetAvialble)
        {
            ViewChallenges(NetworkManager.UserID);
        }
        else
        {
            // A refresh reports null instead of an error popup; any other offline start shows the
            // popup.
            if (CGameFSM.GameFSM.m_isRefreshClicked)
            {
                CGameFSM.GameFSM.SetChallengeLogList(null);
            }
            else
            {
                ShowErrorPopup(true, this);
            }
        }
    }



    public void ViewChallenges(int uid)
    {

        currentState = NetworkState.VIEW_CHALLENGES_STATE;

        string serviceName = "Challenges";
        string actionName = "ViewChallenges";

        StringBuilder stringBuilder = new StringBuilder();

        JsonWriter jsonWriter = new JsonWriter(stringBuilder);

        jsonWriter.WriteObjectStart();

        // The key here is lowercase userid, e.g. {"userid":7}, unlike userId in the Player calls.
        jsonWriter.WritePropertyName("userid");
        jsonWriter.Write(uid);

        jsonWriter.WriteObjectEnd();

        LORROTEC.CLog.Add("ViewChallenge_PostData: " + stringBuilder.ToString());
        LoadPostRequest(serviceName, actionName, uid, stringBuilder);

    }
  

    public override void LoadPostRequest(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
    {
        base.LoadPostRequest(a_serviceName, a_actionName, a_uid, a_sb);
    }

    public override void ParseCallback(WWW www, CNetworkHandler a_object)
    {
        base.ParseCallback(www, a_object);

        LORROTEC.CLog.Add(a_object.currentState + "::www: " + www.text);


        JSON parsedString = new JSON(www.text.ToString());

        // The list is filled completely before it is handed over, so SetChallengeLogList never
        // receives a partly parsed set.
        List<CChallengeLogData> a_ChallengeList = new List<CChallengeLogData>();

        try
        {
            // A missing or null "c" is reported as null, the same value an offline refresh passes.
            if (parsedString["c"].Type != JSONType.NULL)
            {
                // Elements are read in index order. id, uid, oppuid, target, wickets, balls, c4,
                // c6, t4, t6, state and start are read as strings and parsed to integers; e.g.
                // "id":"315" gives iMatchId 315.
                for (int i = 0; i < parsedString["c"].Count; i++)
                {
                    CChallengeLogData a_ChallengeLogData = new CChallengeLogData();

                    // placeValue is reused as scratch text for each string-to-int field in turn.
                    string placeValue = (string)parsedString["c"][i]["id"];
                    a_ChallengeLogData.iMatchId = int.Parse(placeValue);

                    placeValue = (string)parsedString["c"][i]["uid"];
                    a_ChallengeLogData.iUid = int.Parse(placeValue);

                    placeValue = (string)parsedString["c"][i]["oppuid"];
                    a_ChallengeLogData.iOpponentId = int.Parse(placeValue);

                    a_ChallengeLogData.strFB_uid = (string)parsedString["c"][i]["fb_uid"];
                    a_ChallengeLogData.strFB_op_uid = (string)parsedString["c"][i]["fb_op_uid"];
                    a_ChallengeLogData.strName = (string)parsedString["c"][i]["name"];
                    a_ChallengeLogData.strOppName = (string)parsedString["c"][i]["oppname"];

                    placeValue = (string)parsedString["c"][i]["target"];
                    a_ChallengeLogData.iTarget = int.Parse(placeValue);

                    // Each opponent field (opptarget, oppwickets, oppballs, oppc4, oppc6, oppt4,
                    // oppt6, oppxp) accepts a string or an integer, so "45" and 45 both give 45.
                    // Any other type leaves that field as a new CChallengeLogData has it.
                    if (parsedString["c"][i]["opptarget"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["opptarget"];
                        a_ChallengeLogData.iOppTarget = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["opptarget"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.iOppTarget = (int)parsedString["c"][i]["opptarget"];
                    }

                    
                    
                    // Unlike its opponent counterpart, the user's own wickets value is read only
                    // as a string.
                    placeValue = (string)parsedString["c"][i]["wickets"];
                    a_ChallengeLogData.iWickets = int.Parse(placeValue);


                    if (parsedString["c"][i]["oppwickets"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppwickets"];
                        a_ChallengeLogData.oppwickets = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppwickets"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppwickets = (int)parsedString["c"][i]["oppwickets"];

                    }

                    placeValue = (string)parsedString["c"][i]["balls"];
                    a_ChallengeLogData.balls = int.Parse(placeValue);


                    if (parsedString["c"][i]["oppballs"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppballs"];
                        a_ChallengeLogData.oppballs = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppballs"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppballs = (int)parsedString["c"][i]["oppballs"];

                    }



                    placeValue = (string)parsedString["c"][i]["c4"];
                    a_ChallengeLogData.c4 = int.Parse(placeValue);


                    if (parsedString["c"][i]["oppc4"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppc4"];
                        a_ChallengeLogData.oppc4 = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppc4"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppc4 = (int)parsedString["c"][i]["oppc4"];

                    }

                    placeValue = (string)parsedString["c"][i]["c6"];
                    a_ChallengeLogData.c6 = int.Parse(placeValue);


                    if (parsedString["c"][i]["oppc6"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppc6"];
                        a_ChallengeLogData.oppc6 = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppc6"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppc6 = (int)parsedString["c"][i]["oppc6"];

                    }

                    placeValue = (string)parsedString["c"][i]["t4"];
                    a_ChallengeLogData.t4 = int.Parse(placeValue);
                    
                    if (parsedString["c"][i]["oppt4"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppt4"];
                        a_ChallengeLogData.oppt4 = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppt4"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppt4 = (int)parsedString["c"][i]["oppt4"];
                    }

                    placeValue = (string)parsedString["c"][i]["t6"];
                    a_ChallengeLogData.t6 = int.Parse(placeValue);


                    if (parsedString["c"][i]["oppt6"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppt6"];
                        a_ChallengeLogData.oppt6 = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppt6"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppt6 = (int)parsedString["c"][i]["oppt6"];
                    }

                    // oppxp has no matching user field and is set only when it arrives as a string
                    // or an integer.
                    if (parsedString["c"][i]["oppxp"].Type == JSONType.STRING)
                    {
                        placeValue = (string)parsedString["c"][i]["oppxp"];
                        a_ChallengeLogData.oppxp = int.Parse(placeValue);
                    }
                    else if (parsedString["c"][i]["oppxp"].Type == JSONType.INTEGER)
                    {
                        a_ChallengeLogData.oppxp = (int)parsedString["c"][i]["oppxp"];
                    }

                    // Picture, name, Facebook and challenge type fields are copied as strings
                    // without parsing.
                    a_ChallengeLogData.strUserpic = (string)parsedString["c"][i]["userpic"];
                    a_ChallengeLogData.strOppuserpic = (string)parsedString["c"][i]["oppuserpic"];

                    placeValue = (string)parsedString["c"][i]["state"];
                    a_ChallengeLogData.state = int.Parse(placeValue);

                    placeValue = (string)parsedString["c"][i]["start"];
                    a_ChallengeLogData.start = int.Parse(placeValue);

                    a_ChallengeLogData.strChallenegtype = (string)parsedString["c"][i]["challenegtype"];

                    // win, oppwin and claimtime are not read from the reply and start at 0 for
                    // every entry.
                    a_ChallengeLogData.win = 0;
                    a_ChallengeLogData.oppwin = 0;
                    a_ChallengeLogData.claimtime = 0;


                    a_ChallengeList.Add(a_ChallengeLogData);
                }
                // An empty "c" array sends nothing: neither a list nor null reaches
                // SetChallengeLogList.
                if (a_ChallengeList.Count > 0)
                {
                    CGameFSM.GameFSM.SetChallengeLogList(a_ChallengeList);
                }


            }
            else
            {
                CGameFSM.GameFSM.SetChallengeLogList(null);
            }
        }
        catch (Exception e)
        {


            LORROTEC.CLog.Add("CNwHdlr::Exception: " + e.ToString());


            // m_errorType is set to GameServerError before the popup is shown; the offline path in
            // this class shows the popup without setting it.
            CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.GameServerError;
            ShowErrorPopup(true, this);
        }
        
        

    }




}
