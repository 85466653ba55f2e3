using UnityEngine;
using System.Collections.Generic;
using LORROTEC;
using static CGameData;
using System;

/// <summary>
/// Drives the on-screen sling: rotates and swaps frames with pull power, fades as power rises, and
/// tweens back on release. In single-image mode it follows the touch point instead.
/// </summary>
public class CSlingUI : MonoBehaviour
{

    public UIButtonMessage m_msg;
    private UISprite mSprite;

    public UIAnchor mAnchor;
    public int m_iSlingBehaviour=1;
    public int m_iSpriteCountForBehaviour1 = 7;
    [SerializeField]
    private string mPrefix = string.Empty;

    // List of sprite names, fetched from the atlas.
    private List<string> mSpriteNames = new List<string>();

    private UnityEngine.Vector2 m_vecOffset = Vector2.zero;

    private Color a_setColor = UnityEngine.Color.white; 

    // Index of currently shown sprite
    private int mIndex = 0;

    float m_fNormalisedValue;

    Vector2 m_vecDirection;

    Vector2 m_vecInitialPos;

	public UIAtlas SlingPull1;

	public UIAtlas SlingPull2;

	private bool m_SingleImage = false;

	private Vector2 m_InitialRelativePosition;
	private CGameUIManager Ui_mgr;

	private Vector2 m_Offset;

	private Vector2 m_Reset;

    UIAnchor Anchor
    {
        get
        {
            return mAnchor;

        }



        set
        {

            mAnchor = value;
        }


    }


    public void SetSlingUI( Vector2 a_vecPivot, Vector2 a_vecRotation, float a_fValue )
    {

		if (m_SingleImage) {
			Vector2 a_NewLocation = GetNewLocationWRTMouse(CGameInputManager.GetInputManagerInstance().GetMousePosition());
			Anchor.relativeOffset = a_NewLocation;

		}
		else
		{
        SetRotation(a_vecRotation );
        SetPower(a_fValue);
		}
    }

    void SetRotation(Vector2 a_vecRotation)
    {

        // Skips the rotation work when the direction has not changed since the last call.
        if (m_vecDirection != a_vecRotation)
        {
            // Angle measured from straight up: subtracting a quarter turn makes a pull along +y
            // give zero.
            float fAngle = Mathf.Atan2(a_vecRotation.y, a_vecRotation.x) - Mathf.PI / 2;

            // Atan2 returns -PI..PI, so negatives are wrapped into 0..2PI before conversion.
            if (fAngle < 0.0f)
            {
                fAngle = Mathf.PI * 2.0f + fAngle;

            }

            // Converts to degrees and mirrors about 180. For example, a pull along +x gives 270
            // degrees before the mirror and -90 after it.
            fAngle = 180 - ((Mathf.Rad2Deg) * fAngle);

            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, fAngle));
            
            m_vecDirection = a_vecRotation;
        }

    }


    void SetPower(float a_fValue)
    {
        if (a_fValue != m_fNormalisedValue)
        {
            int iSpriteCount = mSpriteNames.Count;

            // Behaviour 1 uses a fixed frame count, which can differ from the number of atlas
            // sprites found.
            if (m_iSlingBehaviour == 1)
            {
                iSpriteCount = m_iSpriteCountForBehaviour1;
            }

            // Maps power 0..1 onto frame indices. With 7 frames, a power of 0.5 gives round(3.0) =
            // 3.
            int iNewIndex = (Mathf.RoundToInt( a_fValue / 1.0f * (iSpriteCount - 1))) ;

            // Clamps to the last sprite, so a fixed count above the list size cannot index past
            // the end.
            if (iNewIndex >= mSpriteNames.Count)
            {
                iNewIndex = mSpriteNames.Count - 1;
            }

            // Swaps the sprite and resizes it only when the frame actually changes.
            if (iNewIndex != mIndex)
            {
                mIndex = iNewIndex;

                mSprite.spriteName = mSpriteNames[mIndex];

                mSprite.MakePixelPerfect();
            }

            // Alpha falls from 1 at no pull to 0.3 at full pull.
            SetSlingTint( Color.white, Mathf.Lerp( 1.0f, 0.3f, a_fValue ) );
        }
    }

    /// <summary>
    /// fill the spriteList using the spriteName and prefix
    /// </summary>
    public void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null)
        {
            List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;

            for (int i = 0, imax = sprites.Count; i < imax; ++i)
            {
                UIAtlas.Sprite sprite = sprites[i];

                // An empty prefix takes every sprite in the atlas.
                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            // Frame order is alphabetical, so sprite names must sort in animation order.
            mSpriteNames.Sort();
        }
       
    }



    /// <summary>
    /// Awake initialises the sling UI and registers it with the UI manager
    /// </summary>
    void Awake()
    {
		m_SingleImage = false;
        Anchor = GetComponent<UIAnchor>() as UIAnchor;

        // Registers this sling with the UI manager and routes button messages to it. This needs
        // the UI manager to exist before Awake runs.
        Ui_mgr = CGameManager.GetInstance<CGameUIManager>();
        m_msg.target = Ui_mgr.gameObject;

        Ui_mgr.m_SlingUI = this;
        RebuildSpriteList();
		// Remembers the starting anchor offset that ResetSling restores.
		m_Reset = Anchor.relativeOffset;
    }

	void SetValuesForSingleImage()
	{
		m_SingleImage = true;

		mSprite.pivot = UIWidget.Pivot.Center;
	

		// Puts the sling slightly above the centre of the screen.
		Anchor.relativeOffset = new Vector2(0.0f, 0.15f);

        if (!CGameData.s_SlingSnap)
        {
            AdjustBoxColidersAccordingly();
        }


    }

	private void AdjustBoxColidersAccordingly()
	{


		UIAnchor m_Anchor = m_msg.gameObject.GetComponent<UIAnchor>();
		m_Anchor.relativeOffset = new Vector2(0.0f, 0.15f);

		// Scales the touch collider to match the single-image sling.
		m_msg.transform.localScale = new Vector3(186, 186, 1);
		

	}


	/// <summary>
	/// Returns the relative anchor offset of the Sling wrt the mouseposition
	/// </summary>
	/// <param name="a_mouse">Vector2 </param>
	/// <returns></returns>
	Vector2 GetNewLocationWRTMouse(Vector2 a_mouse)
	{
		Vector3 mouse = a_mouse;
		float screenWidth = Screen.width/2f;
		float screenHeight =  Screen.height/2f;

		// Shifts the touch point so that the screen centre, adjusted by m_Offset, becomes the
		// origin.
		mouse.x -= screenWidth - m_Offset.x;

		mouse.y -= screenHeight - m_Offset.y;

		// Maps -halfWidth..halfWidth to 0..1, then subtracts 0.5. For example, a touch at the
		// centre on a 1000-pixel-wide screen gives 0.
		mouse.x = (((((mouse.x - (-1 * screenWidth)) / ((screenWidth) - (-1 * screenWidth)) * (  (1) ))) + (-1 * 0.5f)));

		mouse.y = ( (((((mouse.y - (-1 * screenHeight)) / ((screenHeight) - (-1 * screenHeight)) * (  (1) )))  ) + (-1 * 0.5f))) ;

		return mouse;
	}

	public void ButtonPressed()
	{

        if (Anchor == null)
        {
            CLog.Warn("Anchor is null");
        }

		if (CGameData.s_HideSling)
		{
			gameObject.active = true;
		}

		if (Anchor != null)
		{
			if (m_SingleImage)
			{
                // When snapping, the sling jumps to the touch point; otherwise it stays where it
                // is.
                if (CGameData.s_SlingSnap)
                {
                    Vector2 a_NewLocation = GetNewLocationWRTMouse(CGameInputManager.GetInputManagerInstance().GetMousePosition());
                    Anchor.relativeOffset = a_NewLocation;
                }

				// Position that the release tween returns to.
				m_InitialRelativePosition = Anchor.relativeOffset;
			}

		}
		

	}
	/// <summary>
	/// This function Resets the Sling when the user has left hold and has released.
	/// 
	/// Location changes to the original location
	/// and Anchor to Initial Positon
	/// </summary>
	public void ResetSling()
	{
		// Stops any running release tween first, so it cannot overwrite the reset frame or offset.
		iTween.Stop(gameObject);
		mIndex = 0;
		// Requires at least one sprite in the list.
		mSprite.spriteName = mSpriteNames[mIndex];
		mSprite.MakePixelPerfect();
		// reset rotation
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		Anchor.relativeOffset = m_Reset;
		SetSlingTint(Color.white, 1.0f);
		
		
		if (CGameData.s_HideSling)
		{
			gameObject.active = false;
		}
		else
			gameObject.active = true;
	}
	/// <summary>
	/// This functions starts the Slingrelease animation
	/// according to the value of mIndex we go on changing the sling images 
	/// we have two behaviours according to which the animation of image change starts.
	/// </summary>
    public void SlingUIReleased()
    {



		if (m_SingleImage)
		{
			SingleImageSlingReleased();
			return;
		}

        // By default the frames run back down to 0 at 0.03 s per frame. Behaviour 1 instead runs
        // forward to the last frame at 0.05 s per frame.
        int a_iSourceIndex = mIndex;
        int a_iDestinationIndex = 0;
        float a_time = (mIndex) * 0.03f;

        if (m_iSlingBehaviour == 1)
        {
            a_iDestinationIndex = mSpriteNames.Count - 1;
            a_time = (a_iDestinationIndex - mIndex) * 0.05f;
        }


        // Runs on unscaled time, so the tween keeps moving while the game is paused or slowed.
        iTween.ValueTo(gameObject, iTween.Hash("from", a_iSourceIndex, "to", a_iDestinationIndex,
                                                "time", a_time, "easetype", iTween.EaseType.easeOutCubic,
                                                 "onupdate", "UpdateSlingUIForReleaseAnimation",
                                                 "oncomplete", "SlingReleasedAnimationComplete",
                                                 "ignoretimescale", true));
    
        
    }

    public void UpdateSlingUIForReleaseAnimation(float a_fIndex)
    {

        int a_NewIndex = Mathf.RoundToInt(a_fIndex);

        // Guards against easing overshoot below index 0.
        if (a_NewIndex < 0)
        {
            a_NewIndex = 0;
        }

        if (a_NewIndex != mIndex)
        {
            mIndex = a_NewIndex;

            mSprite.spriteName = mSpriteNames[mIndex];

            mSprite.MakePixelPerfect();
        }

    }


    /// <summary>
    /// This function is for Tutorial
    /// where the order in which functions are called is important
    /// This controls the reset of the sling when the Sling Animation is completed
    /// </summary>
    public void SlingReleasedAnimationComplete()
    {
		
        // Hides the sling when the tween ends. In tutorial mode it also resets both the sling and
        // the sling object straight away.
        iTween.Stop(gameObject);
        gameObject.active = false;

        if (CGameData.TutorialMode)
        {
            ResetSling();
            Ui_mgr.ArcadeGameListener.m_InternalFSM.m_SlingObject.ResetSlingObject();
        }
    }
    /// <summary>
    /// This function is used at the end of the tutorial
    /// to reset the sling and the sling object
    /// </summary>
    public void ResetSlingAfterTutorial()
    {
        ResetSling();
        Ui_mgr.ArcadeGameListener.m_InternalFSM.m_SlingObject.ResetSlingObject();
    }

    /// <summary>
    /// This function is used to set the tint of the Sling , Color change and alpha value change
    /// </summary>
    public void SetSlingTint(Color a_color, float a_Alpha = 1.0f)
    {
        // Keeps the sling invisible during the first-world auto-bowling introduction, whatever
        // alpha is asked for.
        if( CGameData.TriggerTutorialAutoBowling && CGameData.TutorialStatus == eTutorialStatus.eTS_FirstWorldIntroduction)
        {
            a_Alpha = 0.0f;
        }

        a_setColor = new Color(a_color.r, a_color.g, a_color.b, a_Alpha);

        mSprite.color = a_setColor;

    }

	private void SingleImageSlingReleased()
	{

		// Tweens the anchor back to the press position over 0.25 s and finishes through the same
		// completion handler.
		iTween.ValueTo(gameObject, iTween.Hash("from", Anchor.relativeOffset, "to", m_InitialRelativePosition,
                                                "time", 0.25f, "easetype", iTween.EaseType.easeOutCubic,
                                                 "onupdate", "UpdateSlingUIForReleaseSingleImage",
                                                 "oncomplete", "SlingReleasedAnimationComplete",
                                                 "ignoretimescale", true));
	
	}

	public void UpdateSlingUIForReleaseSingleImage(Vector2 a_Vector)
	{

		
		Anchor.relativeOffset = a_Vector;
	}
}
