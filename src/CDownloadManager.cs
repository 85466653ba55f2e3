using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LORROTEC;

/// <summary>
/// Fetches the asset bundles of store items (meshes and textures of the gear, the characters) and
/// keeps the loaded ones in a dictionary keyed by path + version. Callers queue items with
/// AddToDownload, set DownloadState and call StartDownloadStoreItem; when the queue is done the
/// current state's DownloadComplete(DownloadState) is called, also when nothing could be fetched.
/// A bundle comes from the APK when CStoreManager.m_lstOfAPKData lists it, otherwise from
/// m_strBundleURL when DownloadFromServer is set; with neither it stays missing and the callers
/// fall back to their defaults.
/// </summary>
public class CDownloadManager : CSuperstarGameManager
{
    /// <summary>
    /// Which screen waits for the current queue; handed back to DownloadComplete.
    /// </summary>
    public enum EDownloadingStates
    {
        InStoreItem,
        EquipItemForMainMenu,
        EquipItemForStoreAndAllIcons,
        Target,
        ObjectiveItem,
        SendChallenge,
        WinLooseItem
    }

    /// <summary>
    /// Names of the default bundles that ship in the APK.
    /// </summary>
    public string DefaultMale = "defaultmale";
    public string DefaultOppentMale = "defaultoppentmale";
    public string DefaultBat = "defaultbat";
    public string DefaultHeadGear = "defaultheadgear";
    public string DefaultShoe = "defaultshoe";

    /// <summary>
    /// Folder URL on the asset server that the store bundles are fetched from; empty when no server
    /// is set, and then only APK bundles load.
    /// </summary>
    public string m_strBundleURL = string.Empty;

    /// <summary>
    /// Loading page that shows the progress, set and cleared by the loading states.
    /// </summary>
    public CLoadingPage m_LoadingPage;

    /// <summary>
    /// Items still to fetch; a non-empty list means a download is running.
    /// </summary>
    public List<CStoreDownloadObject> m_lstOfDownloadObject = new List<CStoreDownloadObject>();

    /// <summary>
    /// Loaded bundles by path + version, e.g. "bat01" version 0 under "bat010".
    /// </summary>
    public Dictionary<string, CDownloadedAssetBundleRef> dictAssetBundleRefs = new Dictionary<string, CDownloadedAssetBundleRef>();

    /// <summary>
    /// Bundles (name + version) that could not be loaded; they are not queued again until
    /// UnloadAllItems, so a report that asks for them again ends the download.
    /// </summary>
    private List<string> m_lstOfFailedBundle = new List<string>();

    private EDownloadingStates m_eDownloadState;
    private bool m_bDownloadFromServer;
    private bool m_bIsDownloading;

    public EDownloadingStates DownloadState
    {
        get { return m_eDownloadState; }
        set { m_eDownloadState = value; }
    }

    /// <summary>
    /// Set while a loading screen is up: bundles that are not in the APK may then be fetched from
    /// the server.
    /// </summary>
    public bool DownloadFromServer
    {
        get { return m_bDownloadFromServer; }
        set { m_bDownloadFromServer = value; }
    }

    /// <summary>
    /// Path of a bundle: its URL on the asset server (the bare name when no server is set). The
    /// version is not part of the path; it is added to the dictionary key.
    /// </summary>
    public string GetPathForURL(string a_strName)
    {
        return m_strBundleURL + a_strName;
    }

    /// <summary>
    /// Same path as GetPathForURL, so meshes and textures of one item are found under one key.
    /// </summary>
    public string GetPathForAssetBundle(string a_strName, int a_iVersion)
    {
        return GetPathForURL(a_strName);
    }

    /// <summary>
    /// The loaded bundle at a_strPath and a_iVersion, or null when it is not loaded.
    /// </summary>
    public AssetBundle getAssetBundle(string a_strPath, int a_iVersion)
    {
        CDownloadedAssetBundleRef l_ref;
        if (dictAssetBundleRefs.TryGetValue(a_strPath + a_iVersion, out l_ref))
        {
            return l_ref.m_AssetBundle;
        }
        return null;
    }

    /// <summary>
    /// Queues an item's bundle. An item without a bundle name, or whose bundle is already loaded or
    /// queued, or could not be loaded, is not queued again; for a loaded one the current state hears
    /// AlreadyDownloadComplete.
    /// </summary>
    public void AddToDownload(int a_iID, string a_strBundleName, CStoreDownloadObject.AssetType a_type, int a_iVersion, CDownloadedAssetBundleRef.EBundleType a_bundleType)
    {
        if (string.IsNullOrEmpty(a_strBundleName))
        {
            CLog.Add("Item " + a_iID + " has no bundle to download");
            return;
        }

        if (m_lstOfFailedBundle.Contains(a_strBundleName + a_iVersion))
        {
            return;
        }

        if (getAssetBundle(GetPathForAssetBundle(a_strBundleName, a_iVersion), a_iVersion) != null)
        {
            CMatchState l_state = CurrentMatchState();
            if (l_state != null)
            {
                l_state.AlreadyDownloadComplete(a_iID);
            }
            return;
        }

        foreach (CStoreDownloadObject l_queued in m_lstOfDownloadObject)
        {
            if (l_queued.m_strBundleName == a_strBundleName && l_queued.m_iVersion == a_iVersion)
            {
                return;
            }
        }

        m_lstOfDownloadObject.Add(new CStoreDownloadObject(a_iID, a_strBundleName, a_type, a_iVersion, a_bundleType));
    }

    /// <summary>
    /// Works through the queue. When it is already running, the new items are taken by the running
    /// pass, which reports for the DownloadState set last; items queued while it reports are fetched
    /// by a next pass once the report is done.
    /// </summary>
    public void StartDownloadStoreItem()
    {
        if (m_bIsDownloading)
        {
            return;
        }
        m_bIsDownloading = true;
        StartCoroutine(DownloadQueue());
    }

    private IEnumerator DownloadQueue()
    {
        // The state a caller has just asked for is entered on the next frame; it is the one told.
        yield return null;
        while (m_lstOfDownloadObject.Count > 0)
        {
            CStoreDownloadObject l_object = m_lstOfDownloadObject[0];
            l_object.m_Status = CStoreDownloadObject.eDownloadStatus.Downloading;

            string l_strSource = GetSource(l_object.m_strBundleName);
            if (l_strSource != null)
            {
                while (!Caching.ready)
                {
                    yield return null;
                }

                WWW l_www = WWW.LoadFromCacheOrDownload(l_strSource, l_object.m_iVersion);
                yield return l_www;

                if (l_www.error == null)
                {
                    l_object.m_assetBundle = l_www.assetBundle;
                }
                else
                {
                    CLog.Warn("Download of " + l_strSource + " failed: " + l_www.error);
                }
                l_www.Dispose();
            }
            else
            {
                CLog.Warn("No source for bundle " + l_object.m_strBundleName);
            }

            if (l_object.m_assetBundle != null)
            {
                l_object.m_Status = CStoreDownloadObject.eDownloadStatus.Downloaded;
                dictAssetBundleRefs[GetPathForAssetBundle(l_object.m_strBundleName, l_object.m_iVersion) + l_object.m_iVersion] =
                    new CDownloadedAssetBundleRef(l_object.m_assetBundle, l_object.m_iVersion, l_object.m_BundleType);
            }
            else
            {
                l_object.m_Status = CStoreDownloadObject.eDownloadStatus.Failed;
                m_lstOfFailedBundle.Add(l_object.m_strBundleName + l_object.m_iVersion);
            }
            m_lstOfDownloadObject.Remove(l_object);
        }

        CLog.Add("Download complete for " + DownloadState);
        CMatchState l_state = CurrentMatchState();
        if (l_state != null)
        {
            l_state.DownloadComplete(DownloadState);
        }

        // What the report queued is fetched now; a failed bundle it asked for again was not queued.
        m_bIsDownloading = false;
        if (m_lstOfDownloadObject.Count > 0)
        {
            StartDownloadStoreItem();
        }
    }

    /// <summary>
    /// Where a bundle is read from: its file in the APK for the listed default bundles, the asset
    /// server while DownloadFromServer is set, else nowhere (null).
    /// </summary>
    private string GetSource(string a_strBundleName)
    {
        CStoreManager l_storeManager = CGameManager.GetInstance<CStoreManager>();
        if (l_storeManager != null && l_storeManager.m_lstOfAPKData != null)
        {
            foreach (CAPKData l_apkData in l_storeManager.m_lstOfAPKData)
            {
                if (l_apkData != null && l_apkData.m_strAssetName == a_strBundleName)
                {
                    return CDetermineFilePath.GetFilePath(a_strBundleName);
                }
            }
        }

        if (DownloadFromServer && !string.IsNullOrEmpty(m_strBundleURL))
        {
            return GetPathForURL(a_strBundleName);
        }
        return null;
    }

    private CMatchState CurrentMatchState()
    {
        if (CGameFSM.GameFSM == null)
        {
            return null;
        }
        return CGameFSM.GameFSM.m_currentState as CMatchState;
    }

    /// <summary>
    /// Unloads the bundle at a_strPath and a_iVersion (a_bUnloadAllObjects also drops the assets
    /// made from it). a_bRemoveReference also forgets it, as RemoveObjectFromDictionary does.
    /// </summary>
    public void Unload(string a_strPath, int a_iVersion, bool a_bUnloadAllObjects, bool a_bRemoveReference = false)
    {
        string l_strKey = a_strPath + a_iVersion;
        CDownloadedAssetBundleRef l_ref;
        if (dictAssetBundleRefs.TryGetValue(l_strKey, out l_ref))
        {
            if (l_ref.m_AssetBundle != null)
            {
                l_ref.m_AssetBundle.Unload(a_bUnloadAllObjects);
            }
            if (a_bRemoveReference)
            {
                dictAssetBundleRefs.Remove(l_strKey);
            }
        }
    }

    /// <summary>
    /// Forgets the bundle under a_strKey (path + version).
    /// </summary>
    public void RemoveObjectFromDictionary(string a_strKey)
    {
        dictAssetBundleRefs.Remove(a_strKey);
    }

    /// <summary>
    /// Unloads and forgets every loaded bundle; bundles that could not be loaded may be fetched again.
    /// </summary>
    public void UnloadAllItems()
    {
        m_lstOfFailedBundle.Clear();
        foreach (CDownloadedAssetBundleRef l_ref in dictAssetBundleRefs.Values)
        {
            if (l_ref.m_AssetBundle != null)
            {
                l_ref.m_AssetBundle.Unload(true);
            }
        }
        dictAssetBundleRefs.Clear();
    }
}
