/// <summary>
/// This file contains all the included functions to apply to WWW and Resources.Load(string)
/// File Name: CDetermineFilePath.cs
/// Description: This class includes to determine file path.
/// </summary>

using UnityEngine;
using System.IO;

/// <summary>
/// File path convert.
/// </summary>
public static class CDetermineFilePath 
{
	/// <summary>
	/// Gets the file path.
	/// </summary>
	/// <returns>The file path.</returns>
	/// <param name="url">URL.</param>
	public static string GetFilePath(string url)
	{
		// Platforms not listed in the switch leave the path null, which is then logged and
		// returned as null.
		string path = null;
		
		switch (Application.platform) {
		case RuntimePlatform.Android:
			// On Android bundled files sit inside the APK, so this is a jar URL for WWW rather
			// than a file-system path, and File.Exists reports it as missing.
			path = "jar:file://" + Application.dataPath + "!/assets/" + url;
			break;
		case RuntimePlatform.WindowsEditor:
			path = Application.dataPath + "/StreamingAssets/" + url;
			break;
		case RuntimePlatform.IPhonePlayer:
			// No slash is added after Raw, so url must begin with one.
			path = Application.dataPath + "/Raw" + url;
			break;
		}
		
		LORROTEC.CLog.Add("Data Path : " + Application.dataPath);
		LORROTEC.CLog.Add("File Path : " + path);
		
		// Only logged; the path is returned whether or not the file exists.
		if(File.Exists(path))
		{
			LORROTEC.CLog.Add("File is Exists ");
		}
		else
		{
			LORROTEC.CLog.Add("File is Not Exists " + path);
		}
		
		return path;
	}
}
