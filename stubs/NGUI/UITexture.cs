// Stands in for NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

/// <summary>
/// Texture widget. Holds its texture and shader.
/// </summary>
public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;
	[SerializeField] Shader mShader;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}

	public Shader shader
	{
		get { return mShader; }
		set { mShader = value; }
	}
}
