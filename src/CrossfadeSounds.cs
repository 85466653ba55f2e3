/*
 * Fades one Sound out and another in over a set time: Init mutes and starts the target,
 * UpdateCrossfade steps both volumes each frame, and StopFromSound halts the source type.
 */
using UnityEngine;

public class CrossfadeSounds
{

    public bool m_bCrossfading;
    Sound m_SoundFrom;
    Sound m_SoundTo;
    float m_Time;
    float m_VolumeTo;
    float m_CurrentTime;

    public void Init(Sound aSoundFrom, Sound aSoundTo, float aVolumeTo, float aTime)
    {
        m_SoundFrom = aSoundFrom;
        m_SoundTo = aSoundTo;
        m_Time = aTime;
        m_bCrossfading = true;
        m_CurrentTime = 0;
        m_VolumeTo = aVolumeTo;
        m_SoundTo.m_fEarlierVolume = 0.0f;
        // The target Sound must already hold an AudioSource, or this line throws.
        m_SoundTo.m_Source.volume = 0.0f;
        CGameSoundManager.GetSoundManagerInstance().PlaySound(m_SoundTo.m_type);
    }

    public void UpdateCrossfade(float aDeltaTime)
    {
        if (m_bCrossfading)
        {
            // Checked before time advances, so one more volume step runs after the ratio reaches
            // 1.
            if ((m_CurrentTime / m_Time) >= 1.0f)
            {
                m_bCrossfading = false;
            }
            m_CurrentTime += aDeltaTime;

            // Lerps from the current volume each step; with m_Time 2, a first 0.5 s update moves
            // volume 1 to 0.75.
            float a_FromVolCross = Mathf.Lerp(m_SoundFrom.m_Source.volume, 0.0f, (m_CurrentTime / m_Time));
            float a_ToVolCross = Mathf.Lerp(m_SoundTo.m_Source.volume, m_VolumeTo, (m_CurrentTime / m_Time));

            m_SoundFrom.m_Source.volume = a_FromVolCross;
            m_SoundTo.m_Source.volume = a_ToVolCross;
        }
    }

    internal void StopFromSound()
    {
        CGameSoundManager.GetSoundManagerInstance().StopSound(m_SoundFrom.m_type);
    }
}
