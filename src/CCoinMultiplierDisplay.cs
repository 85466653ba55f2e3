/*
 * Shows a coin multiplier as a sprite that slides in and out with a position tween, and changes
 * the image only while the sprite is out of view. SetInitialValues places the object at the hidden
 * X and clears the stored value. SetValues reacts only to a changed value: from Hidden it slides
 * in with the new image, and from Shown it starts sliding out. When TweenEnded runs in the Hidding
 * state, it applies the latest value and slides back in. m_State decides which of these steps
 * happens next.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CCoinMultiplierDisplay : MonoBehaviour
{

    public UISprite m_MultiplierSprite;
    public List<string> m_lstOfImagesNames;

    public float m_ToHideX;
    public float m_ToShowX;

    public TweenPosition m_tweener;

    eInternalState m_State;

    /// <summary>
    /// The last value passed to SetValues. Comparing against it makes repeated calls with the same
    /// multiplier do nothing.
    /// </summary>
    int m_Value;

    private enum eInternalState
    {
        Hidden,
        Shown,
        Hidding
    }

    public void SetInitialValues()
    {
        m_State = eInternalState.Hidden;
        Transform a=this.transform;
        // Only X moves to the hidden position. Y and Z keep their scene values.
        a.localPosition = new Vector3(m_ToHideX, a.localPosition.y, a.localPosition.z);

        m_Value = 0;
    }

    public void SetValues(int a_Value)
    {
        if (m_Value == a_Value)
            return;

        m_Value = a_Value;

        // Hidding has no case here, so the new value is only stored. TweenEnded later shows
        // whatever m_Value holds at that moment, so several changes during one slide-out collapse
        // into the last one.
        switch(m_State)
        {
            case eInternalState.Hidden:
                {
                    m_tweener.Play(true);
                    m_State = eInternalState.Shown;

                    SetImage(m_Value);
                }
                break;

            case eInternalState.Shown:
                {
                    // The image is not changed yet. It is swapped in TweenEnded, so the old image
                    // stays visible while the sprite slides away.
                    m_tweener.Play(false);
                    m_State = eInternalState.Hidding;
                }
                break;
        }
    }

    private void SetImage(int aValue)
    {
        // The value is clamped into the list range, so list index = value - 1. For example, with 3
        // names, a value of 0 shows index 0, 2 shows index 1, and 5 falls to the last entry, index
        // 2.
        if (aValue < 1)
            aValue = 1;

        if (aValue <= m_lstOfImagesNames.Count)
        {
            m_MultiplierSprite.spriteName = m_lstOfImagesNames[aValue - 1];
        }
        else
        {
            m_MultiplierSprite.spriteName = m_lstOfImagesNames[m_lstOfImagesNames.Count - 1];
        }
    }

    void TweenEnded()
    {
        switch (m_State)
        {
            case eInternalState.Hidding:
                {
                    SetImage(m_Value);

                    m_tweener.Play(true);
                    m_State = eInternalState.Shown;
                }
                break;
        }
    }
}
