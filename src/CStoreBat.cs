/*
 * Bat store entry that adds a hit-point object and a list of bat clips, each tagged Soft, Med or
 * Hard.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class CStoreBat : CStoreMeshAndTexture
{
    public GameObject m_BatHitPoint;
    public List<CSoundData> m_ListOfSound;
}

[System.Serializable]
public class CSoundData
{
    public enum CBatHitSoundType
    {
        Soft = 0,
        Med,
        Hard
    };

    public CBatHitSoundType m_SoundType;
    public AudioClip m_BatClip;
}
