using UnityEngine;

/// <summary>
/// Press effect for an NGUI button with a text label: while the button is held the label takes
/// m_pressedTextColor, on release it returns to m_defaultTextColor. Disabling the component, as the
/// main menu does for buttons that are not available, stops the effect.
/// </summary>
public class UICyteraButton : MonoBehaviour
{
	/// <summary>
	/// The button's text label.
	/// </summary>
	public UILabel m_TextLabel;

	/// <summary>
	/// Label colour of an available button at rest.
	/// </summary>
	public Color m_defaultTextColor = Color.white;

	/// <summary>
	/// Label colour while the button is held.
	/// </summary>
	public Color m_pressedTextColor = Color.gray;

	void OnPress(bool a_bPressed)
	{
		if (enabled && m_TextLabel != null)
		{
			m_TextLabel.color = a_bPressed ? m_pressedTextColor : m_defaultTextColor;
		}
	}
}
