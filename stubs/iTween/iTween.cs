// Stand-in for iTween, the third-party tween library the scripts call (not shipped with them).
// Only the members the scripts use, written from their calls: each tween is an iTween component
// added to the tweened GameObject that runs in Update over time (scaled time unless
// "ignoretimescale") and calls back by method name through GameObject.SendMessage, with the value
// converted to the receiver's parameter type (an int receiver gets the value rounded). Stop
// removes the components; destroying the GameObject ends its tweens with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>Easing curves the scripts name (EaseInOutSine is the spelling CBallSpeedometer uses).</summary>
	public enum EaseType
	{
		linear,
		easeInSine,
		easeOutSine,
		easeInOutSine,
		easeOutCubic,
		easeInOutCubic,
		easeOutExpo,
		easeOutCirc,
		easeInBounce,
		easeOutBounce,
		easeOutBack,
		easeInElastic,
		EaseInOutSine = easeInOutSine,
	}

	private enum Kind { Value, Move, Rotate, Scale, ScaleBy, Look }

	private enum ValueKind { Float, Vector2, Vector3 }

	private const float DEFAULT_TIME = 1f;
	private const EaseType DEFAULT_EASE = EaseType.easeOutExpo;

	/// <summary>
	/// MoveUpdate and LookUpdate take their time as a smoothing time scaled by this, so the camera
	/// states' times of 5 to 20 follow the target closely (within about a quarter of a second).
	/// </summary>
	private const float UPDATE_TIME_SCALE = 0.0075f;

	/// <summary>Every tween not yet stopped (destroyed ones are dropped when met).</summary>
	private static readonly List<iTween> s_tweens = new List<iTween>();

	private Kind m_kind;
	private ValueKind m_valueKind;
	private Hashtable m_args;
	private float m_time;
	private float m_delayLeft;
	private EaseType m_ease;
	private bool m_realTime;
	private bool m_isLocal;
	private bool m_started;
	private bool m_stopped;
	private float m_runningTime;
	private float m_percentage;
	private float m_lastRealTime;
	private Vector3 m_from;
	private Vector3 m_to;
	private readonly Dictionary<string, Type> m_receiverTypes = new Dictionary<string, Type>();

	// ---------------------------------------------------------------- public API

	/// <summary>Key/value pairs into a Hashtable; an odd count logs an error and gives null.</summary>
	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable l_table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			l_table[args[i]] = args[i + 1];
		return l_table;
	}

	/// <summary>
	/// Tweens a float, Vector2 or Vector3 ("from" decides which; ints count as floats) to "to" and
	/// sends each step to "onupdate".
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		if (!args.Contains("onupdate") || !args.Contains("from") || !args.Contains("to"))
		{
			Debug.LogError("iTween Error: ValueTo() needs an 'onupdate' callback and 'from' and 'to' values.");
			return;
		}
		object l_from = args["from"];
		ValueKind l_kind;
		Vector3 l_fromValue, l_toValue;
		if (!TryValue(l_from, out l_kind, out l_fromValue))
		{
			Debug.LogError("iTween Error: ValueTo() only works with floats, ints, Vector2s and Vector3s, not " +
				(l_from == null ? "null" : l_from.GetType().Name) + ".");
			return;
		}
		ValueKind l_toKind;
		if (!TryValue(args["to"], out l_toKind, out l_toValue) || l_toKind != l_kind)
		{
			Debug.LogError("iTween Error: ValueTo() needs 'to' of the same kind as 'from'.");
			return;
		}
		iTween l_tween = Launch(target, args, Kind.Value);
		l_tween.m_valueKind = l_kind;
		l_tween.m_from = l_fromValue;
		l_tween.m_to = l_toValue;
	}

	/// <summary>Moves to "position" or to the given "x"/"y"/"z" (world, or local with "islocal").</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Move);
	}

	/// <summary>Rotates to the Euler angles "rotation" or the given "x"/"y"/"z".</summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Rotate);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	/// <summary>Scales (local scale) to "scale" or the given "x"/"y"/"z".</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.Scale);
	}

	/// <summary>Multiplies the local scale by "x"/"y"/"z" (1 where not given) over time.</summary>
	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Launch(target, CleanArgs(args), Kind.ScaleBy);
	}

	/// <summary>Turns over time to face looktarget.</summary>
	public static void LookTo(GameObject target, Vector3 looktarget, float time)
	{
		Launch(target, CleanArgs(Hash("looktarget", looktarget, "time", time)), Kind.Look);
	}

	/// <summary>
	/// One frame's step towards "position" (or "x"/"y"/"z"), easing in over a short time drawn
	/// from "time"; called every frame by the caller.
	/// </summary>
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		args = CleanArgs(args);
		bool l_local = args.Contains("islocal") && (bool)args["islocal"];
		Transform l_transform = target.transform;
		Vector3 l_current = l_local ? l_transform.localPosition : l_transform.position;
		Vector3 l_goal = l_current;
		if (args.Contains("position"))
			l_goal = (Vector3)args["position"];
		else
		{
			if (args.Contains("x")) l_goal.x = (float)args["x"];
			if (args.Contains("y")) l_goal.y = (float)args["y"];
			if (args.Contains("z")) l_goal.z = (float)args["z"];
		}
		float l_time = UpdateTime(args);
		Vector3 l_next = new Vector3(Damp(l_current.x, l_goal.x, l_time), Damp(l_current.y, l_goal.y, l_time), Damp(l_current.z, l_goal.z, l_time));
		if (l_local) l_transform.localPosition = l_next;
		else l_transform.position = l_next;
	}

	/// <summary>One frame's turn towards facing looktarget, easing in over a short time drawn from time.</summary>
	public static void LookUpdate(GameObject target, Vector3 looktarget, float time)
	{
		Transform l_transform = target.transform;
		Quaternion l_start = l_transform.rotation;
		Vector3 l_current = l_start.eulerAngles;
		l_transform.LookAt(looktarget);
		Vector3 l_goal = l_transform.rotation.eulerAngles;
		l_transform.rotation = l_start;

		float l_time = time * UPDATE_TIME_SCALE;
		Vector3 l_next = new Vector3(
			Damp(l_current.x, l_current.x + Mathf.DeltaAngle(l_current.x, l_goal.x), l_time),
			Damp(l_current.y, l_current.y + Mathf.DeltaAngle(l_current.y, l_goal.y), l_time),
			Damp(l_current.z, l_current.z + Mathf.DeltaAngle(l_current.z, l_goal.z), l_time));
		l_transform.rotation = Quaternion.Euler(l_next);
	}

	/// <summary>currentValue moved by (targetValue - currentValue) * speed * Time.deltaTime.</summary>
	public static Vector3 Vector3Update(Vector3 currentValue, Vector3 targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
	}

	/// <summary>currentValue moved by (targetValue - currentValue) * speed * Time.deltaTime.</summary>
	public static float FloatUpdate(float currentValue, float targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
	}

	/// <summary>Stops every tween on target (no callbacks are sent).</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween l_tween in s_tweens.ToArray())
		{
			if (l_tween == null)
				s_tweens.Remove(l_tween);
			else if (l_tween.gameObject == target)
				l_tween.Dispose();
		}
	}

	/// <summary>Stops every tween on target and, with includechildren, on all its descendants.</summary>
	public static void Stop(GameObject target, bool includechildren)
	{
		Stop(target);
		if (!includechildren)
			return;
		Transform l_transform = target.transform;
		for (int i = 0; i < l_transform.childCount; i++)
			Stop(l_transform.GetChild(i).gameObject, true);
	}

	// ---------------------------------------------------------------- set-up

	/// <summary>A copy with lower-case keys and int/double values turned into float.</summary>
	private static Hashtable CleanArgs(Hashtable a_args)
	{
		Hashtable l_clean = new Hashtable(a_args.Count);
		foreach (DictionaryEntry l_entry in a_args)
		{
			object l_value = l_entry.Value;
			if (l_value is int) l_value = (float)(int)l_value;
			else if (l_value is double) l_value = (float)(double)l_value;
			string l_key = l_entry.Key as string;
			l_clean[l_key != null ? l_key.ToLowerInvariant() : l_entry.Key] = l_value;
		}
		return l_clean;
	}

	private static iTween Launch(GameObject a_target, Hashtable a_args, Kind a_kind)
	{
		s_tweens.RemoveAll(l_old => l_old == null);
		iTween l_tween = a_target.AddComponent<iTween>();
		l_tween.m_kind = a_kind;
		l_tween.m_args = a_args;
		l_tween.m_time = a_args.Contains("time") ? (float)a_args["time"] : DEFAULT_TIME;
		l_tween.m_delayLeft = a_args.Contains("delay") ? (float)a_args["delay"] : 0f;
		l_tween.m_ease = ReadEase(a_args["easetype"]);
		l_tween.m_realTime = a_args.Contains("ignoretimescale") && (bool)a_args["ignoretimescale"];
		l_tween.m_isLocal = a_args.Contains("islocal") && (bool)a_args["islocal"];
		l_tween.m_lastRealTime = Time.realtimeSinceStartup;
		Register(l_tween);
		return l_tween;
	}

	/// <summary>An EaseType value or its name (any case, e.g. "linear"); the default otherwise.</summary>
	private static EaseType ReadEase(object a_value)
	{
		if (a_value is EaseType)
			return (EaseType)a_value;
		string l_name = a_value as string;
		EaseType l_ease;
		if (l_name != null && Enum.TryParse(l_name, true, out l_ease))
			return l_ease;
		return DEFAULT_EASE;
	}

	/// <summary>A float, Vector2 or Vector3 as a Vector3 (unused parts 0), with its kind.</summary>
	private static bool TryValue(object a_value, out ValueKind a_kind, out Vector3 a_vector)
	{
		a_kind = ValueKind.Float;
		a_vector = Vector3.zero;
		if (a_value is float)
			a_vector = new Vector3((float)a_value, 0f, 0f);
		else if (a_value is Vector2)
		{
			a_kind = ValueKind.Vector2;
			a_vector = new Vector3(((Vector2)a_value).x, ((Vector2)a_value).y, 0f);
		}
		else if (a_value is Vector3)
		{
			a_kind = ValueKind.Vector3;
			a_vector = (Vector3)a_value;
		}
		else
			return false;
		return true;
	}

	private static float UpdateTime(Hashtable a_args)
	{
		return (a_args.Contains("time") ? (float)a_args["time"] : DEFAULT_TIME) * UPDATE_TIME_SCALE;
	}

	/// <summary>One frame of a critically damped approach that starts at rest.</summary>
	private static float Damp(float a_current, float a_goal, float a_time)
	{
		float l_velocity = 0f;
		return Mathf.SmoothDamp(a_current, a_goal, ref l_velocity, a_time);
	}

	// ---------------------------------------------------------------- running

	/// <summary>Registers the tween (a copy made by Instantiate too) so that Stop finds it.</summary>
	void Awake()
	{
		Register(this);
	}

	private static void Register(iTween a_tween)
	{
		if (!s_tweens.Contains(a_tween))
			s_tweens.Add(a_tween);
	}

	void Update()
	{
		if (m_stopped)
			return;

		float l_delta;
		if (m_realTime)
		{
			float l_now = Time.realtimeSinceStartup;
			l_delta = l_now - m_lastRealTime;
			m_lastRealTime = l_now;
		}
		else
		{
			l_delta = Time.deltaTime;
		}

		if (!m_started)
		{
			m_delayLeft -= l_delta;
			if (m_delayLeft > 0f)
				return;
			// The time past the end of the delay already counts towards the tween.
			l_delta = -m_delayLeft;
			if (!TweenStart())
				return;
		}

		if (m_percentage < 1f)
		{
			Apply(Ease(m_ease, m_percentage));
			if (m_kind == Kind.Value)
				CallBack("onupdate", CurrentValue(Ease(m_ease, m_percentage)));
			if (m_stopped)
				return;
			m_runningTime += l_delta;
			m_percentage = m_time > 0f ? m_runningTime / m_time : 1f;
		}
		else
		{
			TweenComplete();
		}
	}

	/// <summary>Sends "onstart", reads the start values, and settles a clash with a running tween of the same kind.</summary>
	private bool TweenStart()
	{
		m_started = true;
		CallBack("onstart", m_args["onstartparams"]);
		if (m_stopped)
			return false;

		Transform l_transform = transform;
		switch (m_kind)
		{
			case Kind.Move:
				m_from = m_isLocal ? l_transform.localPosition : l_transform.position;
				m_to = TargetFrom(m_from, "position");
				break;
			case Kind.Rotate:
				m_from = (m_isLocal ? l_transform.localRotation : l_transform.rotation).eulerAngles;
				m_to = TurnRoute(m_from, TargetFrom(m_from, "rotation"));
				break;
			case Kind.Look:
				Quaternion l_start = l_transform.rotation;
				l_transform.LookAt((Vector3)m_args["looktarget"]);
				m_to = l_transform.rotation.eulerAngles;
				l_transform.rotation = l_start;
				m_from = l_start.eulerAngles;
				m_to = TurnRoute(m_from, m_to);
				break;
			case Kind.Scale:
				m_from = l_transform.localScale;
				m_to = TargetFrom(m_from, "scale");
				break;
			case Kind.ScaleBy:
				m_from = l_transform.localScale;
				m_to = new Vector3(
					m_from.x * (m_args.Contains("x") ? (float)m_args["x"] : 1f),
					m_from.y * (m_args.Contains("y") ? (float)m_args["y"] : 1f),
					m_from.z * (m_args.Contains("z") ? (float)m_args["z"] : 1f));
				break;
		}

		if (m_kind != Kind.Value)
		{
			foreach (iTween l_other in s_tweens.ToArray())
			{
				if (l_other == this || l_other == null || l_other.m_stopped || !l_other.m_started)
					continue;
				if (l_other.gameObject != gameObject || l_other.m_kind != m_kind)
					continue;
				// The same request twice keeps the one already running; a different one replaces it.
				if (SameArgs(l_other.m_args, m_args))
				{
					Dispose();
					return false;
				}
				l_other.Dispose();
			}
		}
		return true;
	}

	/// <summary>a_current with a_key's Vector3 in its place, or else with the given "x"/"y"/"z".</summary>
	private Vector3 TargetFrom(Vector3 a_current, string a_key)
	{
		if (m_args.Contains(a_key))
			return (Vector3)m_args[a_key];
		Vector3 l_target = a_current;
		if (m_args.Contains("x")) l_target.x = (float)m_args["x"];
		if (m_args.Contains("y")) l_target.y = (float)m_args["y"];
		if (m_args.Contains("z")) l_target.z = (float)m_args["z"];
		return l_target;
	}

	/// <summary>
	/// Per axis, an end angle within a turn of the start is reached the short way round; one
	/// further away is turned through in full (e.g. 0 to -3600 spins ten times, CRotateCircle).
	/// </summary>
	private static Vector3 TurnRoute(Vector3 a_from, Vector3 a_to)
	{
		return new Vector3(TurnAxis(a_from.x, a_to.x), TurnAxis(a_from.y, a_to.y), TurnAxis(a_from.z, a_to.z));
	}

	private static float TurnAxis(float a_from, float a_to)
	{
		if (Math.Abs(a_to - a_from) > 360f)
			return a_to;
		return a_from + Mathf.DeltaAngle(a_from, a_to);
	}

	private static bool SameArgs(Hashtable a_left, Hashtable a_right)
	{
		if (a_left.Count != a_right.Count)
			return false;
		foreach (DictionaryEntry l_entry in a_left)
		{
			if (!a_right.Contains(l_entry.Key) || !Equals(a_right[l_entry.Key], l_entry.Value))
				return false;
		}
		return true;
	}

	private void TweenComplete()
	{
		Apply(1f);
		if (m_kind == Kind.Value)
			CallBack("onupdate", CurrentValue(1f));
		Dispose();
		CallBack("oncomplete", m_args["oncompleteparams"]);
	}

	private void Apply(float a_eased)
	{
		if (m_kind == Kind.Value)
			return;
		Vector3 l_value = Blend(a_eased);
		Transform l_transform = transform;
		switch (m_kind)
		{
			case Kind.Move:
				if (m_isLocal) l_transform.localPosition = l_value;
				else l_transform.position = l_value;
				break;
			case Kind.Rotate:
			case Kind.Look:
				if (m_isLocal) l_transform.localRotation = Quaternion.Euler(l_value);
				else l_transform.rotation = Quaternion.Euler(l_value);
				break;
			case Kind.Scale:
			case Kind.ScaleBy:
				l_transform.localScale = l_value;
				break;
		}
	}

	private Vector3 Blend(float a_eased)
	{
		return m_from + (m_to - m_from) * a_eased;
	}

	private object CurrentValue(float a_eased)
	{
		Vector3 l_value = Blend(a_eased);
		switch (m_valueKind)
		{
			case ValueKind.Float: return l_value.x;
			case ValueKind.Vector2: return new Vector2(l_value.x, l_value.y);
			default: return l_value;
		}
	}

	private void Dispose()
	{
		m_stopped = true;
		s_tweens.Remove(this);
		Destroy(this);
	}

	// ---------------------------------------------------------------- callbacks

	/// <summary>
	/// Sends the method named by a_key to "&lt;a_key&gt;target" (or this GameObject), the value
	/// converted to the receiver's parameter type.
	/// </summary>
	private void CallBack(string a_key, object a_value)
	{
		string l_method = m_args[a_key] as string;
		if (l_method == null)
			return;
		GameObject l_target = m_args.Contains(a_key + "target") ? m_args[a_key + "target"] as GameObject : gameObject;
		if (l_target == null)
			return;
		l_target.SendMessage(l_method, ConvertForReceiver(a_key, l_target, l_method, a_value), SendMessageOptions.DontRequireReceiver);
	}

	private object ConvertForReceiver(string a_key, GameObject a_target, string a_method, object a_value)
	{
		if (a_value == null)
			return null;
		Type l_type;
		if (!m_receiverTypes.TryGetValue(a_key, out l_type))
		{
			l_type = ReceiverParameterType(a_target, a_method);
			m_receiverTypes[a_key] = l_type;
		}
		if (l_type == null || l_type.IsInstanceOfType(a_value))
			return a_value;
		if (a_value is float)
		{
			float l_float = (float)a_value;
			if (l_type == typeof(int)) return Mathf.RoundToInt(l_float);
			if (l_type == typeof(double)) return (double)l_float;
		}
		if (a_value is Vector2 && l_type == typeof(Vector3))
			return (Vector3)(Vector2)a_value;
		if (a_value is Vector3 && l_type == typeof(Vector2))
			return (Vector2)(Vector3)a_value;
		return a_value;
	}

	/// <summary>The parameter type of the first one-parameter method a_method on a_target's scripts, or null.</summary>
	private static Type ReceiverParameterType(GameObject a_target, string a_method)
	{
		const BindingFlags l_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		foreach (MonoBehaviour l_script in a_target.GetComponentsInChildren<MonoBehaviour>(true))
		{
			if (l_script.gameObject != a_target)
				continue;
			for (Type l_type = l_script.GetType(); l_type != null && l_type != typeof(MonoBehaviour); l_type = l_type.BaseType)
			{
				foreach (MethodInfo l_info in l_type.GetMethods(l_flags))
				{
					if (l_info.Name != a_method)
						continue;
					ParameterInfo[] l_parameters = l_info.GetParameters();
					if (l_parameters.Length == 1)
						return l_parameters[0].ParameterType;
				}
			}
		}
		return null;
	}

	// ---------------------------------------------------------------- easing

	/// <summary>Progress t (0..1) through the curve; back and elastic curves leave 0..1 on the way.</summary>
	private static float Ease(EaseType a_ease, float t)
	{
		switch (a_ease)
		{
			case EaseType.easeInSine:
				return 1f - (float)Math.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine:
				return (float)Math.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine:
				return -0.5f * ((float)Math.Cos(Mathf.PI * t) - 1f);
			case EaseType.easeOutCubic:
			{
				float u = t - 1f;
				return u * u * u + 1f;
			}
			case EaseType.easeInOutCubic:
			{
				if (t < 0.5f)
					return 4f * t * t * t;
				float u = 2f * t - 2f;
				return 0.5f * u * u * u + 1f;
			}
			case EaseType.easeOutExpo:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutCirc:
			{
				float u = t - 1f;
				return (float)Math.Sqrt(Math.Max(0f, 1f - u * u));
			}
			case EaseType.easeInBounce:
				return 1f - BounceOut(1f - t);
			case EaseType.easeOutBounce:
				return BounceOut(t);
			case EaseType.easeOutBack:
			{
				const float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			}
			case EaseType.easeInElastic:
			{
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				const float p = 0.3f;
				float u = t - 1f;
				return -(float)(Math.Pow(2, 10 * u) * Math.Sin((u - p / 4f) * (2f * Mathf.PI) / p));
			}
			default:
				return t;
		}
	}

	private static float BounceOut(float t)
	{
		if (t < 1f / 2.75f)
			return 7.5625f * t * t;
		if (t < 2f / 2.75f)
		{
			t -= 1.5f / 2.75f;
			return 7.5625f * t * t + 0.75f;
		}
		if (t < 2.5f / 2.75f)
		{
			t -= 2.25f / 2.75f;
			return 7.5625f * t * t + 0.9375f;
		}
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
