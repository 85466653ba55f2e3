/*
 * A sphere trigger that runs OnCollision when the ball enters. The once-only flag is static, so
 * the first sphere hit blocks every other sphere until something clears m_bBallCollidedSphere.
 */
using UnityEngine;

public class CHitSpheres : CHitObjects {
    public SphereCollider m_SphereColliderTrigger;
    public GUIText m_text;
    public static bool m_bBallCollidedSphere = false;

    protected override void OnStart() {
        base.OnStart();
    }

    public override void OnTriggerEnter(Collider a_Object) {
        base.OnTriggerEnter(a_Object);
        if(m_BallCollider == a_Object && !m_bBallCollidedSphere) {
            OnCollision();
            m_bBallCollidedSphere = true;

        }
    }

    public override void OnCollision() {
        
    }
}
