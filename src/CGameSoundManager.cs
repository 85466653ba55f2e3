using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

/// <summary>
/// This class serves as the localmodule for sound triggers.
/// This acts as a singleton and should attached to a gameobject
/// in all game scenes
/// 
/// This class controls all the background music and sounds within the game.
/// 
/// In order to add a new sound and trigger it within the game, follow the below procedure
/// 1. Go inside the CSoundVault prefab and add the sound that you want to trigger in the soundvault
/// 2. the position of the sound will give the order instatiated above also do not take away the first
/// three sounds so that the internalArrayNumbering dont go wrong
/// 3. Then add a function to play the sound in the execute sound only if that module enables this
/// functionality. In this solution every fucntion has an integer assosiated with it which saids if
/// the order to stop or play the sound has arrived.
/// 4. call this function on the event when button is pressed or whatever trigger whishes to call it.
/// Refer the CSoundUIButton script attached to the UI Buttons.
/// 
/// Important to understand how the functions work:
/// Do not mix and match
/// </summary>
public class CGameSoundManager : CSuperstarGameManager 
{
	//Singleton instance of sound manager.
	private static CGameSoundManager s_SoundManager;

	//Lits of sound instance.
	public List<Sound> m_Sounds;
    public CAllBatSounds m_BatSoundSourceHandler;


	//For current bg sound state.
	public eBgSoundState m_BgSoundState = eBgSoundState.Menu;
    public List<CAudioSource> m_BGSourceList;
    public List<CAudioSource> m_AmbientSourceList;
    public List<CAudioSource> m_SoundsSourceList;

    private List<Sound> m_SoundsBGnAmbient = new List<Sound>();

	//Variable that controls the sound ON and OFF conditions.
	private bool isSoundEnabled = true;

    private List<CrossfadeSounds> m_lstOfCrossFadeSounds = new List<CrossfadeSounds>();

    public SoundType m_CurrentAmbient = SoundType.ambience_1;

    public float m_AmbientVolumeWithBG = 1.0f;
    public float m_AmbientVolumeWithOutBG = 0.8f;

	/// <summary>
	/// The constructor registers itself as the singleton, so the most recently created instance
	/// wins.
	/// </summary>
	private CGameSoundManager()
	{
		//Register the instance.
		s_SoundManager = this;
	}

    public void AddSound(Sound a_sound)
    {
        if (m_Sounds == null)
        {
            m_Sounds = new List<Sound>();
        }

        if (a_sound != null)
        {
            m_Sounds.Add(a_sound);
        }
    }

	public void RemoveAllSounds()
	{

		// Stops the pooled effect sources before clearing the registered sounds.
		int a_count = m_Sounds.Count;
		StopAllSoundsOnMiscSources();
		for (int count = 0; count < a_count; count++)
		{
			// Removing index 0 repeatedly empties the list one item at a time.
			m_Sounds.RemoveAt(0);
		}
	}


	private void Awake()
	{
		
	}

	/// <summary>
	/// Exposes the sound manager instance
	/// </summary>
	/// <returns>The sound manager instance.</returns>
	public static CGameSoundManager GetSoundManagerInstance()
	{
		
		if (s_SoundManager == null)
		{
			s_SoundManager = new CGameSoundManager();
		}
		
		return s_SoundManager;
	}

	//Property accessors
	public bool m_PlaySound
	{
		// Saves the setting to PlayerPrefs under "SoundOn" as 1 or 0. On/off only changes the
		// volume of the first music source.
		set
		{
			isSoundEnabled = value;

			if (isSoundEnabled)
			{
                CLog.Add("Enable sounds");
				PlayerPrefs.SetInt("SoundOn", 1);
                EnableSounds();
			}
			else
			{
                CLog.Add("disable sounds");
				PlayerPrefs.SetInt("SoundOn", 0);
				DisableAllSounds();
                
                
			}
		}
		get
		{
			return isSoundEnabled;
		}
	}

    private void EnableSounds()
    {
        m_BGSourceList[0].m_Source.volume = 1.0f;
    }

    private void DisableAllSounds()
    {
        m_BGSourceList[0].m_Source.volume = 0.0f;
    }

	/// <summary>
	/// In this function we are passing a enum SoundType.
	/// We get the clip after passing this type  and call its parent gameobject audiosource
	/// to play the sound.
	/// 
	/// </summary>
	/// <param name="a_Type">A_ type.</param>
    public void PlaySound(SoundType a_Type)
    {
        CLog.Warn("######################################## Sound Played : " + a_Type);
        Sound a_SoundInformation;

        a_SoundInformation = GetSoundFromList(a_Type);

        // Music and ambience each use a single dedicated looping source, and playing one replaces
        // the last. Effects go to the first idle pooled source.
        switch (a_Type)
        {
            case SoundType.ingame_music_intense:
            case SoundType.main_menu_music:
            case SoundType.ingame_music_normal:
                {
                    // Music and ambience are not started while sound is off; effects play
                    // regardless of the setting.
                    if (a_SoundInformation != null && a_SoundInformation.m_clip != null && m_PlaySound)
                    {
                        m_BGSourceList[0].m_Source.Stop();
                        m_BGSourceList[0].m_Source.clip = a_SoundInformation.m_clip;
                        m_BGSourceList[0].m_Source.loop = true;
                        m_BGSourceList[0].m_Type = a_Type;
                        m_BGSourceList[0].m_Source.Play();
                        // Links the sound to its source so StopSound, SetVolume and GetAudioSource
                        // can find it later.
                        a_SoundInformation.m_Source = m_BGSourceList[0].m_Source;
                    }

                    break;
                }
            case SoundType.ambience_1:
            case SoundType.ambience_2:
            case SoundType.ambience_3:
            case SoundType.ambience_4:
            case SoundType.ambience_5:
                {
                    if (a_SoundInformation != null && a_SoundInformation.m_clip != null && m_PlaySound)
                    {
                        m_AmbientSourceList[0].m_Source.Stop();
                        m_AmbientSourceList[0].m_Source.clip = a_SoundInformation.m_clip;
                        m_AmbientSourceList[0].m_Source.loop = true;
                        m_AmbientSourceList[0].m_Type = a_Type;
                        m_AmbientSourceList[0].m_Source.Play();
                        a_SoundInformation.m_Source = m_AmbientSourceList[0].m_Source;
                    }

                    break;
                }
            default:
                {
                    if (a_SoundInformation != null && a_SoundInformation.m_clip != null)
                    {
                        // If every pooled source is busy, the effect is dropped silently.
                        PlaySoundOnAvailableSource(a_SoundInformation);
                    }

                    break;
                }
        }
    }

    public void StopSound(SoundType a_Type)
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == a_Type)
            {
                if (m_Sounds[i].m_clip != null && m_Sounds[i].m_Source != null)
                {
                    m_Sounds[i].m_Source.Stop();
                    m_Sounds[i].m_Source.clip = null;
                    m_Sounds[i].m_Source.loop = false;
                }
            }
        }
    }

    public AudioSource GetAudioSource(SoundType a_Type)
    {
        for (int i= 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == a_Type && m_Sounds[i].m_Source != null)
            {
                return m_Sounds[i].m_Source;
            }
        }

        return null;
    }

	/// <summary>
	/// Sets the volume of the Sound which is passed as argument in the coresponding type gameobject audiosource.
	/// </summary>
	/// <param name="a_Type">A_ type.</param>
	/// <param name="a_volume">A_volume.</param>
	public void SetVolume(SoundType a_Type, float a_volume)
	{
        if (m_PlaySound)
        {
            AudioSource a_Source = GetAudioSource(a_Type);

            if (a_Source != null)
            {
                a_Source.volume = a_volume;
            }
        }
        else
        {
            // While sound is off, the volume is only stored on the sound entry rather than
            // applied.
            for (int i = 0; i < m_Sounds.Count; i++)
            {
                if (m_Sounds[i].m_type == a_Type)
                {
                    m_Sounds[i].m_fEarlierVolume = a_volume;
                    break;
                }
            }
        }
	}

	public void PlayDefaultMenuButtonSound()
	{
		
		this.PlaySound(SoundType.menu_button_click);
	}

	public void PlayDefaultSecondaryMenuButtonSound()
	{
		
		this.PlaySound(SoundType.menu_button_secondary);
	}
	

	public void CloseCancelButtonSound()
	{
		
		this.PlaySound(SoundType.close_button);
	}

    public void BackButtonSound()
    {

        this.PlaySound(SoundType.store_arrow_click);
    }

    void Update()
    {
        if (m_lstOfCrossFadeSounds.Count > 0)
        {
            int a_iCount = m_lstOfCrossFadeSounds.Count;

            // After a finished fade is removed, the index and count are both stepped back so the
            // next entry is not skipped.
            for (int i = 0; i < a_iCount; i++)
            {
                m_lstOfCrossFadeSounds[i].UpdateCrossfade(Time.deltaTime);

                if (!m_lstOfCrossFadeSounds[i].m_bCrossfading)
                {
                    m_lstOfCrossFadeSounds[i].StopFromSound();
                    m_lstOfCrossFadeSounds.RemoveAt(i);
                    --a_iCount;
                    --i;
                    continue;
                }
            }
            
        }
    }

    /// <summary>
    /// Only plays the target sound; the fade arguments are not used here.
    /// </summary>
    public void CrossfadeSounds( SoundType aFromType, SoundType aToType, float aVolumeTo, float aTime )
    {
        PlaySound(aToType);
    }
    private Sound GetSoundFromList(SoundType aType)
    {
        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == aType)
            {
                return m_Sounds[i];
            }
        }

        // Unknown types fall back to the menu click sound, and return null only if that sound is
        // missing too.
        CLog.Warn("Sound Not Found trying to return default button sound : " + aType);

        for (int i = 0; i < m_Sounds.Count; i++)
        {
            if (m_Sounds[i].m_type == SoundType.menu_button_click)
            {
                return m_Sounds[i];
            }
        }
        CLog.Warn("No Sound Found To be played : " + aType);
        return null;
    }

    /// <summary>
    /// Crossfading for ambience is also done on random
    /// Change crossfade time here
    /// </summary>
    public void CrossfadeAmbience()
    {
        // Picks one of five ambience types at random.
        int a_iRandom = CGame.s_random.Next(5);

        float a_fVolume = m_AmbientVolumeWithBG;

        if (!m_PlaySound)
        {
            a_fVolume = m_AmbientVolumeWithOutBG;
        }
        // Ambience enum values are assumed to run in order from 52; the value 52 comes from the
        // enum definition.
        this.CrossfadeSounds(m_CurrentAmbient, (SoundType)(52 + a_iRandom), a_fVolume, 2.0f);

        m_CurrentAmbient = (SoundType)(52 + a_iRandom);
    }

    public void EndAllCrossFade()
    {
        if (m_lstOfCrossFadeSounds.Count > 0)
        {
            int a_iCount = m_lstOfCrossFadeSounds.Count;

            for (int i = 0; i < a_iCount; i++)
            {
                m_lstOfCrossFadeSounds[i].m_bCrossfading = false;
            }
        }
    }

    private void PlaySoundOnAvailableSource(Sound aSound)
    {
        foreach (CAudioSource a_CurrentSources in m_SoundsSourceList)
        {
            if (!a_CurrentSources.GetIsPlayingSound())
            {
                a_CurrentSources.m_Source.clip = aSound.m_clip;
                a_CurrentSources.m_Source.loop = aSound.m_bLoop;
                a_CurrentSources.m_Source.Play();
                a_CurrentSources.m_Type = aSound.m_type;
                aSound.m_Source = a_CurrentSources.m_Source;
                break;
            }
        }
    }

    private void StopAllSoundsOnMiscSources()
    {
        foreach (CAudioSource a_CurrentSources in m_SoundsSourceList)
        {
            if (a_CurrentSources.m_Source.clip != null)
            {
                a_CurrentSources.m_Source.Stop();
                a_CurrentSources.m_Source.clip = null;
                a_CurrentSources.m_Source.loop = false;
                a_CurrentSources.m_Type = SoundType.none;
            }
        }
    }

	public enum eBgSoundState
	{
		Menu=0,
		Ingame_Normal,
		Ingame_Intense,
	};



}
