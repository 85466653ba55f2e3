// Stand-in for what Object.Instantiate does inside Unity: copy a GameObject hierarchy with its components the way
// Unity's serializer would (serialized fields copied, arrays and List<> copied element-wise, [Serializable] classes
// deep-copied, references into the copied hierarchy pointed at the copies), then bring the copy to life in the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Clones objects for Object.Instantiate.</summary>
	internal static class Cloner
	{
		private const BindingFlags c_fieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private const int c_maxDepth = 7;
		private static readonly Dictionary<Type, FieldInfo[]> s_fieldCache = new Dictionary<Type, FieldInfo[]>();
		private static readonly Assembly s_engineAssembly = typeof(Object).Assembly;

		internal static Object Instantiate(Object a_original, bool a_hasPose, Vector3 a_position, Quaternion a_rotation)
		{
			if (!Object.IsAlive(a_original))
				throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject l_sourceObject = a_original as GameObject;
			Component l_sourceComponent = a_original as Component;
			if ((object)l_sourceComponent != null)
				l_sourceObject = l_sourceComponent.gameObject;
			if ((object)l_sourceObject == null)
			{
				Object l_copy = a_original.CloneAsset();
				l_copy.name = a_original.name + "(Clone)";
				return l_copy;
			}

			Dictionary<object, object> l_map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> l_pairs = new List<KeyValuePair<Component, Component>>();
			GameObject l_root = CreateShell(l_sourceObject, null, l_map, l_pairs);

			foreach (KeyValuePair<Component, Component> l_pair in l_pairs)
			{
				CopyFields(l_pair.Key, l_pair.Value, l_pair.Key.GetType(), l_map, 0);
				Behaviour l_behaviour = l_pair.Value as Behaviour;
				if (l_behaviour != null)
					l_behaviour.m_enabled = ((Behaviour)l_pair.Key).m_enabled;
			}
			foreach (KeyValuePair<Component, Component> l_pair in l_pairs)
				l_pair.Value.OnCloned(l_pair.Key);

			l_root.name = l_sourceObject.name + "(Clone)";
			Transform l_rootTransform = l_root.transform;
			l_rootTransform.localPosition = a_hasPose ? a_position : l_sourceObject.transform.position;
			l_rootTransform.localRotation = a_hasPose ? a_rotation : l_sourceObject.transform.rotation;
			l_rootTransform.localScale = l_sourceObject.transform.localScale;

			Engine.AdoptIntoScene(l_root);
			return (Object)l_map[a_original];
		}

		/// <summary>Creates the copy's objects and empty components (no messages), mapping originals to copies.</summary>
		private static GameObject CreateShell(GameObject a_source, Transform a_parent, Dictionary<object, object> a_map, List<KeyValuePair<Component, Component>> a_pairs)
		{
			GameObject l_copy = new GameObject(a_source.name, false);
			l_copy.m_activeSelf = a_source.m_activeSelf;
			l_copy.tag = a_source.tag;
			l_copy.layer = a_source.layer;
			a_map[a_source] = l_copy;
			a_map[a_source.transform] = l_copy.transform;
			l_copy.transform.CopyLocalPoseFrom(a_source.transform);
			if ((object)a_parent != null)
				l_copy.transform.SetParentRaw(a_parent);
			foreach (Component l_component in a_source.m_components)
			{
				if (l_component is Transform || !Object.IsAlive(l_component))
					continue;
				Component l_new = (Component)Activator.CreateInstance(l_component.GetType(), true);
				l_new.m_gameObject = l_copy;
				l_copy.m_components.Add(l_new);
				a_map[l_component] = l_new;
				a_pairs.Add(new KeyValuePair<Component, Component>(l_component, l_new));
			}
			foreach (Transform l_child in a_source.transform.m_children)
			{
				if (Object.IsAlive(l_child.gameObject))
					CreateShell(l_child.gameObject, l_copy.transform, a_map, a_pairs);
			}
			return l_copy;
		}

		private static bool IsEngineBase(Type a_type)
		{
			return a_type == typeof(MonoBehaviour) || a_type == typeof(Behaviour) || a_type == typeof(Component)
				|| a_type == typeof(Object) || a_type == typeof(object) || a_type == typeof(ValueType);
		}

		/// <summary>
		/// Fields Unity would serialize. Game types: public or [SerializeField] fields of serializable types. Stand-in
		/// types (this assembly, standing in for native engine state): every field not marked [NonSerialized].
		/// Readonly and delegate fields keep what the constructor gave them.
		/// </summary>
		private static FieldInfo[] GetCopiedFields(Type a_type)
		{
			lock (s_fieldCache)
			{
				FieldInfo[] l_fields;
				if (s_fieldCache.TryGetValue(a_type, out l_fields))
					return l_fields;
				List<FieldInfo> l_list = new List<FieldInfo>();
				for (Type l_type = a_type; l_type != null && !IsEngineBase(l_type); l_type = l_type.BaseType)
				{
					bool l_engineType = l_type.Assembly == s_engineAssembly;
					foreach (FieldInfo l_field in l_type.GetFields(c_fieldFlags))
					{
						if (l_field.IsStatic || l_field.IsLiteral || l_field.IsInitOnly || l_field.IsDefined(typeof(NonSerializedAttribute), false)
							|| typeof(Delegate).IsAssignableFrom(l_field.FieldType))
							continue;
						if (l_engineType)
						{
							l_list.Add(l_field);
							continue;
						}
						if (!l_field.IsPublic && !l_field.IsDefined(typeof(SerializeField), true))
							continue;
						if (IsSerializableType(l_field.FieldType, 0))
							l_list.Add(l_field);
					}
				}
				l_fields = l_list.ToArray();
				s_fieldCache[a_type] = l_fields;
				return l_fields;
			}
		}

		private static bool IsSerializableType(Type a_type, int a_depth)
		{
			if (a_depth > 2)
				return false;
			if (a_type.IsPrimitive || a_type.IsEnum || a_type == typeof(string) || a_type.IsValueType)
				return true;
			if (typeof(Object).IsAssignableFrom(a_type))
				return true;
			// Nested collections pass this check (List<List<int>> reaches its int at depth 2 and
			// is accepted), whereas Unity's serializer skips fields that hold nested lists or
			// jagged arrays.
			if (a_type.IsArray)
				return a_type.GetArrayRank() == 1 && IsSerializableType(a_type.GetElementType(), a_depth + 1);
			if (a_type.IsGenericType && a_type.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(a_type.GetGenericArguments()[0], a_depth + 1);
			// A [Serializable] class of the game's own (not a framework collection or helper).
			return IsOwnSerializableClass(a_type);
		}

		private static bool IsOwnSerializableClass(Type a_type)
		{
			return a_type.IsClass && !a_type.IsAbstract && !a_type.IsGenericType && a_type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(a_type) && !typeof(IEnumerable).IsAssignableFrom(a_type)
				&& (a_type.Namespace == null || !a_type.Namespace.StartsWith("System"));
		}

		private static void CopyFields(object a_source, object a_target, Type a_type, Dictionary<object, object> a_map, int a_depth)
		{
			foreach (FieldInfo l_field in GetCopiedFields(a_type))
				l_field.SetValue(a_target, CopyValue(l_field.GetValue(a_source), a_map, a_depth));
		}

		/// <summary>One field value as Unity's serializer would copy it.</summary>
		private static object CopyValue(object a_value, Dictionary<object, object> a_map, int a_depth)
		{
			if (a_value == null)
				return null;
			Object l_object = a_value as Object;
			if ((object)l_object != null)
			{
				object l_mapped;
				return a_map.TryGetValue(l_object, out l_mapped) ? l_mapped : l_object;
			}
			Type l_type = a_value.GetType();
			if (l_type.IsValueType || a_value is string || a_depth >= c_maxDepth)
				return a_value;
			Array l_array = a_value as Array;
			if (l_array != null)
			{
				if (l_array.Rank != 1)
					return a_value;
				Array l_newArray = Array.CreateInstance(l_type.GetElementType(), l_array.Length);
				for (int i = 0; i < l_array.Length; i++)
					l_newArray.SetValue(CopyValue(l_array.GetValue(i), a_map, a_depth + 1), i);
				return l_newArray;
			}
			if (l_type.IsGenericType && l_type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l_source = (IList)a_value;
				IList l_newList = (IList)Activator.CreateInstance(l_type, l_source.Count);
				foreach (object l_item in l_source)
					l_newList.Add(CopyValue(l_item, a_map, a_depth + 1));
				return l_newList;
			}
			if (l_type.IsGenericType && l_type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				IDictionary l_source = (IDictionary)a_value;
				IDictionary l_newDictionary = (IDictionary)Activator.CreateInstance(l_type);
				foreach (DictionaryEntry l_entry in l_source)
					l_newDictionary[l_entry.Key] = CopyValue(l_entry.Value, a_map, a_depth + 1);
				return l_newDictionary;
			}
			if (IsOwnSerializableClass(l_type))
			{
				object l_copy;
				// Here an instance reached from two fields stays shared in the copy, and a cycle
				// resolves to the copy already made. Unity's serializer writes [Serializable]
				// class instances inline instead, so after Instantiate two fields that held one
				// object hold separate copies.
				if (a_map.TryGetValue(a_value, out l_copy))
					return l_copy;
				l_copy = CreateUninitialized(l_type);
				a_map[a_value] = l_copy;
				CopyFields(a_value, l_copy, l_type, a_map, a_depth + 1);
				return l_copy;
			}
			// Anything else (delegates, hashtables, plain helper objects of stand-in types) is shared.
			return a_value;
		}

		private static object CreateUninitialized(Type a_type)
		{
			try
			{
				return Activator.CreateInstance(a_type, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(a_type);
			}
		}
	}
}
