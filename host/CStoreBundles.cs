// The store's asset bundles as the asset server holds them (no art ships with the scripts): the main asset of a
// downloaded bundle is a blank placeholder of what the store code reads from it, chosen by the type of the catalogue
// item whose mesh asset the bundle is: for a character a batsman model (CBatsmanContainer with its Animation, bones,
// default meshes and gear slots), for a bat, head gear, torso, leg or shoe a gear prefab (CStoreBat, CStoreHeadGear,
// CStoreTorso, CStorePant, CStoreShoe) whose mesh and texture are named after the bundle, for a skin a texture.
// Any other bundle keeps the stand-in's default placeholder.
using UnityEngine;

/// <summary>
/// The main assets of the store's bundles, for the AssetBundle stand-in.
/// </summary>
public static class CStoreBundles
{
	/// <summary>
	/// Resources path under which the placeholders are kept (one per bundle name).
	/// </summary>
	private const string c_strFolder = "AssetBundles/";

	/// <summary>
	/// The bundle's main asset, or null for the stand-in's default. a_strUrl is the bundle's URL; its
	/// last part is the mesh asset's name.
	/// </summary>
	public static Object MainAsset(string a_strUrl)
	{
		string l_strName = a_strUrl.Split('?')[0];
		l_strName = l_strName.Substring(l_strName.LastIndexOf('/') + 1);
		CStoreManager l_storeManager = LORROTEC.CGameManager.GetInstance<CStoreManager>();
		if (l_storeManager == null || l_storeManager.m_Store == null || l_storeManager.m_Store.m_lstOfNetworkStoreObject == null)
		{
			return null;
		}
		foreach (CCustmizeObject l_item in l_storeManager.m_Store.m_lstOfNetworkStoreObject)
		{
			if (l_item == null || l_item.m_strAssetBundle != l_strName)
			{
				continue;
			}
			switch (l_item.m_StoreObjectType)
			{
				case CCustmizeObject.EStoreObjectType.Packages:
					return Model(l_strName);
				case CCustmizeObject.EStoreObjectType.Bat:
					return Gear<CStoreBat>(l_strName);
				case CCustmizeObject.EStoreObjectType.Hat:
					return Gear<CStoreHeadGear>(l_strName);
				case CCustmizeObject.EStoreObjectType.Torso:
					return Gear<CStoreTorso>(l_strName);
				case CCustmizeObject.EStoreObjectType.Leg:
					return Gear<CStorePant>(l_strName);
				case CCustmizeObject.EStoreObjectType.shoe:
					return Gear<CStoreShoe>(l_strName);
				case CCustmizeObject.EStoreObjectType.Skin:
					return Named(Resources.Load<Texture2D>(c_strFolder + l_strName), l_strName);
			}
		}
		return null;
	}

	/// <summary>
	/// A gear prefab: the gear component with a mesh and a texture named after the bundle.
	/// </summary>
	private static GameObject Gear<GEAR>(string a_strName) where GEAR : CStoreMeshAndTexture
	{
		GEAR l_gear = (GEAR)Resources.Load(c_strFolder + a_strName, typeof(GEAR));
		if (l_gear.m_Mesh == null)
		{
			l_gear.m_Mesh = Named(new Mesh(), a_strName);
			l_gear.m_Texture = Named(new Texture2D(2, 2), a_strName);
		}
		return l_gear.gameObject;
	}

	/// <summary>
	/// A batsman model: its container with the Animation, the foot, head and bat bones, the default bat
	/// and head meshes and a skinned slot with its own material for each piece of gear.
	/// </summary>
	public static GameObject Model(string a_strName)
	{
		CBatsmanContainer l_container = (CBatsmanContainer)Resources.Load(c_strFolder + a_strName, typeof(CBatsmanContainer));
		if (l_container.m_BatBone == null)
		{
			GameObject l_model = l_container.gameObject;
			l_container.m_AnimationComponent = l_model.GetComponent<Animation>() ?? l_model.AddComponent<Animation>();
			l_container.m_FootBone = Child(l_model, "Bip001 Footsteps");
			l_container.m_HeadBone = Child(l_model, "Bone_Head");
			l_container.m_BatBone = Child(l_model, "Bone_Bat");
			l_container.m_DefaultBatMesh = new CLocalStoreCustmizeObjectMesh();
			l_container.m_DefaultBatMesh.m_Mesh = l_container.m_BatBone;
			l_container.m_DefaultHeadMesh = new CLocalStoreCustmizeObjectMesh();
			l_container.m_DefaultHeadMesh.m_Mesh = l_container.m_HeadBone;
			l_container.m_faceTexture = Slot(l_model, "Face");
			l_container.m_LegTexture = Slot(l_model, "Legs");
			l_container.m_SkinTexture = Slot(l_model, "Skin");
			l_container.m_TorsoTexture = Slot(l_model, "Torso");
			l_container.m_shoeTexture = Slot(l_model, "Shoes");
			l_container.m_Headgear = Slot(l_model, "Headgear");
			l_container.m_Batgear = Slot(l_model, "Batgear");
		}
		return l_container.gameObject;
	}

	private static CLocalStoreCustmizeObjectTexture Slot(GameObject a_model, string a_strName)
	{
		CLocalStoreCustmizeObjectTexture l_slot = new CLocalStoreCustmizeObjectTexture();
		l_slot.m_SkinnedMeshRenderer = Child(a_model, a_strName).AddComponent<SkinnedMeshRenderer>();
		l_slot.setMaterialAndTexture(Named(new Material((Shader)null), a_strName), Named(new Texture2D(2, 2), a_strName));
		return l_slot;
	}

	private static GameObject Child(GameObject a_parent, string a_strName)
	{
		GameObject l_child = (GameObject)Resources.Load(c_strFolder + a_parent.name + "/" + a_strName);
		l_child.transform.parent = a_parent.transform;
		return l_child;
	}

	private static ASSET Named<ASSET>(ASSET a_asset, string a_strName) where ASSET : Object
	{
		a_asset.name = a_strName;
		return a_asset;
	}
}
