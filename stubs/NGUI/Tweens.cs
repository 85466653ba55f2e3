// Stands in for NGUI's TweenPosition, TweenScale, TweenRotation, TweenColor and TweenAlpha: the
// tweens that move, scale and turn their transform or tint their widget.
using UnityEngine;

/// <summary>
/// Tweens the local position from <see cref="from"/> to <see cref="to"/>.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Tweens the local scale from <see cref="from"/> to <see cref="to"/>.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

/// <summary>
/// Tweens the local rotation between two sets of Euler angles.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}
}

/// <summary>
/// Tweens the colour of the widget on its object (or the first one below it).
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = TweenTarget.Widget(gameObject);
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

/// <summary>
/// Tweens the alpha of the widget on its object (or the first one below it).
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget widget = TweenTarget.Widget(gameObject);
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}

static class TweenTarget
{
	/// <summary>
	/// The widget a colour or alpha tween drives.
	/// </summary>
	public static UIWidget Widget(GameObject a_go)
	{
		UIWidget widget = a_go.GetComponent<UIWidget>();
		if (widget == null) widget = a_go.GetComponentInChildren<UIWidget>();
		return widget;
	}
}
