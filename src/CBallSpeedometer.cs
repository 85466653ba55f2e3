/*
 * Drives a speedometer gauge: ShowSpeedometer clamps a value to 0–10, then tweens the pointer from
 * the minimum rotation toward an interpolated angle and plays colour tweens toward an interpolated
 * colour. The pointer tween takes its duration and delay from m_ColorTween, so needle and colour
 * move together. TweenComplete records where the needle settled and turns on a small random jitter
 * in Update, plus a looping sound. ResetSpeedometer, HideSpeedometer and OnDestroy stop the
 * jitter, and they stop the loop only when m_bLoopingSoundPlayed says one was started.
 */
using UnityEngine;


public class CBallSpeedometer : MonoBehaviour 
{
	public Vector3							m_MinRotation;
	public Vector3							m_MaxRotation;

	public Color							m_MinColor;
	public Color							m_MaxColor;

    public TweenColor       			    m_ColorTween;
	public TweenColor						m_pinColorTween;                 
	
	bool									m_bShake = false;
	Vector3 								m_BaseRotation;
	
	public Transform 						m_PointerTransform;
	bool 									m_bLoopingSoundPlayed;
	
	
	void Awake()
	{
		m_bShake = false;
		m_bLoopingSoundPlayed = false;
	}
	
	public void ShowSpeedometer(int aIntValue)
	{
		m_ColorTween.Reset();
		
		if (m_pinColorTween != null)
		{
			m_pinColorTween.Reset();
		}
		
		m_bShake = false;
		CGameSoundManager.GetSoundManagerInstance().StopSound(SoundType.ball_speedometer_loop);
		
		if (aIntValue < 0) aIntValue = 0;
		if (aIntValue > 10) aIntValue = 10;
		
		if(gameObject.active == false)
		{
			gameObject.SetActiveRecursively(true);
		}
		
		// The clamp keeps the lerp factor in 0–1, e.g. a value of 7 gives 0.7, so the needle and
		// the colour land 70% of the way from the minimum to the maximum.
		Vector3 aRotation = Vector3.Lerp( m_MinRotation, m_MaxRotation, (float)aIntValue / (float)10 );
		Color aColor = Color.Lerp( m_MinColor, m_MaxColor, (float)aIntValue / (float)10 );
		
		RotatePointerToDesiredValue(m_MinRotation, aRotation);
		
		
		m_ColorTween.to = aColor;
		
        m_ColorTween.Play(true);
		
		if (m_pinColorTween != null)
		{
			m_pinColorTween.Play(true);
		}
	}
	
	void RotatePointerToDesiredValue(Vector3 m_MinRotation, Vector3 aRotation)
	{
		// A repeated call would otherwise leave an older tween on this object still writing the
		// pointer rotation.
		iTween.Stop(gameObject);
		
		// iTween calls "onupdate" and "onstart" by method name on this object, so renaming
		// UpdatePointerRotation or PlaySound stops the needle or its sound without any compile
		// error.
		iTween.ValueTo(gameObject,
					   iTween.Hash("from", m_MinRotation, "to", aRotation, "time", m_ColorTween.duration, "delay", m_ColorTween.delay, "easetype", iTween.EaseType.EaseInOutSine, "onupdate", "UpdatePointerRotation", "onstart", "PlaySound"));
	}
	
	public void UpdatePointerRotation(Vector3 aRotation)
	{
		m_PointerTransform.localRotation = Quaternion.Euler(aRotation);
	}
	
	public void PlaySound()
	{
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.ball_speedometer_needle);
	}
	
	void Update()
	{
		if (m_bShake && m_PointerTransform != null)
		{
			// The offset is 1–4 degrees, since the upper bound is exclusive, and parity picks its
			// sign around the settled angle, so each frame the needle sits up to 4 degrees either
			// side.
			int iAngle = CGame.s_random.Next(1,5);
			
			if (CGame.s_random.Next() % 2 == 0)
			{
				m_PointerTransform.rotation = Quaternion.Euler(0, 0, m_BaseRotation.z + iAngle);
			}
			else
			{
				m_PointerTransform.rotation = Quaternion.Euler(0, 0, m_BaseRotation.z - iAngle);
			} 
		}
	}
	
	public void ResetSpeedometer()
	{
		m_bShake = false;
		m_ColorTween.Play(false);
		
		if (m_pinColorTween != null)
		{
			m_pinColorTween.Play(false);
		}
		
		if (m_bLoopingSoundPlayed)
		{
			m_bLoopingSoundPlayed = false;
			CGameSoundManager.GetSoundManagerInstance().StopSound(SoundType.ball_speedometer_loop);
		} 
	}
	
	public void HideSpeedometer()
	{
		m_bShake = false;
		
		if (gameObject.active == true)
		{
			gameObject.SetActiveRecursively(false);
		}
		
		if (m_bLoopingSoundPlayed)
		{
			m_bLoopingSoundPlayed = false;
			CGameSoundManager.GetSoundManagerInstance().StopSound(SoundType.ball_speedometer_loop);
		}
	}
	
	public void TweenComplete()
	{
		if(m_PointerTransform != null)
		{
			// The base is taken from the world rotation because Update also writes the world
			// rotation, not the local one.
			m_BaseRotation = m_PointerTransform.rotation.eulerAngles;
		}
		
		m_bShake = true;
		
		CGameSoundManager.GetSoundManagerInstance().PlaySound(SoundType.ball_speedometer_loop);
		m_bLoopingSoundPlayed = true;
	}
	void OnDestroy()
	{
		// kill myself
		iTween.Stop(gameObject);
		
		if (m_bLoopingSoundPlayed)
		{
			m_bLoopingSoundPlayed = false;
			CGameSoundManager.GetSoundManagerInstance().StopSound(SoundType.ball_speedometer_loop);
		}
	}
}
