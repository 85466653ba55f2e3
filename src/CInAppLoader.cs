/*
 * A loading overlay that chooses its icon from the current additive loading page type and spins a
 * ring sprite on every game update.
 */
using UnityEngine;

public class CInAppLoader : CNguiPage
{
    public UISprite m_ring;
    public float m_rotation = 0f;
    public UISprite m_icon;
    
    // Use this for initialization
    void Start()
    {
        // The icon is hidden while its sprite is swapped and resized, then shown again. Page types
        // other than InApp and Fb keep the sprite the icon already has.
        m_icon.enabled = false;


        if (GameUIManager.m_AdditiveLoadingPageType == CGameUIManager.EAdditiveLoadingPageType.InApp)
        {
            m_icon.spriteName = "diamond_ball_icon";
        }
        else if(GameUIManager.m_AdditiveLoadingPageType == CGameUIManager.EAdditiveLoadingPageType.Fb)
        {
            m_icon.spriteName = "fb_loading_icon";
            
        }

        m_icon.MakePixelPerfect();
        m_icon.enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);

        
        // The angle drops by 100 degrees per second of game time. At a delta of 0.02 s that is 2
        // degrees per frame, so one full turn takes 3.6 s. It wraps back to 0 at -360.
        m_ring.transform.rotation = Quaternion.Euler(new Vector3(0,0,m_rotation));
        m_rotation -= (100f*a_fDeltaTime);

        if (m_rotation <= -360f)
        {
            m_rotation = 0;
        }

    }

}
