using UnityEngine;

/// <summary>
/// Holds the press-effect component of a main menu button, so the menu can switch the effect off
/// and recolour the label when the button is not available.
/// </summary>
public class CComponentRefrences : MonoBehaviour
{
	public UICyteraButton m_uidisneybutton;
}
