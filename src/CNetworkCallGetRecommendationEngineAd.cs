/*
 * Requests a promotional ad from a remote promotion service and delivers the ad image as a texture
 * to the game state machine, or null when a step fails. After a connectivity check, RequestForAd
 * sends a GET with fixed query values, and a coroutine polls it once per frame. The reply is a
 * '~'-separated record: its fifth field is stored as the redirect URL, and its third field is
 * downloaded as the image by a second polling coroutine. Each ending path shown removes this call
 * from NetworkManager and reports to GetRecommendationEngineAdCallback once.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CNetworkCallGetRecommendationEngineAd : CNetworkHandler
{
    public CNetworkCallGetRecommendationEngineAd()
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
            RequestForAd();
        }
        else
        {
            LORROTEC.CLog.Warn("No internet Connection!  Skip Recommendation engine");
            //Inform GameFSM that call back is finished with NULL value;
            NetworkManager.DeleteNetworkCall(this);
            CGameFSM.GameFSM.GetRecommendationEngineAdCallback(null);
        }
    }


    public void RequestForAd()
    {
        string appname = "com.brivilia.androidtest";
        string appversion = "1.0";
        string p = "iPhone";
        string platformVersion = "2";
        string w = "960";
        string h = "640";
        string eid = string.Empty;
        string model = "1";
        string lastad = "0";


        // The fixed values are joined into one query string. With eid empty, it contains
        // "eid=&model=1".
        string queryString = "appname=" + appname + "&appversion=" + appversion + "&p=" + p + "&platfoemversion=" + platformVersion + "&w=" + w + "&h=" + h + "&eid=" + eid + "&model=" + model + "&lastad=" + lastad;

        string url = "http://games.talvovex.in/igpromo/getpromo/getPromotion.php?" + queryString;


        WWW unityWWW = new WWW(url);
        // Not awaited here; the reply is handled in WaitForRequest on later frames.
        StartCoroutine(WaitForRequest(unityWWW));
    }

    /// <summary>
    /// Checks isDone after each frame instead of yielding the request itself. It leaves the loop
    /// after the single completion pass.
    /// </summary>
    private IEnumerator WaitForRequest(WWW a_www)
    {
        // Wait for download to complete
        while (true)
        {
            if (a_www.isDone)
            {
                LORROTEC.CLog.Add("Response: " + a_www.text.ToString());

                // check for errors
                if (a_www.error == null && a_www.text.Length > 0)
                {
                    string text = a_www.text.ToString();
                    // For example, "a~b~c~d~e" splits into five fields: "c" becomes the image URL
                    // and "e" the redirect URL. A reply with fewer than five fields is treated as
                    // no ad.
                    string[] responseDataArray = text.Split('~');

                    if (responseDataArray.Length > 4 && responseDataArray[4] != null)
                    {
                        // Stored before the image download starts, so it stays set even if that
                        // download later fails.
                        CGameFSM.GameFSM.m_recommendationEngineAdRedirectURL = responseDataArray[4];
                        GetAdImage(responseDataArray[2]);
                    }
                    else
                    {
                        //Inform GameFSM that call back is finished with NULL value;
                        NetworkManager.DeleteNetworkCall(this);
                        CGameFSM.GameFSM.GetRecommendationEngineAdCallback(null);
                    }
                }
                else
                {
                    LORROTEC.CLog.Warn("Error: " + a_www.error);

                    //Inform GameFSM that call back is finished with NULL value;
                    NetworkManager.DeleteNetworkCall(this);
                    CGameFSM.GameFSM.GetRecommendationEngineAdCallback(null);
                }

                // Disposed on every branch, after all reads of its text.
                a_www.Dispose();
                a_www = null;

                LORROTEC.CLog.Add("Unload Called Here");

                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }



    private void GetAdImage(string a_url)
    {
        WWW unityWWW = new WWW(a_url);
        StartCoroutine(WaitForAdImageResponse(unityWWW));
    }

    private IEnumerator WaitForAdImageResponse(WWW a_www)
    {
        // Wait for download to complete
        while (true)
        {
            if (a_www.isDone)
            {
                // Removes the call before reporting, on both the success branch and the error
                // branch.
                NetworkManager.DeleteNetworkCall(this);
                // check for errors
                if (a_www.error == null)
                {
                    if (m_GameFSMListener == null)
                    {
                        m_GameFSMListener = CGameFSM.GameFSM;
                    }
                    // The texture is read here, before the Dispose below releases the request.
                    m_GameFSMListener.GetRecommendationEngineAdCallback(a_www.texture);
                }
                else
                {
                    LORROTEC.CLog.Warn("Error: " + a_www.error);
                    //Inform GameFSM that call back is finished with NULL value;
                    CGameFSM.GameFSM.GetRecommendationEngineAdCallback(null);
                }

                a_www.Dispose();
                a_www = null;

                break;
            }
            else
            {
                yield return new WaitForEndOfFrame();
            }
        }
    }

}
