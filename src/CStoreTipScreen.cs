/*
 * Shows a tip screen with a looping spinner ring. On continue, it hands control back to the game's
 * state machine and destroys itself. Start stretches the background to the screen's aspect ratio
 * and shows the continue button. Update then turns the ring each frame.
 */
using System;
using LORROTEC;
using UnityEngine;

public class CStoreTipScreen : MonoBehaviour
{
	public GameObject m_loader;

	public UISprite m_tipbg;

	public UIImageButton m_continue;

	public UISpriteAnimation m_loadinganimation;

	public string m_SceneName;

	public UISprite m_ring;

	public float m_rotation;

	public GameObject m_loading;

	private void Start()
	{
		this.m_rotation = 0f;
		Vector3 localScale = this.m_tipbg.transform.localScale;
		// The width is computed in integer math, so 1920x1080 gives 1920*240/1080 = 426, with the
		// fraction dropped.
		localScale.x = Screen.width * 240 / Screen.height;
        this.m_tipbg.transform.localScale = localScale;
		NGUITools.SetActive(this.m_loader.gameObject, false);
        if (this.m_continue != null)
		{
            this.m_continue.gameObject.SetActive(true);
		}
		this.m_tipbg.enabled = true;
	}

	private void OnLevelWasLoaded()
	{

	}

	public void OnContinueButtonClicked()
	{
		CCharacterCustmState.TipscreenPresent = false;
		// This assumes the current state is a CCharacterCustmState. Any other state makes the cast
		// throw before the code below runs.
		CCharacterCustmState ccharacterCustmState = (CCharacterCustmState)CGameFSM.GameFSM.m_currentState;
		ccharacterCustmState.OnContinueButtonClickOnTipScreen();
		// The object is destroyed at once, before the state machine is told to move on with
		// StoreTipScreen.
		UnityEngine.Object.DestroyImmediate(base.gameObject);
		if (CGameFSM.GameFSM != null)
		{
			CGameFSM.GameFSM.StoreTipScreen();
		}
		else
		{
			CLog.Warn("Game fsm is null in store tip screen  ");
		}
	}

	private void Update()
	{
		if (this.m_ring != null)
		{
			this.animateRing();
		}
	}

	/// <summary>
	/// Turns the ring clockwise at 100 degrees per second. Once the angle reaches -360 it wraps to
	/// 0, so the value never grows without bound.
	/// </summary>
	private void animateRing()
	{
		this.m_ring.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, this.m_rotation));
		this.m_rotation -= 100f * Time.deltaTime;
		if (this.m_rotation <= -360f)
		{
			this.m_rotation = 0f;
		}
	}
}
