using UnityEngine;

namespace LORROTEC
{
	/// <summary>
	/// Which device the game runs on. Calls into Android plug-ins are guarded by this.
	/// </summary>
	public static class CPlatform
	{
		public static bool GetAndroidPlatform()
		{
			return Application.platform == RuntimePlatform.Android;
		}
	}
}
