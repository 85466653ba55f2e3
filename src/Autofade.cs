/*
 * Declares two MonoBehaviour components that have no fields or behavior.
 */
using UnityEngine;

public class Autofade : MonoBehaviour {}

public class FadeIn : MonoBehaviour {}
