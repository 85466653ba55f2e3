/*
 * Performs one POST request to the server as a Unity component and routes the reply, retries and
 * errors. GetWWWObject copies the request parameters into a CNetworkCallObjectData, and
 * LoadRequest turns them into a WWWForm. WaitForPostRequest then polls the request once per frame.
 * A successful reply goes to m_networkHandlerRef.ParseCallback. Errors and timeouts either ask
 * CGameFSM.GameFSM for a silent retry or, past the retry limit, set its error type and show the
 * error popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LORROTEC;

public class CNetworkCallObject : MonoBehaviour, IBinarySerializable {
    
    /// <summary>
    /// Measured in seconds against Time.time, so the limit follows scaled game time.
    /// </summary>
    private const float timeout = 15f;
    private const int m_iRetryRequestLimit = 3;
    /// <summary>
    /// Start sets this to the limit plus one (4), so the first failure on a fresh instance raises
    /// it to 5 and goes straight to the popup. After that it is reset to 0: failures 1 to 3 retry
    /// silently and the 4th shows the popup again.
    /// </summary>
    private int m_iRetryRequestCount;

    public CNetworkCallObjectData m_networkCallObjectData = null;
    public string url = null;

    public string m_serviceName = null;
    public string m_actionName = null;
    public int m_uid;
    public StringBuilder m_sb;

    public WWW m_www = null;
    public CNetworkHandler m_networkHandlerRef = null;
    public CNetworkCallObject m_object = null;
    public CNetworkHandler m_networkHandlerObject = null;
    private bool m_cancelRequest = false;

    public CNetworkHandler.NetworkState currentState;

    /// <summary>
    /// Sent as the platform form field; Start sets 4 on Android and 2 on OSXPlayer and
    /// IPhonePlayer, and any other platform keeps the initial 4.
    /// </summary>
    private int PLATFORM = 4;

    public bool CancelRequest {
        get {
            return m_cancelRequest;
        }
        set {
            m_cancelRequest = value;
        }
    }
    #region Binary_Serialization
    public void Serialize(BinarySerializer a_serializer)
    {
    }

    public void Deserialize(BinarySerializer a_deserializer)
    {
    }
    #endregion


    void Awake()
    {

    }

    void Start()
    {
        switch (Application.platform) {
        case RuntimePlatform.Android:
            PLATFORM = 4;
            break;
        case RuntimePlatform.OSXPlayer:
            PLATFORM = 2;
            break;
        case RuntimePlatform.IPhonePlayer:
            PLATFORM = 2;
            break;
        }
        CancelRequest = false;
        m_iRetryRequestCount = m_iRetryRequestLimit + 1;
    }

    private void LoadRequest()
    {
        WWWForm form = new WWWForm();
        form.AddField("class", m_networkCallObjectData.m_serviceName);
        form.AddField("method", m_networkCallObjectData.m_actionName);
        form.AddField("uid", m_networkCallObjectData.m_uid);
        form.AddField("platform", PLATFORM);
        // postdata is added only when a body exists; class, method, uid and platform are always
        // sent.
        if (m_networkCallObjectData.m_sb != null) {
            form.AddField("postdata", m_networkCallObjectData.m_sb.ToString());
            CLog.Add(currentState.ToString() + ":: PLATFORM: " + PLATFORM + ", " + m_networkCallObjectData.m_sb.ToString());
        }

        m_www = new WWW(m_networkCallObjectData.url, form);
        StartCoroutine(WaitForPostRequest(m_www));
    }

    public void GetWWWObject(string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb, CNetworkHandler a_object)
    {
        m_networkCallObjectData = new CNetworkCallObjectData();
        m_networkCallObjectData.m_serviceName = a_serviceName;
        m_networkCallObjectData.m_actionName = a_actionName;
        m_networkCallObjectData.m_uid = a_uid;
        m_networkCallObjectData.m_sb = a_sb;
        // The target is this component's url field, which must be set before this call.
        m_networkCallObjectData.url = url;
        m_networkHandlerObject = a_object;
        // Without a handler object the request is never sent and no error popup is shown.
        if (m_networkHandlerObject == null) {
            CLog.Warn("GetWWWObject :: m_networkHandlerObject is null");
            return;
        }
        LoadRequest();
    }

    public IEnumerator WaitForPostRequest(WWW a_www)
    {
        float startTime = Time.time;
        while (true) {

            // Cancellation is checked each frame before completion, so a cancelled request is
            // disposed without calling ParseCallback even if its reply has already arrived.
            if (CancelRequest) {
                m_www.Dispose();
                m_www = null;
                StopCoroutine("WaitForPostRequest");
                yield break;
            }

            if (a_www.isDone) {
                if (a_www.error == null) {
                    // The reply is parsed by m_networkHandlerRef, and m_networkHandlerObject is
                    // only passed along; both must be set for a reply to be handled.
                    m_networkHandlerRef.ParseCallback(a_www, m_networkHandlerObject);
                   
                    m_www.Dispose();                    
                    m_www = null;
                    StopCoroutine("WaitForPostRequest");
                } else {
                    m_iRetryRequestCount++;
                    if (m_iRetryRequestCount > m_iRetryRequestLimit) {
                        m_iRetryRequestCount = 0;
                        // A substring match on the error text selects InternalServerError500;
                        // every other error counts as NetworkError.
                        if (a_www.error.Contains("500 Internal Server Error")) {
                            CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.InternalServerError500;
                        } else {
                            CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.NetworkError;
                        }
                        CGameFSM.GameFSM.ShowErrorPopup(true, m_networkHandlerObject);
                        m_www.Dispose();
                        m_www = null;
                        StopCoroutine("WaitForPostRequest");
                    } else {
                        CLog.Warn("*****************************************    ErrorPopup retry silent");
                        m_www.Dispose();
                        m_www = null;
                        StopCoroutine("WaitForPostRequest");
                        CGameFSM.GameFSM.ErrorPopupRetry(m_networkHandlerObject);
                    }
                }
                yield break;
            }
            if (Time.time - startTime > timeout) {
                // With no m_object, a timeout ends the coroutine without a retry, a popup or
                // disposing the request.
                if (m_object == null) {
                    CLog.Warn("WaitForPostRequest :: Time Out :: object is null");
                    yield break;
                }
                CLog.Warn("WaitForPostRequest :: Time Out :: " + m_object.currentState);
                m_iRetryRequestCount++;
                if (m_iRetryRequestCount > m_iRetryRequestLimit) {
                    m_iRetryRequestCount = 0;
                    CGameFSM.GameFSM.m_errorType = CGameFSM.EErrorType.NetworkError;
                    CGameFSM.GameFSM.ShowErrorPopup(true, m_networkHandlerObject);
                    m_www.Dispose();
                    m_www = null;
                    StopCoroutine("WaitForPostRequest");
                } else {
                    CLog.Warn("*****************************************    ErrorPopup retry silent :: " + m_iRetryRequestCount);
                    m_www.Dispose();
                    m_www = null;
                    StopCoroutine("WaitForPostRequest");
                    CGameFSM.GameFSM.ErrorPopupRetry(m_networkHandlerObject);
                }
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public void StopAll()
    {
  
    }

    private void OnDestroy()
    {
        // A request still in flight when the object is destroyed never reaches ParseCallback,
        // because its coroutine is stopped here.
        StopAllCoroutines();
    }
}
