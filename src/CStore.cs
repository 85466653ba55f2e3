/*
 * Keeps a player's store state: a catalogue of store items loaded from the saved store file,
 * category and filter views built from that catalogue, the selected (previewed) and equipped item
 * ID for each slot, and two currencies. OnStart creates the views and loads the file into
 * m_lstOfNetworkStoreObject. init then sorts that catalogue into the views, which the other
 * methods read by list index or by item ID. Dressing runs from cloneBatsman and SetGameCharacter
 * into ChangeBat, ChangeHat and the texture changers, which fetch asset bundles through the
 * download manager and apply them to m_StoreBatsman. Many changes write the whole object back
 * through Serialize, whose field order Deserialize reads back.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

[System.Serializable]
public class CStore : IBinarySerializable
{
    /// <summary>
    /// The instance made by spawnMainBatsman. It is destroyed with DestroyImmediate before each new
    /// spawn, so only one main clone exists at a time.
    /// </summary>
    public GameObject BatsmanClone;
    /// <summary>
    /// The CBatsman being dressed, assigned in SetGameCharacter. ChangeBat, InstantiateBat,
    /// InstantiateHeadGear and CheckForDefaultBatsman dereference it, so SetGameCharacter must have
    /// run before they are called.
    /// </summary>
    public CBatsman m_StoreBatsman;
    public int m_iUserID;
    public CCurrency m_SoftCurrency;
    public CCurrency m_HardCurrency;
    /// <summary>
    /// Selected IDs hold what the player is previewing. ResetID copies the equipped IDs back into
    /// seven of them, and GetTimingDifference and its siblings compare each one with its equipped
    /// counterpart.
    /// </summary>
    public int m_iSelectedHeadGearID;
    public int m_iSelectedBatGearID;
    public int m_iSelectedLegID;
    public int m_iSelectedSkinID;
    public int m_iSelectedTorsoID;
    public int m_iSelectedShoeID;
    public int m_iSelectedPackagesID;
    public int m_iSelectedPowerupID;
    public int m_iSelectedStadiumID;	
    /// <summary>
    /// Equipped IDs are written by setEquipID and setEquipIDsForAllItems. They are persisted by
    /// Serialize and read back in CheckForStoreFile.
    /// </summary>
    public int m_iEquipHeadGearID;
    public int m_iEquipBatGearID;
    public int m_iEquipLegID;
    public int m_iEquipSkinID;
    public int m_iEquipTorsoID;
    public int m_iEquipShoeID;
    public int m_iEquipPackagesID;
    public int m_iEquipPowerupID;
    public int m_iEquipStadiumID;
    /// <summary>
    /// Number of catalogue entries. Serialize writes it before the list so that Deserialize knows
    /// whether a list follows, and CheckForStoreFile uses it as its copy count.
    /// </summary>
    public int m_iNetworkStoreObjectCount;
    /// <summary>
    /// Per-category views. init clears them and refills them from m_lstOfNetworkStoreObject, so an
    /// item object is shared between the catalogue and its view, not copied.
    /// </summary>
    public List<CCustmizeObject> m_lstOfStoreHeadGear;
    public List<CCustmizeObject> m_lstOfStoreBat;
    public List<CCustmizeObject> m_lstOfStoreTroso;
    public List<CCustmizeObject> m_lstOfStoreLeg;
    public List<CCustmizeObject> m_lstOfStoreShoe;
    public List<CCustmizeObject> m_lstOfStoreSkin;
    public List<CCustmizeObject> m_lstOfStorePackages;
    public List<CCustmizeObject> m_lstOfStorePowerUps;
    public List<CCustmizeObject> m_lstOfStoreStadium;
    /// <summary>
    /// Cross-category views filled from each item's discount, featured, owned and equip values. An
    /// item can be in one of these and in its category list at the same time.
    /// </summary>
    public List<CCustmizeObject> m_lstOfStoreSaleItem;	
    public List<CCustmizeObject> m_lstOfStoreFeaturedItem;	
    public List<CCustmizeObject> m_lstOfStoreBundleItem;	
    public List<CCustmizeObject> m_lstOfStoreOwnedItem;	
    public List<CCustmizeObject> m_lstOfStoreEquippedItem;	
    /// <summary>
    /// OnStart does not create these two lists, yet init clears them first thing, so they must
    /// already be assigned before init runs.
    /// </summary>
    public List<CCustmizeObject> m_lstOfGachaItem;	
    public List<CCustmizeObject> m_lstOfPermentModifierItem;	
    public List<CCustmizeObject> m_lstOfSpecialItem;	
    /// <summary>
    /// The flat catalogue that every view, GetObjectByID and GetItemByID read. CheckForStoreFile
    /// rebuilds it from the saved file, and Deserialize replaces it when the stream holds a
    /// non-zero count.
    /// </summary>
    public List<CCustmizeObject> m_lstOfNetworkStoreObject;
    /// <summary>
    /// Objects returned by m_StoreBatsman.AddBat and AddHeadGear. DestroyBatsmanClone drops both
    /// references.
    /// </summary>
    public GameObject m_Bat;
    public GameObject m_Hat;	
    /// <summary>
    /// Resolved on first use through the GameUIMgr and DownloadMgr properties below, not in the
    /// constructor.
    /// </summary>
    private CGameUIManager m_GameUIMgr;
    private CDownloadManager m_DownloadMgr;
	
	/// <summary>
	/// Raw stat sums written by GetValueOfAllEquippedItems. Outside code reads them through the
	/// Equipped* properties, which clamp them to 1..100.
	/// </summary>
	public int m_iPowerValue;
	public int m_iAccurcyValue;
	public int m_iTimingValue;
	
	/// <summary>
	/// Opponent instance made by CloneOppentBatsman. It is kept apart from BatsmanClone so building
	/// an opponent never destroys the player's clone.
	/// </summary>
	public GameObject OppentBatsmanClone;

	/// <summary>
	/// ID of the base character package. Many branches treat a batsman with this ID as the one that
	/// takes separate hat, bat, leg, torso, shoe and skin items, while any other package ID gets
	/// its look from the package itself.
	/// </summary>
	private int m_iDefaultCharacterID = 7001;

    /// <summary>
    /// Creates no lists. OnStart must run before init or any method that walks the category lists.
    /// </summary>
    public CStore()
    {	}

    public int UserID
    {
        set { m_iUserID = value; }
        get { return m_iUserID; }
    }

    /// <summary>
    /// Reading passes through to the soft CCurrency object, which must already be assigned, for
    /// example by CheckForStoreFile or Deserialize.
    /// </summary>
    public int TotalSoftCurrency
    {
        set
        {
            m_SoftCurrency.TotalCurrency = value;
            // Each assignment rewrites the whole store file, catalogue included, not just the
            // currency value.
            Serializer.Instance.SaveData(this, "StoreData.DAT");
        }
        get { return m_SoftCurrency.TotalCurrency; }
    }

    public int TotalHardCurrency
    {
        set
        {
            m_HardCurrency.TotalCurrency = value;
            // Same full-file write as the soft currency setter.
            Serializer.Instance.SaveData(this, "StoreData.DAT");
        }
        get { return m_HardCurrency.TotalCurrency; }
    }

    public CCurrency SoftCurrency
    {
        set { m_SoftCurrency = value; }
        get { return m_SoftCurrency; }
    }

    public CCurrency HardCurrency
    {
        set { m_HardCurrency = value; }
        get { return m_HardCurrency; }
    }

    public int SelectedHeadGearID
    {
        set { m_iSelectedHeadGearID = value; }
        get { return m_iSelectedHeadGearID; }
    }

    public int SelectedBatGearID
    {
        set { m_iSelectedBatGearID = value; }
        get { return m_iSelectedBatGearID; }
    }

    public int SelectedLegID
    {
        set { m_iSelectedLegID = value; }
        get { return m_iSelectedLegID; }
    }

    public int SelectedSkinID
    {
        set { m_iSelectedSkinID = value; }
        get { return m_iSelectedSkinID; }
    }

    public int SelectedTorsoID
    {
        set { m_iSelectedTorsoID = value; }
        get { return m_iSelectedTorsoID; }
    }

    public int SelectedShoeID
    {
        set { m_iSelectedShoeID = value; }
        get { return m_iSelectedShoeID; }
    }

    public int SelectedPackagesID
    {
        set { m_iSelectedPackagesID = value; }
        get { return m_iSelectedPackagesID; }
    }

    public int SelectedPowerupID
    {
        set { m_iSelectedPowerupID = value; }
        get { return m_iSelectedPowerupID; }
    }

    public int SelectedStadiumID
    {
        set { m_iSelectedStadiumID = value; }
        get { return m_iSelectedStadiumID; }
    }

    public int EquipHeadGearID
    {
        set { m_iEquipHeadGearID = value; }
        get { return m_iEquipHeadGearID; }
    }

    /// <summary>
    /// Logs the incoming value on every assignment, including the ones made during loading in
    /// CheckForStoreFile and Deserialize.
    /// </summary>
    public int EquipBatGearID
    {
        set
        {
            CLog.Warn("Bat Equip ID : " + value);
            m_iEquipBatGearID = value;
        }
        get { return m_iEquipBatGearID; }
    }

    public int EquipLegID
    {
        set { m_iEquipLegID = value; }
        get { return m_iEquipLegID; }
    }

    public int EquipSkinID
    {
        set { m_iEquipSkinID = value; }
        get { return m_iEquipSkinID; }
    }

    public int EquipTorsoID
    {
        set { m_iEquipTorsoID = value; }
        get { return m_iEquipTorsoID; }
    }

    public int EquipShoeID
    {
        set { m_iEquipShoeID = value; }
        get { return m_iEquipShoeID; }
    }

    public int EquipPackagesID
    {
        set 
        {
            // Logs the value held before the assignment, not the new one.
            CLog.Warn("m_iEquipPackagesID : " + m_iEquipPackagesID);
            m_iEquipPackagesID = value;
        }
        get { return m_iEquipPackagesID; }
    }

    public int EquipPowerupID
    {
        set { m_iEquipPowerupID = value; }
        get { return m_iEquipPowerupID; }
    }

    public int EquipStadiumID
    {
        set { m_iEquipStadiumID = value; }
        get { return m_iEquipStadiumID; }
    }

    /// <summary>
    /// Entry point that prepares the store. The views are created first, then CheckForStoreFile
    /// fills the catalogue. init must still be called afterwards to distribute the catalogue into
    /// the views.
    /// </summary>
    public void OnStart()
    {
        m_lstOfStoreHeadGear = new List<CCustmizeObject>();
        m_lstOfStoreBat = new List<CCustmizeObject>();
        m_lstOfStoreTroso = new List<CCustmizeObject>();
        m_lstOfStoreLeg = new List<CCustmizeObject>();
        m_lstOfStoreShoe = new List<CCustmizeObject>();
        m_lstOfStoreSkin = new List<CCustmizeObject>();
        m_lstOfStorePackages = new List<CCustmizeObject>();
        m_lstOfStorePowerUps = new List<CCustmizeObject>();
        m_lstOfStoreStadium = new List<CCustmizeObject>();	
        m_lstOfStoreSaleItem = new List<CCustmizeObject>();	
        m_lstOfStoreFeaturedItem = new List<CCustmizeObject>();	
        m_lstOfStoreBundleItem = new List<CCustmizeObject>();	
        m_lstOfStoreOwnedItem = new List<CCustmizeObject>();	
        m_lstOfStoreEquippedItem = new List<CCustmizeObject>();	
		m_lstOfSpecialItem = new List<CCustmizeObject>();	

        CheckForStoreFile();
    }

    /// <summary>
    /// Linear search that returns the first item with a matching ID. It returns null when the
    /// catalogue is null or has no match, whereas GetObjectByID walks the catalogue without a null
    /// guard.
    /// </summary>
    public CCustmizeObject GetItemByID(int a_iID)
    {
        if (m_lstOfNetworkStoreObject != null)
        {
            foreach (CCustmizeObject
                item in m_lstOfNetworkStoreObject)
            {
                if (item.m_iID == a_iID)
                {
                    return item;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds every view from the catalogue in one pass, then sorts them. Example: a Hat item
    /// with m_iDiscount 1, m_iOwned 2 and m_iEquip 1 lands in head gear, sale, owned and equipped.
    /// Package items also get their ListOfPackageItem filled here.
    /// </summary>
    public void init()
    {
        m_lstOfStoreHeadGear.Clear();
        m_lstOfStoreBat.Clear();
        m_lstOfStoreTroso.Clear();
        m_lstOfStoreLeg.Clear();
        m_lstOfStoreShoe.Clear();
        m_lstOfStoreSkin.Clear();
        m_lstOfStorePackages.Clear();
        m_lstOfStorePowerUps.Clear();
        m_lstOfStoreStadium.Clear();
        m_lstOfStoreSaleItem.Clear();
        m_lstOfStoreFeaturedItem.Clear();
        m_lstOfStoreBundleItem.Clear();
        m_lstOfStoreOwnedItem.Clear();
        m_lstOfStoreEquippedItem.Clear();
        m_lstOfGachaItem.Clear();
        m_lstOfPermentModifierItem.Clear();
        m_lstOfSpecialItem.Clear();

        //Get list of store item on Type basis
        foreach (CCustmizeObject item in m_lstOfNetworkStoreObject)
        {
            // Types with no case here, such as Sale, Featured, Owned or Equip, join no category
            // list but can still enter the value-based views below.
            switch (item.m_StoreObjectType)
            {
                case CCustmizeObject.EStoreObjectType.Bat:
                    m_lstOfStoreBat.Add(item);
                    break;
                case CCustmizeObject.EStoreObjectType.Hat:
                    m_lstOfStoreHeadGear.Add(item);
                    break;

                case CCustmizeObject.EStoreObjectType.Leg:
                    m_lstOfStoreLeg.Add(item);
                    break;
                    
                case CCustmizeObject.EStoreObjectType.Skin:
                    m_lstOfStoreSkin.Add(item);
                    break;
                    
                case CCustmizeObject.EStoreObjectType.Torso:
                    m_lstOfStoreTroso.Add(item);
                    break;
                    
                case CCustmizeObject.EStoreObjectType.shoe:
                    m_lstOfStoreShoe.Add(item);
                    break;
                    
                case CCustmizeObject.EStoreObjectType.Packages:
                    m_lstOfStorePackages.Add(item);
                    break;
                    
                case CCustmizeObject.EStoreObjectType.Powerups:
                    m_lstOfStorePowerUps.Add(item);
                    break;

                case CCustmizeObject.EStoreObjectType.Stadium:
                    m_lstOfStoreStadium.Add(item);
                    break;
					
				case CCustmizeObject.EStoreObjectType.Bundle:
					m_lstOfStoreBundleItem.Add(item);
					break;
								
                case CCustmizeObject.EStoreObjectType.Gacha:
                    m_lstOfGachaItem.Add(item);
                    break;

                case CCustmizeObject.EStoreObjectType.PermentModifier:
                    m_lstOfPermentModifierItem.Add(item);
                    break;
            }

            // The views were cleared above, so Contains only stops an item being added twice
            // within this pass. Only the value 1 counts: a discount or featured value of 2 adds
            // nothing.
            if (item.m_iDiscount == 1 && !m_lstOfStoreSaleItem.Contains(item))
            {
                m_lstOfStoreSaleItem.Add(item);
            }

            if (item.m_iFeatured == 1 && !m_lstOfStoreFeaturedItem.Contains(item))
            {
                m_lstOfStoreFeaturedItem.Add(item);
            }

            // Stadium items never enter the owned view even when owned, so the owned tab shows only
            // wearable and playable items. Power-ups count how many are owned.
            if (item.m_iOwned >= 1 && !m_lstOfStoreOwnedItem.Contains(item) && item.m_StoreObjectType !=
                CCustmizeObject.EStoreObjectType.Stadium)
            {	
                m_lstOfStoreOwnedItem.Add(item);
            }

            // Equipped view takes any type with m_iEquip exactly 1, stadiums included, unlike the
            // owned view above.
            if (item.m_iEquip == 1 && !m_lstOfStoreEquippedItem.Contains(item))
            {
                m_lstOfStoreEquippedItem.Add(item);
            }

            // Bundles are routed and filtered like the rest, but they skip the package linking
            // below.
            if (item.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Bundle)
            {
                continue;
            }
            // Each ID in m_iPackageID is matched against the whole catalogue, skipping the item
            // itself, and every match is appended to ListOfPackageItem. Example: IDs {12, 34} add
            // the catalogue items with IDs 12 and 34, and an ID that appears twice in the
            // catalogue adds both entries.
            if (item != null && item.m_iPackageID != null && item.m_iPackageID.Count > 0)
            {
                item.m_bIsPackage = true;
                foreach (int
                    tempPackageID in item.m_iPackageID)
                {
                    foreach (CCustmizeObject
                        tempobjet in m_lstOfNetworkStoreObject)
                    {
                        if (item != tempobjet && tempobjet.m_iID == tempPackageID)
                        {
                            item.ListOfPackageItem.Add(tempobjet);
                        }
                    }
                }
            }
        }

        // Special items are perment modifiers first, then gacha, appended in their pre-sort order.
        // This list is not sorted below, so it keeps that order.
        if (m_lstOfSpecialItem != null)
        {
            if (m_lstOfPermentModifierItem != null)
            {
                foreach (CCustmizeObject
                    tmpPermentObject in m_lstOfPermentModifierItem)
                {
                    m_lstOfSpecialItem.Add(tmpPermentObject);
                }
            }
            if (m_lstOfGachaItem != null)
            {
                foreach (CCustmizeObject
                    tmpGachaObject in m_lstOfGachaItem)
                {
                    m_lstOfSpecialItem.Add(tmpGachaObject);
                }
            }
        }

        //Sort list by OrderOf Display
        m_lstOfStoreHeadGear.Sort();
        m_lstOfStoreBat.Sort();
        m_lstOfStoreTroso.Sort();
        m_lstOfStoreLeg.Sort();
        m_lstOfStoreShoe.Sort();
        m_lstOfStoreSkin.Sort();
        m_lstOfStorePackages.Sort();
        m_lstOfStorePowerUps.Sort();
        m_lstOfStoreStadium.Sort();
        m_lstOfStoreSaleItem.Sort();
        m_lstOfStoreFeaturedItem.Sort();
        m_lstOfStoreBundleItem.Sort();
        m_lstOfStoreOwnedItem.Sort();
        m_lstOfStoreEquippedItem.Sort();
        m_lstOfGachaItem.Sort();
        m_lstOfPermentModifierItem.Sort();

        // Scans all perment modifiers after sorting, so when several have m_iEquip 1, the last one
        // in sorted order sets the global value, as the integer of its m_WackyballType.
        if (m_lstOfPermentModifierItem != null)
        {
            foreach (CCustmizeObject item in m_lstOfPermentModifierItem)
            {
                if (item.m_iEquip == 1)
                {
                    CGameData.m_iPermentModifierValue = (int)item.m_WackyballType;
                }
            }
        }
    }

    /// <summary>
    /// a_iID is a position in m_lstOfStoreBat, not an item ID. Callers turn IDs into positions with
    /// GetIndexByID, which returns 0 for an unknown ID, so an unknown bat ID previews the first bat
    /// in the sorted list.
    /// </summary>
    public void ChangeBat(int a_iID)
    {
        CLog.Add("ChangeBat index on list : " + a_iID);

        // An empty or null bat list does nothing, so no default bat is set in that case.
        if (m_lstOfStoreBat != null && m_lstOfStoreBat.Count > 0)
        {
            CLog.Add("m_lstOfStoreBat[a_iID] " + m_lstOfStoreBat[a_iID].m_strAssetBundle);
            if (m_lstOfStoreBat[a_iID] != null)
            {
                CCustmizeObject _obj = m_lstOfStoreBat[a_iID];
                InstantiateBat(_obj);
            }
            else
            {
                //show Default Bat
                m_StoreBatsman.setDefaultBat();
            }
        }
    }

    /// <summary>
    /// Builds the player's character from the equipped package. When packages exist, the last
    /// package whose ID equals EquipPackagesID is used, and that ID must be present in the list.
    /// With no packages loaded it falls back to the default character ID. cloneBatsman then reuses
    /// or respawns the batsman.
    /// </summary>
    public UnityEngine.GameObject InstantiateBatsman()
    {
		int m_iID;
		
        if (m_lstOfStorePackages != null && m_lstOfStorePackages.Count > 0)
        {	
            CCustmizeObject
            obj = null;
            foreach (CCustmizeObject
                item in m_lstOfStorePackages)
            {
                if (item.m_iID == EquipPackagesID)
                {
                    obj = item;
                }
            }
			
			m_iID = obj.m_iID;
        }
		else
		{
            m_iID = m_iDefaultCharacterID;
		}
		
		return cloneBatsman(CGameFSM.GameFSM.m_BatsmanPerfab, m_iID);
    }

    /// <summary>
    /// Replaces the main clone. The old one is destroyed immediately, a new one is instantiated at
    /// the origin and parented under the game FSM. a_iID is only used for logging.
    /// </summary>
    private void spawnMainBatsman(GameObject m_BatsmanMesh, int a_iID)
    {
        CLog.Warn("Spawn Batsman " + a_iID);

        if (BatsmanClone != null)
        {
            GameObject.DestroyImmediate(BatsmanClone);
        }

        // A null mesh falls back to the FSM's batsman prefab.
        if (m_BatsmanMesh == null)
        {
            m_BatsmanMesh = CGameFSM.GameFSM.m_BatsmanPerfab;
        }
        else
        {
            CLog.Warn("Batsman Mesh is NULL");
        }

        BatsmanClone = (GameObject)UnityEngine.Object.Instantiate(m_BatsmanMesh, new Vector3(0, 0, 0), Quaternion.identity);

        BatsmanClone.gameObject.transform.parent = CGameFSM.GameFSM.transform;
        // Position is set again after parenting so the clone sits at the world origin whatever
        // transform the parent has.
        BatsmanClone.gameObject.transform.position = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Returns the scene object for character a_iID. If the store batsman already has that ID it is
    /// returned untouched. Otherwise a fresh clone is spawned, given the package's prefab,
    /// initialised, stamped with the ID and passed to SetGameCharacter, which makes it
    /// m_StoreBatsman and dresses it.
    /// </summary>
    private GameObject cloneBatsman(GameObject m_BatsmanMesh, int a_iID)
    {
        CLog.Warn("Clone Batsman " + a_iID);

        if (m_StoreBatsman != null)
        {
            // Matching IDs skip the respawn, which keeps the current outfit and avoids another
            // bundle load.
            if (m_StoreBatsman.m_iID != a_iID)
            {
                spawnMainBatsman(m_BatsmanMesh, a_iID);
                if (BatsmanClone.GetComponent<CBatsman>() != null)
                {
                    CBatsman
                _newBatsman = BatsmanClone.GetComponent<CBatsman>();
                    CCustmizeObject
                _batsmanObject = GetObjectByID(a_iID);
                    // GetMeshFromObject loads the package bundle and writes its main asset into
                    // _batsmanObject.m_Mesh, so the next line reads the freshly loaded mesh.
                    if (GetMeshFromObject(_batsmanObject) != null)
                    {
                        _newBatsman.m_BatsmanPrefab = _batsmanObject.m_Mesh;
                    }
                    // InitializeBatsman runs even when no mesh was found, using whatever prefab
                    // the component already holds.
                    _newBatsman.InitializeBatsman(_newBatsman.m_BatsmanPrefab);
                    _newBatsman.m_iID = a_iID;
                    SetGameCharacter(_newBatsman);
                }

                return BatsmanClone;
            }
            else
            {
                return m_StoreBatsman.gameObject;
            }
        }

        else
        {
            // First-time path, used when no store batsman exists yet. The prefab comes straight
            // from a bundle path rather than through GetMeshFromObject.
            spawnMainBatsman(m_BatsmanMesh, a_iID);

            if (BatsmanClone.GetComponent<CBatsman>() != null)
            {
                CBatsman _newBatsman = BatsmanClone.GetComponent<CBatsman>();
                CCustmizeObject _batsmanObject = GetObjectByID(a_iID);

                string
                FilePath;

                if (_batsmanObject != null)
                {
                    // An ID found in the catalogue uses that item's bundle name and version. An ID
                    // missing from the catalogue, such as the default character when it is not
                    // listed, uses the download manager's default male bundle.
                    FilePath = DownloadMgr.GetPathForAssetBundle(_batsmanObject.m_strAssetBundle, _batsmanObject.m_version);
                }
                else
                {
                    //FOR DEFAULT BATSMAN
                    FilePath = DownloadMgr.GetPathForURL(DownloadMgr.DefaultMale);
                }
                // Version 0 is passed for both paths here.
                AssetBundle
                FileReferenePath = DownloadMgr.getAssetBundle(FilePath, 0);

                // If the bundle is not available, the clone is returned without being initialised
                // or registered, so m_StoreBatsman stays null.
                if (FileReferenePath != null)
                {
                    _newBatsman.m_BatsmanPrefab = (GameObject)FileReferenePath.mainAsset;
                    _newBatsman.InitializeBatsman(_newBatsman.m_BatsmanPrefab);
                    _newBatsman.m_iID = a_iID;
                    SetGameCharacter(_newBatsman);
                }
            }

            return BatsmanClone;
        }
    }

    public int DefaultCharacterID
    {
		get {
			return m_iDefaultCharacterID;
		}
    }

    /// <summary>
    /// Records a_object as the selected package, then builds or reuses its batsman through
    /// cloneBatsman.
    /// </summary>
    public GameObject InstantiateBatsman(CCustmizeObject a_object)
    {
        CLog.Warn("Instantiate Batsman " + a_object.m_strAssetBundle);
        if (a_object != null)
        {
            if (a_object != null)
            {
                CLog.Add("a_object.m_iID " + a_object.m_iID);
                SelectedPackagesID = a_object.m_iID;

                return cloneBatsman(CGameFSM.GameFSM.m_BatsmanPerfab, a_object.m_iID);
            }
        }
        else
        {
            CLog.Warn("Batsman Object is NULL");
        }
        return null;
    }

    /// <summary>
    /// Previews a bat on the store batsman. It first handles package bats and package characters,
    /// then loads the bat bundle and attaches its mesh, or hands the item to the character
    /// customisation state when the bundle is not available. Finally it resets the store UI
    /// character.
    /// </summary>
    public void InstantiateBat(CCustmizeObject a_object)
    {
        CLog.Add("a_object ID " + a_object.m_iID);
        // For an unowned package bat, each Packages entry in its package list is shown first. A
        // different character is switched through the current state, and the same character is
        // rebuilt through InstantiateBatsman. An owned package bat only logs.
        if (a_object.m_bIsPackage)
        {
            if (a_object.m_iOwned == 0 && a_object.ListOfPackageItem != null)
            {
                foreach (CCustmizeObject item in
                    a_object.ListOfPackageItem)
                {
                    if (item != null && item.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Packages)
                    {
                        if (m_StoreBatsman.m_iID != item.m_iID)
                        {
                            // The cast requires the FSM's current state to be a
                            // CCharacterCustmState. Any other state type raises
                            // InvalidCastException.
                            CCharacterCustmState _charaterState = (CCharacterCustmState)CGameFSM.GameFSM.m_currentState;
                            _charaterState.ChangeBatsman(item);
                        }
                        else
                        {
                            InstantiateBatsman(item);
                        }
                    }
                }
            }
            else
            {
                CLog.Warn(m_StoreBatsman.m_iID + " : Package is already Owned : " + a_object.m_iID);
            }
        }
        else if (m_StoreBatsman.m_bIsPackageCharacter)
        {
            foreach (CCustmizeObject item in
                m_lstOfStorePackages)
            {
                if (item != null && item.m_iID == m_StoreBatsman.m_iID && item.m_iOwned == 0)
                {
                    int _iIndex = GetIndexByID(CCustmizeObject.EStoreObjectType.Packages, EquipPackagesID);
                    InstantiateBatsman(m_lstOfStorePackages[_iIndex]);
                }
            }
        }

        // Here the item's own version is passed to getAssetBundle, whereas cloneBatsman passes 0.
        AssetBundle
        _assetBundleRefere = DownloadMgr.getAssetBundle(DownloadMgr.GetPathForAssetBundle(a_object.m_strAssetBundle, a_object.m_version), a_object.m_version);
        if (_assetBundleRefere != null)
        {
            // GetMeshFromObject fetches the same bundle again and stores its main asset in
            // a_object.m_Mesh, which the next check reads.
            if (GetMeshFromObject(a_object) != null)
            {
                if (a_object.m_Mesh != null)
                {
                    // The selection is updated and the file saved only after a mesh is actually
                    // attached or the state has been handed the bat.
                    m_Bat = m_StoreBatsman.AddBat(a_object.m_Mesh);
                    SelectedBatGearID = a_object.m_iID;
                    
					GameUIMgr.ResetMainStoreCharacter();
                }
                else
                {
                    CCharacterCustmState _charaterState = (CCharacterCustmState)CGameFSM.GameFSM.m_currentState;
                    _charaterState.ChangeBat(a_object);
                }
                Serializer.Instance.SaveData(this, "StoreData.DAT");
            }
            else
            {
                m_StoreBatsman.setDefaultBat();
            }
        }
        else if (CGameFSM.GameFSM.m_currentState.m_stateEvent == CGameState.StateEvents.CharacterCustm)
        {
            CCharacterCustmState
            _charaterState = (CCharacterCustmState)CGameFSM.GameFSM.m_currentState;
            if (_charaterState != null)
            {	
                _charaterState.ChangeBat(a_object);
            }
        }
        else
        {
            CLog.Add("CGameFSM.GameFSM.m_currentState.m_stateEvent  : " + CGameFSM.GameFSM.m_currentState.m_stateEvent);
        }

		// Runs on every path, so the attach branch above resets the UI character twice.
		GameUIMgr.ResetMainStoreCharacter();
    }

    /// <summary>
    /// Index-based like ChangeBat. An empty list shows the default head gear, a null list does
    /// nothing, and a_iID must be a valid position, since the indexer is used before any bounds
    /// check.
    /// </summary>
    public void ChangeHat(int a_iID)
    {
        CLog.Add("Change Hat");
        if (m_lstOfStoreHeadGear != null)
        {
            if (m_lstOfStoreHeadGear.Count > 0)
            {
                if (m_lstOfStoreHeadGear[a_iID] != null)
                {
                    if (m_StoreBatsman != null)
                    {
                        CCustmizeObject
                        _obj = m_lstOfStoreHeadGear[a_iID];
                        InstantiateHeadGear(_obj);
                    }
                }
                else
                {
                    m_StoreBatsman.setDefaultHeadGear();
                }
            }
            else
            {
                m_StoreBatsman.setDefaultHeadGear();
            }
        }
    }

    /// <summary>
    /// Lazy lookup through CGameManager, cached after the first non-null result.
    /// </summary>
    private CGameUIManager GameUIMgr
    {
        get
        {
            if (m_GameUIMgr == null)
                m_GameUIMgr = CGameManager.GetInstance<CGameUIManager>();
            return m_GameUIMgr;
        }
    }

    /// <summary>
    /// Same lazy lookup pattern for the download manager.
    /// </summary>
    private CDownloadManager DownloadMgr
    {
        get
        {
            if (m_DownloadMgr == null)
                m_DownloadMgr = CGameManager.GetInstance<CDownloadManager>();
            return m_DownloadMgr;
        }
    }

    /// <summary>
    /// Loads a_object's bundle through the download manager and, on success, overwrites
    /// a_object.m_Mesh with its main asset and returns it. On failure it returns null and leaves
    /// m_Mesh as it was, so callers that copy the return into m_Mesh are what clear it.
    /// </summary>
    private GameObject GetMeshFromObject(CCustmizeObject a_object)
    {
        CLog.Add("Get Mesh " + a_object.m_iID);
        if (a_object != null)
        {
            DeleteObject(a_object.m_Mesh);
            if (DownloadMgr != null)
            {
                // The path comes from the bundle name and version, and the same version is passed
                // to getAssetBundle.
                string TempUrl = DownloadMgr.GetPathForAssetBundle(a_object.m_strAssetBundle, a_object.m_version);
                AssetBundle tempab = DownloadMgr.getAssetBundle(TempUrl, a_object.m_version);
                if (tempab != null)
                {
                    a_object.m_Mesh = (GameObject)tempab.mainAsset;
                    return a_object.m_Mesh;
                }
                else
                {
                    CLog.Warn("Null url : " + TempUrl + " Null version : " + a_object.m_version);
                    return null;
                }
            }
            else
            {
                CLog.Warn("Download Manager is NULL");
            }
        }
        CLog.Add("Get NULL ");
        return null;
    }

    private void DeleteObject(UnityEngine.Object a_obj)
    {
        if (a_obj != null)
        {
        }
    }

    /// <summary>
    /// Like GetMeshFromObject but for textures. The path is built with GetPathForURL instead of
    /// GetPathForAssetBundle, and the result is returned without being stored on the item, so
    /// callers assign m_texture themselves.
    /// </summary>
    private Texture GetTexture(CCustmizeObject a_object)
    {
        if (a_object != null)
        {
            DeleteObject(a_object.m_texture);
			if(DownloadMgr != null)
            {
                string filePath = DownloadMgr.GetPathForURL(a_object.m_strAssetBundle);
                AssetBundle _tempdownloadablebundle = DownloadMgr.getAssetBundle(filePath, a_object.m_version);

                if (_tempdownloadablebundle != null)
                {
                    return (Texture)_tempdownloadablebundle.mainAsset;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                CLog.Warn("Download Manager is NULL");
            }
        }
        return null;
    }

    /// <summary>
    /// Previews head gear. CheckForDefaultBatsman may ask the state to switch to the default
    /// character, and its result is ignored, so the hat is attached to whatever batsman
    /// m_StoreBatsman holds at that moment. The selection is saved only when a mesh was loaded.
    /// </summary>
    public void InstantiateHeadGear(CCustmizeObject a_object)
    {
        CLog.Add("Instantiate Head Gear");

        CheckForDefaultBatsman(a_object);

        if (GetMeshFromObject(a_object) != null)
        {
            if (a_object.m_Mesh != null)
            {
                m_Hat = m_StoreBatsman.AddHeadGear(a_object.m_Mesh);
                SelectedHeadGearID = a_object.m_iID;
            }
            else
            {
                m_StoreBatsman.setDefaultHeadGear();
            }
            Serializer.Instance.SaveData(this, "StoreData.DAT");
        }
        else
        {
            m_StoreBatsman.setDefaultHeadGear();
        }
    }

    /// <summary>
    /// ID-based counterpart of ChangeTexture for leg, torso, skin and shoe. Every list entry with
    /// the ID is applied and selected. Other types change nothing, but the file is still saved.
    /// </summary>
    public void ChangeTextureByEquipID(CCustmizeObject.EStoreObjectType a_type, int a_iID)
    {
        switch (a_type)
        {
            case CCustmizeObject.EStoreObjectType.Leg:
                foreach (CCustmizeObject item in
                    m_lstOfStoreLeg)
                {
                    if (item.m_iID == a_iID)
                    {
                        ChangeLegtextexure(item);
                        SelectedLegID = item.m_iID;
                    }
                }
                break;

            case CCustmizeObject.EStoreObjectType.Torso:
                foreach (CCustmizeObject item in
                    m_lstOfStoreTroso)
                {
                    if (item.m_iID == a_iID)
                    {
                        ChangeTorsotextexure(item);
                        SelectedTorsoID = item.m_iID;
                    }
                }
                break;

            case CCustmizeObject.EStoreObjectType.Skin:
                foreach (CCustmizeObject item in
                    m_lstOfStoreSkin)
                {
                    if (item.m_iID == a_iID)
                    {
                        ChangeSkintextexure(item);
                        SelectedSkinID = item.m_iID;
                    }
                }
                break;

            case CCustmizeObject.EStoreObjectType.shoe:
                foreach (CCustmizeObject item in
                    m_lstOfStoreShoe)
                {
                    if (item.m_iID == a_iID)
                    {
                        ChangeShoetextexure(item);
                        SelectedShoeID = item.m_iID;
                    }
                }
                break;
        }
        Serializer.Instance.SaveData(this, "StoreData.DAT");
    }

    /// <summary>
    /// Drops previews by copying equipped IDs into seven selected slots. Power-up and stadium
    /// selections are left as they are.
    /// </summary>
    public void ResetID()
    {
        SelectedLegID = EquipLegID;
        SelectedBatGearID = EquipBatGearID;
        SelectedHeadGearID = EquipHeadGearID;
        SelectedPackagesID = EquipPackagesID;
        SelectedShoeID = EquipShoeID;
        SelectedSkinID = EquipSkinID;
        SelectedTorsoID = EquipTorsoID;
    }

    /// <summary>
    /// Fills the caller's list with the items of the chosen view that have a display texture. The
    /// caller's list is cleared, every catalogue item's display texture is dropped, and each item
    /// of the chosen view is given a texture from GetDisplayTexture. Only items that end up with
    /// one are added.
    /// </summary>
    public void CheckForDisplayTexture(CCustmizeObject.EStoreObjectType a_type, ref List<CCustmizeObject> a_listofCurrentSelectedImages)
    {
        CLog.Add("a_type : " + a_type);
        CLog.Add("a_listofCurrentSelectedImages : " + a_listofCurrentSelectedImages.Count);
        if (a_listofCurrentSelectedImages != null)
        {
            a_listofCurrentSelectedImages.Clear();
        }
        // Types with no case below leave this as a new empty list, so the caller's list ends up
        // empty.
        List<CCustmizeObject> listofTemp = new List<CCustmizeObject>();

        switch (a_type)
        {
            case CCustmizeObject.EStoreObjectType.Bat:
                listofTemp = m_lstOfStoreBat;
                break;
            case CCustmizeObject.EStoreObjectType.Hat:
                listofTemp = m_lstOfStoreHeadGear;
                break;
            case CCustmizeObject.EStoreObjectType.Leg:
                listofTemp = m_lstOfStoreLeg;
                break;
            case CCustmizeObject.EStoreObjectType.Torso:
                listofTemp = m_lstOfStoreTroso;
                break;
            case CCustmizeObject.EStoreObjectType.Skin:
                listofTemp = m_lstOfStoreSkin;
                break;
            case CCustmizeObject.EStoreObjectType.shoe:
                listofTemp = m_lstOfStoreShoe;
                break;
            case CCustmizeObject.EStoreObjectType.Packages:
                listofTemp = m_lstOfStorePackages;
                break;
            case CCustmizeObject.EStoreObjectType.Stadium:
                listofTemp = m_lstOfStoreStadium;
                break;
            case CCustmizeObject.EStoreObjectType.Powerups:
                CLog.Add("a_type : " + m_lstOfStorePowerUps.Count);
                listofTemp = m_lstOfStorePowerUps;
                break;
            case CCustmizeObject.EStoreObjectType.Sale:
                listofTemp = m_lstOfStoreSaleItem;
                break;
            case CCustmizeObject.EStoreObjectType.Featured:
                listofTemp = m_lstOfStoreFeaturedItem;
                break;
            case CCustmizeObject.EStoreObjectType.Bundle:
                listofTemp = m_lstOfStoreBundleItem;
                break;
            case CCustmizeObject.EStoreObjectType.Owned:
                listofTemp = m_lstOfStoreOwnedItem;
                break;
            case CCustmizeObject.EStoreObjectType.Equip:
                listofTemp = m_lstOfStoreEquippedItem;
                break;
            case CCustmizeObject.EStoreObjectType.Gacha:
                listofTemp = m_lstOfGachaItem;
                break;
            case CCustmizeObject.EStoreObjectType.PermentModifier:
                listofTemp = m_lstOfPermentModifierItem;
                break;

        }
        // Textures are dropped for the whole catalogue, not just the chosen view, so only the view
        // being shown keeps display textures after this call.
        if (m_lstOfNetworkStoreObject != null)
        {
            foreach (CCustmizeObject item in
                m_lstOfNetworkStoreObject)
            {
                if (item != null && item.m_DisplayTexture != null)
                {
                    item.m_DisplayTexture = null;
                }
            }
        }
        CLog.Add("a_type : " + listofTemp.Count);
        foreach (CCustmizeObject item in
            listofTemp)
        {
            if (item != null && a_listofCurrentSelectedImages != null)
            {
                if (item.m_DisplayTexture == null)
                {
                    item.m_DisplayTexture = GetDisplayTexture(item);
                    if (item.m_DisplayTexture != null)
                    {
                        a_listofCurrentSelectedImages.Add(item);
                    }
                }
                else
                {
                    CLog.Add("Display Image is Present");
                    a_listofCurrentSelectedImages.Add(item);
                }
            }
        }
    }

    public Texture2D GetDisplayTexture(CCustmizeObject a_object)
    {
        return null;
    }

    /// <summary>
    /// Refreshes UserID from PlayerPrefs. Unity's GetInt returns 0 when the key is absent.
    /// </summary>
    private void checkForClearData()
    {
        UserID = PlayerPrefs.GetInt("user_id");
    }

    /// <summary>
    /// Makes sure the shown character matches the equipped package. It reuses the store batsman
    /// when its ID already matches, otherwise it rebuilds through InstantiateBatsman, which also
    /// ends in SetGameCharacter.
    /// </summary>
    public void setCharacterWithEquipItem()
    {
        if (m_StoreBatsman != null)
        {
            if (m_StoreBatsman.m_iID == EquipPackagesID)
            {
                SetGameCharacter(m_StoreBatsman);
            }
            else
            {
                InstantiateBatsman();
            }
        }
        else
        {

            InstantiateBatsman();
        }
    }

    /// <summary>
    /// Drops display texture, texture and mesh references from equipped catalogue items only, then
    /// asks the download manager to unload every item.
    /// </summary>
    public void RemoveAllEquipItemReference()
    {
        foreach (CCustmizeObject item in m_lstOfNetworkStoreObject)
        {
            if (item.m_iEquip == 1)
            {
                if (item.m_DisplayTexture != null)
                {
                    item.m_DisplayTexture = null;
                }
                if (item.m_texture != null)
                {
                    item.m_texture = null;
                }
                if (item.m_Mesh != null)
                {
                    item.m_Mesh = null;
                }
            }
        }
        DownloadMgr.UnloadAllItems();
    }

    /// <summary>
    /// Releases one item's bundle. a_iID must exist in the catalogue, since the result of
    /// GetObjectByID is dereferenced directly. The bundle is fetched to confirm it is loaded, then
    /// unloaded with true and removed from the download manager's dictionary.
    /// </summary>
    private void unloadObjectByID(int a_iID)
    {
        CCustmizeObject
        _tempObject = GetObjectByID(a_iID);

        if (_tempObject.m_Mesh != null)
        {
            _tempObject.m_Mesh = null;
        }

        if (_tempObject.m_texture != null)
        {
            _tempObject.m_texture = null;
        }

        string
        _FilePath = DownloadMgr.GetPathForAssetBundle(_tempObject.m_strAssetBundle, _tempObject.m_version);

        AssetBundle
        _tempdownloadablebundle = DownloadMgr.getAssetBundle(_FilePath, _tempObject.m_version);

        if (_tempdownloadablebundle != null)
        {
            string
            _keyForDictionary = _FilePath + _tempObject.m_version.ToString();
            CLog.Add("Object is Unload its keyname is : " + _keyForDictionary);
            DownloadMgr.Unload(_FilePath, _tempObject.m_version, true);
            DownloadMgr.RemoveObjectFromDictionary(_keyForDictionary);
        }
    }

    /// <summary>
    /// Applies the selected IDs, not the equipped ones. The hat goes by position and the rest by
    /// ID. Each ChangeTextureByEquipID call saves the file, so one call here writes it four times.
    /// </summary>
    private void SetEquipItemOnCharacter()
    {
        ChangeHat(GetIndexByID(CCustmizeObject.EStoreObjectType.Hat, SelectedHeadGearID));
        ChangeTextureByEquipID(CCustmizeObject.EStoreObjectType.Leg, SelectedLegID);
        ChangeTextureByEquipID(CCustmizeObject.EStoreObjectType.Torso, SelectedTorsoID);
        ChangeTextureByEquipID(CCustmizeObject.EStoreObjectType.shoe, SelectedShoeID);
        ChangeTextureByEquipID(CCustmizeObject.EStoreObjectType.Skin, SelectedSkinID);
    }

    /// <summary>
    /// Makes CurrentBatsman the store batsman and dresses it. With a save file: the default
    /// character gets its equipped bat and the selected clothing, and a package character gets
    /// either its bundled bat (unowned package) or the equipped bat. Without a save file, only the
    /// default character is dressed, in its default outfit. Either way the UI manager receives the
    /// object and refreshes.
    /// </summary>
    public void SetGameCharacter(CBatsman CurrentBatsman)
    {
        CLog.Add("Set Game Character");

        m_StoreBatsman = CurrentBatsman;

        checkForClearData();

        if (Serializer.Instance.FileExists("StoreData.DAT"))
        {
        if (CurrentBatsman.m_iID == m_iDefaultCharacterID)
        {
            // A previewed bat differing from the equipped one has its bundle unloaded before the
            // equipped bat is shown, so the preview's bundle is released.
            if (EquipBatGearID != SelectedBatGearID)
            {
                unloadObjectByID(SelectedBatGearID);
            }
            ChangeBat(GetIndexByID(CCustmizeObject.EStoreObjectType.Bat, EquipBatGearID));
            SetEquipItemOnCharacter();
            m_StoreBatsman.m_bIsPackageCharacter = false;
        }
        else if (m_StoreBatsman != null)
        {
            foreach (CCustmizeObject CStoreitem in
                    m_lstOfStorePackages)
            {
                if (CStoreitem != null && CStoreitem.m_iID == m_StoreBatsman.m_iID)
                {
                    // Unowned package: every Bat item in its package list is previewed and the
                    // batsman is marked as a package character, which InstantiateBat later uses to
                    // revert it.
                    if (CStoreitem.m_bIsPackage && CStoreitem.m_iOwned == 0)	{
                        foreach (CCustmizeObject
                            item in CStoreitem.ListOfPackageItem)	{
                            if (item != null && item.m_StoreObjectType == CCustmizeObject.EStoreObjectType.Bat)
                            {
                                InstantiateBat(item);
                                m_StoreBatsman.m_bIsPackageCharacter = true;
                            }
                        }	}	else	{
                            // Owned package, or a plain character listed among packages: restore
                            // the equipped bat as in the default branch.
                            if (EquipBatGearID != SelectedBatGearID)	{
                                unloadObjectByID(SelectedBatGearID);
                            }
                            ChangeBat(GetIndexByID(CCustmizeObject.EStoreObjectType.Bat, EquipBatGearID));	}	}
                    if (CurrentBatsman.m_iID == m_iDefaultCharacterID)	{
                        SetEquipItemOnCharacter();	}	}	}
        else
        {
            CLog.Add("Store Batsman is NULL");
        }	}
        else if(CurrentBatsman.m_iID == m_iDefaultCharacterID)
        {
            m_StoreBatsman.m_bIsPackageCharacter = false;
            CurrentBatsman.setDefaultCharacterDress();
        }

        // Hands the dressed object to the UI manager before it redraws the store character.
        if (GameUIMgr != null && m_StoreBatsman.gameObject != null)
        {
            GameUIMgr.m_BatsmanClone = 	m_StoreBatsman.gameObject;
        }
         GameUIMgr.ResetMainStoreCharacter();
    }

    /// <summary>
    /// Loads the saved store into this instance. If the file is missing, the FSM's offline data is
    /// asked to write one, then the file is loaded into a temporary CStore. Its IDs, catalogue and
    /// currencies are copied here, and the catalogue is passed to the store manager to attach
    /// meshes and textures.
    /// </summary>
    private void CheckForStoreFile()
    {
        checkForClearData();
        CStore
        TempData = null;
        if (!Serializer.Instance.FileExists("StoreData.DAT"))
        {
            CLog.Add("File is Not Found ********************************* ");
            if (CGameFSM.GameFSM.m_offlineData != null)
            {
                CGameFSM.GameFSM.m_offlineData.WriteStoreFile();
            }
        }
        // A separate check rather than an else, so a file just written by WriteStoreFile is loaded
        // in the same call.
        if (Serializer.Instance.FileExists("StoreData.DAT"))
        {
            CLog.Add("File is Found ********************************* ");

            TempData = Serializer.Instance.LoadData<CStore>("StoreData.DAT");
        }
        if (TempData != null)
        {
            // Goes through the property setters, so the bat and package equip setters log here.
            SelectedBatGearID = TempData.SelectedBatGearID;
            SelectedHeadGearID = TempData.SelectedHeadGearID;
            SelectedLegID = TempData.SelectedLegID;
            SelectedSkinID = TempData.SelectedSkinID;
            SelectedTorsoID = TempData.SelectedTorsoID;
            SelectedShoeID = TempData.SelectedShoeID;
            SelectedPackagesID = TempData.SelectedPackagesID;
            SelectedPowerupID = TempData.SelectedPowerupID;
            SelectedStadiumID = TempData.SelectedStadiumID;
            EquipBatGearID = TempData.EquipBatGearID;
            EquipHeadGearID = TempData.EquipHeadGearID;
            EquipLegID = TempData.EquipLegID;
            EquipSkinID = TempData.EquipSkinID;
            EquipTorsoID = TempData.EquipTorsoID;
            EquipShoeID = TempData.EquipShoeID;
            EquipPackagesID = TempData.EquipPackagesID;
            EquipPowerupID = TempData.EquipPowerupID;
            EquipStadiumID = TempData.EquipStadiumID;
            m_iNetworkStoreObjectCount = TempData.m_iNetworkStoreObjectCount;

            // A count of 0 leaves the current catalogue and both currencies untouched.
            if (m_iNetworkStoreObjectCount > 0)
            {
                if (m_lstOfNetworkStoreObject == null)
                {
                    m_lstOfNetworkStoreObject = new List<CCustmizeObject>();
                }
                else
                {
                    m_lstOfNetworkStoreObject.Clear();
                }

                // Copies by index up to the saved count and skips null entries, so the rebuilt
                // catalogue can be shorter than the count.
                for (int i = 0; i < m_iNetworkStoreObjectCount; i++)
                {
                    if (TempData.m_lstOfNetworkStoreObject[i] != null)
                    {
                        // Only the fields assigned below carry over. Any other CCustmizeObject
                        // field keeps the value the constructor gives it, so a new persisted field
                        // must be added to this copy too.
                        CCustmizeObject _tempStoreItem = new CCustmizeObject();
                        _tempStoreItem.m_iID = TempData.m_lstOfNetworkStoreObject[i].m_iID;
                        _tempStoreItem.m_strName = TempData.m_lstOfNetworkStoreObject[i].m_strName;
                        _tempStoreItem.m_StoreObjectType = TempData.m_lstOfNetworkStoreObject[i].m_StoreObjectType;
                        _tempStoreItem.m_strIconImage = TempData.m_lstOfNetworkStoreObject[i].m_strIconImage;
                        _tempStoreItem.m_strAssetBundle = TempData.m_lstOfNetworkStoreObject[i].m_strAssetBundle;
                        _tempStoreItem.m_iOwned = TempData.m_lstOfNetworkStoreObject[i].m_iOwned;
                        _tempStoreItem.m_iCost = TempData.m_lstOfNetworkStoreObject[i].m_iCost;
                        _tempStoreItem.m_iCount = TempData.m_lstOfNetworkStoreObject[i].m_iCount;
                        _tempStoreItem.m_iOrederOfDisplay = TempData.m_lstOfNetworkStoreObject[i].m_iOrederOfDisplay;
                        _tempStoreItem.m_iDisplayItem = TempData.m_lstOfNetworkStoreObject[i].m_iDisplayItem;
                        _tempStoreItem.m_iAchievement = TempData.m_lstOfNetworkStoreObject[i].m_iAchievement;
                        _tempStoreItem.m_iPower = TempData.m_lstOfNetworkStoreObject[i].m_iPower;
                        _tempStoreItem.m_iTiming = TempData.m_lstOfNetworkStoreObject[i].m_iTiming;
                        _tempStoreItem.m_iAccuracy = TempData.m_lstOfNetworkStoreObject[i].m_iAccuracy;
                        _tempStoreItem.m_iRequireLevel = TempData.m_lstOfNetworkStoreObject[i].m_iRequireLevel;
                        _tempStoreItem.m_iEquip = TempData.m_lstOfNetworkStoreObject[i].m_iEquip;
                        _tempStoreItem.m_iDiscount = TempData.m_lstOfNetworkStoreObject[i].m_iDiscount;
                        _tempStoreItem.m_CurrencyType = TempData.m_lstOfNetworkStoreObject[i].m_CurrencyType;
                        _tempStoreItem.m_iUpdate = TempData.m_lstOfNetworkStoreObject[i].m_iUpdate;
                        _tempStoreItem.m_strPowerUpDesription = TempData.m_lstOfNetworkStoreObject[i].m_strPowerUpDesription;
                        _tempStoreItem.m_iXpMultiplier = TempData.m_lstOfNetworkStoreObject[i].m_iXpMultiplier;
                        _tempStoreItem.m_iSoftCurrencyMultiplier = TempData.m_lstOfNetworkStoreObject[i].m_iSoftCurrencyMultiplier;
                        _tempStoreItem.m_iSpeedOfball = TempData.m_lstOfNetworkStoreObject[i].m_iSpeedOfball;
                        _tempStoreItem.m_WackyballType = TempData.m_lstOfNetworkStoreObject[i].m_WackyballType;
                        _tempStoreItem.m_iFeatured = TempData.m_lstOfNetworkStoreObject[i].m_iFeatured;
                        if (TempData.m_lstOfNetworkStoreObject[i].m_iPackageID != null)
                        {
                            // The package ID collection is shared by reference with the temporary
                            // object, not copied.
                            _tempStoreItem.m_iPackageID = TempData.m_lstOfNetworkStoreObject[i].m_iPackageID;
                        }

                        m_lstOfNetworkStoreObject.Add(_tempStoreItem);
                    }
                }
                m_HardCurrency = TempData.m_HardCurrency;
                m_SoftCurrency = TempData.m_SoftCurrency;
            }
            CStoreManager _StoreManager = CGameManager.GetInstance<CStoreManager>();
            _StoreManager.AssignMeshAndTexture(m_lstOfNetworkStoreObject);
        }
    }

    /// <summary>
    /// When the default character package is owned, passes that package item to the FSM's
    /// SetEquippedItemProperty. setEquipID calls it after each clothing or hat slot changes. The
    /// parameter is not read.
    /// </summary>
    private void SetDefaultCharacterEquip(CCustmizeObject a_object)
    {
        foreach (CCustmizeObject item in m_lstOfStorePackages)
        {
            if (item.m_iID == m_iDefaultCharacterID && item.m_iOwned >= 1)
            {
                CLog.Add("Set Default Character Equip");
                CGameFSM.GameFSM.SetEquippedItemProperty(item);
            }
        }
    }

    /// <summary>
    /// First item with a matching ID, or null. The catalogue itself must be non-null, since it is
    /// walked without a guard.
    /// </summary>
    public CCustmizeObject GetObjectByID(int a_iID)
    {
        foreach (CCustmizeObject item in m_lstOfNetworkStoreObject)
        {
            if (item.m_iID == a_iID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Writes the equip ID for the item's slot and saves. Hat, leg, skin, torso and shoe also
    /// refresh the default character's equipped properties. Power-ups change no ID but still
    /// trigger the save.
    /// </summary>
    public void setEquipID(CCustmizeObject a_object)
    {
        CCustmizeObject.EStoreObjectType
        TempType = a_object.m_StoreObjectType;
        int TempID = a_object.m_iID;

        switch (TempType)
        {
            case CCustmizeObject.EStoreObjectType.Bat:
                EquipBatGearID =TempID;
                break;

            case CCustmizeObject.EStoreObjectType.Hat:
                EquipHeadGearID = TempID;
                SetDefaultCharacterEquip(a_object);
                break;

            case CCustmizeObject.EStoreObjectType.Leg:
                EquipLegID = TempID;
                SetDefaultCharacterEquip(a_object);
                break;

            case CCustmizeObject.EStoreObjectType.Skin:
                EquipSkinID = TempID;
                SetDefaultCharacterEquip(a_object);
                break;

            case CCustmizeObject.EStoreObjectType.Torso:
                EquipTorsoID = TempID;
                SetDefaultCharacterEquip(a_object);
                break;

            case CCustmizeObject.EStoreObjectType.shoe:
                EquipShoeID = TempID;
                SetDefaultCharacterEquip(a_object);
                break;

            case CCustmizeObject.EStoreObjectType.Packages:
                EquipPackagesID = TempID;
                break;

            case CCustmizeObject.EStoreObjectType.Stadium:
                EquipStadiumID = TempID;
                break;

            case CCustmizeObject.EStoreObjectType.Powerups:
                break;
        }
        Serializer.Instance.SaveData(this, "StoreData.DAT");
    }

    /// <summary>
    /// Position of the first item with a_iID, or 0 when none matches, which looks the same as a
    /// match at the first position. Example: IDs [5, 9, 12] give 1 for 9 and 0 for 40.
    /// </summary>
    private int GetIndexByID(List<CCustmizeObject> lstOfObject, int a_iID)
    {
        for (int i = 0; i < lstOfObject.Count; i++)
        {
            if (lstOfObject[i].m_iID == a_iID)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Picks the list for a_type. Types without a case, and null lists, also give 0.
    /// </summary>
    private int GetIndexByID(CCustmizeObject.EStoreObjectType a_type, int a_iEquipID)
    {
        switch (a_type)
        {
            case CCustmizeObject.EStoreObjectType.Bat:
                if (m_lstOfStoreBat != null)
                {
                    return GetIndexByID(m_lstOfStoreBat, a_iEquipID);
                }
                break;
            case CCustmizeObject.EStoreObjectType.Hat:
                if (m_lstOfStoreHeadGear != null)
                {
                    return GetIndexByID(m_lstOfStoreHeadGear, a_iEquipID);
                }
                break;

            case CCustmizeObject.EStoreObjectType.Leg:
                if (m_lstOfStoreLeg != null)
                {
                    return GetIndexByID(m_lstOfStoreLeg, a_iEquipID);
                }
                break;

            case CCustmizeObject.EStoreObjectType.Skin:
                if (m_lstOfStoreSkin != null)
                {
                    return GetIndexByID(m_lstOfStoreSkin, a_iEquipID);
                }
                break;

            case CCustmizeObject.EStoreObjectType.Torso:
                if (m_lstOfStoreTroso != null)
                {
                    return GetIndexByID(m_lstOfStoreTroso, a_iEquipID);
                }
                break;

            case CCustmizeObject.EStoreObjectType.shoe:
                if (m_lstOfStoreShoe != null)
                {
                    return GetIndexByID(m_lstOfStoreShoe, a_iEquipID);
                }
                break;

            case CCustmizeObject.EStoreObjectType.Packages:
                if (m_lstOfStorePackages != null)
                {
                    return GetIndexByID(m_lstOfStorePackages, a_iEquipID);
                }
                break;
        }
        return 0;
    }

    /// <summary>
    /// Returns true when the default character is already shown. Otherwise it asks the
    /// customisation state to switch to the default package and returns false. If the default
    /// package is not in the list, no switch is asked for and it still returns true.
    /// </summary>
    private bool CheckForDefaultBatsman(CCustmizeObject a_object)
    {
        bool
        temp = true;
        if (m_StoreBatsman.m_iID != m_iDefaultCharacterID)	{
            foreach (CCustmizeObject item in m_lstOfStorePackages)	{
                if (item.m_iID == m_iDefaultCharacterID)	{
                    // The current state must be a CCharacterCustmState, or the cast throws.
                    CCharacterCustmState _charaterState = (CCharacterCustmState)CGameFSM.GameFSM.m_currentState;
                    _charaterState.ChangeBatsman(item);
                        temp = false;
                }	}	}
        return temp;
    }

    /// <summary>
    /// Leg, shoe and torso follow one pattern. They act only when the default character is already
    /// shown and the batsman has that texture slot. The item's mesh is reloaded into m_Mesh and
    /// applied. When a character switch was requested, nothing is applied in this call.
    /// </summary>
    private void ChangeLegtextexure(CCustmizeObject a_object)
    {
        if (CheckForDefaultBatsman(a_object))
        {
            if (m_StoreBatsman != null)
            {
                if (m_StoreBatsman.LegTexture != null)
                {
                    // Assigning the return clears m_Mesh to null when the load fails.
                    a_object.m_Mesh = GetMeshFromObject(a_object);
                    if (a_object.m_Mesh != null)
                    {
                        m_StoreBatsman.setLegTexture(a_object.m_Mesh);
                    }
                    else
                    {
                        CLog.Warn("Pant Mesh is NULL");
                    }
                }
            }
            else
            {
                CLog.Add("Store Batsman is NULL");
            }
        }
    }

    private void ChangeShoetextexure(CCustmizeObject a_object)
    {
        if (CheckForDefaultBatsman(a_object))
        {
            if (m_StoreBatsman != null)
            {
                if (m_StoreBatsman.ShoeTexture != null)
                {
                    a_object.m_Mesh = GetMeshFromObject(a_object);
                    if (a_object.m_Mesh != null)
                    {
                        m_StoreBatsman.setShoeTexture(a_object.m_Mesh);
                    }
                    else
                    {
                        CLog.Warn("Shoe Mesh is NULL");
                    }
                }
            }
            else
            {
                CLog.Warn("Store Batsman is NULL");
            }
        }
    }

    /// <summary>
    /// Skin uses a Texture from GetTexture rather than a mesh. When none loads, it falls back to
    /// the batsman's own skin texture instead of leaving the old one.
    /// </summary>
    private void ChangeSkintextexure(CCustmizeObject a_object)
    {
        if (CheckForDefaultBatsman(a_object))
        {
            if (m_StoreBatsman != null)
            {
                if (m_StoreBatsman.SkinTexture != null)
                {
                    a_object.m_texture = GetTexture(a_object);
                    if (a_object.m_texture != null)
                    {
                        m_StoreBatsman.SetSkinTexture(a_object.m_texture);
                    }
                    else
                    {
                        m_StoreBatsman.SetSkinTexture(m_StoreBatsman.m_SkinTexture.m_texture);
                    }
                }
            }
            else
            {
                CLog.Warn("Store Batsman is NULL");
            }
        }
    }

    private void ChangeTorsotextexure(CCustmizeObject a_object)
    {
        if (CheckForDefaultBatsman(a_object))
        {
            if (m_StoreBatsman != null)
            {
                if (m_StoreBatsman.TorsoTexture != null)
                {
                    a_object.m_Mesh = GetMeshFromObject(a_object);
                    if (a_object.m_Mesh != null)
                    {
                        m_StoreBatsman.SetTorsoTexture(a_object.m_Mesh);
                    }
                    else
                    {
                        CLog.Warn("Torso Mesh is NULL");
                    }
                }
            }
            else
            {
                CLog.Add("Store Batsman is NULL");
            }
        }
    }

    /// <summary>
    /// Object-based twin of ChangeTextureByEquipID. The selected ID is recorded even when the
    /// texture was not applied, for example while a switch to the default character is pending.
    /// </summary>
    public void ChangeTexture(CCustmizeObject a_object)
    {
        switch (a_object.m_StoreObjectType)
        {
            case CCustmizeObject.EStoreObjectType.Leg:
                ChangeLegtextexure(a_object);
                SelectedLegID = a_object.m_iID;
                break;

            case CCustmizeObject.EStoreObjectType.Torso:
                ChangeTorsotextexure(a_object);
                SelectedTorsoID = a_object.m_iID;
                break;

            case CCustmizeObject.EStoreObjectType.Skin:
                ChangeSkintextexure(a_object);
                SelectedSkinID = a_object.m_iID;
                break;

            case CCustmizeObject.EStoreObjectType.shoe:
                ChangeShoetextexure(a_object);
                SelectedShoeID = a_object.m_iID;
                break;
        }
        Serializer.Instance.SaveData(this, "StoreData.DAT");
    }

    /// <summary>
    /// Sets both referenced IDs from items with m_iOwned exactly 1 and m_iEquip 1, and the last
    /// such item wins. An owned value of 2 is skipped here although init counts it as owned, and
    /// with no match both IDs keep their values.
    /// </summary>
    private void checkEquipItems(List<CCustmizeObject> a_lstOfObject, ref int a_SelectedID, ref int a_iEquipID)
    {
        for (int i = 0; i < a_lstOfObject.Count; i++)
        {
            if (a_lstOfObject[i].m_iOwned == 1 && a_lstOfObject[i].m_iEquip == 1)
            {
                a_SelectedID = a_lstOfObject[i].m_iID;
                a_iEquipID = a_lstOfObject[i].m_iID;
            }
        }
    }

    /// <summary>
    /// Writes the fields directly through ref, bypassing the property setters and their logs, so
    /// each slot's selection starts equal to its equipped item. Then it saves.
    /// </summary>
    public void setEquipIDsForAllItems()
    {
        checkEquipItems(m_lstOfStoreBat, ref m_iSelectedBatGearID, ref m_iEquipBatGearID);
        checkEquipItems(m_lstOfStoreHeadGear, ref m_iSelectedHeadGearID, ref m_iEquipHeadGearID);
        checkEquipItems(m_lstOfStoreLeg, ref m_iSelectedLegID, ref m_iEquipLegID);
        checkEquipItems(m_lstOfStoreShoe, ref m_iSelectedShoeID, ref m_iEquipShoeID);
        checkEquipItems(m_lstOfStoreTroso, ref m_iSelectedTorsoID, ref m_iEquipTorsoID);
        checkEquipItems(m_lstOfStoreSkin, ref m_iSelectedSkinID, ref m_iEquipSkinID);
        checkEquipItems(m_lstOfStorePackages, ref m_iSelectedPackagesID, ref m_iEquipPackagesID);
        checkEquipItems(m_lstOfStoreStadium, ref m_iSelectedStadiumID, ref m_iEquipStadiumID);
        checkEquipItems(m_lstOfStorePowerUps, ref m_iSelectedPowerupID, ref m_iEquipPowerupID);
        Serializer.Instance.SaveData(this, "StoreData.DAT");
    }

    /// <summary>
    /// Stream layout: nine selected IDs, nine equipped IDs, the catalogue count, the catalogue only
    /// if the count is positive, then hard and soft currency. Deserialize reads the same order, so
    /// any change must be made in both.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive(SelectedBatGearID);
        a_serializer.SerializePrimitive(SelectedHeadGearID);
        a_serializer.SerializePrimitive(SelectedLegID);
        a_serializer.SerializePrimitive(SelectedSkinID);
        a_serializer.SerializePrimitive(SelectedTorsoID);
        a_serializer.SerializePrimitive(SelectedShoeID);
        a_serializer.SerializePrimitive(SelectedPackagesID);
        a_serializer.SerializePrimitive(SelectedPowerupID);
        a_serializer.SerializePrimitive(SelectedStadiumID);

        a_serializer.SerializePrimitive(EquipBatGearID);
        a_serializer.SerializePrimitive(EquipHeadGearID);
        a_serializer.SerializePrimitive(EquipLegID);
        a_serializer.SerializePrimitive(EquipSkinID);
        a_serializer.SerializePrimitive(EquipTorsoID);
        a_serializer.SerializePrimitive(EquipShoeID);
        a_serializer.SerializePrimitive(EquipPackagesID);
        a_serializer.SerializePrimitive(EquipPowerupID);
        a_serializer.SerializePrimitive(EquipStadiumID);

        if (m_lstOfNetworkStoreObject != null)
        {
            // The count is recomputed from the live list before writing, so the stored field never
            // lags the list.
            m_iNetworkStoreObjectCount = m_lstOfNetworkStoreObject.Count;
            a_serializer.SerializePrimitive(m_iNetworkStoreObjectCount);
            if (m_iNetworkStoreObjectCount > 0)
            {
                a_serializer.SerializeObjectList(m_lstOfNetworkStoreObject);
            }
        }
        else
        {
            m_iNetworkStoreObjectCount = 0;
            a_serializer.SerializePrimitive(m_iNetworkStoreObjectCount);
        }
        a_serializer.SerializeObject(m_HardCurrency);
        a_serializer.SerializeObject(m_SoftCurrency);
    }

    /// <summary>
    /// Reads the layout written by Serialize. When the count is 0, the existing catalogue is kept
    /// rather than cleared.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        SelectedBatGearID = a_deserializer.DeserializePrimitive<int>();
        SelectedHeadGearID = a_deserializer.DeserializePrimitive<int>();
        SelectedLegID = a_deserializer.DeserializePrimitive<int>();
        SelectedSkinID = a_deserializer.DeserializePrimitive<int>();
        SelectedTorsoID = a_deserializer.DeserializePrimitive<int>();
        SelectedShoeID = a_deserializer.DeserializePrimitive<int>();
        SelectedPackagesID = a_deserializer.DeserializePrimitive<int>();
        SelectedPowerupID = a_deserializer.DeserializePrimitive<int>();
        SelectedStadiumID = a_deserializer.DeserializePrimitive<int>(); 

        EquipBatGearID = a_deserializer.DeserializePrimitive<int>();
        EquipHeadGearID = a_deserializer.DeserializePrimitive<int>();
        EquipLegID = a_deserializer.DeserializePrimitive<int>();
        EquipSkinID = a_deserializer.DeserializePrimitive<int>();
        EquipTorsoID = a_deserializer.DeserializePrimitive<int>();
        EquipShoeID = a_deserializer.DeserializePrimitive<int>();
        EquipPackagesID = a_deserializer.DeserializePrimitive<int>();
        EquipPowerupID = a_deserializer.DeserializePrimitive<int>();
        EquipStadiumID = a_deserializer.DeserializePrimitive<int>();
        m_iNetworkStoreObjectCount = a_deserializer.DeserializePrimitive<int>();
        if (m_iNetworkStoreObjectCount > 0)
        {
            if (m_lstOfNetworkStoreObject == null)
            {
                m_lstOfNetworkStoreObject = new List<CCustmizeObject>();
            }
            m_lstOfNetworkStoreObject = a_deserializer.DeserializeObjectList<CCustmizeObject>();
        }
        m_HardCurrency = a_deserializer.DeserializeObject<CCurrency>();
        m_SoftCurrency = a_deserializer.DeserializeObject<CCurrency>();
    }

	
	/// <summary>
	/// Clamps the summed stat to 1..100. Example: 0 gives 1, 150 gives 100, 42 stays 42.
	/// </summary>
	public int EquippedItemPowerValue {	
		get {
            if (m_iPowerValue < 1)
                return 1;
            if (m_iPowerValue > 100)
                return 100;
            return m_iPowerValue;
		}
	}

	public int EquippedItemAccurcyValue {	
		get {
            if (m_iAccurcyValue < 1)
                return 1;
            if (m_iAccurcyValue > 100)
                return 100;
            return m_iAccurcyValue;
		}
	}
	public int EquippedItemTimingValue {	
		get {
            if (m_iTimingValue < 1)
                return 1;
            if (m_iTimingValue > 100)
                return 100;
            return m_iTimingValue;
		}
	}
	/// <summary>
	/// Sums power, accuracy and timing of the equipped items. The bat always counts. Hat, torso,
	/// leg, shoe and skin count only on the default character, and a package's own stats count only
	/// for a non-default package. Example: default character, bat power 10, hat power 5 gives 15. A
	/// package with power 30 and bat 10 gives 40.
	/// </summary>
	public void GetValueOfAllEquippedItems() {
		m_iPowerValue = 0;
		m_iAccurcyValue = 0;
		m_iTimingValue = 0;
		
        // For Head Gear
        if (EquipPackagesID == DefaultCharacterID){
			foreach (CCustmizeObject _item in m_lstOfStoreHeadGear) {
				if (_item != null && _item.m_iID == EquipHeadGearID) {
					
					m_iPowerValue += _item.m_iPower;
					m_iAccurcyValue += _item.m_iAccuracy;
					m_iTimingValue += _item.m_iTiming;
				}
			}
		}
		
        // For Bat
		foreach (CCustmizeObject _item in m_lstOfStoreBat) {
			if (_item != null && _item.m_iID == EquipBatGearID) {
				
				m_iPowerValue += _item.m_iPower;
				m_iAccurcyValue += _item.m_iAccuracy;
				m_iTimingValue += _item.m_iTiming;
			}
		}
		
		// For Torso
		if (EquipPackagesID == DefaultCharacterID){
			foreach (CCustmizeObject _item in m_lstOfStoreTroso) {
				if (_item != null && _item.m_iID == EquipTorsoID) {

					m_iPowerValue += _item.m_iPower;
					m_iAccurcyValue += _item.m_iAccuracy;
					m_iTimingValue += _item.m_iTiming;
				}
			}
		}
		
        // For Leg
        if (EquipPackagesID == DefaultCharacterID){
			foreach (CCustmizeObject _item in m_lstOfStoreLeg) {
				if (_item != null && _item.m_iID == EquipLegID) {
					
					m_iPowerValue += _item.m_iPower;
					m_iAccurcyValue += _item.m_iAccuracy;
					m_iTimingValue += _item.m_iTiming;
				}
			}
		}
		
        // For Shoe
        if (EquipPackagesID == DefaultCharacterID){
			foreach (CCustmizeObject _item in m_lstOfStoreShoe) {
				if (_item != null && _item.m_iID == EquipShoeID) {
					
					m_iPowerValue += _item.m_iPower;
					m_iAccurcyValue += _item.m_iAccuracy;
					m_iTimingValue += _item.m_iTiming;
				}
			}
		}
		
        // For Skin
        if (EquipPackagesID == DefaultCharacterID){
			foreach (CCustmizeObject _item in m_lstOfStoreSkin) {
				if (_item != null && _item.m_iID == EquipSkinID) {
					
					m_iPowerValue += _item.m_iPower;
					m_iAccurcyValue += _item.m_iAccuracy;
					m_iTimingValue += _item.m_iTiming;
				}
			}
		}
		
        // For Package !!!
        if (EquipPackagesID != DefaultCharacterID){
			foreach (CCustmizeObject _item in m_lstOfStorePackages) {
				if (_item != null && _item.m_iID == EquipPackagesID) {
					
					m_iPowerValue += _item.m_iPower;
					m_iAccurcyValue += _item.m_iAccuracy;
					m_iTimingValue += _item.m_iTiming;
				}
			}
		}		
	}

	#region OppentStore

	/// <summary>
	/// Builds an opponent from given IDs. With packages loaded, the last package matching
	/// a_iEquipPackagesID is used and that ID must be present. With none loaded, the default
	/// character is used. The opponent prefab is used rather than the player's.
	/// </summary>
	public GameObject SetOppenentCharacter(int a_iEquipPackagesID, int a_iEquipBatID, int a_iEquipHeadID, int a_iEquipTorsoID, int a_iEquipShoeID, int a_iEquipSkinID, int a_iEquipPantID)
	{
		if (m_lstOfStorePackages != null && m_lstOfStorePackages.Count > 0)
		{	
			CCustmizeObject obj = null;
			foreach (CCustmizeObject item in m_lstOfStorePackages)
			{
				if (item.m_iID == a_iEquipPackagesID)
				{
					obj = item;
				}
			}
			return CloneOppentBatsman(CGameFSM.GameFSM.m_BatsmanPerfabForOpponent, obj.m_iID, 
				a_iEquipBatID,a_iEquipHeadID,a_iEquipTorsoID,a_iEquipShoeID,a_iEquipSkinID,a_iEquipPantID);
		}
		
		return CloneOppentBatsman(CGameFSM.GameFSM.m_BatsmanPerfabForOpponent, m_iDefaultCharacterID,
			a_iEquipBatID,a_iEquipHeadID,a_iEquipTorsoID,a_iEquipShoeID,a_iEquipSkinID,a_iEquipPantID);
	}
	
	/// <summary>
	/// Replaces the opponent clone and dresses it. The default character takes the default opponent
	/// bundle at version 0, and a package takes its mesh. The bat is added by position, and
	/// clothing by position only for the default character.
	/// </summary>
	public GameObject CloneOppentBatsman(GameObject m_BatsmanMesh, int a_iID, int a_iEquipBatID, int a_iEquipHeadID, int a_iEquipTorsoID, int a_iEquipShoeID, int a_iEquipSkinID, int a_iEquipPantID)
	{
		if (OppentBatsmanClone != null)
		{
			GameObject.DestroyImmediate(OppentBatsmanClone);
			OppentBatsmanClone =null;
		}
		
		OppentBatsmanClone = (GameObject)UnityEngine.Object.Instantiate(m_BatsmanMesh, new Vector3(0, 0, 0), Quaternion.identity);

        OppentBatsmanClone.gameObject.transform.parent = CGameFSM.GameFSM.transform;
		OppentBatsmanClone.gameObject.transform.position = new Vector3(0, 0, 0);
		OppentBatsmanClone.gameObject.transform.rotation = new Quaternion(0,0,0,0);
		
		if (OppentBatsmanClone.GetComponent<CBatsman>() != null) {
			CBatsman _newBatsman = OppentBatsmanClone.GetComponent<CBatsman>();

            // Packages get their prefab from GetMeshFromObject, which also stores the mesh on the
            // catalogue item.
            if (a_iID == m_iDefaultCharacterID)
            {
                string _path = DownloadMgr.GetPathForURL(DownloadMgr.DefaultOppentMale);
                AssetBundle _assetbundleRef = DownloadMgr.getAssetBundle(_path, 0);
                if (_assetbundleRef != null)
                {
                    _newBatsman.m_BatsmanPrefab = (GameObject)_assetbundleRef.mainAsset;
                }
                else
                {
                    CLog.Warn("!!!!!!!!!!!!!!!!!!!!!!!!  filepath : " + _path);
                }
            }
            else{
				CCustmizeObject _batsmanObject = GetObjectByID(a_iID);			
				if (GetMeshFromObject(_batsmanObject) != null) {
					_newBatsman.m_BatsmanPrefab = _batsmanObject.m_Mesh;
				}
			}
			_newBatsman.InitializeBatsman(_newBatsman.m_BatsmanPrefab);	
			_newBatsman.m_iID =a_iID;
			
			//Bat
			int m_iIndex; 
			// An unknown bat ID resolves to position 0, so the first bat in the sorted list is
			// attached, or the default bat when its mesh does not load.
			m_iIndex = GetIndexByID(CCustmizeObject.EStoreObjectType.Bat, a_iEquipBatID);
			if (GetMeshFromObject(m_lstOfStoreBat[m_iIndex]) != null) {
				_newBatsman.AddBat(GetMeshFromObject(m_lstOfStoreBat[m_iIndex]));
			}
			else {
				_newBatsman.setDefaultBat();
			}
			
				// Each unknown clothing ID also resolves to position 0 of its list. Skin goes
				// through GetTexture, and the other slots through meshes.
				if (a_iID == m_iDefaultCharacterID) {
					//HeadGear
                    int m_iIndexOfHat = GetIndexByID(CCustmizeObject.EStoreObjectType.Hat, a_iEquipHeadID);
					_newBatsman.AddHeadGear(GetMeshFromObject(m_lstOfStoreHeadGear[m_iIndexOfHat]));				
					//Shoe
                    int m_iIndexOfShoe = GetIndexByID(CCustmizeObject.EStoreObjectType.shoe, a_iEquipShoeID);
                    //Skin
                    int m_iIndexofSkin = GetIndexByID(CCustmizeObject.EStoreObjectType.Skin, a_iEquipSkinID);
					//Torso
                    int m_iIndexOfTorso = GetIndexByID(CCustmizeObject.EStoreObjectType.Torso, a_iEquipTorsoID);			
					//Leg
                    int m_iIndexOfLeg = GetIndexByID(CCustmizeObject.EStoreObjectType.Leg, a_iEquipPantID);
					
					_newBatsman.setShoeTexture(GetMeshFromObject(m_lstOfStoreShoe[m_iIndexOfShoe]));
					_newBatsman.SetSkinTexture(GetTexture(m_lstOfStoreSkin[m_iIndexofSkin]));
					_newBatsman.SetTorsoTexture(GetMeshFromObject(m_lstOfStoreTroso[m_iIndexOfTorso]));
					_newBatsman.setLegTexture(GetMeshFromObject(m_lstOfStoreLeg[m_iIndexOfLeg]));				
				} else {
				//else, it means batsman is from package
				}
		}
		return OppentBatsmanClone;
	}
	
	/// <summary>
	/// Plays the animation once on the store batsman, and only while the main clone exists. Each
	/// missing piece is logged instead.
	/// </summary>
	public void SetBatsmanAnimation(CAnimationHandler.CharacterAnimation a_BatsmanAnimation)
	{
		if (BatsmanClone != null){
			if (m_StoreBatsman != null) {
                if (m_StoreBatsman.m_AnimationHandler != null)
                {
                    m_StoreBatsman.m_AnimationHandler.PlayAnimation(a_BatsmanAnimation, WrapMode.Once);
                }
                else {
                    CLog.Warn("Animation Handler is NULL");
                }
			}
			else {
				CLog.Warn("Store batsman is NULL");
			}
		}
		else {
			CLog.Warn("batsman Clone is NULL");
		}		
	}
	
	/// <summary>
	/// Queues the opponent's bundles and starts downloading. Bat, head and shoe are queued as asset
	/// bundles, and torso, pant and skin as textures. The other six IDs must resolve in the
	/// catalogue, since their results are used without a null check.
	/// </summary>
	public void setOppentCharacterToDownload(COpponentStoreData data)
	{		
		CCustmizeObject item = GetObjectByID(data.m_iEquipBatID);

        if(item != null){
		   DownloadMgr.AddToDownload(item.m_iID, item.m_strAssetBundle, CStoreDownloadObject.AssetType.AssetBundle, item.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);
        }
        else
            CLog.Warn("data.m_iEquipBatID : " + data.m_iEquipBatID);
		
		CCustmizeObject item1 = GetObjectByID(data.m_iEquipHeadID);
		DownloadMgr.AddToDownload(item1.m_iID, item1.m_strAssetBundle, CStoreDownloadObject.AssetType.AssetBundle, item1.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);
		
		CCustmizeObject item2 = GetObjectByID(data.m_iEquipShoeID);
		DownloadMgr.AddToDownload(item2.m_iID, item2.m_strAssetBundle, CStoreDownloadObject.AssetType.AssetBundle, item2.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);

		CCustmizeObject item3 = GetObjectByID(data.m_iEquipTorsoID);
		DownloadMgr.AddToDownload(item3.m_iID, item3.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture, item3.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);

		CCustmizeObject item4 = GetObjectByID(data.m_iEquipPantID);
		DownloadMgr.AddToDownload(item4.m_iID, item4.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture, item4.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);

		CCustmizeObject item5 = GetObjectByID(data.m_iEquipSkinID);
		DownloadMgr.AddToDownload(item5.m_iID, item5.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture, item5.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);

		CCustmizeObject item6 = GetObjectByID(data.m_iEquipPackagesID);
		// The default character is queued under the default opponent bundle name, but with the
		// catalogue item's ID and version.
		if (data.m_iEquipPackagesID == DefaultCharacterID) {
			DownloadMgr.AddToDownload(item6.m_iID, DownloadMgr.DefaultOppentMale, CStoreDownloadObject.AssetType.AssetBundle, item6.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);
		} else {
			DownloadMgr.AddToDownload(item6.m_iID, item6.m_strAssetBundle, CStoreDownloadObject.AssetType.AssetBundle, item6.Version, CDownloadedAssetBundleRef.EBundleType.EquipItem);	
		}		
		DownloadMgr.StartDownloadStoreItem();
	}
	
	/// <summary>
	/// Clears the reference only. No Destroy call is made here, so the next CloneOppentBatsman has
	/// no previous clone to destroy.
	/// </summary>
	public void DestroyOpponentBatsmanClone()
	{
		OppentBatsmanClone =null;		
	}

	#endregion

    #region BatsmanCloneRefrenceRemoval

    /// <summary>
    /// Drops all main-character references without destroying any GameObject. The next
    /// spawnMainBatsman then has no clone to destroy.
    /// </summary>
    internal void DestroyBatsmanClone()
    {
        m_StoreBatsman = null;
        BatsmanClone = null;
        m_Bat = null;
        m_Hat = null;
    }

    #endregion

	#region ChallengeFriendsStatDifference
	
	/// <summary>
	/// For each of seven slots whose selection differs from the equipped item, adds selected timing
	/// minus equipped timing. Example: selected bat timing 8 against equipped 5, with all else
	/// unchanged, gives 3. Both IDs of a differing slot must resolve in the catalogue. Power-ups
	/// and stadiums are not compared.
	/// </summary>
	public int GetTimingDifference(){
		
		int SelectedItemValue = 0;
		CCustmizeObject _item;
		CCustmizeObject _equipedItem;
		if (SelectedBatGearID != EquipBatGearID)	{
			_item = GetObjectByID(SelectedBatGearID);	
			_equipedItem = GetObjectByID(EquipBatGearID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;
		}
		
		if (SelectedHeadGearID != EquipHeadGearID)	{
			_item = GetObjectByID(SelectedHeadGearID);	
			_equipedItem = GetObjectByID(EquipHeadGearID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;
		}
			
		if (SelectedLegID != EquipLegID)	{
			_item = GetObjectByID(SelectedLegID);	
			_equipedItem = GetObjectByID(EquipLegID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;
		}
			
		if (SelectedSkinID != EquipSkinID)	{
			_item = GetObjectByID(SelectedSkinID);	
			_equipedItem = GetObjectByID(EquipSkinID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;
		}
			
		if (SelectedTorsoID != EquipTorsoID)	{
			_item = GetObjectByID(SelectedTorsoID);	
			_equipedItem = GetObjectByID(EquipTorsoID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;
		}
			
		if (SelectedShoeID != EquipShoeID)	{
			_item = GetObjectByID(SelectedShoeID);	
			_equipedItem = GetObjectByID(EquipShoeID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;

		}
			
		if (SelectedPackagesID != EquipPackagesID)	{
			_item = GetObjectByID(SelectedPackagesID);	
			_equipedItem = GetObjectByID(EquipPackagesID);
			SelectedItemValue += _item.m_iTiming - _equipedItem.m_iTiming;

		}
		return SelectedItemValue;		
	}
	
	/// <summary>
	/// Same slot-by-slot difference as GetTimingDifference, using accuracy. Example: selected hat
	/// accuracy 4 against equipped 6 adds -2.
	/// </summary>
	public int GetAccurcyDifference(){
		int SelectedItemValue = 0;
		CCustmizeObject _item;
		CCustmizeObject _equipedItem;
		if (SelectedBatGearID != EquipBatGearID)	{
			_item = GetObjectByID(SelectedBatGearID);	
			_equipedItem = GetObjectByID(EquipBatGearID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;
		}
		
		if (SelectedHeadGearID != EquipHeadGearID)	{
			_item = GetObjectByID(SelectedHeadGearID);	
			_equipedItem = GetObjectByID(EquipHeadGearID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;
		}
			
		if (SelectedLegID != EquipLegID)	{
			_item = GetObjectByID(SelectedLegID);	
			_equipedItem = GetObjectByID(EquipLegID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;

		}
			
		if (SelectedSkinID != EquipSkinID)	{
			_item = GetObjectByID(SelectedSkinID);	
			_equipedItem = GetObjectByID(EquipSkinID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;
		}
			
		if (SelectedTorsoID != EquipTorsoID)	{
			_item = GetObjectByID(SelectedTorsoID);	
			_equipedItem = GetObjectByID(EquipTorsoID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;
		}
			
		if (SelectedShoeID != EquipShoeID)	{
			_item = GetObjectByID(SelectedShoeID);	
			_equipedItem = GetObjectByID(EquipShoeID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;
		}
			
		if (SelectedPackagesID != EquipPackagesID)	{
			_item = GetObjectByID(SelectedPackagesID);	
			_equipedItem = GetObjectByID(EquipPackagesID);
			SelectedItemValue += _item.m_iAccuracy - _equipedItem.m_iAccuracy;
		}
		return SelectedItemValue;		
	}
	
	/// <summary>
	/// Same difference for power. Example: a package change from power 20 to 35 plus a bat change
	/// from 10 to 7 gives 15 - 3 = 12.
	/// </summary>
	public int GetPowerDifference(){
		int SelectedItemValue = 0;
		CCustmizeObject _item;
		CCustmizeObject _equipedItem;
		if (SelectedBatGearID != EquipBatGearID)	{
			_item = GetObjectByID(SelectedBatGearID);	
			_equipedItem = GetObjectByID(EquipBatGearID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
		
		if (SelectedHeadGearID != EquipHeadGearID)	{
			_item = GetObjectByID(SelectedHeadGearID);	
			_equipedItem = GetObjectByID(EquipHeadGearID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
			
		if (SelectedLegID != EquipLegID)	{
			_item = GetObjectByID(SelectedLegID);	
			_equipedItem = GetObjectByID(EquipLegID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
			
		if (SelectedSkinID != EquipSkinID)	{
			_item = GetObjectByID(SelectedSkinID);	
			_equipedItem = GetObjectByID(EquipSkinID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
			
		if (SelectedTorsoID != EquipTorsoID)	{
			_item = GetObjectByID(SelectedTorsoID);	
			_equipedItem = GetObjectByID(EquipTorsoID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
			
		if (SelectedShoeID != EquipShoeID)	{
			_item = GetObjectByID(SelectedShoeID);	
			_equipedItem = GetObjectByID(EquipShoeID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
			
		if (SelectedPackagesID != EquipPackagesID)	{
			_item = GetObjectByID(SelectedPackagesID);	
			_equipedItem = GetObjectByID(EquipPackagesID);
			SelectedItemValue += _item.m_iPower - _equipedItem.m_iPower;
		}
		return SelectedItemValue;		
	}
	
	#endregion
}
