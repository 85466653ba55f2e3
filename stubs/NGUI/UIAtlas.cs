// Stands in for NGUI's UIAtlas: a list of named sprites on one material, which can be redirected
// to a replacement atlas.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite atlas. When <see cref="replacement"/> is set, the material and sprite list are the
/// replacement's, so every widget using this atlas follows it.
/// </summary>
public class UIAtlas : MonoBehaviour
{
	/// <summary>
	/// One sprite of the atlas: its name and its outer and inner rectangles on the texture.
	/// </summary>
	[System.Serializable]
	public class Sprite
	{
		public string name = "Unnamed";
		public Rect outer = new Rect(0f, 0f, 1f, 1f);
		public Rect inner = new Rect(0f, 0f, 1f, 1f);
	}

	[SerializeField] Material material;
	[SerializeField] List<Sprite> sprites = new List<Sprite>();
	[SerializeField] UIAtlas mReplacement;

	public Material spriteMaterial
	{
		get { return (mReplacement != null) ? mReplacement.spriteMaterial : material; }
		set
		{
			if (mReplacement != null) mReplacement.spriteMaterial = value;
			else material = value;
		}
	}

	public List<Sprite> spriteList
	{
		get { return (mReplacement != null) ? mReplacement.spriteList : sprites; }
		set
		{
			if (mReplacement != null) mReplacement.spriteList = value;
			else sprites = value;
		}
	}

	/// <summary>
	/// Atlas to redirect to; setting this atlas itself (or one that leads back to it) clears it.
	/// </summary>
	public UIAtlas replacement
	{
		get { return mReplacement; }
		set
		{
			UIAtlas rep = value;
			for (UIAtlas a = rep; a != null; a = a.mReplacement)
			{
				if (a == this) { rep = null; break; }
			}
			mReplacement = rep;
		}
	}
}
