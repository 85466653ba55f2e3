// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity 4): the link to the GameObject, component
// lookup, SendMessage and the Unity 3 shortcuts; Behaviour.enabled.
using System;

namespace UnityEngine
{
	/// <summary>Something attached to a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return (object)m_gameObject == null ? null : m_gameObject.transform; } }

		internal override string GetName() { return (object)m_gameObject == null ? base.GetName() : m_gameObject.name; }

		internal override void SetName(string a_name)
		{
			if ((object)m_gameObject == null)
				base.SetName(a_name);
			else
				m_gameObject.name = a_name;
		}

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type a_type) { return m_gameObject.GetComponent(a_type); }
		public Component GetComponent(string a_typeName) { return m_gameObject.GetComponent(a_typeName); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool a_includeInactive) { return m_gameObject.GetComponentsInChildren<T>(a_includeInactive); }

		public void SendMessage(string a_methodName) { m_gameObject.SendMessage(a_methodName); }
		public void SendMessage(string a_methodName, object a_value) { m_gameObject.SendMessage(a_methodName, a_value); }
		public void SendMessage(string a_methodName, object a_value, SendMessageOptions a_options) { m_gameObject.SendMessage(a_methodName, a_value, a_options); }
		public void SendMessage(string a_methodName, SendMessageOptions a_options) { m_gameObject.SendMessage(a_methodName, a_options); }

		public Rigidbody rigidbody { get { return m_gameObject.GetComponent<Rigidbody>(); } }
		public Collider collider { get { return m_gameObject.GetComponent<Collider>(); } }
		public Renderer renderer { get { return m_gameObject.GetComponent<Renderer>(); } }
		public Animation animation { get { return m_gameObject.GetComponent<Animation>(); } }

		/// <summary>After Instantiate copied the fields of a_original into this clone (engine types fix up their own state).</summary>
		internal virtual void OnCloned(Component a_original) { }
	}

	/// <summary>A component that can be switched on and off.</summary>
	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value)
					return;
				m_enabled = value;
				Engine.OnEnabledChanged(this);
			}
		}
	}
}
