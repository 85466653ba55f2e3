/*
 * Inspector pairing of a power-up type with the prefab spawned for it.
 */
using System;
using UnityEngine;

[Serializable]
public class CPowerUpPrefabSet 
{
	public GameObject m_Prefab;
	public CPowerUpManager.ePowerUpType m_Type;
}
