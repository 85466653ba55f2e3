/*
 * Timer radar widget on a UISprite: RebuildSpriteList caches the sprite component on first use and
 * collects, sorted, the atlas sprite names that start with mPrefix, or every name when the prefix
 * is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof (UISprite))]
public class CTimerRadarUI : MonoBehaviour 
{
	[SerializeField]  string 	mPrefix = string.Empty;
	UISprite 					mSprite;
	
	Vector2 	m_vecDirection;
	
	public 	float	mScaleSize = 1.0f;
	
	List<string>		mSpriteNames = new List<string>();
	
    public void SetTimerRadarUI(float a_fPower)
    {
        SetPower(a_fPower);
    }

    void SetPower(float a_fValue)
    {
    }
	
	void ScaleSprite()
	{
		// This reads mSprite, which only RebuildSpriteList assigns, so that must run first. Each
		// call multiplies the current scale, e.g. mScaleSize 1.5 applied twice gives 2.25.
		Vector3 temp = mSprite.cachedTransform.localScale;
		mSprite.cachedTransform.localScale = new Vector3(temp.x * mScaleSize, temp.y * mScaleSize , temp.z);
	}
	
	public void RebuildSpriteList()
	{ 
        if (mSprite == null) mSprite = GetComponent<UISprite>();
			        
		mSpriteNames.Clear();

		if (mSprite != null && mSprite.atlas != null)
		{
			List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;

			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UIAtlas.Sprite sp = sprites[i];
				if (string.IsNullOrEmpty(mPrefix) || sp.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sp.name);
				}
			}
			mSpriteNames.Sort();
		}
	}
	
	public void ResetTimerArrow()
	{
	}
}
