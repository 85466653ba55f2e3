/*
 * Loads the scene named in m_SceneName when started. Destroys its own game object immediately when
 * stopped.
 */
using System;
using UnityEngine;

public class CTutorialTip : CGameBehaviour
{
	public UISprite m_tipbg;

	public string m_SceneName;

	protected override void OnStart()
	{
		base.OnStart();
		Application.LoadLevel(this.m_SceneName);
	}

	protected override void OnStop()
	{
		base.OnStop();
		UnityEngine.Object.DestroyImmediate(base.gameObject);
	}
}
