/*
 * Declares a subclass that adds nothing to CBowling and inherits its bowler FSM accessors
 * unchanged.
 */
using UnityEngine;

public class CAIBowling : CBowling
{
}
