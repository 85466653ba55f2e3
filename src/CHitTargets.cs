/*
 * A sphere trigger carrying a target type and a run value. Its overrides defer to the base sphere,
 * so a hit still passes through the shared once-only flag.
 */
using UnityEngine;

public class CHitTargets : CHitSpheres {
    public enum eTargetType {
        Normal,
        Special,
    }
    
    public eTargetType m_TargetType;
    public int m_iRun;

    protected override void OnStart() {
        base.OnStart();
    }

    public override void OnTriggerEnter(Collider a_Object) {
        base.OnTriggerEnter(a_Object);
    }

    public override void OnCollision() {
        base.OnCollision();
    }
}
