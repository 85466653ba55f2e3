// Stands in for NGUI's UIButtonMessage: on a click, press, release or hover it sends a message by
// name to a target object. Send is public and virtual here (the game overrides it).
using UnityEngine;

/// <summary>
/// Sends <see cref="functionName"/> to <see cref="target"/> (its own object when none is set), with
/// this object as the argument, when the chosen trigger happens.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	/// <summary>
	/// The event that sends the message.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnHover(bool isOver)
	{
		if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) Send();
	}

	void OnPress(bool isPressed)
	{
		if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) Send();
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	void OnDoubleClick()
	{
		if (enabled && trigger == Trigger.OnDoubleClick) Send();
	}

	/// <summary>
	/// Sends the message now, to the target. A receiver is not required.
	/// </summary>
	public virtual void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;

		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
