// Stand-in for Unity's message dispatch by method name (SendMessage, the lifecycle messages, StartCoroutine(string)):
// methods are found by reflection on the instance type and its bases, private ones too, and cached per type.
// Also the class-name-to-type lookup behind GetComponent(string).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Finds and calls script methods by name.</summary>
	internal static class Messages
	{
		private const BindingFlags c_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();
		private static readonly object s_lock = new object();

		/// <summary>The methods of this name, most derived type first, stopping at the engine's base classes.</summary>
		internal static MethodInfo[] Find(Type a_type, string a_name)
		{
			lock (s_lock)
			{
				MethodInfo[] l_methods;
				if (s_cache.TryGetValue((a_type, a_name), out l_methods))
					return l_methods;
				List<MethodInfo> l_list = new List<MethodInfo>();
				for (Type l_type = a_type; l_type != null && !IsEngineBase(l_type); l_type = l_type.BaseType)
				{
					foreach (MethodInfo l_method in l_type.GetMethods(c_flags))
					{
						if (l_method.Name != a_name || l_method.IsGenericMethodDefinition || l_method.GetParameters().Length > 1)
							continue;
						// An override is already represented by the more derived declaration.
						bool l_known = false;
						foreach (MethodInfo l_other in l_list)
						{
							if (l_method.IsVirtual && SameMethod(l_other.GetBaseDefinition(), l_method.GetBaseDefinition()))
								l_known = true;
						}
						if (!l_known)
							l_list.Add(l_method);
					}
				}
				l_methods = l_list.ToArray();
				s_cache[(a_type, a_name)] = l_methods;
				return l_methods;
			}
		}

		private static bool SameMethod(MethodInfo a_left, MethodInfo a_right)
		{
			return a_left.MetadataToken == a_right.MetadataToken && a_left.Module == a_right.Module;
		}

		private static bool IsEngineBase(Type a_type)
		{
			return a_type == typeof(MonoBehaviour) || a_type == typeof(Behaviour) || a_type == typeof(Component)
				|| a_type == typeof(Object) || a_type == typeof(object);
		}

		/// <summary>
		/// Picks the method to call: with a value, a one-parameter method that takes it (converted when numeric),
		/// else a parameterless one; without a value, a parameterless one, else a one-parameter one given its default.
		/// </summary>
		internal static MethodInfo Select(Type a_type, string a_name, object a_value, bool a_hasValue, out object[] a_args)
		{
			MethodInfo[] l_methods = Find(a_type, a_name);
			a_args = null;
			if (l_methods.Length == 0)
				return null;
			if (a_hasValue && a_value != null)
			{
				foreach (MethodInfo l_method in l_methods)
				{
					ParameterInfo[] l_params = l_method.GetParameters();
					if (l_params.Length == 1 && l_params[0].ParameterType.IsInstanceOfType(a_value))
					{
						a_args = new object[] { a_value };
						return l_method;
					}
				}
				foreach (MethodInfo l_method in l_methods)
				{
					ParameterInfo[] l_params = l_method.GetParameters();
					object l_converted;
					if (l_params.Length == 1 && TryConvert(a_value, l_params[0].ParameterType, out l_converted))
					{
						a_args = new object[] { l_converted };
						return l_method;
					}
				}
			}
			else if (a_hasValue)
			{
				foreach (MethodInfo l_method in l_methods)
				{
					ParameterInfo[] l_params = l_method.GetParameters();
					if (l_params.Length == 1 && !l_params[0].ParameterType.IsValueType)
					{
						a_args = new object[] { null };
						return l_method;
					}
				}
			}
			foreach (MethodInfo l_method in l_methods)
			{
				if (l_method.GetParameters().Length == 0)
				{
					a_args = new object[0];
					return l_method;
				}
			}
			if (!a_hasValue)
			{
				foreach (MethodInfo l_method in l_methods)
				{
					Type l_paramType = l_method.GetParameters()[0].ParameterType;
					a_args = new object[] { l_paramType.IsValueType ? Activator.CreateInstance(l_paramType) : null };
					return l_method;
				}
			}
			return null;
		}

		/// <summary>Converts numbers, enums and strings to the receiver's parameter type (e.g. a float tween value to int).</summary>
		internal static bool TryConvert(object a_value, Type a_target, out object a_result)
		{
			a_result = null;
			try
			{
				if (a_target.IsEnum)
				{
					if (a_value is string)
						a_result = Enum.Parse(a_target, (string)a_value, true);
					else if (a_value is IConvertible)
						a_result = Enum.ToObject(a_target, Convert.ToInt64(a_value, CultureInfo.InvariantCulture));
					return a_result != null;
				}
				if (a_value is IConvertible && (a_target.IsPrimitive || a_target == typeof(string) || a_target == typeof(decimal)))
				{
					object l_value = a_value;
					if (a_value is Enum)
						l_value = Convert.ToInt64(a_value, CultureInfo.InvariantCulture);
					a_result = Convert.ChangeType(l_value, a_target, CultureInfo.InvariantCulture);
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>Calls the method on the target, logging (not throwing) an exception; a returned IEnumerator is started as a coroutine.</summary>
		internal static void Invoke(Component a_target, MethodInfo a_method, object[] a_args)
		{
			object l_result;
			try
			{
				l_result = a_method.Invoke(a_target, a_args);
			}
			catch (TargetInvocationException l_exception)
			{
				Debug.LogException(l_exception.InnerException ?? l_exception);
				return;
			}
			catch (Exception l_exception)
			{
				Debug.LogException(l_exception);
				return;
			}
			IEnumerator l_routine = l_result as IEnumerator;
			MonoBehaviour l_behaviour = a_target as MonoBehaviour;
			if (l_routine != null && l_behaviour != null)
				Coroutines.Start(l_behaviour, l_routine, null);
		}

		/// <summary>Calls a message (no argument, or the one given) on one behaviour if it has it; true if it had it.</summary>
		internal static bool Call(MonoBehaviour a_target, string a_name, object a_value, bool a_hasValue)
		{
			object[] l_args;
			MethodInfo l_method = Select(a_target.GetType(), a_name, a_value, a_hasValue, out l_args);
			if (l_method == null)
				return false;
			Invoke(a_target, l_method, l_args);
			return true;
		}

		/// <summary>Calls a parameterless lifecycle message (Awake, Start, Update ...) if the behaviour has one.</summary>
		internal static bool Call(MonoBehaviour a_target, string a_name)
		{
			foreach (MethodInfo l_method in Find(a_target.GetType(), a_name))
			{
				if (l_method.GetParameters().Length == 0)
				{
					Invoke(a_target, l_method, null);
					return true;
				}
			}
			return false;
		}

		/// <summary>GameObject.SendMessage: every MonoBehaviour on an active object, enabled or not.</summary>
		internal static void Send(GameObject a_object, string a_name, object a_value, bool a_hasValue, SendMessageOptions a_options)
		{
			bool l_received = false;
			if (a_object.activeInHierarchy)
			{
				foreach (Component l_component in a_object.m_components.ToArray())
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour == null || !Object.IsAlive(l_behaviour))
						continue;
					if (Call(l_behaviour, a_name, a_value, a_hasValue))
						l_received = true;
				}
			}
			if (!l_received && a_options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + a_name + " has no receiver!");
		}
	}

	/// <summary>Class name to Type, for GetComponent(string).</summary>
	internal static class TypeLookup
	{
		private static readonly Dictionary<string, Type> s_cache = new Dictionary<string, Type>();

		internal static Type Find(string a_name)
		{
			if (string.IsNullOrEmpty(a_name))
				return null;
			lock (s_cache)
			{
				Type l_type;
				if (s_cache.TryGetValue(a_name, out l_type))
					return l_type;
				foreach (Assembly l_assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] l_types;
					try
					{
						l_types = l_assembly.GetTypes();
					}
					catch (ReflectionTypeLoadException l_exception)
					{
						l_types = l_exception.Types;
					}
					foreach (Type l_candidate in l_types)
					{
						if (l_candidate != null && typeof(Component).IsAssignableFrom(l_candidate)
							&& (l_candidate.Name == a_name || l_candidate.FullName == a_name))
						{
							l_type = l_candidate;
							break;
						}
					}
					if (l_type != null)
						break;
				}
				s_cache[a_name] = l_type;
				return l_type;
			}
		}
	}
}
