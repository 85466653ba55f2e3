// Stands in for NGUI's UIAnchor: pins an object to a side of the screen with an offset. Only the
// offset is kept; nothing is placed.
using UnityEngine;

/// <summary>
/// Screen anchor; its offset is a fraction of the screen size.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
}
