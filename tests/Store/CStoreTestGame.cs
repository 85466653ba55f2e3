// The game as the start builds it (the server stand-in seeded with the store's own catalogue and guest
// profile, the files the game ships), for the store and economy tests, after its first frame.
using System;
using System.Reflection;
using UnityEngine;

internal static class CStoreTestGame
{
	/// <summary>
	/// A new game (in a_strSaveFolder, or a new empty one) after its first frame.
	/// </summary>
	public static Bootstrap Start(string a_strName, bool a_bServer = true, string a_strSaveFolder = null)
	{
		Bootstrap l_game = Bootstrap.Start(a_strSaveFolder ?? CTestSaveFolder.New(a_strName), a_bServer);
		l_game.Step();
		return l_game;
	}

	public static CStoreManager StoreManager
	{
		get { return LORROTEC.CGameManager.GetInstance<CStoreManager>(); }
	}

	public static CGameUIManager GameUIManager
	{
		get { return LORROTEC.CGameManager.GetInstance<CGameUIManager>(); }
	}

	public static CCustmizeObject Item(int a_iID)
	{
		return StoreManager.m_Store.GetObjectByID(a_iID);
	}

	public static bool Saved(string a_strFile)
	{
		return Serializer.Instance.FileExists(a_strFile);
	}

	public static T Load<T>(string a_strFile) where T : IBinarySerializable, new()
	{
		return Serializer.Instance.LoadData<T>(a_strFile);
	}

	/// <summary>
	/// A page component with a blank widget in every widget field, as its prefab holds them.
	/// </summary>
	public static T NewPage<T>(CNguiPage.ENguiPageType a_type) where T : CNguiPage
	{
		GameObject l_object = new GameObject(a_type.ToString());
		T l_page = l_object.AddComponent<T>();
		foreach (FieldInfo l_field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (l_field.GetValue(l_page) != null)
			{
				continue;
			}
			if (l_field.FieldType == typeof(GameObject))
			{
				l_field.SetValue(l_page, new GameObject(l_field.Name));
			}
			else if (typeof(Component).IsAssignableFrom(l_field.FieldType))
			{
				l_field.SetValue(l_page, new GameObject(l_field.Name).AddComponent(l_field.FieldType));
			}
			else if (l_field.FieldType.IsArray && typeof(Component).IsAssignableFrom(l_field.FieldType.GetElementType()))
			{
				Array l_widgets = Array.CreateInstance(l_field.FieldType.GetElementType(), 5);
				for (int i = 0; i < l_widgets.Length; i++)
				{
					l_widgets.SetValue(new GameObject(l_field.Name + i).AddComponent(l_field.FieldType.GetElementType()), i);
				}
				l_field.SetValue(l_page, l_widgets);
			}
		}
		l_page.m_NguiPageType = a_type;
		return l_page;
	}
}
