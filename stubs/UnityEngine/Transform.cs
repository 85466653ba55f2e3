// Stand-in for UnityEngine.Transform (Unity 4): the hierarchy (setting parent keeps the world pose), local and world
// position/rotation/scale composed through the parent chain, children by index/name/enumeration, LookAt, Translate,
// Rotate, RotateAround, point/direction transforms and the matrices. Rotations are normalized when set, so a
// zero quaternion becomes identity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of a GameObject, and its place in the hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		private Vector3 m_localPosition = Vector3.zero;
		private Quaternion m_localRotation = Quaternion.identity;
		private Vector3 m_localScale = Vector3.one;
		private Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		internal Transform() { }

		// ---- hierarchy ----

		/// <summary>Setting the parent keeps the world position, rotation and (as far as possible) scale.</summary>
		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform a_parent, bool a_worldPositionStays)
		{
			if ((object)a_parent == (object)m_parent)
				return;
			for (Transform l_check = a_parent; (object)l_check != null; l_check = l_check.m_parent)
			{
				if ((object)l_check == (object)this)
				{
					Debug.LogError("Cannot make " + name + " a child of itself or of one of its children");
					return;
				}
			}
			Vector3 l_position = position;
			Quaternion l_rotation = rotation;
			Vector3 l_scale = lossyScale;
			SetParentRaw(a_parent);
			if (a_worldPositionStays)
			{
				position = l_position;
				rotation = l_rotation;
				Vector3 l_parentScale = (object)m_parent == null ? Vector3.one : m_parent.lossyScale;
				m_localScale = new Vector3(SafeDivide(l_scale.x, l_parentScale.x), SafeDivide(l_scale.y, l_parentScale.y), SafeDivide(l_scale.z, l_parentScale.z));
			}
			if ((object)gameObject != null)
				Engine.RefreshActive(gameObject);
		}

		/// <summary>Links the parent without touching the local pose (used while cloning).</summary>
		internal void SetParentRaw(Transform a_parent)
		{
			if ((object)m_parent != null)
				m_parent.m_children.Remove(this);
			m_parent = a_parent;
			if ((object)a_parent != null)
				a_parent.m_children.Add(this);
		}

		public Transform root
		{
			get
			{
				Transform l_root = this;
				while ((object)l_root.m_parent != null)
					l_root = l_root.m_parent;
				return l_root;
			}
		}

		public int childCount { get { return m_children.Count; } }

		public Transform GetChild(int a_index)
		{
			if (a_index < 0 || a_index >= m_children.Count)
				throw new UnityException("Transform child out of bounds");
			return m_children[a_index];
		}

		/// <summary>Finds a child by name; "a/b" goes down the path.</summary>
		public Transform Find(string a_name)
		{
			if (a_name == null)
				return null;
			Transform l_current = this;
			foreach (string l_part in a_name.Split('/'))
			{
				Transform l_next = null;
				foreach (Transform l_child in l_current.m_children)
				{
					if (l_child.name == l_part)
					{
						l_next = l_child;
						break;
					}
				}
				if ((object)l_next == null)
					return null;
				l_current = l_next;
			}
			return l_current;
		}

		public Transform FindChild(string a_name) { return Find(a_name); }

		/// <summary>Enumerates the children (a copy, so the loop may re-parent them).</summary>
		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		// ---- local pose ----

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = Quaternion.Normalize(value); }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		// ---- world pose ----

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : Quaternion.Normalize(m_parent.rotation * m_localRotation); }
			set
			{
				Quaternion l_value = Quaternion.Normalize(value);
				localRotation = (object)m_parent == null ? l_value : Quaternion.Inverse(m_parent.rotation) * l_value;
			}
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>World scale, ignoring the skew a rotated parent would add.</summary>
		public Vector3 lossyScale
		{
			get
			{
				if ((object)m_parent == null)
					return m_localScale;
				Vector3 l_parentScale = m_parent.lossyScale;
				return new Vector3(l_parentScale.x * m_localScale.x, l_parentScale.y * m_localScale.y, l_parentScale.z * m_localScale.z);
			}
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 right
		{
			get { return rotation * new Vector3(1f, 0f, 0f); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 l_local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
				return (object)m_parent == null ? l_local : m_parent.localToWorldMatrix * l_local;
			}
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		// ---- conversions ----

		public Vector3 TransformPoint(Vector3 a_position)
		{
			Vector3 l_scaled = new Vector3(a_position.x * m_localScale.x, a_position.y * m_localScale.y, a_position.z * m_localScale.z);
			Vector3 l_inParent = m_localRotation * l_scaled + m_localPosition;
			return (object)m_parent == null ? l_inParent : m_parent.TransformPoint(l_inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 a_position)
		{
			Vector3 l_inParent = (object)m_parent == null ? a_position : m_parent.InverseTransformPoint(a_position);
			Vector3 l_rotated = Quaternion.Inverse(m_localRotation) * (l_inParent - m_localPosition);
			return new Vector3(SafeDivide(l_rotated.x, m_localScale.x), SafeDivide(l_rotated.y, m_localScale.y), SafeDivide(l_rotated.z, m_localScale.z));
		}

		public Vector3 TransformDirection(Vector3 a_direction) { return rotation * a_direction; }

		// ---- movement ----

		/// <summary>Turns the forward axis toward the point, world up kept up.</summary>
		public void LookAt(Vector3 a_worldPosition)
		{
			Vector3 l_forward = a_worldPosition - position;
			if (l_forward.sqrMagnitude < 1e-10f)
				return;
			rotation = Quaternion.LookRotation(l_forward, Vector3.up);
		}

		/// <summary>Moves along the transform's own axes (Unity's default, Space.Self).</summary>
		public void Translate(float a_x, float a_y, float a_z)
		{
			position = position + TransformDirection(new Vector3(a_x, a_y, a_z));
		}

		/// <summary>Turns about the transform's own axes (Unity's default, Space.Self).</summary>
		public void Rotate(Vector3 a_eulerAngles)
		{
			localRotation = m_localRotation * Quaternion.Euler(a_eulerAngles);
		}

		/// <summary>Turns the transform about an axis through a world point (position and rotation).</summary>
		public void RotateAround(Vector3 a_point, Vector3 a_axis, float a_angle)
		{
			Quaternion l_turn = Quaternion.AngleAxis(a_angle, a_axis);
			position = a_point + l_turn * (position - a_point);
			rotation = l_turn * rotation;
		}

		private static float SafeDivide(float a_value, float a_divisor)
		{
			return a_divisor == 0f ? 0f : a_value / a_divisor;
		}

		internal void CopyLocalPoseFrom(Transform a_other)
		{
			m_localPosition = a_other.m_localPosition;
			m_localRotation = a_other.m_localRotation;
			m_localScale = a_other.m_localScale;
		}
	}

	/// <summary>Stand-in for UnityEngine.UnityException.</summary>
	public class UnityException : Exception
	{
		public UnityException(string a_message) : base(a_message) { }
	}
}
