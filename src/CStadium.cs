/*
 * Tags a stadium object with one of three types: day, night or space.
 */
using UnityEngine;

public class CStadium : MonoBehaviour 
{
	public enum eStadiumTypes
	{
		Day,
		Night,
		Space,
	}

	public eStadiumTypes m_StadiumType;
}
