/*
 * Torso entry that adds nothing to the inherited mesh and texture.
 */
using UnityEngine;
using LORROTEC;

public class CStoreTorso : CStoreMeshAndTexture
{
	
}
