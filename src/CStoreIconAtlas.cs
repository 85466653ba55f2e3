using UnityEngine;

/// <summary>
/// Inspector row of the store page: the icon atlas that holds the icons of one store category.
/// </summary>
[System.Serializable]
public class CStoreIconAtlas
{
    public CCustmizeObject.EStoreObjectType m_ObjectType;

    public UIAtlas m_Atlas;
}
