// Stands in for the Facebook SDK for Unity (the FB class): initialisation, sign-in, sign-out and the two Graph calls
// the game's CFBManager makes (the signed-in user, their friends). There is no social network here: sign-in reports
// cancelled unless a test or the start's setting gives an account (FB.StandInAccount). Answers arrive on a later
// frame, as the SDK's do.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Facebook
{
    /// <summary>HTTP verb of a Graph call.</summary>
    public enum HttpMethod
    {
        GET,
    }
}

public delegate void InitDelegate();

public delegate void FacebookDelegate(FBResult a_result);

/// <summary>The answer to a login or Graph call: Error set on failure, Text the JSON body.</summary>
public class FBResult
{
    public FBResult(string a_text, string a_error)
    {
        Text = a_text;
        Error = a_error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}

/// <summary>An account the sign-in stand-in accepts: its id, name, token and friends (id to name).</summary>
public class SignInAccount
{
    public string Id;
    public string Name;
    public string Token;
    public Dictionary<string, string> Friends = new Dictionary<string, string>();
}

public static class FB
{
    private static SignInRunner s_runner;

    /// <summary>Stand-in setting: the account that signs in; null means the player cancels the dialog.</summary>
    public static SignInAccount StandInAccount { get; set; }

    public static bool IsInitialized { get; private set; }

    public static bool IsLoggedIn { get; private set; }

    public static string UserId { get; private set; }

    public static string AccessToken { get; private set; }

    public static void Init(InitDelegate a_onInitComplete)
    {
        Later(() =>
        {
            IsInitialized = true;
            if (a_onInitComplete != null)
            {
                a_onInitComplete();
            }
        });
    }

    public static void Login(string a_scope, FacebookDelegate a_callback)
    {
        Later(() =>
        {
            SignInAccount l_account = StandInAccount;
            FBResult l_result;
            if (l_account == null)
            {
                l_result = new FBResult("{\"is_logged_in\":false,\"cancelled\":true}", null);
            }
            else
            {
                IsLoggedIn = true;
                UserId = l_account.Id;
                AccessToken = l_account.Token;
                l_result = new FBResult("{\"is_logged_in\":true,\"user_id\":" + Quote(l_account.Id) + ",\"access_token\":" + Quote(l_account.Token) + "}", null);
            }
            if (a_callback != null)
            {
                a_callback(l_result);
            }
        });
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        UserId = null;
        AccessToken = null;
    }

    /// <summary>Answers "/me" (id, name) and "/me/friends" ({"data":[{id, name}]}); anything else is an error.</summary>
    public static void API(string a_query, Facebook.HttpMethod a_method, FacebookDelegate a_callback)
    {
        Later(() =>
        {
            SignInAccount l_account = StandInAccount;
            string l_path = a_query.Split('?')[0];
            FBResult l_result;
            if (!IsLoggedIn || l_account == null || l_account.Id != UserId)
            {
                l_result = new FBResult(null, "not signed in");
            }
            else if (l_path == "/me")
            {
                l_result = new FBResult("{\"id\":" + Quote(l_account.Id) + ",\"name\":" + Quote(l_account.Name) + "}", null);
            }
            else if (l_path == "/me/friends")
            {
                StringBuilder l_text = new StringBuilder("{\"data\":[");
                bool l_first = true;
                foreach (KeyValuePair<string, string> l_friend in l_account.Friends)
                {
                    l_text.Append(l_first ? string.Empty : ",").Append("{\"id\":").Append(Quote(l_friend.Key)).Append(",\"name\":").Append(Quote(l_friend.Value)).Append('}');
                    l_first = false;
                }
                l_result = new FBResult(l_text.Append("]}").ToString(), null);
            }
            else
            {
                l_result = new FBResult(null, "unsupported call " + l_path);
            }
            if (a_callback != null)
            {
                a_callback(l_result);
            }
        });
    }

    private static string Quote(string a_text)
    {
        return System.Text.Json.JsonSerializer.Serialize(a_text ?? string.Empty);
    }

    /// <summary>Queues the answer for the next frame on the SDK's own scene object.</summary>
    private static void Later(System.Action a_action)
    {
        if (s_runner == null)
        {
            s_runner = new GameObject("UnityFacebookSDKPlugin").AddComponent<SignInRunner>();
        }
        s_runner.m_pending.Add(a_action);
    }
}

/// <summary>The SDK's scene object: runs queued answers in its Update.</summary>
public class SignInRunner : MonoBehaviour
{
    internal readonly List<System.Action> m_pending = new List<System.Action>();

    private void Update()
    {
        List<System.Action> l_now = new List<System.Action>(m_pending);
        m_pending.Clear();
        foreach (System.Action l_action in l_now)
        {
            l_action();
        }
    }
}
