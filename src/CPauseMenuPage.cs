/*
 * Pause menu page with resume, quit-to-main-menu, settings and a sound toggle. From OnStart until
 * OnStop, AudioListener.volume is held at 0. Quit sets Time.timeScale to 1, and resume sets it to
 * the stored game speed. The sound state lives in the sound manager's m_PlaySound, and SetSound
 * redraws the toggle from that flag.
 */
using UnityEngine;
using LORROTEC;

public class CPauseMenuPage : CNguiPage 
{
	public UILabel m_PauseHeader;
	
	public string _type;
	
	public UILabel m_resume;
	public UILabel m_quitgame;
	
	// Sound On/Off vars
	public UISprite m_soundoff;
	public UIImageButton m_BtnSound;
	public UILabel m_LblSound;
	
	/// <summary>
	/// Label text colours that SetButtonBGSprite applies for the sound-on and sound-off states.
	/// </summary>
	Color GreenColor = new Color( 0.18039216f, 0.26666668f, 0f, 1f );
	Color BlueColor = new Color( 0.03137255f, 0.23921569f, 0.44313726f, 1 );
	
	CGameSoundManager m_soundMgr;
	
	public void OnCloseButtonClicked()
	{
		GameUIManager.SetBackButtonPressedOnPauseScreen();		
	}
	
	
	public void OnQuitGameButtonClicked()
	{	
		CGameSoundManager.GetSoundManagerInstance().CloseCancelButtonSound();
		GameUIManager.HidePauseMenuPage();
		GameUIManager.EndGameToMainMenu();
		
		// Time scale goes back to 1 after leaving for the main menu, so that screen does not run
		// at the paused speed.
		Time.timeScale = 1;
	}
	
	public void OnResumeButtonClicked()
	{	
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
		GameUIManager.SetBackButtonPressedOnPauseScreen();
		
		// A stored speed below 0.1 is replaced by 1 before it is applied. For example, 0 or 0.05
		// becomes 1, while 0.5 is kept.
		if( CGameData.s_CurrentGameSpeed < 0.1f )
		{
			CGameData.s_CurrentGameSpeed = 1;
		}
		Time.timeScale = CGameData.s_CurrentGameSpeed;
		
	}
	
	public void OnPauseButtonClicked()
	{
		CGameSoundManager.GetSoundManagerInstance().PlayDefaultMenuButtonSound();
		GameUIManager.HidePauseMenuPage();
		GameUIManager.ShowSettingsPanelFromPauseMenu();
	}
	
	/// <summary>
	/// Looked up through CGameManager on first use and cached. Other calls in this class use
	/// GetSoundManagerInstance instead.
	/// </summary>
	CGameSoundManager soundMgr
	{
		get
		{
			if(m_soundMgr == null)
			{
				m_soundMgr = CGameManager.GetInstance<CGameSoundManager>();
			}
			return m_soundMgr;
		}
		set
		{
			m_soundMgr = value;
		}
	}
	
	#region SOUND
	
	public void OnSoundButtonClicked()
	{
		IXVANIAFlurryAnalyticsManager.LogEvent( CGameData.s_eFlurryEvent.PAUSE_SOUND.ToString(), true, false);
		// The flag is flipped here, and SetSound then redraws the button from the new value.
		if( soundMgr.m_PlaySound  )
		{
			soundMgr.m_PlaySound = false;
		}
		else
		{
			soundMgr.m_PlaySound = true;
		}
		
		SetSound();
	}
	
	void SetSound()
	{
		if( soundMgr.m_PlaySound )
		{
			// The click sound plays only on the sound-on branch. SetSound also runs from OnStart,
			// so opening the page with sound on plays it as well.
			CGameSoundManager.GetSoundManagerInstance().PlayDefaultSecondaryMenuButtonSound();
			NGUITools.SetActive(m_soundoff.gameObject,false);	
			m_LblSound.text = ("SOUND ON");
			SetButtonBGSprite( m_BtnSound, m_LblSound, CSettingsPage.SpriteName.sound_button_down.ToString(),GreenColor );
		}
		else
		{
			NGUITools.SetActive(m_soundoff.gameObject,true);	
			m_LblSound.text = ("SOUND OFF");
			SetButtonBGSprite( m_BtnSound, m_LblSound, CSettingsPage.SpriteName.sound_button_normal.ToString(), BlueColor );
		}
	}
	
	
	private void SetButtonBGSprite( UIImageButton a_Btn, UILabel a_Txt, string a_SpriteName, Color a_Color )
	{
		a_Txt.color = a_Color;
		
		// Every button state gets the same sprite, so hovering or pressing does not swap away from
		// the on/off look.
		a_Btn.target.spriteName = a_SpriteName;
		a_Btn.normalSprite = a_SpriteName;
		a_Btn.hoverSprite = a_SpriteName;
		a_Btn.pressedSprite = a_SpriteName;
	}
	
	#endregion
    
	protected override void OnStart ()
	{
		base.OnStart ();
		m_resume.text = CButtonNames.m_pausemenu_resume;
		m_quitgame.text = CButtonNames.m_pausemenu_quitgame;
		
		if( soundMgr.m_PlaySound )
		{
			// SetSound overwrites this text a few lines later with "SOUND ON" or "SOUND OFF".
			m_LblSound.text = ("ON");
		}
		else
		{
			m_LblSound.text = ("OFF");
		}
		// Muted for as long as the page runs. OnStop sets the volume to 1, not back to whatever it
		// was before.
		AudioListener.volume = 0;
		SetSound();
	}
	
	protected override void OnStop ()
	{
		AudioListener.volume = 1;
		base.OnStop ();
	}
	
}
