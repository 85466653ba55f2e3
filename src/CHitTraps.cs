/*
 * A sphere trigger that takes its collision handling from the base sphere.
 */
using UnityEngine;

public class CHitTraps : CHitSpheres {
    public override void OnCollision() {
        base.OnCollision();
    }
}
