/*
 * Registers the device for push notifications through an Android Java plugin. On Android, Start
 * stores the plugin class and its singleton instance in static fields, then one end-of-frame later
 * calls RegisterDevice with the server address, the sender id and a receiver name. The static
 * methods do nothing off Android or before Start has set the handles.
 */
using UnityEngine;
using LORROTEC;
using System.Collections;

public class CPushNotificationManager : CSuperstarGameManager 
{
	private static AndroidJavaClass pushNotificationPlugin;
	private static AndroidJavaObject pushNotificationPluginInstance;
	public const string SERVER_URL = "http://203.0.113.10:8080/gcm-demo";
    public const string SENDER_ID = "YOUR_GCM_SENDER_ID";
	
	void Start()
    {
		base.OnStart();
		
		if(CPlatform.GetAndroidPlatform())
		{
			pushNotificationPlugin = new AndroidJavaClass("com.brivilia.hitoutheroes.PushNotificationPlugin");
			pushNotificationPluginInstance = pushNotificationPlugin.CallStatic<AndroidJavaObject>("GetInstance");
				
			StartCoroutine(WaitForResources());
		}
	}

	IEnumerator WaitForResources()
	{
		yield return new WaitForEndOfFrame();
		
		RegisterDevice();
	}

    /// <summary>
    /// Clears the token first, so it stays empty off Android or when the plugin is missing;
    /// otherwise the token is read from the plugin's static getter.
    /// </summary>
    public static void GetDeviceToken()
	{
		CGameData.DEVICE_TOKEN = string.Empty;
		if(CPlatform.GetAndroidPlatform()) 
		{
			if(pushNotificationPlugin != null)
			{
				CLog.Add("GetDeviceToken : Before : " + CGameData.DEVICE_TOKEN);
					
				CGameData.DEVICE_TOKEN = pushNotificationPlugin.CallStatic<string>("GetRegistrationId");
				
				CLog.Add("GetDeviceToken : After : " + CGameData.DEVICE_TOKEN);
			}
			else
			{
				CLog.Add("Push notification null : 3 : ");
			}
		}
	}
	
    /// <summary>
    /// Stores whatever token string it is given as the device token.
    /// </summary>
    public void GetRegistrationId(string a_str)
	{
		CGameData.DEVICE_TOKEN = a_str;
	}
	
	public static void RegisterDevice()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(pushNotificationPluginInstance != null)
			{
				pushNotificationPluginInstance.Call("RegisterDevice", SERVER_URL, SENDER_ID, "PushNotificationManager");
			}
		}
	}

    public static void UnRegisterDevice()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(pushNotificationPluginInstance != null)
			{
				pushNotificationPluginInstance.Call("UnRegisterDevice");
			}
		}
	}
}
