/*
 * Holds two inspector GameObject references; Start and Update are empty.
 */
using UnityEngine;

public class CTestForCharacter : MonoBehaviour 
{
	public GameObject m_BoneHat;
	public GameObject m_BoneBat;

	void Start()
	{
	
	}
	
	void Update () 
	{
	
	}
}
