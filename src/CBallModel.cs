using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ball's look: one model object per delivery kind (listed in CDeliveryData.BallType order; a
/// kind with no model of its own shows the first), made see-through through the alpha of its material's tint.
/// </summary>
public class CBallModel : MonoBehaviour
{
	public List<GameObject> m_lstOfModels;

	private CDeliveryData.BallType m_eBallType = CDeliveryData.BallType.Normal;

	public CDeliveryData.BallType BallType
	{
		get { return m_eBallType; }
	}

	/// <summary>
	/// A plain, fully visible ball.
	/// </summary>
	public void OnStart()
	{
		SetBallModel(CDeliveryData.BallType.Normal);
		ChangeBallMaterialAlpha(1.0f);
	}

	public void SetBallModel(CDeliveryData.BallType a_eType)
	{
		m_eBallType = a_eType;
		if (m_lstOfModels == null || m_lstOfModels.Count == 0)
		{
			return;
		}
		int l_iIndex = (int)a_eType < m_lstOfModels.Count ? (int)a_eType : 0;
		for (int i = 0; i < m_lstOfModels.Count; i++)
		{
			if (m_lstOfModels[i] != null)
			{
				m_lstOfModels[i].active = (i == l_iIndex);
			}
		}
	}

	public void ChangeBallMaterialAlpha(float a_fAlpha)
	{
		if (m_lstOfModels == null)
		{
			return;
		}
		foreach (GameObject l_Model in m_lstOfModels)
		{
			if (l_Model != null && l_Model.renderer != null)
			{
				l_Model.renderer.material.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, a_fAlpha));
			}
		}
	}
}
