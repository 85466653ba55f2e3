/*
 * Declares a serializable CGameBehaviour subclass with no members of its own.
 */
using UnityEngine;

[System.Serializable]
public class CBlobShadow : CGameBehaviour
{

}
