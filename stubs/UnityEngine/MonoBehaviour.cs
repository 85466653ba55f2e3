// Stand-in for UnityEngine.MonoBehaviour (Unity 4): script base class with coroutines. The lifecycle messages
// (Awake, Start, Update ...) are found by name and called by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base class of the game's scripts.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awakeDone;
		internal bool m_startDone;
		internal bool m_startQueued;
		/// <summary>OnEnable has been sent and OnDisable not yet.</summary>
		internal bool m_enableSent;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		/// <summary>Starts a coroutine; it runs at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator a_routine)
		{
			if (a_routine == null)
				throw new NullReferenceException("StartCoroutine: routine is null");
			return Coroutines.Start(this, a_routine, null);
		}

		/// <summary>Starts the coroutine method of this name (private methods too); StopCoroutine(name) can stop it.</summary>
		public Coroutine StartCoroutine(string a_methodName)
		{
			return StartCoroutine(a_methodName, null);
		}

		public Coroutine StartCoroutine(string a_methodName, object a_value)
		{
			object[] l_args;
			MethodInfo l_method = Messages.Select(GetType(), a_methodName, a_value, a_value != null, out l_args);
			if (l_method == null || !typeof(IEnumerator).IsAssignableFrom(l_method.ReturnType))
			{
				Debug.LogError("Coroutine '" + a_methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator l_routine = (IEnumerator)l_method.Invoke(this, l_args);
			return Coroutines.Start(this, l_routine, a_methodName);
		}

		/// <summary>Stops the coroutines of this behaviour that were started by this name (not those started from an IEnumerator).</summary>
		public void StopCoroutine(string a_methodName)
		{
			foreach (Coroutine l_coroutine in m_coroutines.ToArray())
			{
				if (l_coroutine.m_methodName == a_methodName)
					Coroutines.Stop(l_coroutine);
			}
		}

		public void StopAllCoroutines()
		{
			Coroutines.StopAll(this);
		}
	}
}
