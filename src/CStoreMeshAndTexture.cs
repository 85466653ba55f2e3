/*
 * Base behaviour giving bat, headgear, pant, shoe and torso entries a mesh and texture.
 */
using UnityEngine;
using LORROTEC;

public class CStoreMeshAndTexture : CGameBehaviour
{
	public Mesh m_Mesh;
	public Texture m_Texture;
}
