// Stand-in for small UnityEngine enums and attributes: SendMessageOptions, ForceMode, WrapMode, QueueMode,
// HideInInspector (allowed on any member, since the code puts it on an enum and on methods),
// SerializeField, RequireComponent.
using System;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 5
	}

	/// <summary>Hides a member in the inspector (no effect here).</summary>
	public sealed class HideInInspector : Attribute
	{
	}

	/// <summary>A non-public field that is serialized (copied by Instantiate).</summary>
	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>Components that AddComponent adds first when missing.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}
