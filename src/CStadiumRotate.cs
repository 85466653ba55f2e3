/*
 * Empty MonoBehaviour; attaching it gives an object no behavior.
 */
using UnityEngine;

public class CStadiumRotate : MonoBehaviour
{ }
