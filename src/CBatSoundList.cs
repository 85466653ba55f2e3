/*
 * Declares an empty Unity component that holds no data and runs no code.
 */
using UnityEngine;

public class CBatSoundList : MonoBehaviour
{

}
