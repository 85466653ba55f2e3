// Stands in for NGUI's UIScrollBar: holds the scroll value.
using UnityEngine;

/// <summary>
/// Scroll bar; its value runs from 0 (start) to 1 (end).
/// </summary>
public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;

	public float scrollValue
	{
		get { return mScroll; }
		set { mScroll = Mathf.Clamp01(value); }
	}
}
