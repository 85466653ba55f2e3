// Stands in for NGUI's NGUITools: the active-state helpers and AddChild that the game calls.
using UnityEngine;

/// <summary>
/// Static helpers for switching objects on and off and for cloning a prefab under a parent.
/// </summary>
public static class NGUITools
{
	/// <summary>
	/// Turns an object on or off; a null object is ignored. Turning on also turns on the children
	/// when none of them is on (the pre-Unity-4 way of nesting), and so on down the hierarchy.
	/// Turning off only switches the object itself, which hides its children with it.
	/// </summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	/// <summary>
	/// Switches only the object itself (GameObject.SetActive); a null object is ignored.
	/// </summary>
	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go == null) return;
		go.SetActive(state);
	}

	/// <summary>
	/// Clones a prefab under a parent with its local position, rotation and scale reset and the
	/// parent's layer.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);

		for (int i = 0; i < t.childCount; ++i)
		{
			if (t.GetChild(i).gameObject.activeSelf) return;
		}
		for (int i = 0; i < t.childCount; ++i)
		{
			Activate(t.GetChild(i));
		}
	}
}
