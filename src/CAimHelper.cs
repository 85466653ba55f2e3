/*
 * Points and stretches an aim indicator. Awake registers the component on the arcade game listener
 * and caches its starting rotation and x scale, and OnDestroy clears that registration.
 * SetNewDirection turns the indicator about its local y axis to face a 2D direction, and
 * ResetDirection puts the cached rotation back. SetNewWidth plays the scale and color tweens
 * forward; ResetWidth and ScaleTweenOver play them in reverse.
 */
using UnityEngine;

public class CAimHelper : MonoBehaviour
{
    private Vector3 m_baseRotation;
    private Transform m_selfTransform;
    private Vector2 m_vecDirection;
    public TweenScale m_ScaleTweener;
    public TweenColor m_ColorTweener;

    private float m_OriginalScaleX;

    private void Awake()
    {
        //Register itself with the GameUIManager
        CGame lGameobject = LORROTEC.CGameManager.GetInstance<CGameUIManager>().ArcadeGameListener;

        if (lGameobject != null)
            lGameobject.m_AimHelper = this;

        m_selfTransform = transform;
        m_baseRotation = m_selfTransform.localRotation.eulerAngles;
        m_vecDirection = Vector2.zero;

        // Width changes start from this x, so repeated SetNewWidth calls scale the original width
        // rather than compounding.
        m_OriginalScaleX = m_selfTransform.localScale.x;



    }

    public void SetNewDirection(Vector2 a_direction)
    {
        if (m_vecDirection != a_direction)
        {
            // The angle is measured from the +y axis. (0,1) gives 0, so the indicator gets 180
            // plus the base y. (1,0) gives -π/2, which wraps to 3π/2, so it gets 450 plus the base
            // y.
            float l_angleDiffRad = Mathf.Atan2(a_direction.y, a_direction.x) - Mathf.PI / 2;

            if (l_angleDiffRad < 0)
                l_angleDiffRad += 2 * Mathf.PI;

            // For some reason after the conversion 0 is facing back and 90 is right, 180 front and 270 left. lets fix that...
            float l_angleDiff = 180 + (Mathf.Rad2Deg * l_angleDiffRad) + m_baseRotation.y;
            m_selfTransform.localRotation = Quaternion.Euler(new Vector3(m_baseRotation.x,
                                                                        l_angleDiff,
                                                                        m_baseRotation.z));
            m_vecDirection = a_direction;
        }

    }

    public void ResetDirection()
    {
        // m_vecDirection is left unchanged, so a later call with that same direction won't rotate
        // the indicator again.
        m_selfTransform.localRotation = Quaternion.Euler(m_baseRotation);
    }

    public void SetNewWidth(float aFloat)
    {
        m_ScaleTweener.from = new Vector3(m_OriginalScaleX, m_selfTransform.localScale.y, m_selfTransform.localScale.z);

        m_ScaleTweener.to = new Vector3(m_OriginalScaleX * aFloat, m_selfTransform.localScale.y, m_selfTransform.localScale.z);
        m_ScaleTweener.Reset();
        m_ScaleTweener.Play(true);

        m_ColorTweener.Reset();
        m_ColorTweener.Play(true);

    }

    public void ResetWidth()
    {

        m_ScaleTweener.Play(false);
    }

    public void OnDestroy()
    {
        //Un-Register itself from the GameUIManager
        CGame lGameobject = LORROTEC.CGameManager.GetInstance<CGameUIManager>().ArcadeGameListener;

        if (lGameobject != null)
            lGameobject.m_AimHelper = null;
    }

    public void ScaleTweenOver()
    {
        m_ColorTweener.Play(false);
    }
}
