// Stand-in for MeleeWeaponTrail, the third-party bat-trail renderer script (not shipped with the
// scripts). CBatsman only switches it on and off; nothing is drawn here.
using UnityEngine;

public class MeleeWeaponTrail : MonoBehaviour
{
	/// <summary>Whether the trail is being emitted (CBatsman sets it during a shot).</summary>
	public bool Emit { get; set; }
}
