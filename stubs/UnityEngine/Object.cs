// Stand-in for UnityEngine.Object (Unity 4): names, instance ids, destroyed objects that compare equal to null,
// deferred Destroy, DestroyImmediate and Instantiate (which clones a whole hierarchy, see Cloner.cs).
using System;

namespace UnityEngine
{
	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null, as in Unity.</summary>
	public class Object
	{
		private static int s_nextInstanceId;

		private int m_instanceId;
		private string m_name = "";
		internal bool m_isDestroyed;

		public Object()
		{
			m_instanceId = System.Threading.Interlocked.Increment(ref s_nextInstanceId);
		}

		/// <summary>The object's name; a component shares its GameObject's name.</summary>
		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string a_name) { m_name = a_name; }

		public int GetInstanceID() { return m_instanceId; }

		/// <summary>True while the object exists (not null, not destroyed).</summary>
		internal static bool IsAlive(Object a_object)
		{
			return (object)a_object != null && !a_object.m_isDestroyed;
		}

		private static bool CompareObjects(Object a_left, Object a_right)
		{
			bool l_leftNull = !IsAlive(a_left);
			bool l_rightNull = !IsAlive(a_right);
			if (l_leftNull && l_rightNull)
				return true;
			if (l_leftNull || l_rightNull)
				return false;
			return ReferenceEquals(a_left, a_right);
		}

		public static bool operator ==(Object a_left, Object a_right) { return CompareObjects(a_left, a_right); }
		public static bool operator !=(Object a_left, Object a_right) { return !CompareObjects(a_left, a_right); }
		public static implicit operator bool(Object a_exists) { return IsAlive(a_exists); }

		public override bool Equals(object a_other)
		{
			if (a_other == null)
				return !IsAlive(this);
			Object l_other = a_other as Object;
			return (object)l_other != null && CompareObjects(this, l_other);
		}

		public override int GetHashCode() { return m_instanceId; }

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		/// <summary>Destroys the object at the end of the current frame.</summary>
		public static void Destroy(Object a_object)
		{
			Engine.ScheduleDestroy(a_object, 0f);
		}

		/// <summary>Destroys the object after a_delay seconds of game time (at the end of that frame).</summary>
		public static void Destroy(Object a_object, float a_delay)
		{
			Engine.ScheduleDestroy(a_object, a_delay);
		}

		/// <summary>Destroys the object at once.</summary>
		public static void DestroyImmediate(Object a_object)
		{
			Engine.DestroyNow(a_object);
		}

		/// <summary>Clones the object; a GameObject or Component brings its whole hierarchy with it.</summary>
		public static Object Instantiate(Object a_original)
		{
			return Cloner.Instantiate(a_original, false, Vector3.zero, Quaternion.identity);
		}

		/// <summary>Clones the object and places the clone's root at the given world pose.</summary>
		public static Object Instantiate(Object a_original, Vector3 a_position, Quaternion a_rotation)
		{
			return Cloner.Instantiate(a_original, true, a_position, a_rotation);
		}

		/// <summary>Copy of a plain asset (texture, material, clip ...) with an id of its own.</summary>
		internal virtual Object CloneAsset()
		{
			Object l_copy = (Object)MemberwiseClone();
			l_copy.m_instanceId = System.Threading.Interlocked.Increment(ref s_nextInstanceId);
			l_copy.m_isDestroyed = false;
			return l_copy;
		}

		/// <summary>Called when the object is destroyed (assets only; GameObjects and components are handled by Engine).</summary>
		internal virtual void OnDestroyedByEngine() { }
	}
}
