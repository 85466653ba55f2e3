// Stand-in for UnityEngine.PlayerPrefs: int/float/string values kept in PlayerPrefs.txt in Engine.SaveFolder,
// read when first needed and written on every Set / DeleteKey / Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>Small saved settings.</summary>
	public static class PlayerPrefs
	{
		private const string c_fileName = "PlayerPrefs.txt";
		private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		private static string s_loadedFrom;

		public static bool HasKey(string a_key)
		{
			Load();
			return a_key != null && s_values.ContainsKey(a_key);
		}

		public static int GetInt(string a_key)
		{
			return GetInt(a_key, 0);
		}

		private static int GetInt(string a_key, int a_defaultValue)
		{
			Load();
			object l_value;
			return a_key != null && s_values.TryGetValue(a_key, out l_value) && l_value is int ? (int)l_value : a_defaultValue;
		}

		public static void SetInt(string a_key, int a_value) { Set(a_key, a_value); }
		public static void SetFloat(string a_key, float a_value) { Set(a_key, a_value); }
		public static void SetString(string a_key, string a_value) { Set(a_key, a_value ?? ""); }

		public static void DeleteKey(string a_key)
		{
			Load();
			if (a_key != null && s_values.Remove(a_key))
				Save();
		}

		/// <summary>Writes the values to the file (every Set and DeleteKey already does).</summary>
		public static void Save()
		{
			Load();
			Write();
		}

		private static void Set(string a_key, object a_value)
		{
			if (a_key == null)
				return;
			Load();
			s_values[a_key] = a_value;
			Write();
		}

		private static string FilePath { get { return Path.Combine(Engine.SaveFolder, c_fileName); } }

		/// <summary>
		/// Values come from a text file in Engine.SaveFolder and are read again whenever that
		/// folder path changes, whereas Unity keeps PlayerPrefs in per-platform storage, such as
		/// the registry on Windows, keyed by company and product name.
		/// </summary>
		private static void Load()
		{
			string l_path = FilePath;
			if (s_loadedFrom == l_path)
				return;
			s_values.Clear();
			s_loadedFrom = l_path;
			if (!File.Exists(l_path))
				return;
			foreach (string l_line in File.ReadAllLines(l_path, Encoding.UTF8))
			{
				string[] l_parts = l_line.Split('\t');
				if (l_parts.Length != 3)
					continue;
				string l_key = Unescape(l_parts[1]);
				string l_text = Unescape(l_parts[2]);
				switch (l_parts[0])
				{
					case "i":
						int l_int;
						if (int.TryParse(l_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l_int))
							s_values[l_key] = l_int;
						break;
					case "f":
						float l_float;
						if (float.TryParse(l_text, NumberStyles.Float, CultureInfo.InvariantCulture, out l_float))
							s_values[l_key] = l_float;
						break;
					case "s":
						s_values[l_key] = l_text;
						break;
				}
			}
		}

		private static void Write()
		{
			StringBuilder l_text = new StringBuilder();
			foreach (KeyValuePair<string, object> l_entry in s_values)
			{
				string l_kind = l_entry.Value is int ? "i" : l_entry.Value is float ? "f" : "s";
				string l_value = l_entry.Value is float ? ((float)l_entry.Value).ToString("R", CultureInfo.InvariantCulture)
					: Convert.ToString(l_entry.Value, CultureInfo.InvariantCulture);
				l_text.Append(l_kind).Append('\t').Append(Escape(l_entry.Key)).Append('\t').Append(Escape(l_value)).Append('\n');
			}
			Directory.CreateDirectory(Engine.SaveFolder);
			File.WriteAllText(FilePath, l_text.ToString(), new UTF8Encoding(false));
		}

		private static string Escape(string a_text)
		{
			return a_text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string a_text)
		{
			StringBuilder l_result = new StringBuilder(a_text.Length);
			for (int i = 0; i < a_text.Length; i++)
			{
				char l_char = a_text[i];
				if (l_char == '\\' && i + 1 < a_text.Length)
				{
					char l_next = a_text[++i];
					l_result.Append(l_next == 't' ? '\t' : l_next == 'n' ? '\n' : l_next == 'r' ? '\r' : l_next);
				}
				else
				{
					l_result.Append(l_char);
				}
			}
			return l_result.ToString();
		}

		/// <summary>Forgets the cached values (they are read again from the save folder when next needed).</summary>
		internal static void ResetState()
		{
			s_values.Clear();
			s_loadedFrom = null;
		}
	}
}
