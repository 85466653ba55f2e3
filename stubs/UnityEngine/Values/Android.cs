// Stand-in for Unity's Android JNI bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNIHelper, AndroidJNI,
// jvalue). The game calls it only on Android; here every call is inert: it does nothing, returns the default value
// and never throws.
using System;

namespace UnityEngine
{
	/// <summary>A JNI argument value (a union in Unity; plain fields here).</summary>
	public struct jvalue
	{
		public bool z;
		public byte b;
		public char c;
		public short s;
		public int i;
		public long j;
		public float f;
		public double d;
		public IntPtr l;
	}

	/// <summary>A Java object instance; inert.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
		public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }

		public IntPtr GetRawObject() { return IntPtr.Zero; }
		public IntPtr GetRawClass() { return IntPtr.Zero; }

		public void Dispose() { }
	}

	/// <summary>A Java class (for static calls); inert.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>JNI helpers; inert.</summary>
	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return IntPtr.Zero; }

		/// <summary>One (empty) jvalue per argument.</summary>
		public static jvalue[] CreateJNIArgArray(object[] args)
		{
			return new jvalue[args == null ? 0 : args.Length];
		}
	}

	/// <summary>Raw JNI calls; inert.</summary>
	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return IntPtr.Zero; }
	}
}
