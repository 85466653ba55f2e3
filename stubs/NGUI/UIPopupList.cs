// Stands in for NGUI's UIPopupList: a drop-down whose chosen item is reported by message.
using UnityEngine;

/// <summary>
/// Drop-down list. Changing <see cref="selection"/> sends functionName(selection) to eventReceiver.
/// </summary>
public class UIPopupList : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";

	[SerializeField] string mSelection = "";

	public string selection
	{
		get { return mSelection; }
		set
		{
			if (mSelection == value) return;
			mSelection = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
