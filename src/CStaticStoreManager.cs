/*
 * Describes one store item (its type, price, stats, asset paths and package contents) and how it
 * is written to and read from a binary stream. Serialize writes a fixed sequence of values and
 * Deserialize must read them back in that same sequence, with the package IDs stored as a count
 * followed by that many ints. CompareTo lets lists of items be sorted by display order, then by
 * ID. Two small serializable holders carry a mesh or a material and texture pair, and
 * CStaticStoreManager is a MonoBehaviour that only holds per-category lists of hard-coded store
 * entries and icon textures.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;

/// <summary>
/// Carries both [System.Serializable] and IBinarySerializable; the binary stream uses only the
/// fields that Serialize writes, not Unity's field serialization.
/// </summary>
[System.Serializable]
public class CCustmizeObject : IComparable<CCustmizeObject>, IBinarySerializable
{
    /// <summary>
    /// Values are stored as ints by Serialize, so their positions are part of the saved format:
    /// None is 0, Bat 1, Hat 2, up to Equip 16 and End 17. Inserting or reordering a member changes
    /// what existing data decodes to.
    /// </summary>
    public enum EStoreObjectType
    {
        None       = 0,
        Bat,
        Hat,
        Leg,
        Skin,
        Torso,
        shoe,
        Powerups,
        Packages,
        Stadium,
        Sale,
        Featured,
        Bundle,
        Owned,
        Gacha,
        PermentModifier,
        Equip,
        End
    }

    

    /// <summary>
    /// Stored as an int too: None 0, Soft 1, Hard 2, Porker 3.
    /// </summary>
    public enum EStoreCurrencyType
    {
        None,
        Soft, 
        Hard,
        Porker
    }

    /// <summary>
    /// Starts at 0 with no None member, so a freshly constructed item has WackyballType
    /// InvisibleBall.
    /// </summary>
    public enum EWackyballType
    {
        InvisibleBall,
        TwoBalls,
        Slowdown,
        SpeedUp,
        FullToss,
        AttractAndRepel,
        DoublePepper,
        DiscoFlash
    }

    /// <summary>
    /// Value of m_iEquip: 1 while the item is worn.
    /// </summary>
    public enum EPurchasedAndEquppedState
    {
        Equiped = 1
    }

    /// <summary>
    /// Leaves every field at its initializer: the strings are empty, the ints are 0, the enums are
    /// their zero members, and both lists are null until first accessed through their properties.
    /// </summary>
    public CCustmizeObject ()
    {

    }

    /// <summary>
    /// First value in the binary stream, and the tie-breaker in CompareTo when two items share a
    /// display order.
    /// </summary>
    public int m_iID;
    public string m_strName = String.Empty;
    public int StoreObjectID
    {    get { return m_iID;} set {m_iID = value;}}

    public string StoreObjectName
    {    get { return m_strName;} set {m_strName = value;}}

    public EStoreObjectType m_StoreObjectType;

    public EStoreObjectType StoreObjectType
    {    
        get 
        { 
            return m_StoreObjectType;
        } 
        set
        {
            m_StoreObjectType = value;
        }
    }
    
    public string m_strIconImage = String.Empty;

    public string StoreObjectIconImagePath
    { 
        get 
        { 
            return m_strIconImage;
        } 
        set
        {
            m_strIconImage = value;
        }
    }
    
    public string m_strAssetBundle = String.Empty;

    public string StoreObjectAssetBundlePath
    { 
        get 
        { 
            return m_strAssetBundle;
        } 
        set
        {
            m_strAssetBundle = value;
        }
    }

    public int m_iOwned;

    public int StoreObjectOwned
    {    get { return m_iOwned;} set {m_iOwned = value;}}
    
    public int m_iCost;

    public int StoreObjectCost
    {    get { return m_iCost;} set {m_iCost = value;}}
    
    public int m_iCount;

    public int StoreObjectCount
    {    get { return m_iCount;} set {m_iCount = value;}} 

    public int m_iOrederOfDisplay;

    public int StoreObjectOrderOfDisplay
    {    get { return m_iOrederOfDisplay;} set {m_iOrederOfDisplay = value;}}
    
    public int m_iDisplayItem;

    public int StoreObjectDisplayItem
    {    get { return m_iDisplayItem;} set {m_iDisplayItem = value;}}
    
    public int m_iAchievement;

    public int StoreObjectAchievement
    {    get { return m_iAchievement;} set {m_iAchievement = value;}}
    
    public int m_iPower;

    public int StoreObjectPower
    {    get { return m_iPower;} set {m_iPower = value;}}

    public int m_iTiming;

    public int StoreObjectTiming
    {    get { return m_iTiming;} set {m_iTiming = value;}}

    public int m_iAccuracy;

    public int StoreObjectAccuracy
    {    get { return m_iAccuracy;} set {m_iAccuracy = value;}}
    
    public int m_iRequireLevel;
    
    public int StoreObjectRequireLevel
    {    get { return m_iRequireLevel;} set {m_iRequireLevel = value;}}
    
    public int m_iEquip;

    public int StoreObjectEquip
    {    get { return m_iEquip;} set {m_iEquip = value;}}
    
    public int m_iDiscount;

    public int StoreObjectDiscount
    {    get { return m_iDiscount;} set {m_iDiscount = value;}}
    
    public EStoreCurrencyType m_CurrencyType;

    public EStoreCurrencyType StoreObjectCurrencyType
    {    get { return m_CurrencyType;} set {m_CurrencyType = value;}}
    
    public int m_iUpdate;

    public int StoreObjectUpdate
    {    get { return m_iUpdate;} set {m_iUpdate = value;}}

    public string m_strPowerUpDesription = String.Empty;
    public string PowerUpDesription
    {
        get { return m_strPowerUpDesription; }
        set { m_strPowerUpDesription = value; }
    }
    public int m_iXpMultiplier;

    public int XpMultiplier
    {
        get { return m_iXpMultiplier; }
        set { m_iXpMultiplier = value; }
    }

    public int m_iSoftCurrencyMultiplier;

    public int SoftCurrencyMultiplier
    {
        get { return m_iSoftCurrencyMultiplier; }
        set { m_iSoftCurrencyMultiplier = value; }
    }

    public int m_iSpeedOfball;

    public int SpeedOfball
    {
        get { return m_iSpeedOfball; }
        set { m_iSpeedOfball = value; }
    }

    public EWackyballType m_WackyballType;

    public EWackyballType WackyballType
    {
        get { return m_WackyballType; }
        set { m_WackyballType = value; }
    }

    public int m_iFeatured;

    public int StoreObjectFeatured
    {    get { return m_iFeatured;} set {m_iFeatured = value;}} 

    /// <summary>
    /// The asset bundle, mesh, texture and atlas references below are runtime objects; Serialize
    /// does not write them.
    /// </summary>
    public AssetBundle m_IconAssetBundle;

    public AssetBundle IconAssetBundle
    {    get { return m_IconAssetBundle;} set {m_IconAssetBundle = value;}}
    
    public AssetBundle m_MeshAssetBundle;

    public AssetBundle MeshAssetBundle
    {    get { return m_MeshAssetBundle;} set {m_MeshAssetBundle = value;}}
    
    public AssetBundle m_TextureAssetBundle;

    public AssetBundle TextureAssetBundle
    {    get { return m_TextureAssetBundle;} set {m_TextureAssetBundle = value;}}
   
   public int m_version;

    public int Version
    {    get { return m_version;} set {m_version = value;}} 
   
    public List<int> m_iPackageID;

    /// <summary>
    /// The getter creates the list on first read, so callers never get null here even though the
    /// field itself can still be null.
    /// </summary>
    public List<int> PackageID
    {    get 
         {
            if(m_iPackageID == null)
            {
                m_iPackageID = new List<int>();
            }
            return m_iPackageID;
         } 
         
         set {m_iPackageID = value;}
    }
    
    public GameObject m_ParentBone;    
    public GameObject m_Mesh;
    public Texture m_texture;
    public Texture2D m_DisplayTexture;
    public UIAtlas m_Atlas;
    /// <summary>
    /// Scratch count that both Serialize and Deserialize overwrite; it holds the package ID count
    /// from the last write or read.
    /// </summary>
    private int m_iPackagaeIDCount;
    
    public bool m_bIsPackage;
    
    /// <summary>
    /// Not written by Serialize.
    /// </summary>
    public CStoreDownloadObject.eDownloadStatus m_DownloadStatus;
    
    //This is not serialized
    public List<CCustmizeObject> m_lstOfPackageItem;
    
    /// <summary>
    /// Read-only; the list is created on first access and can only be filled through the returned
    /// reference.
    /// </summary>
    public List<CCustmizeObject> ListOfPackageItem
    {
        get 
        {
            if(m_lstOfPackageItem == null)
            {
                m_lstOfPackageItem = new List<CCustmizeObject>();
            }
            return m_lstOfPackageItem;
        }           
    }
 
    /// <summary>
    /// Writes 25 values in declaration order, with enums written as ints, then the package ID count
    /// and the IDs. For example, PackageID {4, 9} ends the stream with 2, 4, 9.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive(m_iID);
        a_serializer.SerializePrimitive(m_strName);
        a_serializer.SerializePrimitive((int)m_StoreObjectType);
        a_serializer.SerializePrimitive(m_strIconImage);
        a_serializer.SerializePrimitive(m_strAssetBundle);
        a_serializer.SerializePrimitive(m_iOwned);
        a_serializer.SerializePrimitive(m_iCost);
        a_serializer.SerializePrimitive(m_iCount);
        a_serializer.SerializePrimitive(m_iOrederOfDisplay);
        a_serializer.SerializePrimitive(m_iDisplayItem);
        a_serializer.SerializePrimitive(m_iAchievement);
        a_serializer.SerializePrimitive(m_iPower);
        a_serializer.SerializePrimitive(m_iTiming);
        a_serializer.SerializePrimitive(m_iAccuracy);
        a_serializer.SerializePrimitive(m_iRequireLevel);
        a_serializer.SerializePrimitive(m_iEquip);
        a_serializer.SerializePrimitive(m_iDiscount);
        a_serializer.SerializePrimitive((int)m_CurrencyType);
        a_serializer.SerializePrimitive(m_iUpdate);
        a_serializer.SerializePrimitive(m_strPowerUpDesription);
        a_serializer.SerializePrimitive(m_iXpMultiplier);
        a_serializer.SerializePrimitive(m_iSoftCurrencyMultiplier);
        a_serializer.SerializePrimitive(m_iSpeedOfball);
        a_serializer.SerializePrimitive((int)m_WackyballType);
        a_serializer.SerializePrimitive(m_iFeatured);
        // A null list and an empty list both end the record with a single 0, so a reader sees no
        // difference between them.
        if( m_iPackageID != null)
        {
            m_iPackagaeIDCount = m_iPackageID.Count;
            a_serializer.SerializePrimitive(m_iPackagaeIDCount);
            if(m_iPackagaeIDCount > 0)
            {
                for(int i=0 ; i < m_iPackagaeIDCount ; i++)
                {
                    a_serializer.SerializePrimitive(m_iPackageID[i]);
                }
            }
        }
        else
        {
            m_iPackagaeIDCount = 0;
            a_serializer.SerializePrimitive(m_iPackagaeIDCount);
        }
    }
    
    /// <summary>
    /// Must read values in exactly the order Serialize wrote them; adding, removing or reordering a
    /// field on one side only shifts every later read.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        m_iID = a_deserializer.DeserializePrimitive<int>();
        m_strName = a_deserializer.DeserializePrimitive<string>();
        // The enum casts do not check the range, so an int with no named member still loads as
        // that numeric enum value.
        m_StoreObjectType = (EStoreObjectType) a_deserializer.DeserializePrimitive<int>();
        m_strIconImage = a_deserializer.DeserializePrimitive<string>();
        m_strAssetBundle = a_deserializer.DeserializePrimitive<string>();
        m_iOwned = a_deserializer.DeserializePrimitive<int>();
        m_iCost = a_deserializer.DeserializePrimitive<int>();
        m_iCount = a_deserializer.DeserializePrimitive<int>();
        m_iOrederOfDisplay = a_deserializer.DeserializePrimitive<int>();
        m_iDisplayItem = a_deserializer.DeserializePrimitive<int>();
        m_iAchievement = a_deserializer.DeserializePrimitive<int>();
        m_iPower = a_deserializer.DeserializePrimitive<int>();
        m_iTiming = a_deserializer.DeserializePrimitive<int>();
        m_iAccuracy = a_deserializer.DeserializePrimitive<int>();
        m_iRequireLevel = a_deserializer.DeserializePrimitive<int>();
        m_iEquip = a_deserializer.DeserializePrimitive<int>();
        m_iDiscount = a_deserializer.DeserializePrimitive<int>();
        m_CurrencyType = (EStoreCurrencyType) a_deserializer.DeserializePrimitive<int>();
        m_iUpdate = a_deserializer.DeserializePrimitive<int>();
        m_strPowerUpDesription = a_deserializer.DeserializePrimitive<string>();
        m_iXpMultiplier = a_deserializer.DeserializePrimitive<int>();
        m_iSoftCurrencyMultiplier = a_deserializer.DeserializePrimitive<int>();
        m_iSpeedOfball = a_deserializer.DeserializePrimitive<int>();
        m_WackyballType = (EWackyballType) a_deserializer.DeserializePrimitive<int>();
        m_iFeatured = a_deserializer.DeserializePrimitive<int>();
        m_iPackagaeIDCount = a_deserializer.DeserializePrimitive<int>();
        // A count of 0 or less reads no further values. Otherwise the IDs are appended to whatever
        // the list already holds, rather than replacing it.
        if(m_iPackagaeIDCount > 0)
        {
            if(m_iPackageID == null)
            {
                m_iPackageID = new List<int>();
            }
            for(int i =0 ; i < m_iPackagaeIDCount ; i++)
            {
                int iID = a_deserializer.DeserializePrimitive<int>();
                if(m_iPackageID != null)
                {
                    m_iPackageID.Add(iID);
                }
                else
                    LORROTEC.CLog.Add("m_iPackage id is null in desealizer");
            }
        }
    }

    /// <summary>
    /// Orders items by ascending m_iOrederOfDisplay, then by ascending m_iID; a null other counts
    /// as smaller. For example, with order 2 and ID 7 against order 2 and ID 3, the IDs compare to
    /// 1, so the item with ID 3 sorts first.
    /// </summary>
    public int CompareTo(CCustmizeObject other)
    {
        if (other == null)
        {
            return 1;
        }

        int UpdateResult = this.m_iOrederOfDisplay.CompareTo(other.m_iOrederOfDisplay);
        if (UpdateResult != 0)
        {
            return UpdateResult;
        }

        return this.m_iID.CompareTo(other.m_iID);
    }
}

/// <summary>
/// Wraps a single mesh reference in a serializable class so that it can appear as a field in the
/// Unity Inspector.
/// </summary>
[System.Serializable]
public class CLocalStoreCustmizeObjectMesh
{
    public GameObject m_Mesh;
}

[System.Serializable]
public class CLocalStoreCustmizeObjectTexture
{
    public Material m_Matrial;
    public Texture m_texture;
    public SkinnedMeshRenderer m_SkinnedMeshRenderer;

    /// <summary>
    /// Write-only. It sets the texture on the material only when a material is present, and it does
    /// not change m_texture or touch m_SkinnedMeshRenderer.
    /// </summary>
    public Texture MainTexture {set{if(m_Matrial != null)m_Matrial.mainTexture = value;}}
    /// <summary>
    /// Only stores the two references; it does not apply the texture to the material.
    /// </summary>
    public void setMaterialAndTexture(Material a_Matrial, Texture a_texture)
    {
        m_Matrial = a_Matrial;
        m_texture = a_texture;
    }
    /// <summary>
    /// Copies the material and texture references from another instance and leaves
    /// m_SkinnedMeshRenderer unchanged. A null argument throws a NullReferenceException.
    /// </summary>
    public void setMaterialAndTexture(CLocalStoreCustmizeObjectTexture a_object)
    {
        m_Matrial = a_object.m_Matrial;
        m_texture = a_object.m_texture;
    }
}

/// <summary>
/// Holds data only: each public list can be filled in the Unity Inspector, and there is no logic in
/// this class that reads or changes them.
/// </summary>
public class CStaticStoreManager : MonoBehaviour {

/// <summary>
/// Reference to the runtime store manager kept next to these static lists.
/// </summary>
public CStoreManager m_storManager;

public List<CHardCodedStore> m_lstOfStaticHeadGear;

public List<CHardCodedStore> m_lstOfStaticBat;

public List<CHardCodedStore> m_lstOfStaticTroso;

public List<CHardCodedStore> m_lstOfStaticLeg;

public List<CHardCodedStore> m_lstOfStaticShoe;

public List<CHardCodedStore> m_lstOfStaticSkin;

public List<CHardCodedStore> m_lstOfStaticPackages;

public List<CHardCodedStore> m_lstOfStaticPowerUps;

public List<CHardCodedStore> m_lstOfStaticStadium;

/// <summary>
/// Icon textures kept separately from the per-category lists above.
/// </summary>
public List<Texture2D> m_lstOfIconimage;
}
