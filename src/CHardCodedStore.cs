/*
 * Serializable record of a mesh object, two textures and an APK-data flag that defaults to true.
 */
using UnityEngine;

[System.Serializable]
public class CHardCodedStore
{
    public GameObject m_Mesh;
    public Texture m_DisplayTexture;
    public Texture m_Texture;
    public bool m_bAPKData = true;
}
