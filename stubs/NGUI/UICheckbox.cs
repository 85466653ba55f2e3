// Stands in for NGUI's UICheckbox: an on/off toggle, optionally one of a radio group.
using UnityEngine;

/// <summary>
/// Checkbox. A click flips it; a change shows or hides checkSprite and sends functionName(isChecked)
/// to eventReceiver. With radioButtonRoot set, checking it unchecks the other checkboxes under that
/// root, and it cannot be unchecked by itself unless optionCanBeNone.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public bool optionCanBeNone = false;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	[System.NonSerialized] bool mChecked = true;
	[System.NonSerialized] bool mStarted = false;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Awake()
	{
		mChecked = startsChecked;
		ShowCheck();
	}

	void Start()
	{
		mStarted = true;
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			ShowCheck();
			return;
		}
		if (mChecked == state) return;

		mChecked = state;
		if (state && radioButtonRoot != null)
		{
			UICheckbox[] group = radioButtonRoot.GetComponentsInChildren<UICheckbox>();
			for (int i = 0; i < group.Length; ++i)
			{
				if (group[i] != this && group[i].radioButtonRoot == radioButtonRoot) group[i].Set(false);
			}
		}
		ShowCheck();

		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}

	void ShowCheck()
	{
		if (checkSprite != null) checkSprite.alpha = mChecked ? 1f : 0f;
	}
}
