// Stands in for NGUI's UIImageButton: swaps its target sprite between normal, hover and pressed names.
using UnityEngine;

/// <summary>
/// Image button. Enabling it (as the game does after changing the names) shows the normal sprite;
/// hover and press show the hover and pressed sprites.
/// </summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;

	void OnEnable()
	{
		if (target == null) target = GetComponentInChildren<UISprite>();
		SetSprite(normalSprite);
	}

	void OnHover(bool isOver)
	{
		if (enabled) SetSprite(isOver ? hoverSprite : normalSprite);
	}

	void OnPress(bool pressed)
	{
		if (enabled) SetSprite(pressed ? pressedSprite : normalSprite);
	}

	void SetSprite(string a_name)
	{
		if (target != null && !string.IsNullOrEmpty(a_name))
		{
			target.spriteName = a_name;
			target.MakePixelPerfect();
		}
	}
}
