using UnityEngine;

/// <summary>
/// One place that reads the pointer (mouse, or the first touch as Unity reports it through the
/// mouse) for the sling, the sling UI and the character rotation in the store pages.
/// </summary>
public class CGameInputManager
{
    private static CGameInputManager s_InputManager;

    /// <summary>
    /// Pointer position at the previous CurrentFrameMouseChange call.
    /// </summary>
    private Vector3 m_vecLastMousePosition;
    private bool m_bLastMousePositionSet;

    public static CGameInputManager GetInputManagerInstance()
    {
        if (s_InputManager == null)
        {
            s_InputManager = new CGameInputManager();
        }
        return s_InputManager;
    }

    /// <summary>
    /// Screen position in pixels, origin at the bottom left.
    /// </summary>
    public Vector2 GetMousePosition()
    {
        return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    /// <summary>
    /// True only in the frame the press ends. It only reads the input, so every caller in that
    /// frame sees the release.
    /// </summary>
    public bool IsClickNewlyReleasedWithoutUseUp()
    {
        return Input.GetMouseButtonUp(0);
    }

    /// <summary>
    /// How far the pointer moved since the previous call (zero on the first call), for dragging
    /// the store character round.
    /// </summary>
    public Vector3 CurrentFrameMouseChange()
    {
        Vector3 l_vecPosition = Input.mousePosition;
        Vector3 l_vecChange = Vector3.zero;
        if (m_bLastMousePositionSet)
        {
            l_vecChange = l_vecPosition - m_vecLastMousePosition;
        }
        m_vecLastMousePosition = l_vecPosition;
        m_bLastMousePositionSet = true;
        return l_vecChange;
    }
}
