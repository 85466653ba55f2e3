/*
 * Shows a page whose skip button gets its caption and is hidden on Android. On start it resets the
 * background tint, unloads unused assets, and starts a 20-second timer. When the timer ends, the
 * page closes through GameUIManager only if the skip button is inactive.
 */
using System.Collections;
using UnityEngine;
using LORROTEC;

public class CAddMob : CNguiPage 
{
	public UICyteraButton m_SkipButton;

	public UISprite m_bg;

	protected override void OnStart()
	{
		base.OnStart();
		m_SkipButton.m_TextLabel.text = CButtonNames.m_AdMob_skip;
		//show this button for ios
		if (CPlatform.GetAndroidPlatform())
		{
			NGUITools.SetActive(m_SkipButton.gameObject, false);
		}

		StartCoroutine( HideAdMobPage());

		//To all the scenes to be brighter
		m_bg.color= new Color32(255,255,255,255);	
		CLog.Add("Unload Call here");
		Resources.UnloadUnusedAssets();
	}

	IEnumerator HideAdMobPage()
	{
		yield return new WaitForSeconds(20);
		// The check runs after the wait, so a page whose skip button is still shown stays open
		// until OnCloseBtnClicked is called.
		if(!m_SkipButton.gameObject.active)
		{
			OnCloseBtnClicked();	
		}
	}

	public void OnCloseBtnClicked()
	{
		GameUIManager.HideAdMobPage();
	}

	protected override void OnStop()
	{
		// Stopping the timer here keeps it from closing the page after the page has stopped.
		StopAllCoroutines();
		base.OnStop();
	}

	public void OnFaltooObjClicked()
	{
	}
}
