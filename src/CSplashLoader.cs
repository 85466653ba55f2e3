/*
 * Loading indicator that turns a ring sprite by 100 degrees per second on each game update.
 */
using UnityEngine;

public class CSplashLoader : CNguiPage {

    public INGUISplashLoadingStateCallBack m_INGUISplashLoadingStateCallBack;
    public UISprite m_ring;
    public float m_rotation;

    void Start () {
        m_rotation = 0;
    }
    protected override void OnLateGameUpdate (float a_fDeltaTime){
        base.OnLateGameUpdate (a_fDeltaTime);
    }

    protected override void OnGameUpdate (float a_fDeltaTime){
        m_ring.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, m_rotation));
        m_rotation -= 100 * a_fDeltaTime;
        // Wrapping at -360 keeps the angle small; one full turn takes 3.6 seconds, about 216
        // frames at 60 fps.
        if ( m_rotation <= -360) {
            m_rotation = 0;
        }
    }
}
