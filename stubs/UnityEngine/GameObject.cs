// Stand-in for UnityEngine.GameObject (Unity 4): components, active state (Unity 3 `active` too), tags, layer,
// SendMessage by name, the component shortcuts. Lifecycle messages are driven by Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An object in the scene (or a prefab asset when it came from Resources / an asset bundle).</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		/// <summary>Live scene object (false for prefab assets, which never get messages).</summary>
		internal bool m_inScene;
		/// <summary>activeInHierarchy as last seen by Engine (drives Awake/OnEnable/OnDisable).</summary>
		internal bool m_activeCached;
		private Transform m_transform;
		private string m_tag = "Untagged";

		/// <summary>A new, active scene object with only a Transform.</summary>
		public GameObject(string a_name) : this(a_name, true) { }

		/// <summary>Makes a GameObject that is a scene object or (a_inScene false) an asset/prefab shell.</summary>
		internal GameObject(string a_name, bool a_inScene)
		{
			name = a_name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (a_inScene)
				Engine.RegisterSceneObject(this);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public string tag
		{
			get { return m_tag; }
			set { m_tag = value ?? "Untagged"; }
		}

		public int layer { get; set; }

		public bool CompareTag(string a_tag) { return m_tag == a_tag; }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf)
					return false;
				Transform l_parent = m_transform.parent;
				return l_parent == null || l_parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Unity 3 style: reads activeInHierarchy, writes like SetActive.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool a_value)
		{
			if (m_activeSelf == a_value)
				return;
			m_activeSelf = a_value;
			Engine.RefreshActive(this);
		}

		/// <summary>Sets the active flag of this object and of every object below it.</summary>
		public void SetActiveRecursively(bool a_state)
		{
			SetSelfRecursive(this, a_state);
			Engine.RefreshActive(this);
		}

		private static void SetSelfRecursive(GameObject a_object, bool a_state)
		{
			a_object.m_activeSelf = a_state;
			foreach (Transform l_child in a_object.m_transform.m_children.ToArray())
				SetSelfRecursive(l_child.gameObject, a_state);
		}

		// ---- components ----

		public T GetComponent<T>()
		{
			foreach (Component l_component in m_components)
			{
				if (l_component is T && IsAlive(l_component))
					return (T)(object)l_component;
			}
			return default(T);
		}

		public Component GetComponent(Type a_type)
		{
			if (a_type == null)
				return null;
			foreach (Component l_component in m_components)
			{
				if (a_type.IsInstanceOfType(l_component) && IsAlive(l_component))
					return l_component;
			}
			return null;
		}

		/// <summary>Looks the component type up by its class name in the loaded assemblies.</summary>
		public Component GetComponent(string a_typeName)
		{
			return GetComponent(TypeLookup.Find(a_typeName));
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
				return default(T);
			T l_found = GetComponent<T>();
			if (l_found != null)
				return l_found;
			foreach (Transform l_child in m_transform.m_children)
			{
				l_found = l_child.gameObject.GetComponentInChildren<T>();
				if (l_found != null)
					return l_found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool a_includeInactive)
		{
			List<T> l_list = new List<T>();
			CollectInChildren(this, a_includeInactive, l_list);
			return l_list.ToArray();
		}

		private static void CollectInChildren<T>(GameObject a_object, bool a_includeInactive, List<T> a_list)
		{
			if (!a_includeInactive && !a_object.activeInHierarchy)
				return;
			foreach (Component l_component in a_object.m_components)
			{
				if (l_component is T && IsAlive(l_component))
					a_list.Add((T)(object)l_component);
			}
			foreach (Transform l_child in a_object.m_transform.m_children)
				CollectInChildren(l_child.gameObject, a_includeInactive, a_list);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Creates the component (non-public constructors too); Awake runs at once on an active scene object.</summary>
		public Component AddComponent(Type a_type)
		{
			if (a_type == null || !typeof(Component).IsAssignableFrom(a_type) || a_type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + (a_type == null ? "null" : a_type.Name) + " is not a component type");
				return null;
			}
			if (a_type == typeof(Transform))
				return m_transform;
			foreach (object l_attribute in a_type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent l_require = (RequireComponent)l_attribute;
				foreach (Type l_required in new Type[] { l_require.m_Type0, l_require.m_Type1, l_require.m_Type2 })
				{
					if (l_required != null && GetComponent(l_required) == null)
						AddComponent(l_required);
				}
			}
			Component l_component = (Component)Activator.CreateInstance(a_type, true);
			l_component.m_gameObject = this;
			m_components.Add(l_component);
			Engine.OnComponentAdded(l_component);
			return l_component;
		}

		// ---- messages ----

		public void SendMessage(string a_methodName)
		{
			Messages.Send(this, a_methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string a_methodName, object a_value)
		{
			Messages.Send(this, a_methodName, a_value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string a_methodName, object a_value, SendMessageOptions a_options)
		{
			Messages.Send(this, a_methodName, a_value, true, a_options);
		}

		public void SendMessage(string a_methodName, SendMessageOptions a_options)
		{
			Messages.Send(this, a_methodName, null, false, a_options);
		}

		// ---- finding ----

		/// <summary>Active scene objects with the tag.</summary>
		public static GameObject[] FindGameObjectsWithTag(string a_tag)
		{
			List<GameObject> l_list = new List<GameObject>();
			foreach (GameObject l_object in Engine.SceneObjects)
			{
				if (l_object.m_tag == a_tag && l_object.activeInHierarchy)
					l_list.Add(l_object);
			}
			return l_list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string a_tag)
		{
			GameObject[] l_found = FindGameObjectsWithTag(a_tag);
			return l_found.Length > 0 ? l_found[0] : null;
		}

		// ---- shortcuts (Unity 3/4) ----

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
