/*
 * Sets the background sprite's x scale to Screen.width × GameUIManager.stageHeight ÷ Screen.height
 * when the page starts.
 */
using UnityEngine;

public class CCommonBackground : CNguiPage
{
	public UISprite m_BGSprite;

	protected override void OnStart()
	{
		base.OnStart();

		Vector3 scale = m_BGSprite.transform.localScale;
		scale.x = Screen.width * GameUIManager.stageHeight / Screen.height;
		m_BGSprite.transform.localScale = scale;
	}
}
