/*
 * Decides whether the player gets a daily bonus and tracks the bonus day in
 * CGameData.s_DailyBonusDay. After the connection check, both outcomes remove the call and run
 * OfflineDailyBonusFlow. That flow compares the time saved in DailyBonusData.DAT with the current
 * UTC time, then advances, keeps or resets the day and reports through the state machine listener.
 * GetDailyBonus and ParseCallback form a server path: they post the user id, read days, items and
 * claim from the reply, set the day, and tell the listener whether a bonus is due.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;
using LORROTEC;
using System;


public class CNetworkCallGetDailyBonus : CNetworkHandler 
{
	
	/// <summary>
	/// Filled lazily by SetDailyBonusManager.
	/// </summary>
	private CDailyBonusManager DailyBonusManager;
	protected override void OnStart ()
	{
		base.OnStart ();
		IsInternetAvailable (string.Empty);
	}

	public override void IsInternetAvailableCallBack (bool a_internetAvialble)
	{
		
		base.IsInternetAvailableCallBack (a_internetAvialble);
		
		// Both branches do the same thing, so the result comes from the saved file whether or not
		// a connection exists.
		if (a_internetAvialble == true) 
		{
			NetworkManager.DeleteNetworkCall (this);
			OfflineDailyBonusFlow(); // Default Daily Bonus Flow
		} 
		else 
		{
			NetworkManager.DeleteNetworkCall (this);
			OfflineDailyBonusFlow();
		}
		
	}

	// OnlineDailyBonusFlow
	private void OnlineDailyBonusFlow()
	{
		// if internet available , Get daily bonus
		GetDailyBonus(NetworkManager.UserID);
	}

	private void OfflineDailyBonusFlow()
	{
		SetDailyBonusManager();

		string l_dailyBonus = string.Empty;
		// With no save file, the Unix epoch is taken as the last bonus time and the day starts at
		// 1.
		if(Serializer.Instance.FileExists("DailyBonusData.DAT"))
		{
			CDailyBonus l_dailtBonus = Serializer.Instance.LoadData<CDailyBonus>("DailyBonusData.DAT");
			l_dailyBonus 	= CGameFSM.GameFSM.DateTimeToUnixTimestamp(l_dailtBonus.DailyBonusDateTime).ToString();
			CGameData.s_DailyBonusDay 					= l_dailtBonus.BonusDay;
			
			CLog.Add("Exists : "+ l_dailtBonus.DailyBonusDateTime.ToString());
		}
		else
		{
			l_dailyBonus = CGameFSM.GameFSM.DateTimeToUnixTimestamp(new DateTime(1970, 1, 1).ToLocalTime()).ToString();
			CGameData.s_DailyBonusDay = 1;
			CLog.Add("Does not Exist : "+ l_dailyBonus);					
		}

		// Both timestamps are turned into strings and parsed back as doubles before they are
		// subtracted.
		double l_Task1Date = double.Parse(l_dailyBonus);
		string l_GameDate = CGameFSM.GameFSM.DateTimeToUnixTimestamp(DateTime.UtcNow).ToString();	

		double l_GameDate1 = double.Parse(l_GameDate);

		// The gap is in seconds and is rounded before dividing by 3600, so a 30-hour gap of 108000
		// seconds gives 30.
		double l_hours = Math.Round(l_GameDate1 - l_Task1Date) / 3600;
		
		CLog.Add(">>>>> OfflineDailyBonusFlow timediff : "+l_hours);
		CLog.Add("000. CGameData.s_DailyBonusDay : " + CGameData.s_DailyBonusDay);
		// A gap of more than 24 and at most 48 hours moves to the next day. Going past day 5
		// resets the file and the day to 1; for example, day 5 becomes 6 and then 1.
		if (l_hours > 24 && l_hours <= 48) {
			
			CGameData.s_DailyBonusDay ++;
			CLog.Add("3. CGameData.s_DailyBonusDay : " + CGameData.s_DailyBonusDay);
			if(CGameData.s_DailyBonusDay >= 6)
			{
				
				ResetDailyBonusDataFile();
				CGameData.s_DailyBonusDay = 1;						
				CLog.Add("4. CGameData.s_DailyBonusDay : " + CGameData.s_DailyBonusDay);
			}
			GetOfflineDailyBonus();	
			
		}
		else if(l_hours <= 24)
		{
			// A gap of 24 hours or less, including a negative one, means no bonus yet, and the
			// listener gets false.
			CLog.Add("5. CGameData.s_DailyBonusDay : " + CGameData.s_DailyBonusDay);
			if(m_GameFSMListener == null)
			{
				m_GameFSMListener = CGameFSM.GameFSM;	
			}
			m_GameFSMListener.GetDailyBonusCallBack(false);
		}
		// In the Offline flow if time difference is more than 48 hours
		else 
		{// Daily Bonus Reward 
			// A gap over 48 hours restarts the streak at day 1 but still grants a bonus.
			ResetDailyBonusDataFile();
			CGameData.s_DailyBonusDay  =1;
			CLog.Add("6. CGameData.s_DailyBonusDay : " + CGameData.s_DailyBonusDay);
			GetOfflineDailyBonus();	

		}

		

	}
	
	/// <summary>
	/// Does nothing when no save file exists. Otherwise it clears the day counts and sprites,
	/// stamps the current UTC time and sets BonusDay to 0.
	/// </summary>
	private void ResetDailyBonusDataFile()
	{
		if(Serializer.Instance.FileExists("DailyBonusData.DAT"))
		{
			CDailyBonus l_DailyBonus = Serializer.Instance.LoadData<CDailyBonus>("DailyBonusData.DAT");
			l_DailyBonus.Day1Count 			= 0;
			l_DailyBonus.Day2Count 			= 0;
			l_DailyBonus.Day3Count 			= 0;
			l_DailyBonus.Day4Count 			= 0;
			l_DailyBonus.Day5Count 			= 0;
			l_DailyBonus.Day1Sprite 			= string.Empty;
			l_DailyBonus.Day2Sprite 			= string.Empty;
			l_DailyBonus.Day3Sprite 			= string.Empty;
			l_DailyBonus.Day4Sprite 			= string.Empty;
			l_DailyBonus.Day5Sprite 			= string.Empty;
			l_DailyBonus.DailyBonusDateTime		= DateTime.UtcNow;
			l_DailyBonus.BonusDay				= 0;
			Serializer.Instance.SaveData<CDailyBonus>((CDailyBonus) l_DailyBonus, "DailyBonusData.DAT");
		}
	}
	
	/// <summary>
	/// Sets the listener lazily, because the offline path can reach this without GetDailyBonus
	/// having run.
	/// </summary>
	private void GetOfflineDailyBonus()
	{
		if(m_GameFSMListener == null)
		{
			m_GameFSMListener = CGameFSM.GameFSM;	
		}
		m_GameFSMListener.GetOfflineDailyBonusCallback();
	}
	
	
	
	//  Sets Daily bonus Manager
	private void SetDailyBonusManager()
	{
		if(DailyBonusManager == null)
		{
			DailyBonusManager = CGameManager.GetInstance<CDailyBonusManager>();
			
		}
	}
	public void GetDailyBonus (int uid)
	{
		if(m_GameFSMListener == null)
		{
			m_GameFSMListener = CGameFSM.GameFSM;	
		}
		
		// The body sent is {"userId":<uid>}, posted through the base LoadPostRequest.
		currentState = CNetworkHandler.NetworkState.GET_DAILY_BONUS;

		string l_serviceName = "Player";
		string l_actionName = "GetDailyBonus";

		StringBuilder l_sb = new StringBuilder ();
		JsonWriter l_writer = new JsonWriter (l_sb);
		l_writer.WriteObjectStart ();
		l_writer.WritePropertyName ("userId");
		l_writer.Write (uid);
		l_writer.WriteObjectEnd ();

		LoadPostRequest (l_serviceName, l_actionName, uid, l_sb);
	}
	
	public override void LoadPostRequest (string a_serviceName, string a_actionName, int a_uid, StringBuilder a_sb)
	{
		base.LoadPostRequest (a_serviceName, a_actionName, a_uid, a_sb);
	}
	
	public override void ParseCallback (WWW www, CNetworkHandler a_object)
	{
		base.ParseCallback (www, a_object);

		
		CLog.Add ("-------------------------------------- ParseGetDailyBonusData www: " + www.text.ToString ());

		// The reply is expected to hold response.items, response.days and response.claim.
		JSON l_jsonObject = new JSON(www.text.ToString());

		List<int> l_listOfItemIds =  new List<int>();

		if (((int)l_jsonObject["response"]["items"].Type == (int)JSONType.ARRAY)) 
		{

			for (int i = 0; i < l_jsonObject["response"]["items"].Count; i++) 
			{
				// Integer ids are taken as they are and string ids are parsed; items of other
				// types are skipped.
				if (((int)l_jsonObject["response"]["items"] [i].Type == (int)JSONType.INTEGER)) 
				{
					l_listOfItemIds.Add ((int)l_jsonObject["response"]["items"][i]);
				} 
				else if((int)l_jsonObject["response"]["items"][i].Type == (int)JSONType.STRING)
				{
					string l_temp = (string)l_jsonObject["response"]["items"][i];
					l_listOfItemIds.Add(int.Parse(l_temp));
				}
			}
		}
		// days must be an integer value.
		int l_day = (int)l_jsonObject["response"]["days"];


		SetDailyBonusVariables(l_day);
		// A claim of "no" means the bonus is still due, so the listener gets true; any other value
		// gives false.
		if (((string)l_jsonObject["response"]["claim"] == "no")) {

			CLog.Add(" >>>GetDailyBonusCallBack TRUE :"+ l_day);
			m_GameFSMListener.GetDailyBonusCallBack(true);

		} else {
			CLog.Add(" >>>GetDailyBonusCallBack FALSE :"+ l_day);
			m_GameFSMListener.GetDailyBonusCallBack(false);
		}
		
	}

	/// <summary>
	/// A day of 1 or less clears the save file before the server's day is stored.
	/// </summary>
	private void SetDailyBonusVariables(int a_day )
	{
		CLog.Add("2.>>>>>  CGameData.s_DailyBonusDay : " + CGameData.s_DailyBonusDay + "  a_day : "+a_day);
		if(a_day <= 1)
		{
			ResetDailyBonusDataFile();
		}
		CGameData.s_DailyBonusDay = a_day;
	}


}
