using UnityEngine;

/// <summary>
/// One entry of the download queue: the store item, the bundle it comes in and, once the download
/// has finished, the loaded bundle.
/// </summary>
public class CStoreDownloadObject
{
    /// <summary>
    /// What the bundle holds. Both kinds are fetched and kept the same way, under the same path, so
    /// a slot queued once as a texture and once as a bundle is still found by getAssetBundle.
    /// </summary>
    public enum AssetType
    {
        AssetBundle,
        Texture
    }

    /// <summary>
    /// Where a download stands.
    /// </summary>
    public enum eDownloadStatus
    {
        None,
        Downloading,
        Downloaded,
        Failed
    }

    /// <summary>
    /// Id of the store item the bundle belongs to.
    /// </summary>
    public int m_iID;

    /// <summary>
    /// Bundle name as the catalogue gives it (its mesh_asset).
    /// </summary>
    public string m_strBundleName;

    public AssetType m_AssetType;

    public int m_iVersion;

    public CDownloadedAssetBundleRef.EBundleType m_BundleType;

    /// <summary>
    /// The loaded bundle; null until the download has finished, and null after a failed one.
    /// </summary>
    public AssetBundle m_assetBundle;

    public eDownloadStatus m_Status;

    public CStoreDownloadObject(int a_iID, string a_strBundleName, AssetType a_type, int a_iVersion, CDownloadedAssetBundleRef.EBundleType a_bundleType)
    {
        m_iID = a_iID;
        m_strBundleName = a_strBundleName;
        m_AssetType = a_type;
        m_iVersion = a_iVersion;
        m_BundleType = a_bundleType;
        m_Status = eDownloadStatus.None;
    }
}
