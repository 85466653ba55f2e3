using UnityEngine;

using System.Collections.Generic;
using System;
using System.IO;
using System.Xml;

[System.Serializable]
public class CXPPoints
{
	public int			m_iLevelID;
	/// <summary>
	/// Cumulative XP at which this level begins; only set through the XML reader, not by either
	/// constructor.
	/// </summary>
	public int			m_iTotalXP;
    public int 			m_iLevelXP;
    public int 			m_iSetChallengeXP;
    public int 			m_iWinXP;
    public int 			m_iLoseXP;
    public int 			m_iTieXP;
	
	public int			m_iWinCoins;
	public int			m_iTieCoins;
	public int			m_iLoseCoins;
 
    public CXPPoints()
  	{
        m_iLevelXP = 0;
        m_iWinXP = 0;
        m_iLoseXP = 0;
        m_iTieXP = 0;
        m_iSetChallengeXP = 0;
		
		m_iWinCoins = 0;
		m_iTieCoins = 0;
		m_iLoseCoins = 0;
    }
 
    /// <summary>
    /// constructor of the class XPPoints
    /// with parameters
    /// </summary>
    /// <param name="a_iLevelXP"></param>
    /// <param name="a_iWinXP"></param>
    /// <param name="a_iLoseXP"></param>
    /// <param name="a_iTieXP"></param>
    /// <param name="a_iSetChallengeXP"></param>
    /// <param name="a_iWinCoins"></param>
    /// <param name="a_iTieCoins"></param>
    /// <param name="a_iLoseCoins"></param>
    public CXPPoints(int a_iLevelXP, int a_iWinXP, int a_iLoseXP, int a_iTieXP, int a_iSetChallengeXP,
		int a_iWinCoins, int a_iTieCoins, int a_iLoseCoins)
    {
        m_iLevelXP = a_iLevelXP;
        m_iWinXP = a_iWinXP;
        m_iLoseXP = a_iLoseXP;
        m_iTieXP = a_iTieXP;
        m_iSetChallengeXP = a_iSetChallengeXP;
		
		m_iWinCoins = a_iWinCoins;
		m_iTieCoins = a_iTieCoins;
		m_iLoseCoins = a_iLoseCoins;
    }

    public int LevelXP
    {
	get
	{ 
		return m_iLevelXP; 
	}
	set 
	{ 
		m_iLevelXP = value; 
	}
    }

    public int WinXP
    {
		get
		{ 
			return m_iWinXP; 
		}
		set 
		{ 
			m_iWinXP = value; 
		}
    }

    public int LoseXP
    {
	get
	{ 
		return m_iLoseXP; 
	}
	set 
	{ 
		m_iLoseXP = value; 
	}
    }

    public int TieXP
    {
		get
		{ 
			return m_iTieXP; 
		}
		set 
		{ 
			m_iTieXP = value; 
		}
    }

    public int ChallengeXP
    {
		get{ return m_iSetChallengeXP; }
		set { m_iSetChallengeXP = value; }
    }
	
    public int WinCoins
    {
		get
		{ 
			return m_iWinCoins; 
		}
		set 
		{ 
			m_iWinCoins = value; 
		}
    }
    public int LoseCoins
    {
		get
		{ 
			return m_iLoseCoins; 
		}
		set 
		{ 
			m_iLoseCoins = value; 
		}
    }

    public int TieCoins
    {
		get
		{ 
			return m_iTieCoins; 
		}
		set 
		{ 
			m_iTieCoins = value; 
		}
    }

    public void SetLevelXP(int a_iLevelXP)
    {
        m_iLevelXP = a_iLevelXP;
    }
    public void SetWinXP(int a_iWinXP)
    {
        m_iWinXP = a_iWinXP;
    }
    public void SetLoseXP(int a_iLoseXP)
    {
        m_iLoseXP = a_iLoseXP;
    }
    public void SetTieXP(int a_iTieXP)
    {
        m_iTieXP = a_iTieXP;
    }
    public void SetChallengeXP(int a_iChallengeXP)
    {
        m_iSetChallengeXP = a_iChallengeXP;
    }

    public int GetLevelXP()
    {
        return m_iLevelXP;
    }
	
	public int GetTotalXpToBeInThisLvl()
	{
		return m_iTotalXP;	
	}
    public int GetWinXP()
    {
        return m_iWinXP;
    }
    public int GetLoseXP()
    {
        return m_iLoseXP;
    }
    public int GetTieXP()
    {
        return m_iTieXP;
    }
    public int GetChallengeXP()
    {
        return m_iSetChallengeXP;
    }
	
    public int GetWinCoins()
    {
        return m_iWinCoins;
    }
    public int GetLoseCoins()
    {
        return m_iLoseCoins;
    }
    public int GetTieCoins()
    {
        return m_iTieCoins;
    }
}

[System.Serializable]
public class CExperiencePoints : IBinarySerializable
{
	
	public int m_iXP;
	
	
	 /// <summary>
     /// by setting the max level we can increase the level
     /// here the current level is 500, but we can allow to add until level 1000 or more
     /// </summary>
   
    public int 					m_iMaxLevel = 500;
    public List<CXPPoints>		m_lstOfXPObject;
	
    /// <summary>
    /// Zero-based index into m_lstOfXPObject; GetCurrentLevel adds one for display.
    /// </summary>
    private int 				m_iCurrentLevel;
    private int 				m_iPrevLevel;
    private bool 				m_bIsLevelUp;
    private int 				m_iCount;
	
	// for XMl parsing //
	
	private int					m_iLevelID;
	private int					m_iTotalXP;
	private int					m_iLevelXP;
	private int					m_iSetChallengeXP;
	private int					m_iWinXP;
	private int					m_iLoseXP;
	private int					m_iTieXP;
	
	private int					m_iWinCoins;
	private int					m_iTieCoins;
	private int					m_iLoseCoins;
 
    /// <summary>
    /// m_lstOfXPObject is not created here, so it must be assigned before Start, which writes and
    /// reads the table through it.
    /// </summary>
    public CExperiencePoints()
    {
    }

    /// <summary>
    /// this function start the process of xp fectching from xml and set the current user level  with respect to current XP
    /// </summary>
    public void Start()
    {
        m_iXP = 0;
        m_iCount++;
        // Writes the in-memory table to XPDATA.xml first, then reads that file back, so the file
        // always mirrors the list held at start.
        writeXML();
        FillXPData();
        // Level is cleared before Load so the level is derived solely from the loaded XP.
        m_iCurrentLevel = 0;
		Load();
        SetUserLevelWithCurrentXP();
        // Makes the loaded level the baseline, so loading a high XP is not reported as a level up.
        ResetLevelUp();
    }

	/// <summary>
    /// save the current xp to IO
    /// </summary>
	public void Save()
	{
		// Persists XP only; the level is not saved and is derived again on load.
		Serializer.Instance.SaveData<CExperiencePoints>(this, "XPData.DAT");
	}
	
	/// <summary>
    /// load the xp from I0 as next step
    /// </summary>
	public void Load()
	{	
		// With no save file, XP stays at the zero set by Start.
		if(Serializer.Instance.FileExists("XPData.DAT"))
		{
			CExperiencePoints  obj = Serializer.Instance.LoadData<CExperiencePoints>("XPData.DAT");
			m_iXP = obj.m_iXP;	
		}
		else
		{
		}
	}
	
    /// <summary>
    /// this function fetch the XP data from XML
    /// </summary>

    public void FillXPData()
    {
        ReadXML();
        if (m_lstOfXPObject != null)
        {
            // The max level follows the table size, so the default of 500 holds only when the list
            // is null.
            m_iMaxLevel = m_lstOfXPObject.Count;
        }
    }

    /// <summary>
    /// Set the XP for the user
    /// </summary>
    /// <param name="a_iXP"></param>
    public void SetXP(int a_iXP)
    {
        m_iXP = a_iXP;
    }

    /// <summary>
    /// Returns the XP for the Users
    /// </summary>
    /// <returns></returns>
    public int GetXP()
    {
        return m_iXP;
    }

    /// <summary>
    /// Add the current XP with the Xp been passed as parameter
    /// </summary>
    /// <param name="a_iXP">XP to be added</param>
    public void AddXP(int a_iXP)
    {
        // XP is saved before the level is recomputed, so a saved file never lags behind a granted
        // reward.
        m_iXP += a_iXP;
		Save();
		
        SetUserLevelWithCurrentXP();
        // The comparison is against the level stored at the last ResetLevelUp, so several grants
        // can add up to one level up until it is reset.
        CheckIsLevelUp();
    }
	
	/// <summary>
	/// Indexes the table by the current level with no bounds or null check, so the table must be
	/// loaded.
	/// </summary>
	public int GetXPForMatchResult(EXPCondition a_eXPCondition)
	{
		switch (a_eXPCondition)
		{
		    case EXPCondition.WINXP:
		        return m_lstOfXPObject[m_iCurrentLevel].GetWinXP();
		    case EXPCondition.LOSEXP:
		        return m_lstOfXPObject[m_iCurrentLevel].GetLoseXP();
		    case EXPCondition.TIEXP:
		        return m_lstOfXPObject[m_iCurrentLevel].GetTieXP();
		    default: return 0;
		}		
	}

    /// <summary>
    /// Depending on the parameter AddXPCondition  it calculate the xp from xml and add it up with current xp
    /// </summary>
    /// <param name="a_eXPCondition"> WinXp,Tie,Lose, SetChallenge</param>
    public void AddXP(EXPCondition a_eXPCondition)
    {		
        // Levels range up to m_iMaxLevel - 1, so this normally passes; it only blocks grants if
        // the current level was set outside the table.
        if (m_iCurrentLevel >= m_iMaxLevel)
        {
            return;
        }
		
        switch (a_eXPCondition)
        {
            case EXPCondition.WINXP:
                if (m_lstOfXPObject != null && m_lstOfXPObject.Count > 0)
                {
                    AddXP(m_lstOfXPObject[m_iCurrentLevel].GetWinXP());
                }
                break;
            case EXPCondition.LOSEXP:
                if (m_lstOfXPObject != null && m_lstOfXPObject.Count > 0)
                {
                    AddXP(m_lstOfXPObject[m_iCurrentLevel].GetLoseXP());
                }
                break;
            case EXPCondition.TIEXP:
                if (m_lstOfXPObject != null && m_lstOfXPObject.Count > 0)
                {
                    AddXP(m_lstOfXPObject[m_iCurrentLevel].GetTieXP());
                }
                break;
            case EXPCondition.CHALLENEGEXP:
			
				if (m_lstOfXPObject != null && m_lstOfXPObject.Count > 0)
                {
                    AddXP(m_lstOfXPObject[m_iCurrentLevel].GetChallengeXP());
                }
            break;
            default:
                break;
        }
			
		LORROTEC.CLog.Add("What is XP now? A: " + GetXP());
		LORROTEC.CLog.Add("What is Level now? A: " + GetCurrentLevel());
    }

    /// <summary>
    /// Depending on the current XP value will return the USER LEVEL
    /// </summary>
    /// <param name="a_iXP">Current XP</param>
    /// <returns></returns>
    public int GetUserLevelForXP(int a_iXP)
    {
        // Returns a zero-based level index: below the first row's LevelXP gives 0, otherwise the
        // row whose TotalXP range holds the XP. With TotalXP 0, 100, 250 for rows 0 to 2, an XP of
        // 150 gives row 1.
        int iLvlIndex = 0;
        int iXp = a_iXP;
        if (m_lstOfXPObject != null && m_lstOfXPObject.Count > 0)
        {
            // Row 0 is tested against its LevelXP, but rows from 1 up are tested against TotalXP.
            if (iXp < m_lstOfXPObject[iLvlIndex].GetLevelXP())
            {
                return iLvlIndex;
            }
            iLvlIndex = 1;
            int iPrevLevelXp = 0;		
            // Compares row i with row i + 1, so the loop stops one short of the last row, which is
            // handled after the loop.
            for (int i = 1; i < m_iMaxLevel - 1; i++)
            {
                iPrevLevelXp = i + 1;
                if (iXp >= m_lstOfXPObject[i].GetTotalXpToBeInThisLvl() && iXp < m_lstOfXPObject[iPrevLevelXp].GetTotalXpToBeInThisLvl())
                {
                    iLvlIndex = i;
                    return iLvlIndex;
                }
            }
            // XP at or past the last row's TotalXP caps the level at the last row.
            if (iXp >= m_lstOfXPObject[m_iMaxLevel - 1].GetTotalXpToBeInThisLvl())
            {
                iLvlIndex = m_iMaxLevel - 1;
            }
        }
        return iLvlIndex;
    }
	
    /// <summary>
    /// Sets the current level
    /// </summary>
    /// <param name="a_iLevelNo"></param>
    public void SetCurrentLevel(int a_iLevelNo)
    {
        // No range check; a value outside the table makes later lookups by level throw.
        m_iCurrentLevel = a_iLevelNo;
    }
	
	/// <summary>
    /// gives the XP points object for the current level
    /// </summary>
    /// <returns></returns>
    public CXPPoints GetCurrentLevelGrantStats()
    {
        return m_lstOfXPObject[m_iCurrentLevel];
    }
	
	/// <summary>
    /// returns the xp for set challenge 
    /// </summary>
    /// <returns></returns>
    public int GetSetChallengeXP()
    {
        return m_lstOfXPObject[m_iCurrentLevel].GetChallengeXP();
    }
	
	/// <summary>
    /// returns the current level of the user
    /// </summary>
    /// <returns></returns>
    public int GetCurrentLevel()
    {
        // One-based for display, while m_iCurrentLevel stays zero-based.
        return m_iCurrentLevel + 1;
    }
	
	/// <summary>
    /// the prev level of the user
    /// </summary>
    /// <returns></returns>
    public int GetPreviousLevel()
    {
        return m_iPrevLevel;
    }
	
	public int GetMaxLevelCount()
	{
		return m_iMaxLevel;	
	}
	
	/// <summary>
    /// is the level has been increased
    /// </summary>
    /// <returns></returns>
    public bool GetIsLevelUp()
    {
        return m_bIsLevelUp;
    }	
	
	/// <summary>
    /// validating if the level is increased on addition of xp and return the flag as true
    /// if we the current level is greater than prev level then the level is increased, else its constant
    /// </summary>
    /// <returns></returns>
    public bool CheckIsLevelUp()
    {
        m_bIsLevelUp = false;
        if (m_iCurrentLevel > m_iPrevLevel)
        {
            m_bIsLevelUp = true;
        }
        return m_bIsLevelUp;
    }
    /// <summary>
    /// Resetting the level with set current
    /// </summary>
    public void SetUserLevelWithCurrentXP()
    {
		LORROTEC.CLog.Warn(" current m_ixp value is  = " + m_iXP);
        m_iCurrentLevel = GetUserLevelForXP(m_iXP);
    }

    /// <summary>
    /// Resetting the current level and setting the level up as false , since we just staring fresh
    /// </summary>
    public void ResetLevelUp()
    {
        m_bIsLevelUp = false;
        m_iPrevLevel = m_iCurrentLevel;
    }
    /// <summary>
    /// setting the initial xp, setting the current level with the current xp, and reset the levelup as false
    /// </summary>
    /// <param name="a_XP"> we are using this for Offline Carrer Save Data</param>
    public void SetInititalXP(int a_XP)
    {
        m_iXP = a_XP;
        SetUserLevelWithCurrentXP();
        ResetLevelUp();
    }

    /// <summary>
    /// returning the progression of the xp bar for next level
    /// </summary>
    /// <returns></returns>
    public float GetCurrentLvlProgreesionPercentage()
    {
        // Fraction of the current level's span already earned; with TotalXP 100, LevelXP 150 and
        // XP 175 it gives 0.5. A LevelXP of zero gives infinity or NaN.
        float f = 0;
        if (m_lstOfXPObject != null)
        {
            int iXpToBeCountered = 1;
            if (m_iCurrentLevel > 0)
            {
                iXpToBeCountered = m_iXP - m_lstOfXPObject[m_iCurrentLevel].m_iTotalXP;
            }
            else
            {
                iXpToBeCountered = m_iXP;
            }

            f = (float)iXpToBeCountered / (float)m_lstOfXPObject[m_iCurrentLevel].m_iLevelXP;
        }
        // This branch leaves f unchanged, so no clamping happens and values can exceed 1.
        if (f == 1.0f)
        {
            f = 1.0f;
        }
        return f;
    }
	
	#region XML_PARSING///
     /// <summary>
    /// writing xml data to document plist
    /// </summary>
   	
    public void writeXML()
     {
		
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;
        string path = pathForDocumentsFile("XPDATA.xml");
		
		// The file is deleted and rewritten on every call, so manual edits to it are lost at
		// Start.
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		
        XmlWriter xmlWriter = XmlWriter.Create(path, settings);
        xmlWriter.WriteStartElement("XPDATA");
		
        // Throws if the list is null; the count is written only for logging and ReadXML does not
        // use it.
        xmlWriter.WriteElementString("LevelCount", m_lstOfXPObject.Count.ToString());
        foreach (CXPPoints xpPoints in m_lstOfXPObject)
        {
            CXPPoints a = xpPoints;
            xmlWriter.WriteStartElement("XPObject");
                xmlWriter.WriteElementString("ID", a.m_iLevelID.ToString());
                xmlWriter.WriteElementString("LevelUpXP", a.m_iLevelXP.ToString());
                xmlWriter.WriteElementString("TotalXP", a.m_iTotalXP.ToString());
                xmlWriter.WriteElementString("WIN", a.m_iWinXP.ToString());
                xmlWriter.WriteElementString("Lose", a.m_iLoseXP.ToString());
                xmlWriter.WriteElementString("Tie", a.m_iTieXP.ToString());
                xmlWriter.WriteElementString("set", a.m_iSetChallengeXP.ToString());
				
				xmlWriter.WriteElementString("WinCoins", a.m_iWinCoins.ToString());
				xmlWriter.WriteElementString("LoseCoins", a.m_iLoseCoins.ToString());
				xmlWriter.WriteElementString("TieCoins", a.m_iTieCoins.ToString());
				
            xmlWriter.WriteEndElement();
        }
        xmlWriter.WriteEndElement();
        xmlWriter.Flush();
        xmlWriter.Close();
		
    }

    /// <summary>
    /// this function get the valuefrom  Xml Document
    /// </summary>
    public void ReadXML()
    {
        XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
        xmlReaderSettings.ConformanceLevel = ConformanceLevel.Document;
        // Throws if the list is null; when the file is missing the list is left empty.
        m_lstOfXPObject.Clear();
        string path = pathForDocumentsFile("XPDATA.xml");
		
		if (File.Exists(path))
		{
	        using (XmlReader xmlReader = XmlReader.Create(path, xmlReaderSettings))
	        {
	            while (xmlReader.Read())
	            {
	                if (xmlReader.IsStartElement())
	                {
	                    switch (xmlReader.Name)
	                    {
	                        case "LevelCount":
                            LORROTEC.CLog.Add("Total Number Level: " + xmlReader.ReadElementContentAsInt());
	                        break;
	                        case "ID":
	                        m_iLevelID = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "LevelUpXP":
	                        m_iLevelXP = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "TotalXP":
	                        m_iTotalXP = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "WIN":
	                        m_iWinXP = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "Lose":
	                        m_iLoseXP = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "Tie":
	                        m_iTieXP = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "set":
	                        m_iSetChallengeXP = xmlReader.ReadElementContentAsInt();
							break;

	                        case "WinCoins":
	                        m_iWinCoins = xmlReader.ReadElementContentAsInt();
	                        break;
	                        case "LoseCoins":
	                        m_iLoseCoins = xmlReader.ReadElementContentAsInt();
	                        break;  
	                        // TieCoins closes each row, so a row is added only once it is read;
	                        // fields come from the last values seen, and a row missing a tag
	                        // reuses the previous row's value.
	                        case "TieCoins":
	                        m_iTieCoins = xmlReader.ReadElementContentAsInt();
									CXPPoints xpPoints = new CXPPoints();
									xpPoints.m_iLevelID = m_iLevelID;
									xpPoints.m_iLevelXP = m_iLevelXP;
									xpPoints.m_iTotalXP = m_iTotalXP;
									xpPoints.m_iWinXP = m_iWinXP;
									xpPoints.m_iLoseXP = m_iLoseXP;
									xpPoints.m_iSetChallengeXP	= m_iSetChallengeXP;
									xpPoints.m_iTieXP = m_iTieXP;
									
									xpPoints.m_iWinCoins = m_iWinCoins;
									xpPoints.m_iTieCoins = m_iTieCoins;
									xpPoints.m_iLoseCoins = m_iLoseCoins;
									
								m_lstOfXPObject.Add(xpPoints);
								
	                        break;
	                    }
	                }
	            }
	        }
		}
    }
	#endregion XML_PARSING///
	
	
	public void Serialize(BinarySerializer a_serializer)
	{
		a_serializer.SerializePrimitive(m_iXP);
	}
	public void Deserialize(BinarySerializer a_deserializer)
	{
		m_iXP = a_deserializer.DeserializePrimitive<int>();
	}
	
	#region COMMONFUNCTION///
	/// <summary>
	/// Places the XML next to the app's data folder on each platform rather than inside it.
	/// </summary>
	public string pathForDocumentsFile(string filename)
     {
         if (Application.platform == RuntimePlatform.IPhonePlayer)
         {
             // Cuts the trailing Data folder name of five characters, then the app folder, to
             // reach the Documents folder beside it.
             string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
             path = path.Substring(0, path.LastIndexOf('/'));              
             return Path.Combine(Path.Combine(path, "Documents"), filename);
         }
        else if (Application.platform == RuntimePlatform.Android)
         {
             string path = Application.persistentDataPath;
             // Uses the parent of persistentDataPath, not that folder itself.
             path = path.Substring(0, path.LastIndexOf('/'));
             return Path.Combine(path, filename);
         }
         else
         {
             string path = Application.dataPath;
             path = path.Substring(0, path.LastIndexOf('/'));
             return Path.Combine(path,filename);
         }
     }
   #endregion COMMONFUNCTION///
   
   /// <summary>
   /// Counts levels gained since the last ResetLevelUp; zero when there was no level up.
   /// </summary>
   internal int GetIncreasedLevel()
   {
        return m_iCurrentLevel - m_iPrevLevel;
   }
}
