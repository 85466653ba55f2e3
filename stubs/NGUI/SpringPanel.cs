// Stands in for NGUI's SpringPanel: springs a panel's local position to a target.
using UnityEngine;

/// <summary>
/// Moves its object's local position toward <see cref="target"/> each frame on real time, faster
/// with a higher strength, and switches itself off on arrival.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	[System.NonSerialized] float mLastTime;

	/// <summary>
	/// Starts (or retargets) the spring on an object, adding the component when missing.
	/// </summary>
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void OnEnable()
	{
		mLastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup;
		float delta = Mathf.Clamp(now - mLastTime, 0f, 1f);
		mLastTime = now;

		// The gap shrinks by (1 - strength/1000) per millisecond.
		int ms = Mathf.RoundToInt(delta * 1000f);
		float factor = 1f - Mathf.Pow(1f - Mathf.Clamp01(strength * 0.001f), ms);

		Transform t = transform;
		Vector3 after = Vector3.Lerp(t.localPosition, target, factor);
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		t.localPosition = after;
	}
}
