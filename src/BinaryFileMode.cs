/*
 * Two-value enum naming whether a binary file is read or written.
 */
using UnityEngine;


public enum BinaryFileMode
{
	READ, WRITE
}
