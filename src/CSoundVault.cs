using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// C Sound vault.
/// attach this script to the CSoundVault to initiate the CSoundManager with the sound client triggers
/// assigned in the editor
/// </summary>
public class CSoundVault : MonoBehaviour 
{
    public List<Sound> m_lstOfSounds;

    CGameSoundManager soundMg;
   
    void Awake()
    {
        // Fills the manager with the sounds assigned in the editor for this scene, replacing any
        // earlier ones.
        if (soundMg == null)
        {
           soundMg=  CGameSoundManager.GetSoundManagerInstance();
        }

        soundMg.RemoveAllSounds();

        if (m_lstOfSounds != null)
        {
            foreach (Sound a_CurrentSound in m_lstOfSounds)
            {
                soundMg.AddSound(a_CurrentSound);
            }
        }
    }
}
