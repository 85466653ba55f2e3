// Stands in for NGUI's UIDraggablePanel: a panel whose contents are moved by dragging. No clipping
// or content bounds are modelled; a drag moves the panel's local position.
using UnityEngine;

/// <summary>
/// Draggable panel. <see cref="Drag"/> moves it, <see cref="Press"/>(false) ends a drag and calls
/// <see cref="onDragFinished"/>, and <see cref="ResetPosition"/> returns it to where it started.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	/// <summary>Axes a drag moves on (1 = free, 0 = locked).</summary>
	public Vector3 scale = Vector3.one;
	public bool disableDragIfFits = false;
	public UIScrollBar verticalScrollBar;
	[System.NonSerialized] public OnDragFinished onDragFinished;

	[System.NonSerialized] Vector3 mStartPosition;
	[System.NonSerialized] bool mPressed = false;

	void Awake()
	{
		mStartPosition = transform.localPosition;
	}

	/// <summary>
	/// Returns the panel to its starting position (the first content at the top) and the vertical scroll bar to 0.
	/// </summary>
	public void ResetPosition()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
		transform.localPosition = mStartPosition;
		if (verticalScrollBar != null) verticalScrollBar.scrollValue = 0f;
	}

	/// <summary>
	/// Brings the scroll bars in line with the content. No content bounds are modelled, so they keep their values.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
	}

	/// <summary>
	/// Starts (true) or ends (false) a drag; ending one calls onDragFinished.
	/// </summary>
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed)
		{
			mPressed = true;
			SpringPanel sp = GetComponent<SpringPanel>();
			if (sp != null) sp.enabled = false;
		}
		else if (mPressed)
		{
			mPressed = false;
			if (onDragFinished != null) onDragFinished();
		}
	}

	/// <summary>
	/// Moves the panel by a drag delta on the free axes.
	/// </summary>
	public void Drag(Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		Transform t = transform;
		t.localPosition = t.localPosition + new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
	}
}
