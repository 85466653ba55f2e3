using UnityEngine;

namespace LORROTEC
{
	/// <summary>
	/// The game's log. Messages go to Unity's log: Add as a plain entry, Warn as a warning.
	/// </summary>
	public static class CLog
	{
		public static void Add(string a_strMessage)
		{
			Debug.Log(a_strMessage);
		}

		public static void Warn(string a_strMessage)
		{
			Debug.LogWarning(a_strMessage);
		}
	}
}
