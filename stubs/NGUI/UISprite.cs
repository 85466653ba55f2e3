// Stands in for NGUI's UISprite: a widget showing a named sprite of an atlas.
using UnityEngine;

/// <summary>
/// Sprite widget. Holds its atlas and sprite name; its material is the atlas's.
/// </summary>
public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public override Material material
	{
		get { return (mAtlas != null) ? mAtlas.spriteMaterial : null; }
	}
}
