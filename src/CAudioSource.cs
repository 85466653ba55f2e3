/*
 * Pairs one Unity AudioSource with the sound type it last played, starting clips on it and
 * reporting whether it is busy.
 */
using UnityEngine;

[System.Serializable]
public class CAudioSource
{
    public AudioSource m_Source;
    public SoundType m_Type = SoundType.none; 

    public bool GetIsPlayingSound()
    {
        // A stopped source drops its clip here, marking it free.
        if (!m_Source.isPlaying)
        {
            m_Source.clip = null;
        }
        return m_Source.isPlaying;
    }

    public void PlaySound(AudioClip aClip, bool aLooping, SoundType aType)
    {
        m_Type = aType;
        m_Source.clip = aClip;
        m_Source.loop = aLooping;
        m_Source.Play();
    }
}
