/*
 * Runs iTween tweens on any GameObject passed in. Slide-ins first snap the object to a fixed start
 * coordinate and then tween it back to where it was. Slide-outs move to a fixed coordinate. The
 * class also does scale pulses, zooms, flips, rotations and alpha fades. Callbacks are sent by
 * method name to this component's own GameObject, and the continuous zoom pair call each other on
 * completion, looping with no end condition of their own.
 */
using UnityEngine;
using LORROTEC;

public class CAnimate : MonoBehaviour
{
    GameObject m_ToChange;
    /// <summary>
    /// Start x for moveLeft before the object's scale x and the offset are added; with localScale.x
    /// 1 and offset 0 the object starts at x 901.
    /// </summary>
    float m_left = 900;
    /// <summary>
    /// Start x for moveRight and target x for takeMeRight.
    /// </summary>
    float m_right = -900;
    /// <summary>
    /// Start y for moveUp and target y for takeMeUp.
    /// </summary>
    float m_up = -600;
    /// <summary>
    /// Start y for moveDown.
    /// </summary>
    float m_down = 500;
    /// <summary>
    /// Per-axis multipliers for ScaleBy in the continuous zoom. OnContinousZoomIn overwrites them
    /// with any non-zero argument, so a custom factor persists for later loops and later calls on
    /// this component.
    /// </summary>
    float m_cZoomInX = 1.02f;

    float m_cZoomInY = 1.02f;
    /// <summary>
    /// Distance subtracted from the read y by takeMeDown.
    /// </summary>
    float m_tDown = 700;
    /// <summary>
    /// Duration of every continuous-zoom leg after the first.
    /// </summary>
    float m_timer = 0.3f;
    /// <summary>
    /// Ease used by moveRight, takeMeDown and takeMeRight, which take no ease argument.
    /// </summary>
    iTween.EaseType m_easetype = iTween.EaseType.easeOutBack;

    /// <summary>
    /// Start callback named in the move hashes; plays the swoosh sound as each slide begins.
    /// </summary>
    private void onStart()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_button_swoosh);

    }

    /// <summary>
    /// Stores the current local position as the destination, snaps the object to the start x
    /// keeping y, then tweens x back. The snap happens at once, so the object waits at the start
    /// point during a_delay. Assigning a Vector2 sets local z to 0. For example, an object at x 0
    /// with scale x 1 jumps to 901 and eases back to 0.
    /// </summary>
    public void moveLeft(GameObject a_tweenObject, float a_timer, float a_delay, iTween.EaseType a_easetype = iTween.EaseType.easeOutBack, float offset = 0)
    {
        float x = a_tweenObject.transform.localPosition.x;
        float y = a_tweenObject.transform.localPosition.y;
        a_tweenObject.transform.localPosition = new Vector2(m_left + a_tweenObject.transform.localScale.x + offset, y);

        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "x", x,
            "time", a_timer,
            "delay", a_delay,
            "easetype", a_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject,
            "onstart", "onStart",
            "onstarttarget", gameObject,
			"islocal",true)
            );
    }

    /// <summary>
    /// Same snap-and-return pattern as moveLeft, starting from m_right with no scale or offset
    /// added, using m_easetype.
    /// </summary>
    public void moveRight(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        float x = a_tweenObject.transform.localPosition.x;
        float y = a_tweenObject.transform.localPosition.y;
        a_tweenObject.transform.localPosition = new Vector2(m_right, y);

        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "x", x,
            "time", a_timer,
            "delay", a_delay,
            "easetype", m_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject,
            "onstart", "onStart",
            "onstarttarget", gameObject,
			"islocal",true)
            );
    }

    /// <summary>
    /// Keeps x and snaps y to m_down, then tweens y back; an object at y 0 jumps to 500 and settles
    /// at 0.
    /// </summary>
    public void moveDown(GameObject a_tweenObject, float a_timer, float a_delay, iTween.EaseType a_easetype = iTween.EaseType.easeOutBack)
    {
        float x = a_tweenObject.transform.localPosition.x;
        float y = a_tweenObject.transform.localPosition.y;
        a_tweenObject.transform.localPosition = new Vector2(x, m_down);

        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "y", y,
            "time", a_timer,
            "delay", a_delay,
            "easetype", a_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject,
            "onstart", "onStart",
            "onstarttarget", gameObject,
			"islocal",true)
            );
    }

    /// <summary>
    /// Mirror of moveDown, starting from m_up; an object at y 0 jumps to -600 and returns to 0.
    /// </summary>
    public void moveUp(GameObject a_tweenObject, float a_timer, float a_delay, iTween.EaseType a_easetype = iTween.EaseType.easeOutBack)
    {
        float x = a_tweenObject.transform.localPosition.x;
        float y = a_tweenObject.transform.localPosition.y;
        a_tweenObject.transform.localPosition = new Vector2(x, m_up);

        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "y", y,
            "time", a_timer,
            "delay", a_delay,
            "easetype", a_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject,
            "onstart", "onStart",
            "onstarttarget", gameObject,
			"islocal",true)
            );
    }
    public void UpdateValue(float a_value)
    {

    }

    public void OnComplete(string value)
    {
        CLog.Add(value);
    }

    /// <summary>
    /// ScaleBy multiplies the current scale by the stored factors. On completion
    /// OnContinousZoomInComplete scales back to 1, so with 1.02 a unit-scale object pulses between
    /// 1.02 and 1.
    /// </summary>
    public void OnContinousZoomIn(GameObject a_tweenObject, float a_timer, float a_delay, float a_scalex = 0, float a_scaley = 0)
    {
        if (a_scalex != 0) m_cZoomInX = a_scalex;
        if (a_scaley != 0) m_cZoomInY = a_scaley;

        iTween.ScaleBy(a_tweenObject,
            iTween.Hash(
            "x", m_cZoomInX,
            "y", m_cZoomInY,
            "time", a_timer,
            "delay", a_delay,
            "oncomplete", "OnContinousZoomInComplete",
            "oncompletetarget", gameObject,
            "oncompleteparams", a_tweenObject,
            "easetype",  iTween.EaseType.linear,
            "onstart", "onStartZoomContinuos",
            "onstarttarget", gameObject)
            );
    }

    /// <summary>
    /// Returns scale to exactly 1 rather than dividing, so repeated legs do not drift.
    /// </summary>
    public void OnContinousZoomOut(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        iTween.ScaleTo(a_tweenObject,
            iTween.Hash(
            "x", 1,
            "y", 1,
            "time", a_timer,
            "delay", a_delay,
            "oncomplete", "OnContinousZoomOutComplete",
            "oncompletetarget", gameObject,
            "oncompleteparams", a_tweenObject,
            "easetype", iTween.EaseType.linear,
            "onstart", "onStartZoomContinuos",
            "onstarttarget", gameObject)
            );
    }


    /// <summary>
    /// This leg and all later legs use m_timer and no delay, whatever the first call passed.
    /// </summary>
    public void OnContinousZoomInComplete(GameObject a_tweenObject)
    {
        OnContinousZoomOut(a_tweenObject, m_timer, 0);
    }

    public void OnContinousZoomOutComplete(GameObject a_tweenObject)
    {
        OnContinousZoomIn(a_tweenObject, m_timer, 0);
    }

    /// <summary>
    /// With a_totalzoomout, scale is reset to 1 first so ScaleBy 0.01 lands on 0.01. Otherwise the
    /// current scale is multiplied, so 0.5 becomes 0.005.
    /// </summary>
    public void OnZoomOut(GameObject a_tweenObject, float a_timer, float a_delay, bool a_totalzoomout = true, iTween.EaseType a_easetype = iTween.EaseType.easeInBounce)
    {
        if (a_totalzoomout == true) a_tweenObject.transform.localScale = new Vector2(1, 1);

        iTween.ScaleBy(a_tweenObject,
            iTween.Hash(
            "x", .01f,
            "y", .01f,
            "time", a_timer,
            "delay", a_delay,
            "oncomplete", "OnZoomComplete",
            "oncompletetarget", gameObject,
            "oncompleteparams", a_tweenObject,
            "easetype", iTween.EaseType.easeInBounce,
            "onstart", "onStartZoom",
            "onstarttarget", gameObject)
            );
    }

    /// <summary>
    /// With a_totalzoomout the object starts at 0.01 and grows to 1; otherwise it grows from its
    /// current scale.
    /// </summary>
    public void OnZoomIn(GameObject a_tweenObject, float a_timer, float a_delay, bool a_totalzoomout = true, iTween.EaseType a_easetype = iTween.EaseType.easeInBounce)
    {
        if (a_totalzoomout == true) a_tweenObject.transform.localScale = new Vector2(.01f, .01f);
        iTween.ScaleTo(a_tweenObject,
            iTween.Hash(
            "x", 1,
            "y", 1,
            "time", a_timer,
            "delay", a_delay,
            "oncomplete", "OnZoomComplete",
            "oncompletetarget", gameObject,
            "oncompleteparams", a_tweenObject,
            "easetype", iTween.EaseType.easeInBounce,
            "onstart", "onStartZoom",
            "onstarttarget", gameObject,
            "islocal", true)
            );
    }
    /// <summary>
    /// Start callback for the zoom tweens; plays the pop sound as each zoom begins.
    /// </summary>
    void onStartZoom()
    {
        CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.menu_sidebar_pop);
        
    }

    public void OnZoomComplete(GameObject a_tweenObject)
    {
    }

    /// <summary>
    /// Rotates to an absolute z of 50 degrees, not by 50.
    /// </summary>
    public void OnRotate(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        iTween.RotateTo(a_tweenObject,
            iTween.Hash(
            "z", 50,
            "time", a_timer,
            "delay", a_delay,
            "easetype", iTween.EaseType.easeOutBack,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject)
            );
    }

    /// <summary>
    /// ValueTo drives a value from 1 to 0. With no onupdatetarget, each value goes to a setAlpha
    /// method on a_tweenObject, so that object needs a component handling setAlpha.
    /// </summary>
    public void FadeOut(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        CLog.Add("inside FadeOut");
        iTween.ValueTo(a_tweenObject,
            iTween.Hash(
            "from", 1f,
            "to", 0f,
            "time", a_timer,
            "easetype", "linear",
            "delay", a_delay,
            "onupdate", "setAlpha",
            "oncomplete", "OnFadeOutComplete",
            "oncompletetarget", gameObject)
        );
    }

    /// <summary>
    /// Drives 0 to 1 through setAlpha on a_tweenObject over three seconds.
    /// </summary>
    public void FadeIn(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        iTween.ValueTo(a_tweenObject,
            iTween.Hash(
            "from", 0f,
            "to", 1f,
            "time", 3f,
            "easetype", "linear",
            "onupdate", "setAlpha",
            "oncompletetarget", gameObject)
        );
    }

    /// <summary>
    /// The target is m_tDown below the y read from transform.position; a read y of 100 gives a
    /// target of -600.
    /// </summary>
    public void takeMeDown(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        float y = a_tweenObject.transform.position.y;
        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "y", y - m_tDown,
            "islocal", true,
            "time", a_timer,
            "delay", a_delay,
            "easetype", m_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject)
            );
    }

    public void onTargetOut(GameObject a_tweenObject)
    {

    }



    /// <summary>
    /// Resets rotation to zero, then turns to y 90, the angle OnFlip starts from.
    /// </summary>
    public void OnFlipNormal(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        a_tweenObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        iTween.RotateTo(a_tweenObject,
            iTween.Hash(
            "y", 90,
            "time", a_timer,
            "delay", a_delay,
            "easetype", iTween.EaseType.easeOutBack,
            "oncomplete", "OnFlipNormalComplete",
            "oncompletetarget", gameObject,
            "oncompleteparams", a_tweenObject
            )
            );
    }

    /// <summary>
    /// Reverse of OnFlipNormal: snaps to y 90 and turns back to 0.
    /// </summary>
    public void OnFlip(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        a_tweenObject.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        iTween.RotateTo(a_tweenObject,
            iTween.Hash(
            "y", 0,
            "time", a_timer,
            "delay", a_delay,
            "easetype", iTween.EaseType.easeOutBack,
            "oncomplete", "onFlipComplete",
            "oncompletetarget", gameObject,
            "oncompleteparams", a_tweenObject
            )
            );
    }

    /// <summary>
    /// Tweens scale to 1, then sends HideFaltuObject to this GameObject.
    /// </summary>
    public void OnTransitingFaltuObject(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        iTween.ScaleTo(a_tweenObject,
            iTween.Hash(
            "x", 1,
            "y", 1,
            "time", a_timer,
            "delay", a_delay,
            "oncomplete", "HideFaltuObject",
            "oncompletetarget", gameObject,
            "easetype", iTween.EaseType.easeInBounce)
            );
    }

    /// <summary>
    /// Unlike the snap-and-return moves, this tweens away to m_up. No islocal is set here, so
    /// iTween reads the target as a world position.
    /// </summary>
    public void takeMeUp(GameObject a_tweenObject, float a_timer, float a_delay, iTween.EaseType a_easetype = iTween.EaseType.easeOutBack)
    {
        float x = a_tweenObject.transform.localPosition.x;
        float y = a_tweenObject.transform.localPosition.y;

        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "y", m_up,
            "time", a_timer,
            "delay", a_delay,
            "easetype", a_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject,
            "onstart", "onStart",
            "onstarttarget", gameObject)
            );
    }

    /// <summary>
    /// Tweens x out to m_right, again without islocal.
    /// </summary>
    public void takeMeRight(GameObject a_tweenObject, float a_timer, float a_delay)
    {
        float x = a_tweenObject.transform.localPosition.x;
        float y = a_tweenObject.transform.localPosition.y;

        iTween.MoveTo(a_tweenObject,
            iTween.Hash(
            "x", m_right,
            "time", a_timer,
            "delay", a_delay,
            "easetype", m_easetype,
            "oncomplete", "onComplete",
            "oncompletetarget", gameObject,
            "onstart", "onStart",
            "onstarttarget", gameObject)
            );
    }
}
