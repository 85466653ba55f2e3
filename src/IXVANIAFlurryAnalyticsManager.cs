/*
 * Bridges game analytics to two Android Java plugins, a DMO one and a Flurry one. On Android,
 * OnStart stores both plugins' singleton instances in static fields. One end-of-frame later it
 * passes the DMO keys and opens the Flurry session with the app id, user id and version name.
 * Static methods then forward plain, timed or parameterised events to either plugin, and each does
 * nothing off Android or while its handle is null. Two instance methods receive the DPI id and the
 * system language as strings and store them in CGameData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class IXVANIAFlurryAnalyticsManager : CSuperstarGameManager
{
	//####################################################################################################
    // Analytics
    private static AndroidJavaClass dmoPlugin;
    public static AndroidJavaObject dmoPluginInstance;
	public const string DMO_ANALYTICS_APP_KEY = "YOUR_DMO_ANALYTICS_APP_KEY";
	public const string DMO_ANALYTICS_SECRET_KEY = "YOUR_DMO_ANALYTICS_SECRET_KEY";
	
	// Flurry
	private static AndroidJavaClass flurryPlugin;
	private static AndroidJavaObject flurryPluginInstance;
	public const string FLURRY_APPID = "YOUR_FLURRY_APP_ID";
	
	protected override void OnStart()
	{
		base.OnStart();
		if(CPlatform.GetAndroidPlatform())
		{
			dmoPlugin = new AndroidJavaClass("com.brivilia.hitoutheroes.DMOAnalyticsPlugin");
			dmoPluginInstance = dmoPlugin.CallStatic<AndroidJavaObject>("GetInstance");
				
			flurryPlugin = new AndroidJavaClass("com.brivilia.hitoutheroes.Plugin");
			flurryPluginInstance = flurryPlugin.CallStatic<AndroidJavaObject>("GetInstance");
			StartCoroutine(WaitForResources());
		}
	}

	/// <summary>
	/// Waits until the end of the frame before making the plugin calls.
	/// </summary>
	IEnumerator WaitForResources()
	{
		yield return new WaitForEndOfFrame();
		
		DMOStart();
		//Start flurry
		StartFlurry();		
	}
	
	/// <summary>
	/// User id 0 is treated as no user, so setUserId is skipped. The session start also passes a
	/// receiver name to the plugin.
	/// </summary>
	public static void StartFlurry()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(flurryPluginInstance != null)
			{
				flurryPluginInstance.Call("onStart", FLURRY_APPID, "DMOFlurryAnalyticsManager");
				if (CGameFSM.GameFSM.UserID != 0) 
				{
					flurryPluginInstance.Call("setUserId", CGameFSM.GameFSM.UserID.ToString());
				}
				flurryPluginInstance.Call("SetVersionName", CGameFSM.GameFSM.m_VersionName);
			}
		}
	}
	
	private void DMOStart()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(dmoPluginInstance != null)
			{
				dmoPluginInstance.Call("SetDMOAnalyticsKeys", DMO_ANALYTICS_APP_KEY, DMO_ANALYTICS_SECRET_KEY);
			}
		}
	}
	
	/// <summary>
	/// Events go to Flurry by default and to DMO only when asked.
	/// </summary>
	public static void LogEvent(string a_event, Boolean a_bFlurryEvent = true, Boolean a_bDMOEvent = false)
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(a_bFlurryEvent == true && flurryPluginInstance != null)
			{
				flurryPluginInstance.Call("logEvent", a_event);
			}
			
			if(a_bDMOEvent == true && dmoPluginInstance != null)
			{
				dmoPluginInstance.Call("DMOLogEvent", a_event);
			}
		}
	}
	
	public static void LogTimedEvent(string a_event, Boolean a_Timed)
	{
		if(CPlatform.GetAndroidPlatform() && flurryPluginInstance != null)
		{
			CLog.Add("Calling LogTimedEvent..." + a_event);
			flurryPluginInstance.Call("logTimedEvent", a_event);
		}
	}
	
	public static void EndTimedEvent(string a_event)
	{
		if(CPlatform.GetAndroidPlatform() && flurryPluginInstance != null)
		{
			flurryPluginInstance.Call("endTimedEvent", a_event);
		}
	}
	
	public static void OnHomeKeyPressed()
	{
		if(CPlatform.GetAndroidPlatform() && flurryPluginInstance != null)
		{
			flurryPluginInstance.Call("OnHomeKeyPress");
		}
	}
	
	/// <summary>
	/// Copies the string pairs into a java.util.HashMap and sends that map to the chosen plugins.
	/// parameters must not be null, and an empty dictionary still sends an empty map.
	/// </summary>
	public static void SendMappedLogEvent(string a_EventName, Dictionary<string, string> parameters, Boolean a_bFlurryEvent, Boolean a_bDMOEvent)
	{
		if(!CPlatform.GetAndroidPlatform())
		{
			return;
		}
		using(AndroidJavaObject mapParams = new AndroidJavaObject("java.util.HashMap"))
		{
			// put is called through raw JNI using its Object,Object signature, and the args array
			// is reused for every pair.
			IntPtr putMethod = AndroidJNIHelper.GetMethodID(mapParams.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
			object[] args = new object[2];
			
			foreach (KeyValuePair<string, string> kvp in parameters)
			{
				// Each Java string handle is released after put; the map holds its own reference
				// to the string, so the entry stays valid.
				using(AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
				using(AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
				{
					args[0] = k;
					args[1] = v;
					AndroidJNI.CallObjectMethod(mapParams.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
				}
			}
			
			// The plugin handles are null-checked here, as in the other methods.
			if(CPlatform.GetAndroidPlatform())
			{
				if(a_bFlurryEvent == true && flurryPluginInstance != null)
				{
					flurryPluginInstance.Call("MappedEvent", a_EventName, mapParams);
				}
				
				if(a_bDMOEvent == true && dmoPluginInstance != null)
				{
					dmoPluginInstance.Call("DMOLogEventWithContext", a_EventName, mapParams);
				}
			}
		}
	}
	
	/// <summary>
	/// Logs the close-session event before ending the session, so the event is recorded within it.
	/// </summary>
	public static void StopFlurry()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(flurryPluginInstance != null)
			{
				flurryPluginInstance.Call("logEvent", CGameData.s_eFlurryEvent.CLOSE_SESSION_EVENT.ToString());
				flurryPluginInstance.Call("onEnd");
			}
		}
	}
	
	/// <summary>
	/// The logged value is whatever DEVICE_DPI_ID holds when the call returns, and GetDeviceDPIId
	/// is the method that writes it.
	/// </summary>
	public static void GetDeviceDPINumber()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(flurryPluginInstance != null)
			{
				flurryPluginInstance.Call("GenerateSystemDPI");
				CLog.Add("CGameData.DEVICE_DPI_ID : 1 : " + CGameData.DEVICE_DPI_ID);
			}
		}
	}
	
	public static void GenerateSystemLanguageId()
	{
		if(CPlatform.GetAndroidPlatform())
		{
			if(flurryPluginInstance != null)
			{
				flurryPluginInstance.Call("GenerateSystemLanguageId");
				CLog.Add("CGameData.SYSTEM_LANGUAGE : 1 : " + CGameData.SYSTEM_LANGUAGE);
			}						
		}
	}
	
	public void GetDeviceDPIId(string a_str)
	{
		CGameData.DEVICE_DPI_ID = a_str;
		CLog.Add("CGameData.DEVICE_DPI_ID : 3 : " + CGameData.DEVICE_DPI_ID);
	}
	
	public void GetSystemLanguage(string a_str)
	{
		CGameData.SYSTEM_LANGUAGE = a_str;
		CLog.Add("CGameData.SYSTEM_LANGUAGE : " + CGameData.SYSTEM_LANGUAGE);
	}
}
