// Stands in for NGUI's UIWidget: the base of labels, sprites and textures. It keeps colour, alpha
// and pivot; nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of the drawn NGUI elements. Holds the values the game sets on it.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	/// <summary>
	/// The point of the widget that its transform position stands for.
	/// </summary>
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;

	/// <summary>
	/// Tint of the widget, alpha included.
	/// </summary>
	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>
	/// The alpha of <see cref="color"/>.
	/// </summary>
	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public Transform cachedTransform
	{
		get { return transform; }
	}

	/// <summary>
	/// Material the widget draws with; none for a plain widget.
	/// </summary>
	public virtual Material material
	{
		get { return null; }
	}

	/// <summary>
	/// Resizes the widget to its source's pixel size. Source sizes are not modelled, so the size is kept.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}
