// Stands in for NGUI's UIGrid: lays its children out in cells.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the children in one row of cells cellWidth apart, left to right. Runs once at Start and
/// on the Update after <see cref="repositionNow"/> is set.
/// </summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	/// <summary>Orders the children by name before placing them.</summary>
	public bool sorted = false;
	/// <summary>Leaves inactive children out of the layout.</summary>
	public bool hideInactive = true;
	public bool repositionNow = false;

	[System.NonSerialized] bool mStarted = false;

	void Start()
	{
		mStarted = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>
	/// Places the children now (before Start it waits for the next Update). Each keeps its z.
	/// </summary>
	public void Reposition()
	{
		if (!mStarted)
		{
			repositionNow = true;
			return;
		}

		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			t.localPosition = new Vector3(cellWidth * i, 0f, t.localPosition.z);
		}
	}
}
