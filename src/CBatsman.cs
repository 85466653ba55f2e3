/*
 * Builds and dresses a batsman character at runtime. InitializeBatsman instantiates a body prefab
 * as a child and reads its CBatsmanContainer for bones, the Animation component and the
 * customisable slots. It also attaches the additions object, which carries the trail and bat
 * collider, to the bat bone, and copies the FSM's batsman clips into the Animation component. The
 * set and Set methods then restyle those slots, either with one texture or with the mesh and
 * texture of a store item component, and the default methods take items out of downloaded asset
 * bundles. InitializeBatsman must resolve the bones and slots before the dressing, shadow or
 * hit-point methods use them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

public class CBatsman: CSuperstarCharacter
{
	/// <summary>
	/// Feet bone, set by InitializeBatsman and used as the parent of the shadow in CreateShadow.
	/// </summary>
	public GameObject m_BoneFoot;
	
	/// <summary>
	/// The current hit-point clone under the bat bone; setBatGear replaces this reference each time
	/// a store bat carries a hit point.
	/// </summary>
	public GameObject m_BatHitPoint;
	public GameObject m_BoneHat;
	public GameObject m_BoneBat;
	
	/// <summary>
	/// Filled from the additions object in InitializeBatsman; OnStart and ToogleBatCollider switch
	/// it on or off.
	/// </summary>
	[HideInInspector]
	public  Collider m_BatCollider;
	
	public  CLocalStoreCustmizeObjectMesh 	m_BatMesh;
	public GameObject m_shadow;
	/// <summary>
	/// Child names searched on the instantiated prefab when its container leaves the foot or bat
	/// bone unset.
	/// </summary>
	public string 		m_strFootBoneFallBackName = "Bip001 Footsteps";
	public string 		m_strBatBoneFallBackName = "Bone_Bat";
	
	public  CLocalStoreCustmizeObjectMesh 	m_HeadMesh;
	public  CLocalStoreCustmizeObjectTexture m_faceTexture;
	public  CLocalStoreCustmizeObjectTexture m_LegTexture;
	public  CLocalStoreCustmizeObjectTexture m_SkinTexture;
	public  CLocalStoreCustmizeObjectTexture m_TorsoTexture;
	public  CLocalStoreCustmizeObjectTexture m_shoeTexture;
	public  CLocalStoreCustmizeObjectTexture m_Headgear;
	public  CLocalStoreCustmizeObjectTexture m_Batgear;
	
	public  CLocalStoreCustmizeObjectMesh 	m_CurrentBatMesh;
	public CLocalStoreCustmizeObjectMesh 	m_CurrentHeadMesh;
	
	private CStoreManager m_StoreMgr;
	public GameObject m_Bat;
	private CGameUIManager 			UIMgr;
	public   GameObject 			m_HeadGear;
	public MeleeWeaponTrail 		m_Trail;
	public bool 					m_bIsPackageCharacter;
	public GameObject 				m_BatsmanPrefab;
	public GameObject 				m_BatsmanAdditions;
	public CBatsmanContainer 		m_BatsmanContainer;
	
	/// <summary>
	/// Each slot getter returns its field as is; the null branch gives the same result as returning
	/// the field.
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
	/// Requires LegTexture to be assigned; a null texture is ignored and the slot keeps its current
	/// one.
	/// </summary>
	public void setLegTexture(Texture a_texture)
	{
		if (a_texture != null) 
		{
			LegTexture.MainTexture = a_texture;
		}
	}
	/// <summary>
	/// Swaps both mesh and texture from a CStorePant component; an object without one, or an
	/// unassigned leg slot, changes nothing.
	/// </summary>
	public void setLegTexture(GameObject a_object)
	{
		if (a_object != null) 
		{
			CStorePant Pant = a_object.GetComponent<CStorePant>();
			if ( Pant != null && LegTexture != null)
			{
				LegTexture.m_SkinnedMeshRenderer.sharedMesh = Pant.m_Mesh;
				LegTexture.MainTexture = Pant.m_Texture;
			}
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
	
	public void SetTorsoTexture(GameObject a_object)
	{
		if (a_object != null) 
		{
			CStoreTorso Torso = a_object.GetComponent<CStoreTorso>();
			if ( Torso != null && TorsoTexture != null)
			{
				TorsoTexture.m_SkinnedMeshRenderer.sharedMesh = Torso.m_Mesh;
				TorsoTexture.MainTexture = Torso.m_Texture;
			}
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
	/// <summary>
	/// Applies the main asset of the default shoe bundle through the GameObject overload; without a
	/// download manager nothing happens, and a missing bundle is only logged.
	/// </summary>
	public void setShoeTexture(Texture a_texture)
	{
		CDownloadManager lDM = CGameManager.GetInstance<CDownloadManager> ();
		if (lDM != null) 
		{
			AssetBundle fAssetBundle = lDM.getAssetBundle (lDM.GetPathForURL (lDM.DefaultShoe), 0);
			if ( fAssetBundle  != null)
			{
				setShoeTexture((GameObject)fAssetBundle.mainAsset);
			}
			else
			{
				CLog.Add ("Bundle is NULL");
			}
		}

	}
	public void setShoeTexture(GameObject a_object)
	{
		if (a_object != null) 
		{
			CStoreShoe Shoe = a_object.GetComponent<CStoreShoe>();
			if ( Shoe != null && ShoeTexture != null)
			{
				ShoeTexture.m_SkinnedMeshRenderer.sharedMesh = Shoe.m_Mesh;
				ShoeTexture.MainTexture = Shoe.m_Texture;
			}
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
	/// The mesh swap needs the slot's SkinnedMeshRenderer; without it only the texture is applied.
	/// </summary>
	public void setHeadGear(GameObject a_object)
	{
		CLog.Add("set Head Gear");
		if (a_object != null) 
		{
			CLog.Add("set Head Gear _________________");
			CStoreHeadGear headGear = a_object.GetComponent<CStoreHeadGear>();
			if (headGear != null) 
			{
				CLog.Add("set Head Gear 0000000000");
				
				if (Headgear != null) 
				{
			
					if(Headgear.m_SkinnedMeshRenderer != null)
					{
						Headgear.m_SkinnedMeshRenderer.sharedMesh = headGear.m_Mesh;
					}
					else
					{
						CLog.Add("Headgear m_SkinnedMeshRenderer is NULLs");
					}
					Headgear.MainTexture = headGear.m_Texture;
				}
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
	/// Applies the store bat's mesh and texture to the bat slot, then clones the bat's hit point
	/// under the bat bone if it has one, so m_BoneBat must already be set.
	/// </summary>
	public void setBatGear(GameObject a_object)
	{
		if (a_object != null) 
		{
			
			CLog.Warn("Bat Added *************** 00000000000 " + a_object.name);
			CStoreBat bat = a_object.GetComponent<CStoreBat>();
			if (bat != null) 
			{
				
				if (Batgear != null) 
				{
					
					if(Batgear.m_SkinnedMeshRenderer != null)
					{
						Batgear.m_SkinnedMeshRenderer.sharedMesh = bat.m_Mesh;
					}
					else
					{
						CLog.Add("Batgear m_SkinnedMeshRenderer is NULLs");
					}
					Batgear.MainTexture = bat.m_Texture;
				}
				
				if(bat.m_BatHitPoint != null)
				{
					GameObject lBatHitPoint = (GameObject)Instantiate(bat.m_BatHitPoint);
					// Parenting comes first and the template's local pose is copied after it, so
					// the clone keeps the same local offset under the bat bone; scale is reset to
					// one.
					lBatHitPoint.transform.parent = m_BoneBat.transform;
					lBatHitPoint.transform.localPosition = bat.m_BatHitPoint.transform.localPosition;
					lBatHitPoint.transform.localRotation = bat.m_BatHitPoint.transform.localRotation;
					lBatHitPoint.transform.localScale = Vector3.one;
					m_BatHitPoint = lBatHitPoint;
				}
				
				
			}
		}
	}
	
	/// <summary>
	/// The trail and bat collider start switched off before the base start runs; the store manager
	/// is fetched once and kept.
	/// </summary>
	protected override void OnStart()
	{
		ShowBatTrail = false;
		ToogleBatCollider(false);
		if(m_StoreMgr == null)
		{
			m_StoreMgr = CGameManager.GetInstance<CStoreManager>();
		}
		
		base.OnStart();
	}
	
	/// <summary>
	/// Passes the main asset of the default bat bundle to AddBat; a missing bundle is logged with
	/// the count of loaded bundle references. A download manager instance is required here.
	/// </summary>
	public void setDefaultBat()
	{
		
		CDownloadManager lDM = CGameManager.GetInstance<CDownloadManager> ();
		AssetBundle fAssetBundle = lDM.getAssetBundle (lDM.GetPathForURL (lDM.DefaultBat), 0);
		if ( fAssetBundle  != null)
		{
			AddBat((GameObject)fAssetBundle.mainAsset);
		}
		else
		{
			CLog.Add ("Default Bat is Not Found in APK " + lDM.dictAssetBundleRefs.Count);
		}
	}
	public void setDefaultHeadGear()
	{
		
		CDownloadManager lDM = CGameManager.GetInstance<CDownloadManager> ();
		AssetBundle fAssetBundle = lDM.getAssetBundle (lDM.GetPathForURL (lDM.DefaultHeadGear), 0);
		if ( fAssetBundle  != null)
		{
			AddHeadGear((GameObject)fAssetBundle.mainAsset);
		}
		else
		{
			CLog.Add ("Default Bat is Not Found in APK " + lDM.dictAssetBundleRefs.Count);
		}
	}
	/// <summary>
	/// Re-applies each of the four texture slots' own stored texture, then loads the default head
	/// gear and bat from bundles; all four texture slots must be assigned.
	/// </summary>
	public void setDefaultCharacterDress()
	{
		setLegTexture(LegTexture.m_texture);
		SetSkinTexture(SkinTexture.m_texture);
		setShoeTexture(ShoeTexture.m_texture);
		SetTorsoTexture(TorsoTexture.m_texture);
		setDefaultHeadGear();
		setDefaultBat();
	}
	public GameObject AddBat(GameObject a_Object)
	{
		
		if (a_Object != null) 
		{
				setBatGear(a_Object);
				return a_Object;
			
		}
		CLog.Warn("Can't Add Bat Gear beacuse Bat Object is NULL ");
		return null;
	}
	/// <summary>
	/// Applies the item, then returns the m_HeadGear field, not a_Object.
	/// </summary>
	public GameObject AddHeadGear(GameObject a_Object)
	{
		
		if (a_Object != null) 
		{
				setHeadGear(a_Object);
				return m_HeadGear;
			
		}
		CLog.Warn("Can't Add Head Gear beacuse HeadGear Object is NULL ");
		return null;
	}
	
	/// <summary>
	/// Write-only; with no trail assigned the value is dropped.
	/// </summary>
	public bool ShowBatTrail
	{
		set
		{
			if(m_Trail != null)
			{
				m_Trail.Emit = value;
			}
		}
	}
	public void ToogleBatCollider(bool a_setActive)
	{
		if(m_BatCollider != null)
		{
			m_BatCollider.enabled = a_setActive;
		}
	}
	
	public void DisableBatTrail()
	{
		ShowBatTrail = false;
	}
	#region Batsman Creation And Caller
	/// <summary>
	/// The list is created here so DestroyCurrentAnimation and AddAnimationClips can run before
	/// OnStart.
	/// </summary>
	void Awake()
	{
		m_ListOFAnimation = new List<CGameAnimation>();
	}

	/// <summary>
	/// Rebuilds the clip set: it clears the previous clips, copies each FSM batsman animation, then
	/// registers each clip under its clip name. A name already present is skipped, so if two
	/// entries share the name Idle, only the first is added.
	/// </summary>
	public void AddAnimationClips()
	{

		m_AnimationHandler.m_Character=this;
		DestroyCurrentAnimation ();
		
		if (SuperstarGameFSM == null) 
		{
			SuperstarGameFSM = CGameFSM.GameFSM;
		}
		
		if (SuperstarGameFSM != null) 
		{
			if(SuperstarGameFSM.m_BatsmanAnimations != null)
			{
				for (int i = 0; i < SuperstarGameFSM.m_BatsmanAnimations.Count; i++) 
				{
					
					CGameAnimation anim = SuperstarGameFSM.m_BatsmanAnimations[i];
					// A new CGameAnimation per entry, so clearing clip references on this list
					// later leaves the FSM's own entries untouched.
					m_ListOFAnimation.Add (new CGameAnimation(anim.m_eAnimationType, anim.m_AnimationClip ));
				}
			}
			else
			{
				CLog.Add ("Animations is NULL");
			}
		}
		else
		{
			CLog.Add ("Game FSM is NULL");
		}
		
		// Without an Animation component the list is still filled, but no clip is registered;
		// InitializeBatsman sets that component just before calling here.
		if( m_AnimationHandler.m_Animation != null )
		{
			foreach(CGameAnimation anim in m_ListOFAnimation)
			{
				
				String name = anim.m_AnimationClip.name;
				if (m_AnimationHandler.m_Animation[name] == null)
				{
					m_AnimationHandler.m_Animation.AddClip(anim.m_AnimationClip, name);
				}
			}
		}
		
		
	}
	
	/// <summary>
	/// Removes only clips whose names are still registered, then drops the references and empties
	/// the list, so the next rebuild starts from nothing.
	/// </summary>
	void DestroyCurrentAnimation()
	{
		foreach (CGameAnimation anim in m_ListOFAnimation)
		{			
			if(m_AnimationHandler != null)
			{
				if(m_AnimationHandler.m_Animation != null)
				{
					if (anim != null) 
					{
						bool bIsClip =false;
						if(m_AnimationHandler.m_Animation.GetClip(anim.m_AnimationClip.name))
						{
							bIsClip = true;
						}
						
						if(bIsClip)
						{
							m_AnimationHandler.m_Animation.RemoveClip(anim.m_AnimationClip.name);
						}
					}
				}
			}
			anim.m_AnimationClip = null;
			
		}
		
		m_ListOFAnimation.Clear ();
	}
	
	
	/// <summary>
	/// Order matters: the container and bones are read first, the animation component is assigned
	/// before AddAnimationClips uses it, and the additions object is parented only once m_BoneBat
	/// is known.
	/// </summary>
	public void InitializeBatsman(GameObject aBatsmanPrefab)
	{
		
		if (aBatsmanPrefab != null) 
		{
			GameObject batsmanObject  = (GameObject)Instantiate(aBatsmanPrefab);
			batsmanObject.transform.parent = this.transform;
			
			CBatsmanContainer batsmanContainer = batsmanObject.GetComponent<CBatsmanContainer>();
			m_BatsmanContainer = batsmanContainer;
			// Two-way link; the container's DisableBatTrail uses this back-reference.
			batsmanContainer.m_Batsman = this;
			
			if (m_BatsmanAdditions == null) 
			{
				CLog.Warn("Batsman Additions is not set in inspector");
			}
			
			// The additions object is instantiated only when the inspector field is set.
			GameObject batsmanAdditionsObject = m_BatsmanAdditions != null ? (GameObject)Instantiate(m_BatsmanAdditions) : null;
			
			
			// A bone set in the inspector takes precedence; otherwise the fallback name is
			// searched on the new instance.
			if(batsmanContainer.m_FootBone != null)
			{
				m_BoneFoot = batsmanContainer.m_FootBone;
			}
			else
			{
				m_BoneFoot = TryToGetBoneInBadWay(m_strFootBoneFallBackName,batsmanObject);
				CLog.Add ("POPAT!!!! Bone Foot is not set in inspector for prefab " + aBatsmanPrefab.ToString());
			}
			
			if(batsmanContainer.m_BatBone != null)
			{
				m_BoneBat = batsmanContainer.m_BatBone;
			}
			else
			{
				m_BoneBat = TryToGetBoneInBadWay(m_strBatBoneFallBackName,batsmanObject);
				CLog.Add ("POPAT!!!! Bone Bat is not set in inspector for prefab " + aBatsmanPrefab.ToString());
			}
			
			if (batsmanContainer.m_DefaultBatMesh != null) 
			{
				m_CurrentBatMesh = batsmanContainer.m_DefaultBatMesh;
			}
			else 
			{
				CLog.Warn("Default Bat is not set in inspector for prefab " + aBatsmanPrefab.ToString());
			}
			
			
			if( batsmanContainer.m_DefaultHeadMesh != null)
			{
				m_CurrentHeadMesh = batsmanContainer.m_DefaultHeadMesh;
			}
			
			if(batsmanContainer.m_HeadBone != null)
			{
				m_BoneHat = batsmanContainer.m_HeadBone;
			}
			// A slot is overwritten only when the container supplies a value, so an earlier
			// assignment survives an unset container field.
			if(batsmanContainer.Headgear != null)
			{
				Headgear = batsmanContainer.Headgear;
			}
			if(batsmanContainer.Batgear != null)
			{
				Batgear = batsmanContainer.Batgear;
			}
			if(batsmanContainer.LegTexture != null)
			{
				LegTexture = batsmanContainer.LegTexture;
			}
			if(batsmanContainer.SkinTexture != null)
			{
				SkinTexture = batsmanContainer.SkinTexture;
			}
			if(batsmanContainer.ShoeTexture != null)
			{
				ShoeTexture = batsmanContainer.ShoeTexture;
			}
			if(batsmanContainer.TorsoTexture != null)
			{
				TorsoTexture = batsmanContainer.TorsoTexture;
			}
			m_AnimationHandler.m_Animation = batsmanContainer.m_AnimationComponent;
			
			AddAnimationClips();
			
			// Placed at the bat bone's origin; its trail and BoxCollider become the bat trail and
			// bat collider.
			if (batsmanAdditionsObject != null)
			{
				batsmanAdditionsObject.transform.parent = m_BoneBat.transform;
				batsmanAdditionsObject.transform.localPosition = Vector3.zero;
				
				m_Trail = batsmanAdditionsObject.GetComponent<MeleeWeaponTrail>();
				m_BatCollider = batsmanAdditionsObject.GetComponent<BoxCollider>();
			}
			
		}
	}
	
	/// <summary>
	/// Looks the name up with Transform.FindChild on the prefab instance's transform.
	/// </summary>
	private GameObject TryToGetBoneInBadWay(String aString, GameObject aBatsman)
	{
		return aBatsman.transform.FindChild(aString).gameObject;
	}
	
	#endregion
	/// <summary>
	/// Releases the clip references of the local copies and empties the list.
	/// </summary>
	void OnDestroy()
	{
		foreach(CGameAnimation anim in m_ListOFAnimation)
		{
			anim.m_AnimationClip = null;
		}
		m_ListOFAnimation.Clear();
	}
	
	/// <summary>
	/// Requires m_BoneFoot; the shadow sits 0.1 along the foot bone's local z axis with no rotation
	/// relative to it.
	/// </summary>
	public void CreateShadow()
	{
		if(m_shadow != null)
		{
			GameObject lShadow = (GameObject)Instantiate(m_shadow);
			lShadow.transform.parent = m_BoneFoot.transform;
			lShadow.transform.localPosition = new Vector3(0, 0, 0.1f);
			lShadow.transform.localRotation = Quaternion.identity;
		}
	}
}
