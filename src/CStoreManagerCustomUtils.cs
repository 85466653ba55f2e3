/*
 * Serializable data holders. CStoreItemType ties a store category to its object list and names,
 * and CAPKData pairs a version number with an asset name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class CStoreItemType
{
	public CCustmizeObject.EStoreObjectType m_StoreObjectType;
	public string m_TextureName;
	public List<CCustmizeObject> m_CustmizeObjectList;
	public string m_strCategoryName;
}

[System.Serializable]
public class CAPKData
{
	public CAPKData(int a_iVersion,string a_strAssetName)
	{
		m_iVersion = a_iVersion;
		m_strAssetName = a_strAssetName;
	}
	public int m_iVersion;
	public string m_strAssetName;
}
