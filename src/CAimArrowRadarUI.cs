/*
 * Aim arrow widget on a UISprite object; SetAimArrowUI passes the power value on to the private
 * SetPower step.
 */
using UnityEngine;

[RequireComponent(typeof (UISprite))]
public class CAimArrowRadarUI : MonoBehaviour 
{
	[SerializeField] Vector2 	m_vecDirection;
	
    public void SetAimArrowUI(float a_fPower)
    {
        SetPower(a_fPower);
    }

    void SetPower(float a_fValue)
    {
        
    }
	
	public void RebuildSpriteList()
	{
	}
	
	public void ResetAimArrow()
	{
	}
}
