// Stands in for NGUI's UIInput: a text entry whose typed text is shown by its label.
using UnityEngine;

/// <summary>
/// Text entry. Typed text (the OnInput message) goes into <see cref="text"/> and the label, up to
/// maxChars (0 = no limit); a backspace removes the last character.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int maxChars = 0;

	[SerializeField] string mText = "";
	[System.NonSerialized] bool mSelected = false;

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null) label.text = mText;
		}
	}

	/// <summary>
	/// Whether the entry has the keyboard focus.
	/// </summary>
	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}

	void OnInput(string input)
	{
		if (!enabled || string.IsNullOrEmpty(input)) return;
		string l_text = mText;
		for (int i = 0; i < input.Length; ++i)
		{
			char c = input[i];
			if (c == '\b')
			{
				if (l_text.Length > 0) l_text = l_text.Substring(0, l_text.Length - 1);
			}
			else if (c >= ' ' && (maxChars <= 0 || l_text.Length < maxChars))
			{
				l_text += c;
			}
		}
		text = l_text;
	}
}
