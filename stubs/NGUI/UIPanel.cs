// Stands in for NGUI's UIPanel: the object that gathers and draws the widgets below it. Nothing is
// drawn here, so it only marks the object.
using UnityEngine;

/// <summary>
/// Widget container. Open for derivation.
/// </summary>
public class UIPanel : MonoBehaviour
{
}
