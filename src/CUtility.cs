using UnityEngine;

namespace LORROTEC
{
	/// <summary>
	/// Small helpers shared by the game's classes.
	/// </summary>
	public static class CUtility
	{
		/// <summary>
		/// Asserts only: a null (or destroyed) object is reported as an error in the log and the
		/// caller goes on with it.
		/// </summary>
		public static void NullAssert(object a_object, string a_strMessage)
		{
			if (a_object == null || (a_object is Object && (Object)a_object == null))
			{
				Debug.LogError("Assert failed: " + a_strMessage);
			}
		}

		/// <summary>
		/// "Power Bat 2" gives "Power_Bat_2".
		/// </summary>
		public static string GetReplaceSpacesWithUnderScore(string a_strText)
		{
			return a_strText.Replace(' ', '_');
		}
	}
}
