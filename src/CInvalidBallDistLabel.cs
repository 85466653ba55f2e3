/*
 * On Start, appends the UILabel and UIAnchor on its GameObject to the game UI manager's two lists,
 * one pair for each instance, in matching order.
 */
using UnityEngine;

public class CInvalidBallDistLabel : MonoBehaviour
{
    void Start ()
    {
        UIAnchor anchor = GetComponent<UIAnchor>();
        UILabel label = GetComponent<UILabel>();    
        CGameUIManager manager = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
        manager.m_lstOfInvalidBallDistLabel.Add(label);
        manager.m_lstOfInvalidBallLabelAnchor.Add(anchor);
	}
}
