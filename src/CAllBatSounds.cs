using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script is used to hold all Bat Hit Sounds for a Batsman
/// </summary>
public class CAllBatSounds : MonoBehaviour
{
    public AudioClip m_DefaultSoftSound = null;
    public AudioClip m_DefaultMediumSound = null;
    public AudioClip m_DefaultHardSound = null;

	private CGameSoundManager m_SoundMgr;

	/// <summary>
	/// Function to set Bat Sound for a Batsman for different Hit Condition from Supplied List
	/// </summary>
	/// <param name="alist"></param>
    public void SetBatHitSoundsFor(List<CSoundData> alist)
	{
		// Slots 0, 1 and 2 of the sound manager are taken as soft, medium and hard; the manager
		// must have at least three entries.
		if (m_SoundMgr == null)
		{
			m_SoundMgr = CGameSoundManager.GetSoundManagerInstance();
		}
		bool bSetSoft = false;
		bool bSetMed = false;
		bool bSetHard = false;

		if (alist != null)
		{
			// When a type appears more than once, the last entry wins.
			foreach (CSoundData soundData in alist)
			{
				switch (soundData.m_SoundType)
				{
					case CSoundData.CBatHitSoundType.Soft:
						{
							m_SoundMgr.m_Sounds[0].m_clip = soundData.m_BatClip;
							bSetSoft = true;
							break;
						}
					case CSoundData.CBatHitSoundType.Med:
						{
							m_SoundMgr.m_Sounds[1].m_clip = soundData.m_BatClip;
							bSetMed = true;
							break;
						}
					case CSoundData.CBatHitSoundType.Hard:
						{
							m_SoundMgr.m_Sounds[2].m_clip = soundData.m_BatClip;
							bSetHard = true;
							break;
						}
					default:
						{
							break;
						}
				}
			}
		}
		// Any type missing from the list, or every type when the list is null, falls back to the
		// default clip, so no stale clip from an earlier batsman stays.
		if (!bSetSoft)
		{
			m_SoundMgr.m_Sounds[0].m_clip = m_DefaultSoftSound;
		}
		if (!bSetMed)
		{
			m_SoundMgr.m_Sounds[1].m_clip = m_DefaultMediumSound;
		}
		if (!bSetHard)
		{
			m_SoundMgr.m_Sounds[2].m_clip = m_DefaultHardSound;
		}
	}
}
