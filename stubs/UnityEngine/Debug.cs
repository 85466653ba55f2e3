// Stand-in for UnityEngine.Debug: log text goes to Engine.LogWritten and (Engine.EchoLog) the console; drawing is a no-op.
using System;

namespace UnityEngine
{
	/// <summary>Logging and debug drawing.</summary>
	public static class Debug
	{
		public static void Log(object a_message)
		{
			Engine.WriteLog(a_message == null ? "Null" : a_message.ToString());
		}

		public static void LogWarning(object a_message)
		{
			Engine.WriteLog(a_message == null ? "Null" : a_message.ToString());
		}

		public static void LogError(object a_message)
		{
			Engine.WriteLog(a_message == null ? "Null" : a_message.ToString());
		}

		public static void LogException(Exception a_exception)
		{
			Engine.WriteLog(a_exception == null ? "Null" : a_exception.ToString());
		}

		/// <summary>Editor-only line drawing: nothing to draw here.</summary>
		public static void DrawLine(Vector3 a_start, Vector3 a_end, Color a_color) { }
	}
}
