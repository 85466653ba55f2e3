// Stands in for NGUI's UICheckbox: an on/off toggle.
using UnityEngine;

/// <summary>
/// Checkbox. It starts as startsChecked; a click flips it.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public bool startsChecked = true;

	[System.NonSerialized] bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set { mChecked = value; }
	}

	void Awake()
	{
		mChecked = startsChecked;
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}
}
