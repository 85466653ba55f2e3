// Stands in for NGUI's UISpriteAnimation: plays the atlas sprites in name order on the UISprite of
// its object.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flip-book animation over the sprite's atlas, at framesPerSecond, looping when loop is set.
/// </summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public bool loop = true;

	[System.NonSerialized] UISprite mSprite;
	[System.NonSerialized] List<string> mSpriteNames = new List<string>();
	[System.NonSerialized] float mDelta = 0f;
	[System.NonSerialized] int mIndex = 0;
	[System.NonSerialized] bool mActive = true;

	void Start()
	{
		RebuildSpriteList();
	}

	void Update()
	{
		if (!mActive || mSprite == null || mSpriteNames.Count < 2 || framesPerSecond <= 0) return;

		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = loop;
			}
			if (mActive)
			{
				mSprite.spriteName = mSpriteNames[mIndex];
				mSprite.MakePixelPerfect();
			}
		}
	}

	void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;

		List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;
		for (int i = 0; i < sprites.Count; ++i)
		{
			mSpriteNames.Add(sprites[i].name);
		}
		mSpriteNames.Sort(string.CompareOrdinal);
	}
}
