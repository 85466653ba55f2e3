// Stand-in for Unity's coroutine scheduler and yield instructions: Coroutine, YieldInstruction, WaitForSeconds
// (scaled time), WaitForEndOfFrame, AsyncOperation. `yield return` null / WaitForSeconds / WaitForEndOfFrame /
// a nested IEnumerator / a WWW (until done) / a Coroutine (until finished) / an AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Base of the things a coroutine can yield.</summary>
	public class YieldInstruction
	{
	}

	/// <summary>Waits this many seconds of scaled game time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;

		public WaitForSeconds(float a_seconds)
		{
			m_seconds = a_seconds;
		}
	}

	/// <summary>Resumes after LateUpdate, at the end of the frame.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	/// <summary>A background operation; the stand-in's operations are finished when returned (a yield waits one frame).</summary>
	public class AsyncOperation : YieldInstruction
	{
	}

	/// <summary>A running coroutine (what StartCoroutine returns; can be yielded to wait for it).</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal string m_methodName;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;

		internal Coroutines.WaitKind m_wait;
		internal int m_waitFrame;
		internal double m_waitUntil;
		internal WWW m_waitWww;
		internal Coroutine m_waitCoroutine;

		internal Coroutine() { }
	}

	/// <summary>The scheduler behind MonoBehaviour.StartCoroutine (driven by Engine.Step).</summary>
	internal static class Coroutines
	{
		internal enum WaitKind { NextFrame, Seconds, EndOfFrame, Www, Coroutine }

		private static readonly List<Coroutine> s_running = new List<Coroutine>();

		internal static void Clear()
		{
			foreach (Coroutine l_coroutine in s_running)
				l_coroutine.m_done = true;
			s_running.Clear();
		}

		internal static Coroutine Start(MonoBehaviour a_owner, IEnumerator a_routine, string a_methodName)
		{
			if (!a_owner.gameObject.m_inScene || !a_owner.gameObject.activeInHierarchy || !Object.IsAlive(a_owner))
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + a_owner.name + "' is inactive!");
				return null;
			}
			Coroutine l_coroutine = new Coroutine();
			l_coroutine.m_owner = a_owner;
			l_coroutine.m_methodName = a_methodName;
			l_coroutine.m_stack.Push(a_routine);
			a_owner.m_coroutines.Add(l_coroutine);
			s_running.Add(l_coroutine);
			Resume(l_coroutine);
			return l_coroutine;
		}

		internal static void Stop(Coroutine a_coroutine)
		{
			if (a_coroutine.m_done)
				return;
			a_coroutine.m_done = true;
			a_coroutine.m_owner.m_coroutines.Remove(a_coroutine);
			s_running.Remove(a_coroutine);
		}

		internal static void StopAll(MonoBehaviour a_owner)
		{
			foreach (Coroutine l_coroutine in a_owner.m_coroutines.ToArray())
				Stop(l_coroutine);
		}

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		private static void Resume(Coroutine a_coroutine)
		{
			while (!a_coroutine.m_done)
			{
				IEnumerator l_top = a_coroutine.m_stack.Peek();
				bool l_moved;
				try
				{
					l_moved = l_top.MoveNext();
				}
				catch (Exception l_exception)
				{
					Debug.LogException(l_exception);
					Stop(a_coroutine);
					return;
				}
				if (a_coroutine.m_done)
					return;
				if (!l_moved)
				{
					a_coroutine.m_stack.Pop();
					if (a_coroutine.m_stack.Count == 0)
					{
						Stop(a_coroutine);
						return;
					}
					continue;
				}
				object l_yielded = l_top.Current;
				IEnumerator l_nested = l_yielded as IEnumerator;
				if (l_nested != null)
				{
					a_coroutine.m_stack.Push(l_nested);
					continue;
				}
				SetWait(a_coroutine, l_yielded);
				return;
			}
		}

		private static void SetWait(Coroutine a_coroutine, object a_yielded)
		{
			a_coroutine.m_waitFrame = Time.frameCount;
			a_coroutine.m_waitWww = null;
			a_coroutine.m_waitCoroutine = null;
			if (a_yielded is WaitForSeconds)
			{
				a_coroutine.m_wait = WaitKind.Seconds;
				a_coroutine.m_waitUntil = Time.s_time + ((WaitForSeconds)a_yielded).m_seconds;
			}
			else if (a_yielded is WaitForEndOfFrame)
			{
				a_coroutine.m_wait = WaitKind.EndOfFrame;
				// Yielded after this frame's end-of-frame pass (or between frames): wait for the next one.
				if (Engine.s_endOfFrameDone)
					a_coroutine.m_waitFrame = Time.frameCount + 1;
			}
			else if (a_yielded is WWW)
			{
				a_coroutine.m_wait = WaitKind.Www;
				a_coroutine.m_waitWww = (WWW)a_yielded;
			}
			else if (a_yielded is Coroutine)
			{
				a_coroutine.m_wait = WaitKind.Coroutine;
				a_coroutine.m_waitCoroutine = (Coroutine)a_yielded;
			}
			else
			{
				// null, AsyncOperation (always done here) and anything else: the next frame.
				a_coroutine.m_wait = WaitKind.NextFrame;
			}
		}

		private static bool IsReady(Coroutine a_coroutine, bool a_endOfFrame)
		{
			int l_frame = Time.frameCount;
			switch (a_coroutine.m_wait)
			{
				case WaitKind.EndOfFrame:
					return a_endOfFrame && l_frame >= a_coroutine.m_waitFrame;
				case WaitKind.NextFrame:
					return !a_endOfFrame && l_frame > a_coroutine.m_waitFrame;
				case WaitKind.Seconds:
					return !a_endOfFrame && l_frame > a_coroutine.m_waitFrame && Time.s_time >= a_coroutine.m_waitUntil;
				case WaitKind.Www:
					return !a_endOfFrame && l_frame > a_coroutine.m_waitFrame && a_coroutine.m_waitWww.isDone;
				case WaitKind.Coroutine:
					return !a_endOfFrame && l_frame > a_coroutine.m_waitFrame && a_coroutine.m_waitCoroutine.m_done;
			}
			return false;
		}

		/// <summary>Resumes every coroutine whose wait is over (a_endOfFrame: the WaitForEndOfFrame pass).</summary>
		internal static void Run(bool a_endOfFrame)
		{
			foreach (Coroutine l_coroutine in s_running.ToArray())
			{
				if (l_coroutine.m_done)
					continue;
				if (!Object.IsAlive(l_coroutine.m_owner) || !l_coroutine.m_owner.gameObject.activeInHierarchy)
				{
					Stop(l_coroutine);
					continue;
				}
				if (IsReady(l_coroutine, a_endOfFrame))
					Resume(l_coroutine);
			}
		}
	}
}
