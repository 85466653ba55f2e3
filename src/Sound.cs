using UnityEngine;

/// <summary>
/// This is the new sound class.
/// The gameobjects contains this sound class 
/// which contains two components the enum type and the get clip
/// </summary>
[System.Serializable]
public class Sound 
{
	//Type of the audio clip.
	public SoundType m_type;
    public AudioClip m_clip;
    public bool m_bLoop = false;
    /// <summary>
    /// Set when the sound is played, and left set after it finishes.
    /// </summary>
    public AudioSource m_Source;
    /// <summary>
    /// Volume stored by SetVolume while sound is off.
    /// </summary>
    public float m_fEarlierVolume = 1.0f;
}
