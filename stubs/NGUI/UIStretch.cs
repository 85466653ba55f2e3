// Stands in for NGUI's UIStretch: scales an object to a fraction of the screen. Only the size is
// kept; nothing is scaled.
using UnityEngine;

/// <summary>
/// Screen stretch; its size is a fraction of the screen size.
/// </summary>
public class UIStretch : MonoBehaviour
{
	public Vector2 relativeSize = Vector2.one;
}
