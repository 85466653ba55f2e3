/*
 * A camera state that, on each game update, either moves the camera along its local axes or, while
 * the Fire3 axis is nonzero, turns it with smoothed mouse look. OnEnter takes the transform from
 * the state machine and seeds the yaw and pitch targets and their smoothed copies from the current
 * angles, so looking resumes without a jump. OnEnter must run before GameUpdate.
 */
using UnityEngine;

public class CFreeCamera : CCameraState
{
    public  float m_fMoveSpeed  = 5f;

    private float m_fXSpeed     = 250f;
    private float m_fYSpeed     = 120f;

    private float m_fYMinLimit  = -20f;
    private float m_fYMaxLimit  = 80f;

    private float m_fSmoothTime = 0.3f;

    private float m_fH;
    private float m_fV;

    private float m_fFreeLook;

    private float m_fZoomIn;
    private float m_fZoomOut;
    private int   m_iFinalZoom;
    private float m_fFovChange;

    private Transform m_tCameraTransform;

    private float    m_fX;
    private float    m_fY;
    private float    m_fXSmooth;
    private float    m_fYSmooth;
    private float    m_fXVelocity;
    private float    m_fYVelocity;

    public override void Init()
    {
        base.Init( );
    }

    public override void OnEnter()
    {
        base.OnEnter();

        m_tCameraTransform = GetFSM().m_UCamera.transform;

        Vector3 angles = m_tCameraTransform.eulerAngles;
        m_fXSmooth  = m_fX = angles.y;
        // Unity reports pitch as 0..360, so values above 180 become negative (350 becomes -10) to
        // match the -20..80 pitch limits.
        m_fYSmooth  = m_fY = ( angles.x > 180f ) ? angles.x - 360f : angles.x;
    }

    public override void OnExit()
    {
        base.OnExit();
    }

    public override void GameUpdate( float a_fDeltaTime )
    {
        base.GameUpdate( a_fDeltaTime );

        UpdateCamera();
    }

    void UpdateCamera()
    {
        m_fFreeLook = Input.GetAxis( "Fire3" ) * Time.deltaTime * m_fMoveSpeed;

        if ( m_fFreeLook == 0 )
        {
            m_fH = Input.GetAxis( "Horizontal" ) * Time.deltaTime * m_fMoveSpeed;
            m_fV = Input.GetAxis( "Vertical" )   * Time.deltaTime * m_fMoveSpeed;

            m_fZoomIn  = Input.GetAxis( "Fire1" );
            m_fZoomOut = Input.GetAxis( "Fire2" );
            // Reset each frame, so holding Fire1 and Fire2 together gives 0 and no forward or
            // backward motion.
            m_iFinalZoom = 0;

            if ( m_fZoomIn > 0 )
            {
                m_iFinalZoom++;
            }

            if ( m_fZoomOut > 0 )
            {
                m_iFinalZoom--;
            }

            m_tCameraTransform.Translate( m_fH, m_fV, m_iFinalZoom * Time.deltaTime * m_fMoveSpeed );
        }
        else
        {
            // Target yaw grows by axis times 250 times 0.02, so a mouse axis of 1 adds 5 degrees.
            m_fX += Input.GetAxis( "Mouse X" ) * m_fXSpeed * 0.02f;
            m_fY -= Input.GetAxis( "Mouse Y" ) * m_fYSpeed * 0.02f;

            m_fXSmooth = Mathf.SmoothDamp( m_fXSmooth, m_fX, ref m_fXVelocity, m_fSmoothTime );
            m_fYSmooth = Mathf.SmoothDamp( m_fYSmooth, m_fY, ref m_fYVelocity, m_fSmoothTime );

            // Only the smoothed pitch is clamped; the target m_fY can run past the limits.
            m_fYSmooth = ClampAngle( m_fYSmooth, m_fYMinLimit, m_fYMaxLimit );

            Quaternion rotation = Quaternion.Euler( m_fYSmooth, m_fXSmooth, 0);
            m_tCameraTransform.rotation = rotation;            
        }
    }

    /// <summary>
    /// Shifts the angle by at most one 360 turn, then clamps it to the given range.
    /// </summary>
    private static float ClampAngle( float a_fAngle, float a_fMin, float a_fMax )
    {
        if ( a_fAngle < -360)
            a_fAngle += 360;
        if ( a_fAngle > 360)
            a_fAngle -= 360;
        return Mathf.Clamp( a_fAngle, a_fMin, a_fMax );
    }
}
