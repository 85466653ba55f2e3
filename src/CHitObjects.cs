/*
 * Base for trigger objects that react to the ball. It caches the ball's collider from the object
 * listener at start. While that cache is still null, it retries on every trigger enter and exit,
 * so subclasses can compare an incoming collider with m_BallCollider.
 */
using UnityEngine;

public class CHitObjects : CObject {

    public Collider m_BallCollider;

    protected override void OnStart() {
        base.OnStart();
        if(m_ObjectListener.GetBallCollider() != null) {
            m_BallCollider = m_ObjectListener.GetBallCollider().collider;
        }
    }

    public virtual void OnTriggerEnter(Collider a_Object) {
        if(m_BallCollider == null && m_ObjectListener.GetBallCollider() != null) {
            m_BallCollider = m_ObjectListener.GetBallCollider().collider;
        }
    }

    public virtual void OnTriggerExit(Collider a_Object) {
        if(m_BallCollider == null && m_ObjectListener.GetBallCollider() != null) {
            m_BallCollider = m_ObjectListener.GetBallCollider().collider;
        }
    }

    public virtual void OnCollision() {
      
    }
}
