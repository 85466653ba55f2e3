// The page layer's prefabs and additive scenes, built in code as the Unity project holds them (none ships
// with the scripts), from Data/Pages.txt: the page handler prefabs the menu states load from Resources,
// the tip screen's handler and pages, and the additive scenes (a page handler at the scene's root, built
// when Application.LoadLevelAdditive loads the level). Each page is its own component, its widget fields
// filled with blank NGUI widgets on child objects, as its prefab would hold them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Furnishes the page prefabs. The first scene's builder calls Build after the rest of the scene.
/// </summary>
public static class CPagePrefabs
{
	/// <summary>
	/// Resources path of the prefab that stands for an additive scene's content.
	/// </summary>
	private const string c_strScenes = "Scenes/";

	/// <summary>
	/// Resources path of the gameplay prefab, whose instantiator also loads the match's page handler.
	/// </summary>
	private const string c_strGameplayPrefab = "SuperStarScene/MainInstantiator/SuperStarScene";

	/// <summary>
	/// How deep widgets of the project's own (a score element inside a page) are filled in.
	/// </summary>
	private const int c_iMaxDepth = 3;

	/// <summary>
	/// Builds every prefab Data/Pages.txt names (a prefab already built is left as it is) and lets the
	/// engine build the additive scenes it names when they load.
	/// </summary>
	public static void Build(string a_strDataFolder)
	{
		HashSet<string> l_setScenes = new HashSet<string>();
		GameObject l_handler = null;
		string l_strHandlerPath = null;
		List<CNguiPage> l_lstPages = null;

		foreach (string l_strRawLine in File.ReadAllLines(Path.Combine(a_strDataFolder, "Pages.txt")))
		{
			string l_strLine = l_strRawLine.Split('#')[0];
			string[] l_arrWords = l_strLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (l_arrWords.Length == 0)
			{
				continue;
			}

			if (char.IsWhiteSpace(l_strLine[0]))
			{
				// A page template of the handler above: a prefab of its own that the handler refers to
				// (not a child of it, which would be in the scene with the handler and run there too).
				if (l_lstPages != null)
				{
					GameObject l_object = (GameObject)Resources.Load(l_strHandlerPath + "/" + l_arrWords[0]);
					l_lstPages.Add(AddPage(l_object, l_strHandlerPath + "/" + l_arrWords[0], l_arrWords, 0));
				}
				continue;
			}

			l_lstPages = null;
			switch (l_arrWords[0])
			{
				case "handler":
				case "scene":
					l_strHandlerPath = l_arrWords[0] == "scene" ? c_strScenes + l_arrWords[1] : l_arrWords[1];
					if (l_arrWords[0] == "scene")
					{
						l_setScenes.Add(l_arrWords[1]);
					}
					l_handler = (GameObject)Resources.Load(l_strHandlerPath);
					if (l_handler.GetComponent<CNGUIPageHandler>() == null)
					{
						l_lstPages = AddHandler(l_handler, l_arrWords);
					}
					break;
				case "page":
					GameObject l_page = (GameObject)Resources.Load(l_arrWords[1]);
					if (l_page.GetComponent<CNguiPage>() == null)
					{
						AddPage(l_page, l_arrWords[1], l_arrWords, 2);
					}
					break;
				case "object":
					GameObject l_prefab = (GameObject)Resources.Load(l_arrWords[1]);
					Type l_type = GameType(l_arrWords[2]);
					if (l_prefab.GetComponent(l_type) == null)
					{
						l_prefab.AddComponent(l_type);
					}
					break;
				default:
					throw new InvalidDataException("Pages.txt: " + l_strRawLine);
			}
		}

		AddMatchPagesToGameplay();

		Engine.LevelLoader = a_strLevel =>
		{
			if (l_setScenes.Contains(a_strLevel))
			{
				UnityEngine.Object.Instantiate(Resources.Load(c_strScenes + a_strLevel));
			}
		};
	}

	/// <summary>
	/// "handler|scene path [Additive:type] [tag=tag]": the handler on the prefab's root; its pages follow.
	/// </summary>
	private static List<CNguiPage> AddHandler(GameObject a_prefab, string[] a_arrWords)
	{
		CNGUIPageHandler l_handler = a_prefab.AddComponent<CNGUIPageHandler>();
		l_handler.m_lstOfPages = new List<CNguiPage>();
		l_handler.m_sceneLoadType = CNGUIPageHandler.SceneLoadType.Normal;
		for (int i = 2; i < a_arrWords.Length; i++)
		{
			if (a_arrWords[i].StartsWith("Additive:", StringComparison.Ordinal))
			{
				l_handler.m_sceneLoadType = CNGUIPageHandler.SceneLoadType.Additive;
				l_handler.m_nguiPageType = (CNguiPage.ENguiPageType)Enum.Parse(typeof(CNguiPage.ENguiPageType), a_arrWords[i].Substring(9));
			}
			else if (a_arrWords[i].StartsWith("tag=", StringComparison.Ordinal))
			{
				a_prefab.tag = a_arrWords[i].Substring(4);
			}
		}
		if (l_handler.m_sceneLoadType == CNGUIPageHandler.SceneLoadType.Additive && a_prefab.tag == "Untagged")
		{
			// An additive scene's objects carry the scene's tag, by which the manager removes them.
			a_prefab.tag = a_prefab.name;
		}
		return l_handler.m_lstOfPages;
	}

	/// <summary>
	/// "PageClass PageType [options]" from a_iFirst: the page on a_object with its widgets.
	/// </summary>
	private static CNguiPage AddPage(GameObject a_object, string a_strPath, string[] a_arrWords, int a_iFirst)
	{
		CNguiPage l_page = (CNguiPage)a_object.AddComponent(GameType(a_arrWords[a_iFirst]));
		l_page.m_NguiPageType = (CNguiPage.ENguiPageType)Enum.Parse(typeof(CNguiPage.ENguiPageType), a_arrWords[a_iFirst + 1]);

		Dictionary<string, string> l_dictOptions = new Dictionary<string, string>();
		for (int i = a_iFirst + 2; i < a_arrWords.Length; i++)
		{
			int l_iAt = a_arrWords[i].IndexOf('=');
			l_dictOptions[a_arrWords[i].Substring(0, l_iAt)] = a_arrWords[i].Substring(l_iAt + 1);
		}
		string l_strTag;
		if (l_dictOptions.TryGetValue("tag", out l_strTag))
		{
			a_object.tag = l_strTag;
			l_dictOptions.Remove("tag");
		}
		Furnish(l_page, a_object, a_strPath, l_dictOptions, 0);
		return l_page;
	}

	/// <summary>
	/// The serialized fields of a widget-holding component (or of a [Serializable] part of one whose
	/// objects hang under a_owner): a blank widget on a child object named after the field for each
	/// widget or object field, n of them for an array or list the options size; the option's value
	/// for a plain field; a [Serializable] part of the project's own filled in on a child object named
	/// after the field; other fields as Unity's serializer leaves them. Links to the scene
	/// (managers, states, pages, network handlers) stay null, as a prefab cannot hold them. Options:
	/// "field" (self, asset, [n], a value), "field+" (one more component on the field's object; a
	/// script of the game's own furnished in turn with the "field+.…" options) and "field.…" (the
	/// options of the field's widget).
	/// </summary>
	private static void Furnish(object a_target, GameObject a_owner, string a_strPath, Dictionary<string, string> a_dictOptions, int a_iDepth)
	{
		CFirstScene.InitSerializedFields(a_target, 0);
		for (Type l_type = a_target.GetType(); l_type != null && l_type.Assembly == typeof(CNguiPage).Assembly; l_type = l_type.BaseType)
		{
			foreach (FieldInfo l_field in l_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (l_field.IsInitOnly || l_field.IsNotSerialized || (!l_field.IsPublic && !l_field.IsDefined(typeof(SerializeField), true)))
				{
					continue;
				}
				string l_strOption;
				a_dictOptions.TryGetValue(l_field.Name, out l_strOption);
				Dictionary<string, string> l_dictInner = InnerOptions(a_dictOptions, l_field.Name + ".");
				Type l_fieldType = l_field.FieldType;
				if (l_strOption != null && l_strOption.StartsWith("[", StringComparison.Ordinal))
				{
					int l_iCount = int.Parse(l_strOption.Trim('[', ']'), CultureInfo.InvariantCulture);
					l_field.SetValue(a_target, Widgets(a_owner, a_strPath, l_field.Name, l_fieldType, l_iCount, a_iDepth));
				}
				else if (IsWidget(l_fieldType) && l_field.GetValue(a_target) as UnityEngine.Object == null)
				{
					GameObject l_object = l_strOption == "self" ? a_owner
						: l_strOption == "asset" ? (GameObject)Resources.Load(a_strPath + "/" + l_field.Name) : Child(a_owner, a_strPath, l_field.Name);
					l_field.SetValue(a_target, Widget(l_object, a_strPath + "/" + l_field.Name, l_fieldType, l_dictInner, a_iDepth));
				}
				else if (l_strOption != null && l_strOption != "self" && l_strOption != "asset")
				{
					l_field.SetValue(a_target, Value(l_strOption, l_fieldType));
				}
				else if (l_fieldType.IsClass && l_fieldType.IsSerializable && l_fieldType.Assembly == typeof(CNguiPage).Assembly && l_field.GetValue(a_target) != null && a_iDepth < c_iMaxDepth)
				{
					Furnish(l_field.GetValue(a_target), Child(a_owner, a_strPath, l_field.Name), a_strPath + "/" + l_field.Name, l_dictInner, a_iDepth + 1);
				}

				string l_strExtra;
				if (a_dictOptions.TryGetValue(l_field.Name + "+", out l_strExtra))
				{
					object l_widget = l_field.GetValue(a_target);
					GameObject l_object = l_widget as GameObject ?? ((Component)l_widget).gameObject;
					Type l_extraType = typeof(CNguiPage).Assembly.GetType(l_strExtra) ?? typeof(UIWidget).Assembly.GetType(l_strExtra, true);
					if (l_object.GetComponent(l_extraType) == null)
					{
						Component l_extra = l_object.AddComponent(l_extraType);
						if (l_extraType.Assembly == typeof(CNguiPage).Assembly)
						{
							Furnish(l_extra, l_object, a_strPath + "/" + l_field.Name, InnerOptions(a_dictOptions, l_field.Name + "+."), a_iDepth + 1);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// The options that start with a_strPrefix, without it.
	/// </summary>
	private static Dictionary<string, string> InnerOptions(Dictionary<string, string> a_dictOptions, string a_strPrefix)
	{
		Dictionary<string, string> l_dictInner = new Dictionary<string, string>();
		foreach (KeyValuePair<string, string> l_option in a_dictOptions)
		{
			if (l_option.Key.StartsWith(a_strPrefix, StringComparison.Ordinal))
			{
				l_dictInner[l_option.Key.Substring(a_strPrefix.Length)] = l_option.Value;
			}
		}
		return l_dictInner;
	}

	/// <summary>
	/// A number, true/false, a word, an enum name, or words separated by commas for a list or array
	/// of words.
	/// </summary>
	private static object Value(string a_strValue, Type a_type)
	{
		if (a_type == typeof(List<string>))
		{
			return new List<string>(a_strValue.Split(','));
		}
		if (a_type == typeof(string[]))
		{
			return a_strValue.Split(',');
		}
		return a_type.IsEnum ? Enum.Parse(a_type, a_strValue) : Convert.ChangeType(a_strValue, a_type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Objects and components a prefab holds itself; not the scene's managers, states, pages or
	/// network handlers.
	/// </summary>
	private static bool IsWidget(Type a_type)
	{
		if (a_type == typeof(GameObject) || a_type == typeof(Transform))
		{
			return true;
		}
		return typeof(Component).IsAssignableFrom(a_type) && !a_type.IsAbstract && !typeof(LORROTEC.CGameManager).IsAssignableFrom(a_type)
			&& !typeof(CState).IsAssignableFrom(a_type) && !typeof(CFSM).IsAssignableFrom(a_type) && !typeof(CNguiPage).IsAssignableFrom(a_type)
			&& !typeof(CNetworkHandler).IsAssignableFrom(a_type);
	}

	/// <summary>
	/// The object itself, its transform, or a component of the type on it (NGUI's image button with
	/// its sprite and collider, an input with its label, an NGUI widget's values from the options; a
	/// widget of the project's own filled in in turn).
	/// </summary>
	private static object Widget(GameObject a_object, string a_strPath, Type a_type, Dictionary<string, string> a_dictOptions, int a_iDepth)
	{
		if (a_type == typeof(GameObject))
		{
			return a_object;
		}
		if (a_type == typeof(Transform))
		{
			return a_object.transform;
		}
		Component l_component = a_object.GetComponent(a_type) ?? a_object.AddComponent(a_type);
		UIImageButton l_button = l_component as UIImageButton;
		if (l_button != null)
		{
			l_button.target = a_object.GetComponent<UISprite>() ?? a_object.AddComponent<UISprite>();
			if (a_object.GetComponent<BoxCollider>() == null)
			{
				a_object.AddComponent<BoxCollider>();
			}
		}
		UIInput l_input = l_component as UIInput;
		if (l_input != null)
		{
			// The label it types into: its own, or the page's label field the option "label" names.
			string l_strLabel;
			if (a_dictOptions.TryGetValue("label", out l_strLabel))
			{
				a_dictOptions.Remove("label");
				l_input.label = Child(a_object.transform.parent.gameObject, a_strPath.Substring(0, a_strPath.LastIndexOf('/')), l_strLabel).AddComponent<UILabel>();
			}
			else
			{
				l_input.label = Child(a_object, a_strPath, "Label").AddComponent<UILabel>();
			}
		}
		if (l_component.GetType().Assembly == typeof(CNguiPage).Assembly)
		{
			if (a_iDepth < c_iMaxDepth)
			{
				Furnish(l_component, a_object, a_strPath, a_dictOptions, a_iDepth + 1);
			}
		}
		else
		{
			foreach (KeyValuePair<string, string> l_option in a_dictOptions)
			{
				SetMember(l_component, l_option.Key, l_option.Value);
			}
		}
		return l_component;
	}

	/// <summary>
	/// A field or property of an NGUI widget (an input's text; "self" for an object field: the
	/// widget's own object, as a tweener's event receiver).
	/// </summary>
	private static void SetMember(Component a_target, string a_strMember, string a_strValue)
	{
		FieldInfo l_field = a_target.GetType().GetField(a_strMember);
		if (l_field != null)
		{
			l_field.SetValue(a_target, l_field.FieldType == typeof(GameObject) && a_strValue == "self" ? a_target.gameObject : Value(a_strValue, l_field.FieldType));
			return;
		}
		PropertyInfo l_property = a_target.GetType().GetProperty(a_strMember);
		l_property.SetValue(a_target, Value(a_strValue, l_property.PropertyType));
	}

	/// <summary>
	/// An array or list of a_iCount widgets (or [Serializable] parts holding widgets), each on a child
	/// object named after the field and its index.
	/// </summary>
	private static object Widgets(GameObject a_parent, string a_strPath, string a_strField, Type a_type, int a_iCount, int a_iDepth)
	{
		Type l_elementType = a_type.IsArray ? a_type.GetElementType() : a_type.GetGenericArguments()[0];
		IList l_list = a_type.IsArray ? (IList)Array.CreateInstance(l_elementType, a_iCount) : (IList)Activator.CreateInstance(a_type);
		for (int i = 0; i < a_iCount; i++)
		{
			string l_strName = a_strField + i;
			GameObject l_object = Child(a_parent, a_strPath, l_strName);
			object l_element;
			if (IsWidget(l_elementType))
			{
				l_element = Widget(l_object, a_strPath + "/" + l_strName, l_elementType, new Dictionary<string, string>(), a_iDepth);
			}
			else
			{
				l_element = Activator.CreateInstance(l_elementType);
				Furnish(l_element, l_object, a_strPath + "/" + l_strName, new Dictionary<string, string>(), a_iDepth + 1);
			}
			if (a_type.IsArray)
			{
				l_list[i] = l_element;
			}
			else
			{
				l_list.Add(l_element);
			}
		}
		return l_list;
	}

	/// <summary>
	/// A child object of a prefab (itself a prefab object, not in the scene).
	/// </summary>
	private static GameObject Child(GameObject a_parent, string a_strParentPath, string a_strName)
	{
		GameObject l_child = (GameObject)Resources.Load(a_strParentPath + "/" + a_strName);
		l_child.transform.parent = a_parent.transform;
		return l_child;
	}

	private static Type GameType(string a_strName)
	{
		return typeof(CNguiPage).Assembly.GetType(a_strName, true);
	}

	/// <summary>
	/// The gameplay prefab's instantiator loads the match's page handler (SuperStarScene/NGUIPHInGame)
	/// after the stadium, as one of its items.
	/// </summary>
	private static void AddMatchPagesToGameplay()
	{
		CGameplayInstantiator l_instantiator = ((GameObject)Resources.Load(c_strGameplayPrefab)).GetComponent<CGameplayInstantiator>();
		if (l_instantiator != null && l_instantiator.m_InstantiationItems != null && !l_instantiator.m_InstantiationItems.Contains("NGUIPHInGame"))
		{
			l_instantiator.m_InstantiationItems.Add("NGUIPHInGame");
		}
	}
}
