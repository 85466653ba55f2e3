// Stand-in for UnityEngine physics: Rigidbody (velocity, forces, gravity, integrated on the fixed step), Collider /
// BoxCollider / SphereCollider (trigger enter/exit by overlap; messages go to every script on both objects),
// Physics.Raycast against the colliders' shapes, RaycastHit. No collision response: nothing here bounces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A body moved by the fixed step: velocity, forces and gravity.</summary>
	public class Rigidbody : Component
	{
		[NonSerialized] private Vector3 m_velocity;
		[NonSerialized] private Vector3 m_angularVelocity;
		[NonSerialized] private Vector3 m_pendingVelocityChange;
		[NonSerialized] private Vector3 m_pendingAcceleration;
		private bool m_useGravity = true;
		/// <summary>
		/// Mass is fixed at 1 and no mass property is offered, so Force and Impulse act exactly
		/// like Acceleration and VelocityChange, whereas Unity lets mass be set and divides by it.
		/// </summary>
		private float m_mass = 1f;

		public Vector3 velocity
		{
			get { return m_velocity; }
			set { m_velocity = value; }
		}

		/// <summary>Radians per second about each world axis.</summary>
		public Vector3 angularVelocity
		{
			get { return m_angularVelocity; }
			set { m_angularVelocity = value; }
		}

		public bool useGravity
		{
			get { return m_useGravity; }
			set { m_useGravity = value; }
		}

		/// <summary>Applied on the next physics step: Force and Acceleration over the step, Impulse and VelocityChange at once.</summary>
		public void AddForce(Vector3 a_force, ForceMode a_mode)
		{
			switch (a_mode)
			{
				case ForceMode.Force:
					m_pendingAcceleration = m_pendingAcceleration + a_force * (1f / m_mass);
					break;
				case ForceMode.Acceleration:
					m_pendingAcceleration = m_pendingAcceleration + a_force;
					break;
				case ForceMode.Impulse:
					m_pendingVelocityChange = m_pendingVelocityChange + a_force * (1f / m_mass);
					break;
				case ForceMode.VelocityChange:
					m_pendingVelocityChange = m_pendingVelocityChange + a_force;
					break;
			}
		}

		internal void Integrate(float a_deltaTime)
		{
			m_velocity = m_velocity + m_pendingVelocityChange + m_pendingAcceleration * a_deltaTime;
			if (m_useGravity)
				m_velocity = m_velocity + Physics.s_gravity * a_deltaTime;
			m_pendingVelocityChange = Vector3.zero;
			m_pendingAcceleration = Vector3.zero;

			Transform l_transform = transform;
			l_transform.position = l_transform.position + m_velocity * a_deltaTime;
			// Angular velocity turns the transform but is never slowed here, whereas Unity damps
			// it each step with angular drag (0.05 by default) and caps it at maxAngularVelocity.
			float l_speed = m_angularVelocity.magnitude;
			if (l_speed > 1e-6f)
			{
				Quaternion l_turn = Quaternion.AngleAxis(l_speed * a_deltaTime * Mathf.Rad2Deg, m_angularVelocity * (1f / l_speed));
				l_transform.rotation = l_turn * l_transform.rotation;
			}
		}
	}

	/// <summary>A collider shape; triggers report enter/exit, any collider can be hit by a raycast.</summary>
	public class Collider : Component
	{
		private bool m_enabled = true;
		private bool m_isTrigger;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_isTrigger; }
			set { m_isTrigger = value; }
		}

		/// <summary>The Rigidbody on this object or the nearest one above it.</summary>
		internal Rigidbody AttachedBody()
		{
			for (Transform l_transform = transform; (object)l_transform != null; l_transform = l_transform.parent)
			{
				Rigidbody l_body = l_transform.gameObject.GetComponent<Rigidbody>();
				if (l_body != null)
					return l_body;
			}
			return null;
		}

		/// <summary>World shape: a sphere (a_isSphere) or an oriented box with half extents.</summary>
		internal virtual void GetWorldShape(out bool a_isSphere, out Vector3 a_center, out Quaternion a_rotation, out Vector3 a_halfExtents, out float a_radius)
		{
			a_isSphere = true;
			a_center = transform.position;
			a_rotation = transform.rotation;
			a_halfExtents = Vector3.zero;
			a_radius = 0f;
		}
	}

	/// <summary>Box shape (size in local space, centred on the object).</summary>
	public class BoxCollider : Collider
	{
		private Vector3 m_size = Vector3.one;

		public Vector3 size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		internal override void GetWorldShape(out bool a_isSphere, out Vector3 a_center, out Quaternion a_rotation, out Vector3 a_halfExtents, out float a_radius)
		{
			Transform l_transform = transform;
			Vector3 l_scale = l_transform.lossyScale;
			a_isSphere = false;
			a_center = l_transform.position;
			a_rotation = l_transform.rotation;
			a_halfExtents = new Vector3(Math.Abs(m_size.x * l_scale.x), Math.Abs(m_size.y * l_scale.y), Math.Abs(m_size.z * l_scale.z)) * 0.5f;
			a_radius = 0f;
		}
	}

	/// <summary>Sphere shape (radius in local space, centred on the object).</summary>
	public class SphereCollider : Collider
	{
		private float m_radius = 0.5f;

		public float radius
		{
			get { return m_radius; }
			set { m_radius = value; }
		}

		internal override void GetWorldShape(out bool a_isSphere, out Vector3 a_center, out Quaternion a_rotation, out Vector3 a_halfExtents, out float a_radius)
		{
			Transform l_transform = transform;
			Vector3 l_scale = l_transform.lossyScale;
			a_isSphere = true;
			a_center = l_transform.position;
			a_rotation = l_transform.rotation;
			a_halfExtents = Vector3.zero;
			a_radius = m_radius * Math.Max(Math.Abs(l_scale.x), Math.Max(Math.Abs(l_scale.y), Math.Abs(l_scale.z)));
		}
	}

	/// <summary>What a raycast hit.</summary>
	public struct RaycastHit
	{
		/// <summary>
		/// Only point and collider are filled in, while Unity's RaycastHit also carries distance,
		/// normal and other details of the hit.
		/// </summary>
		public Vector3 point { get; internal set; }
		public Collider collider { get; internal set; }
	}

	/// <summary>The physics step (run by Engine after FixedUpdate) and raycasts.</summary>
	public static class Physics
	{
		internal static readonly Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>Trigger pairs overlapping after the last step, keyed by instance ids.</summary>
		private static readonly Dictionary<(int, int), (Collider, Collider)> s_touching = new Dictionary<(int, int), (Collider, Collider)>();

		private struct Shape
		{
			public Collider m_collider;
			public Rigidbody m_body;
			public bool m_isSphere;
			public Vector3 m_center;
			public Quaternion m_rotation;
			public Vector3 m_halfExtents;
			public float m_radius;
		}

		internal static void ResetState()
		{
			s_touching.Clear();
		}

		/// <summary>Nearest collider (enabled, on an active object, on a layer in the mask) the ray enters within a_maxDistance.</summary>
		public static bool Raycast(Vector3 a_origin, Vector3 a_direction, out RaycastHit a_hitInfo, float a_maxDistance, int a_layerMask)
		{
			a_hitInfo = new RaycastHit();
			float l_length = a_direction.magnitude;
			if (l_length < 1e-9f)
				return false;
			Vector3 l_direction = a_direction * (1f / l_length);
			bool l_hit = false;
			float l_best = a_maxDistance;
			foreach (Shape l_shape in LiveShapes())
			{
				if ((a_layerMask & (1 << l_shape.m_collider.gameObject.layer)) == 0)
					continue;
				float l_distance;
				if (RayHits(l_shape, a_origin, l_direction, out l_distance) && l_distance <= l_best)
				{
					l_best = l_distance;
					l_hit = true;
					RaycastHit l_info = new RaycastHit();
					l_info.point = a_origin + l_direction * l_distance;
					l_info.collider = l_shape.m_collider;
					a_hitInfo = l_info;
				}
			}
			return l_hit;
		}

		/// <summary>One fixed step: move the rigidbodies, then send trigger enter/exit.</summary>
		internal static void Simulate(float a_deltaTime)
		{
			foreach (GameObject l_object in Engine.SceneObjects)
			{
				if (!l_object.m_activeCached)
					continue;
				Rigidbody l_body = l_object.GetComponent<Rigidbody>();
				if (l_body != null)
					l_body.Integrate(a_deltaTime);
			}
			UpdateTriggers();
		}

		private static List<Shape> LiveShapes()
		{
			List<Shape> l_shapes = new List<Shape>();
			foreach (GameObject l_object in Engine.SceneObjects)
			{
				if (!l_object.m_activeCached)
					continue;
				foreach (Component l_component in l_object.m_components)
				{
					Collider l_collider = l_component as Collider;
					if (l_collider == null || !Object.IsAlive(l_collider) || !l_collider.enabled)
						continue;
					Shape l_shape = new Shape();
					l_shape.m_collider = l_collider;
					l_shape.m_body = l_collider.AttachedBody();
					l_collider.GetWorldShape(out l_shape.m_isSphere, out l_shape.m_center, out l_shape.m_rotation, out l_shape.m_halfExtents, out l_shape.m_radius);
					l_shapes.Add(l_shape);
				}
			}
			return l_shapes;
		}

		private static void UpdateTriggers()
		{
			List<Shape> l_shapes = LiveShapes();
			Dictionary<(int, int), (Collider, Collider)> l_now = new Dictionary<(int, int), (Collider, Collider)>();
			List<(Collider, Collider)> l_entered = new List<(Collider, Collider)>();
			for (int i = 0; i < l_shapes.Count; i++)
			{
				for (int j = i + 1; j < l_shapes.Count; j++)
				{
					Shape l_a = l_shapes[i];
					Shape l_b = l_shapes[j];
					// Pairs in which neither collider is a trigger are skipped, so solid colliders
					// touching each other send no OnCollisionEnter, OnCollisionStay or
					// OnCollisionExit here, unlike Unity.
					if (!l_a.m_collider.isTrigger && !l_b.m_collider.isTrigger)
						continue;
					// Unity needs a rigidbody on one side, and a body's own colliders don't trigger each other.
					if (l_a.m_body == null && l_b.m_body == null)
						continue;
					if (l_a.m_body != null && (object)l_a.m_body == (object)l_b.m_body)
						continue;
					if (!Overlap(l_a, l_b))
						continue;
					int l_idA = l_a.m_collider.GetInstanceID();
					int l_idB = l_b.m_collider.GetInstanceID();
					(int, int) l_key = l_idA < l_idB ? (l_idA, l_idB) : (l_idB, l_idA);
					l_now[l_key] = (l_a.m_collider, l_b.m_collider);
					if (!s_touching.ContainsKey(l_key))
						l_entered.Add((l_a.m_collider, l_b.m_collider));
				}
			}
			List<(Collider, Collider)> l_exited = new List<(Collider, Collider)>();
			foreach (KeyValuePair<(int, int), (Collider, Collider)> l_pair in s_touching)
			{
				if (!l_now.ContainsKey(l_pair.Key))
					l_exited.Add(l_pair.Value);
			}
			s_touching.Clear();
			foreach (KeyValuePair<(int, int), (Collider, Collider)> l_pair in l_now)
				s_touching[l_pair.Key] = l_pair.Value;
			foreach ((Collider, Collider) l_pair in l_exited)
			{
				// A collider that was disabled, deactivated or destroyed leaves without a message, as in Unity.
				if (StillLive(l_pair.Item1) && StillLive(l_pair.Item2))
					SendPair("OnTriggerExit", l_pair.Item1, l_pair.Item2);
			}
			// Only enter and exit messages are sent; unlike Unity, no OnTriggerStay arrives on the
			// steps while a pair keeps overlapping.
			foreach ((Collider, Collider) l_pair in l_entered)
				SendPair("OnTriggerEnter", l_pair.Item1, l_pair.Item2);
		}

		private static bool StillLive(Collider a_collider)
		{
			return Object.IsAlive(a_collider) && a_collider.enabled && a_collider.gameObject.m_activeCached;
		}

		private static void SendPair(string a_message, Collider a_first, Collider a_second)
		{
			SendTo(a_message, a_first, a_second);
			SendTo(a_message, a_second, a_first);
		}

		/// <summary>To every script on the collider's object (and on its rigidbody's object when that is another one).</summary>
		private static void SendTo(string a_message, Collider a_receiver, Collider a_other)
		{
			if (!Object.IsAlive(a_receiver))
				return;
			List<GameObject> l_targets = new List<GameObject>();
			l_targets.Add(a_receiver.gameObject);
			Rigidbody l_body = a_receiver.AttachedBody();
			if (l_body != null && (object)l_body.gameObject != (object)a_receiver.gameObject)
				l_targets.Add(l_body.gameObject);
			foreach (GameObject l_target in l_targets)
			{
				foreach (Component l_component in l_target.m_components.ToArray())
				{
					MonoBehaviour l_behaviour = l_component as MonoBehaviour;
					if (l_behaviour != null && Object.IsAlive(l_behaviour) && l_target.m_activeCached)
						Messages.Call(l_behaviour, a_message, a_other, true);
				}
			}
		}

		// ---- geometry ----

		private static bool Overlap(Shape a_first, Shape a_second)
		{
			if (a_first.m_isSphere && a_second.m_isSphere)
			{
				float l_reach = a_first.m_radius + a_second.m_radius;
				return (a_first.m_center - a_second.m_center).sqrMagnitude <= l_reach * l_reach;
			}
			if (a_first.m_isSphere)
				return SphereBox(a_first, a_second);
			if (a_second.m_isSphere)
				return SphereBox(a_second, a_first);
			// Two boxes are compared by their world axis-aligned bounds, so rotated boxes can
			// count as overlapping when their exact shapes, which Unity tests, do not touch.
			Vector3 l_minA, l_maxA, l_minB, l_maxB;
			BoxBounds(a_first, out l_minA, out l_maxA);
			BoxBounds(a_second, out l_minB, out l_maxB);
			return l_minA.x <= l_maxB.x && l_maxA.x >= l_minB.x && l_minA.y <= l_maxB.y && l_maxA.y >= l_minB.y
				&& l_minA.z <= l_maxB.z && l_maxA.z >= l_minB.z;
		}

		private static bool SphereBox(Shape a_sphere, Shape a_box)
		{
			Vector3 l_local = Quaternion.Inverse(a_box.m_rotation) * (a_sphere.m_center - a_box.m_center);
			Vector3 l_half = a_box.m_halfExtents;
			Vector3 l_closest = new Vector3(Mathf.Clamp(l_local.x, -l_half.x, l_half.x), Mathf.Clamp(l_local.y, -l_half.y, l_half.y), Mathf.Clamp(l_local.z, -l_half.z, l_half.z));
			return (l_local - l_closest).sqrMagnitude <= a_sphere.m_radius * a_sphere.m_radius;
		}

		/// <summary>World axis-aligned bounds of an oriented box.</summary>
		private static void BoxBounds(Shape a_box, out Vector3 a_min, out Vector3 a_max)
		{
			Vector3 l_x = a_box.m_rotation * new Vector3(a_box.m_halfExtents.x, 0f, 0f);
			Vector3 l_y = a_box.m_rotation * new Vector3(0f, a_box.m_halfExtents.y, 0f);
			Vector3 l_z = a_box.m_rotation * new Vector3(0f, 0f, a_box.m_halfExtents.z);
			Vector3 l_extent = new Vector3(Math.Abs(l_x.x) + Math.Abs(l_y.x) + Math.Abs(l_z.x), Math.Abs(l_x.y) + Math.Abs(l_y.y) + Math.Abs(l_z.y),
				Math.Abs(l_x.z) + Math.Abs(l_y.z) + Math.Abs(l_z.z));
			a_min = a_box.m_center - l_extent;
			a_max = a_box.m_center + l_extent;
		}

		/// <summary>Where a ray starting outside the shape enters it (a ray starting inside hits nothing, as in Unity).</summary>
		private static bool RayHits(Shape a_shape, Vector3 a_origin, Vector3 a_direction, out float a_distance)
		{
			a_distance = 0f;
			if (a_shape.m_isSphere)
			{
				Vector3 l_offset = a_origin - a_shape.m_center;
				float l_c = l_offset.sqrMagnitude - a_shape.m_radius * a_shape.m_radius;
				if (l_c <= 0f)
					return false;
				float l_b = Vector3.Dot(l_offset, a_direction);
				float l_discriminant = l_b * l_b - l_c;
				if (l_b > 0f || l_discriminant < 0f)
					return false;
				a_distance = -l_b - (float)Math.Sqrt(l_discriminant);
				return true;
			}
			Quaternion l_inverse = Quaternion.Inverse(a_shape.m_rotation);
			Vector3 l_origin = l_inverse * (a_origin - a_shape.m_center);
			Vector3 l_dir = l_inverse * a_direction;
			Vector3 l_half = a_shape.m_halfExtents;
			float[] l_o = { l_origin.x, l_origin.y, l_origin.z };
			float[] l_d = { l_dir.x, l_dir.y, l_dir.z };
			float[] l_h = { l_half.x, l_half.y, l_half.z };
			if (Math.Abs(l_o[0]) <= l_h[0] && Math.Abs(l_o[1]) <= l_h[1] && Math.Abs(l_o[2]) <= l_h[2])
				return false;
			float l_near = float.NegativeInfinity;
			float l_far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(l_d[i]) < 1e-9f)
				{
					if (Math.Abs(l_o[i]) > l_h[i])
						return false;
					continue;
				}
				float l_t1 = (-l_h[i] - l_o[i]) / l_d[i];
				float l_t2 = (l_h[i] - l_o[i]) / l_d[i];
				float l_enter = Math.Min(l_t1, l_t2);
				float l_exit = Math.Max(l_t1, l_t2);
				l_near = Math.Max(l_near, l_enter);
				l_far = Math.Min(l_far, l_exit);
			}
			if (float.IsNegativeInfinity(l_near) || l_near > l_far || l_near < 0f)
				return false;
			a_distance = l_near;
			return true;
		}
	}
}
