/*
 * Splash page that stretches its background to the screen's aspect ratio when it starts.
 */
using LORROTEC;
using UnityEngine;

public class CSplashPage : CNguiPage {

	public UISprite m_background;
	public ISplashPageCallBack m_PageCallBack;
	private float m_fTime;

	protected override void OnStart () {
		base.OnStart ();
		Vector3 l_sprite3 = m_background.transform.localScale;
        // The width follows the screen aspect at the UI stage height: a 1920x1080 screen with a
        // stage height of 720 gives an x scale of 1280.
        l_sprite3.x = Screen.width * GameUIManager.stageHeight / Screen.height;
		m_background.transform.localScale = l_sprite3;
	}

	protected override void OnGameUpdate (float a_fDeltaTime){
		base.OnGameUpdate (a_fDeltaTime);
	}

	protected override  void OnStop (){
		base.OnStop ();
	}

}
