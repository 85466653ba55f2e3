using UnityEngine;

/// <summary>
/// A bundle the download manager has loaded, kept in its dictionary under path + version.
/// </summary>
public class CDownloadedAssetBundleRef
{
    /// <summary>
    /// Why the bundle was fetched: for the equipped look or for a store preview.
    /// </summary>
    public enum EBundleType
    {
        EquipItem,
        StoreItem
    }

    public AssetBundle m_AssetBundle;

    public int m_iVersion;

    public EBundleType m_BundleType;

    public CDownloadedAssetBundleRef(AssetBundle a_assetBundle, int a_iVersion, EBundleType a_bundleType)
    {
        m_AssetBundle = a_assetBundle;
        m_iVersion = a_iVersion;
        m_BundleType = a_bundleType;
    }
}
