// Stand-in for UnityEngine.SystemInfo: a device id kept in the save folder (stable per folder) and a model name.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>Facts about the device.</summary>
	public static class SystemInfo
	{
		private const string c_fileName = "device-id.txt";

		/// <summary>32 hex digits, made once per save folder and kept in it.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string l_path = Path.Combine(Engine.SaveFolder, c_fileName);
				if (File.Exists(l_path))
				{
					string l_id = File.ReadAllText(l_path).Trim();
					if (l_id.Length > 0)
						return l_id;
				}
				string l_new = Guid.NewGuid().ToString("N");
				Directory.CreateDirectory(Engine.SaveFolder);
				File.WriteAllText(l_path, l_new);
				return l_new;
			}
		}

		public static string deviceModel { get { return "Stand-in PC"; } }
	}
}
