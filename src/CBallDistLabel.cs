/*
 * On Start, hands the UIAnchor and UILabel on its own GameObject to the game UI manager. It also
 * shows the assigned sling UI object on one button callback and hides it on the other.
 */
using UnityEngine;

public class CBallDistLabel : MonoBehaviour 
{
    public CSlingUI SlingUI;
	// Use this for initialization
	void Start ()
    {
        UIAnchor anchor = GetComponent<UIAnchor>();
        UILabel label = GetComponent<UILabel>();
        CGameUIManager manager = LORROTEC.CGameManager.GetInstance<CGameUIManager>();
        manager.m_BallLabelAnchor = anchor;
        manager.m_BallDistLabel = label;
	}

    public void SlingShowClicked()
    {
        SlingUI.gameObject.active = true;
    }

	public void SlingShowReleased ()
    {
        SlingUI.gameObject.active = false;
	}
}
