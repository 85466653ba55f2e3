/*
 * Sits on each batsman body prefab and exposes, through inspector fields, its foot, head and bat
 * bones, its Animation component, and the customisable mesh and texture slots.
 * CBatsman.InitializeBatsman reads these after instantiating the prefab and stores itself in
 * m_Batsman. The setters mirror the batsman's own and apply a texture, or a store item's mesh and
 * texture, to a slot.
 */
using UnityEngine;

/// <summary>
/// RequireComponent ensures an Animation exists, which Awake falls back to when the field is unset.
/// </summary>
[RequireComponent (typeof (Animation))]
public class CBatsmanContainer: MonoBehaviour
{
	public GameObject m_FootBone;
	public GameObject m_HeadBone;
	public GameObject m_BatBone;
	public Animation m_AnimationComponent;
	public  CBatsman m_Batsman;
	
	public  CLocalStoreCustmizeObjectMesh 	m_DefaultBatMesh;
	public  CLocalStoreCustmizeObjectMesh 	m_DefaultHeadMesh;
	public  CLocalStoreCustmizeObjectTexture m_faceTexture;
	public  CLocalStoreCustmizeObjectTexture m_LegTexture;
	public  CLocalStoreCustmizeObjectTexture m_SkinTexture;
	public  CLocalStoreCustmizeObjectTexture m_TorsoTexture;
	public  CLocalStoreCustmizeObjectTexture m_shoeTexture;
	public  CLocalStoreCustmizeObjectTexture m_Headgear;
	public  CLocalStoreCustmizeObjectTexture m_Batgear;
	
	/// <summary>
	/// Getters return their field directly; the null branch returns the same value.
	/// </summary>
	public CLocalStoreCustmizeObjectTexture FaceTexture
	{
		get
		{
			if(m_faceTexture != null)
			{
				return m_faceTexture;
			}
			return null;
		}

		set
		{
			m_faceTexture = value;
		}
	}
	public CLocalStoreCustmizeObjectTexture LegTexture
	{
		get
		{
			if(m_LegTexture != null)
			{
				return m_LegTexture;
			}
			return null;
		}
		
		set
		{
			m_LegTexture = value;
		}
	}
	/// <summary>
	/// The texture setters need their slot assigned and ignore a null texture.
	/// </summary>
	public void setLegTexture(Texture a_texture)
	{
		if (a_texture != null) 
		{
			LegTexture.MainTexture = a_texture;
		}
	}
	public CLocalStoreCustmizeObjectTexture SkinTexture
	{
		get
		{
			if(m_SkinTexture != null)
			{
				return m_SkinTexture;
			}
			return null;
		}
		
		set
		{
			m_SkinTexture = value;
		}
	}
	public void SetSkinTexture(Texture a_texture)
	{
		if (a_texture != null) 
		{
			SkinTexture.MainTexture = a_texture;
		}
	}
	public CLocalStoreCustmizeObjectTexture TorsoTexture
	{
		get
		{
			if(m_TorsoTexture != null)
			{
				return m_TorsoTexture;
			}
			return null;
		}
		
		set
		{
			m_TorsoTexture = value;
		}
	}
	public void SetTorsoTexture(Texture a_texture)
	{
		if (a_texture != null) 
		{
			TorsoTexture.MainTexture = a_texture;
		}
	}
	public CLocalStoreCustmizeObjectTexture ShoeTexture
	{
		get
		{
			if(m_shoeTexture != null)
			{
				return m_shoeTexture;
			}
			return null;
		}
		
		set
		{
			m_shoeTexture = value;
		}
	}
	public void setShoeTexture(Texture a_texture)
	{
		if (a_texture != null) 
		{
			ShoeTexture.MainTexture = a_texture;
		}
	}
	public CLocalStoreCustmizeObjectTexture Headgear
	{
		get
		{
			if(m_Headgear != null)
			{
				return m_Headgear;
			}
			return null;
		}
		
		set
		{
			m_Headgear = value;
		}
	}
	public void setHeadGear(Texture a_texture)
	{
		if (a_texture != null) 
		{
			Headgear.MainTexture = a_texture;
		}
	}
	
	/// <summary>
	/// Applies mesh and texture only when the item has CStoreHeadGear and the slot is set; the
	/// slot's SkinnedMeshRenderer must be assigned.
	/// </summary>
	public void setHeadGear(GameObject a_object)
	{
		if (a_object != null) 
		{
			CStoreHeadGear headGear = a_object.GetComponent<CStoreHeadGear>();
			if (headGear != null && Headgear != null) 
			{
				Headgear.m_SkinnedMeshRenderer.sharedMesh = headGear.m_Mesh;
				Headgear.MainTexture = headGear.m_Texture;
			}
		}
	}
	
	public CLocalStoreCustmizeObjectTexture Batgear
	{
		get
		{
			if(m_Batgear != null)
			{
				return m_Batgear;
			}
			return null;
		}
		
		set
		{
			m_Batgear = value;
		}
	}
	public void setBatGear(Texture a_texture)
	{
		if (a_texture != null) 
		{
			Batgear.MainTexture = a_texture;
		}
	}
	/// <summary>
	/// Works like setHeadGear, but for a CStoreBat; no hit point is created here, unlike
	/// CBatsman.setBatGear.
	/// </summary>
	public void setBatGear(GameObject a_object)
	{
		if (a_object != null) 
		{
			CStoreBat bat = a_object.GetComponent<CStoreBat>();
			if (bat != null && Batgear != null) 
			{
				Batgear.m_SkinnedMeshRenderer.sharedMesh = bat.m_Mesh;
				Batgear.MainTexture = bat.m_Texture;
			}
		}
	}
	void Awake()
	{
		if(m_AnimationComponent == null)
		{
			m_AnimationComponent = gameObject.GetComponent<Animation>();
			
		}
		
	}
	
	/// <summary>
	/// Forwards to the linked batsman; it does nothing until InitializeBatsman sets m_Batsman.
	/// </summary>
	public void DisableBatTrail()
	{
		if(m_Batsman != null)
		{
			m_Batsman.ShowBatTrail=false;
		}
	}
	
	/// <summary>
	/// Clears the default clip reference when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if(m_AnimationComponent != null)
		{
			m_AnimationComponent.clip = null;
		}
		
	}
}
