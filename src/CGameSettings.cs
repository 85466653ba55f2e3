/*
 * Applies wrap, filter and anisotropic settings to every texture whose name appears in the UI
 * manager's m_AllTextureNames. Each name is loaded through Resources.Load. side_ground_diffuse
 * gets Clamp wrapping and aniso level 4, alpha_diffuse and sky_diffuse get level 2, and all others
 * get Repeat wrapping and the aniso level passed in. The UI manager is looked up on first use and
 * cached in a static field. SetQuality and SetAntiAliasing have empty bodies.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public static class CGameSettings
{
    
    /// <summary>
    /// Filled on the first call to SetTextureOtherQualities and reused on later calls.
    /// </summary>
    private static CGameUIManager	m_GameUIManager						= null;
    
    public static void SetQuality()
    {
    }
    
    //this function is used to set wrap mode, filter mode and anisotropic level of all game textures
    public static void SetTextureOtherQualities(FilterMode a_FilterMode, int a_AnisoLevel = 0)
    {
        if(m_GameUIManager == null)
        {
            m_GameUIManager	= CGameUIManager.GetGameUIManagerInstance();
        }
        
        List<Texture2D> _ListOfTextures = new List<Texture2D>();
        string _TextureName = string.Empty;
        
        for(int i=0 ; i<m_GameUIManager.m_AllTextureNames.Count ; i++)
        {
            _TextureName = m_GameUIManager.m_AllTextureNames[i];
            
            if(_ListOfTextures != null)
            {
                // A name that does not load as a Texture2D still adds a null entry to the list.
                // The null check below then skips it, so missing textures are ignored.
                _ListOfTextures.Add(Resources.Load(_TextureName) as Texture2D);
                Texture2D _Texture	= _ListOfTextures[_ListOfTextures.Count - 1];
                if(_Texture != null)
                {
                    if(_TextureName == "side_ground_diffuse")
                    {
                        _Texture.wrapMode	= TextureWrapMode.Clamp;
                    }
                    else
                    {
                        _Texture.wrapMode	= TextureWrapMode.Repeat;
                    }
                    _Texture.filterMode		= a_FilterMode;
                    if(_TextureName == "side_ground_diffuse" || _TextureName == "side_ground_diffuse")
                    {
                        _Texture.anisoLevel	= 4;
                    }
                    else if(_TextureName == "alpha_diffuse" || _TextureName == "sky_diffuse")
                    {
                        _Texture.anisoLevel	= 2;
                    }
                    else
                    {
                        _Texture.anisoLevel	= a_AnisoLevel;
                    }
                    _Texture.Apply();
                    _TextureName	= string.Empty;
                }
            }
        }
        
        // The list only held the loaded textures during the loop and is released afterwards.
        _ListOfTextures.Clear();
        _ListOfTextures	= null;
    }

    private static void SetAntiAliasing(int a_Quality)
    {
    }
}
