// Stands in for NGUI's UILabel: a widget that holds its text.
using UnityEngine;

/// <summary>
/// Text widget. The text is kept and read back as set; null is kept as an empty string.
/// </summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
