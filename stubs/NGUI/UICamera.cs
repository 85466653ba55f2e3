// Stands in for NGUI's UICamera: the record of the touch being handled. No input loop is run (the
// host and tests send the messages themselves), so one touch record is kept.
using UnityEngine;

/// <summary>
/// UI event camera. Only the current-touch record is modelled.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Whether a release still counts as a click: never, always, or only when the touch did not move far.
	/// </summary>
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	/// <summary>
	/// State of one mouse button or finger.
	/// </summary>
	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	/// <summary>The touch whose event is being handled.</summary>
	public static MouseOrTouch currentTouch = new MouseOrTouch();
}
