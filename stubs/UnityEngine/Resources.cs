// Stand-in for UnityEngine.Resources: no content ships with the scripts, so Load gives a blank placeholder of the
// asked kind, the same object each time: one prefab GameObject per path, named after it (not in the scene;
// Instantiate makes a live copy; a component type gives that component on it), a blank Texture2D, a silent AudioClip.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Assets by path.</summary>
	public static class Resources
	{
		private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		/// <summary>A prefab placeholder (an empty GameObject asset named after the path).</summary>
		public static Object Load(string a_path)
		{
			return Load(a_path, typeof(GameObject));
		}

		/// <summary>
		/// The placeholder for the path and kind. One prefab GameObject stands for each path: asking for a component type
		/// gives that component on it (added the first time), so what the start puts on a prefab is what the game loads.
		/// </summary>
		public static Object Load(string a_path, Type a_type)
		{
			if (a_path == null || a_type == null)
				return null;
			bool l_prefab = a_type == typeof(Object) || a_type == typeof(GameObject) || typeof(Component).IsAssignableFrom(a_type);
			string l_key = (l_prefab ? "prefab" : a_type.FullName) + "|" + a_path;
			Object l_asset;
			if (!s_loaded.TryGetValue(l_key, out l_asset) || !Object.IsAlive(l_asset))
			{
				l_asset = Placeholder(a_path, l_prefab ? typeof(GameObject) : a_type);
				if ((object)l_asset == null)
					return null;
				s_loaded[l_key] = l_asset;
			}
			if (l_prefab && typeof(Component).IsAssignableFrom(a_type))
			{
				if (a_type.IsAbstract)
					return null;
				GameObject l_object = (GameObject)l_asset;
				return l_object.GetComponent(a_type) ?? l_object.AddComponent(a_type);
			}
			return l_asset;
		}

		public static T Load<T>(string a_path) where T : Object
		{
			return Load(a_path, typeof(T)) as T;
		}

		/// <summary>A blank asset of the kind asked for, named after the last part of the path.</summary>
		internal static Object Placeholder(string a_path, Type a_type)
		{
			string l_name = a_path;
			int l_slash = l_name.LastIndexOf('/');
			if (l_slash >= 0)
				l_name = l_name.Substring(l_slash + 1);
			Object l_asset;
			if (a_type == typeof(Object) || a_type == typeof(GameObject))
			{
				l_asset = new GameObject(l_name, false);
			}
			else if (typeof(Component).IsAssignableFrom(a_type))
			{
				if (a_type.IsAbstract)
					return null;
				GameObject l_prefab = new GameObject(l_name, false);
				l_asset = l_prefab.GetComponent(a_type) ?? l_prefab.AddComponent(a_type);
			}
			else if (a_type == typeof(Texture) || a_type == typeof(Texture2D))
			{
				l_asset = new Texture2D(2, 2);
			}
			else if (a_type == typeof(AudioClip))
			{
				l_asset = new AudioClip(l_name, 1f);
			}
			else if (typeof(Object).IsAssignableFrom(a_type) && !a_type.IsAbstract)
			{
				try
				{
					l_asset = (Object)Activator.CreateInstance(a_type, true);
				}
				catch (MissingMethodException)
				{
					return null;
				}
			}
			else
			{
				return null;
			}
			l_asset.name = l_name;
			return l_asset;
		}

		/// <summary>Nothing to free here.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation();
		}

		internal static void ResetState()
		{
			s_loaded.Clear();
		}
	}
}
