/*
 * Runs the in-game store on top of the CStore in m_Store, which nearly every member reads or
 * changes. A network item list goes through AddStoreNetworkObject. It becomes the store's network
 * list, category entries are pointed at the store's lists, equip IDs are set, downloads are queued
 * for equipped items and the store is saved. CheckForOffline repeats the middle steps on data
 * already held. Equipping keeps equip flags and the equipped list in step, and other members
 * switch cameras and animations, rotate the batsman clone and release assets on quit.
 */
using UnityEngine;
using System.Collections.Generic;
using LORROTEC;

public class CStoreManager : CSuperstarGameManager
{
	public CStore m_Store;
	/// <summary>
	/// Category entries set up in the Inspector. After populateStoreManagerList, each entry's
	/// m_CustmizeObjectList is the same List object the store holds, so a change through either
	/// side is seen by both.
	/// </summary>
	public List<CStoreItemType> m_lstOfStoreItem;
	public CGameFSM fsm;
	public CCameraFSM m_CameraFsm;
	/// <summary>
	/// Replaced wholesale by AddStoreNetworkObject. CheckForEquipItemAssets and the icon methods
	/// read m_Store.m_lstOfNetworkStoreObject, not this field.
	/// </summary>
	public List<CCustmizeObject> m_lstOfNetworkStoreObject;
	List<CCustmizeObject> m_lstOfOppNetworkStoreObject;
	public AssetBundle m_asset;
	public List<CAPKData> m_lstOfAPKData;

	public CStore Store
	{
		get{return m_Store;}
		set{m_Store = value;}
	}

	/// <summary>
	/// Reads and writes the store's TotalSoftCurrency directly, so m_Store must be set first.
	/// </summary>
	public int setSoftCurrency
	{
		get{ return m_Store.TotalSoftCurrency;}
		set{ m_Store.TotalSoftCurrency = value;}
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		m_Store.OnStart ();
	}
	
	/// <summary>
	/// Calls m_Store.init first, then points each category entry at the store list for its type;
	/// for example, a Bat entry gets m_lstOfStoreBat. An entry whose type has no case keeps its old
	/// list. A null category list is only logged, after init has already run.
	/// </summary>
	public void populateStoreManagerList()
	{
		CLog.Add("populate Store Manager List ");
		m_Store.init ();
		
		if (m_lstOfStoreItem!=null)
		{
		
			for(int i = 0; i < m_lstOfStoreItem.Count; i++)
			{
				switch(m_lstOfStoreItem[i].m_StoreObjectType)
				{
					case CCustmizeObject.EStoreObjectType.Bat:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreBat;
						break;
					
					case CCustmizeObject.EStoreObjectType.Hat:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreHeadGear;
						break;
					
					case CCustmizeObject.EStoreObjectType.Leg:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreLeg;
						break;
					
					case CCustmizeObject.EStoreObjectType.Skin:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreSkin;
						break;
					
					case CCustmizeObject.EStoreObjectType.Torso:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreTroso;
						break;
					
					case CCustmizeObject.EStoreObjectType.shoe:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreShoe;
						break;
					
					case CCustmizeObject.EStoreObjectType.Powerups:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStorePowerUps;
						break;
					
					case CCustmizeObject.EStoreObjectType.Packages:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStorePackages;
						break;
					
					case CCustmizeObject.EStoreObjectType.Stadium:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreStadium;
						break;
					
					case CCustmizeObject.EStoreObjectType.Sale:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreSaleItem;
						break;
					
					case CCustmizeObject.EStoreObjectType.Bundle:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreBundleItem;
						break;
					
					case CCustmizeObject.EStoreObjectType.Featured:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreFeaturedItem;
						break;
					
					case CCustmizeObject.EStoreObjectType.Owned:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreOwnedItem;
						break;
					case CCustmizeObject.EStoreObjectType.Equip:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfStoreEquippedItem;
						break;
					case CCustmizeObject.EStoreObjectType.Gacha:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfGachaItem;
						break;
					case CCustmizeObject.EStoreObjectType.PermentModifier:
						m_lstOfStoreItem[i].m_CustmizeObjectList = m_Store.m_lstOfSpecialItem;
						break;
				}
			}
		
		}
		else
		{
			CLog.Add("List of Store Item is NULL");
		}
	}
	
	/// <summary>
	/// Sums accuracy, power and timing over objects flagged m_iEquip == 1 in any category list,
	/// returned as x, y and z. One object can sit in several lists, such as Bat and Equip, and the
	/// HashSet counts it once. For example, an equipped bat with power 5 adds 5, not 10. Every
	/// entry needs a non-null list.
	/// </summary>
	public Vector3 GetCurrentPowerUpValues()
	{
		float iCurrentAccuracy = 0;
		float iCurrentPower = 0;
		float iCurrentTiming = 0;
		HashSet<CCustmizeObject> countedItems = new HashSet<CCustmizeObject>();
		
		for(int i = 0 ; i < m_lstOfStoreItem.Count ; i++)
		{
			for(int j = 0 ; j < m_lstOfStoreItem[i].m_CustmizeObjectList.Count ; j++)
			{
				if(m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iEquip == 1 && countedItems.Add(m_lstOfStoreItem[i].m_CustmizeObjectList[j]))
				{
					iCurrentAccuracy += m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iAccuracy;
					iCurrentPower += m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iPower;
					iCurrentTiming += m_lstOfStoreItem[i].m_CustmizeObjectList[j].m_iTiming;
				}
			}
		}
		
		return new Vector3(iCurrentAccuracy,iCurrentPower,iCurrentTiming);
	}
	
	public void SetPowerUpLabels(Vector3 a_PowerUp)
	{
		
	}
	
	/// <summary>
	/// Returns the list of the first entry with a matching type. It returns null when nothing
	/// matches or the category list is null, so callers must check.
	/// </summary>
	public List<CCustmizeObject> GetItemListByType (CCustmizeObject.EStoreObjectType a_type)
	{
		if (m_lstOfStoreItem!=null)
		{
			for(int i = 0; i < m_lstOfStoreItem.Count; i++)
			{
				if (m_lstOfStoreItem[i].m_StoreObjectType == a_type)
				{
					return m_lstOfStoreItem[i].m_CustmizeObjectList;
				}
			}
		}
		else
		{
			CLog.Add("List of Store Item is NULL");
		}
		return null;
	}
	
	public void ChangeBackGround(CCustmizeObject a_Object)
	{
		
	}
	
	void ChangeRightBackGround()
	{
		
		
	}
	
	public void SetDefaultVerticalItemInStore()
	{
	}
	
	/// <summary>
	/// Clears the flag on each equipped object in the list and drops its ID from the equipped list.
	/// Null entries are skipped.
	/// </summary>
	void ResetEquipValue (List<CCustmizeObject> a_lstOfObject)
	{
		foreach (CCustmizeObject obj in a_lstOfObject)
		{
			if (obj!=null && obj.m_iEquip==1)
			{
				obj.m_iEquip = 0;
				RemoveItemintoEquippList(obj.m_iID);
			}
		}
	}
	
	/// <summary>
	/// Keeps one equipped item per category by unequipping the whole category list before flagging
	/// the new object. Powerups, and any type with no case, skip the reset, so several of those can
	/// stay equipped at once.
	/// </summary>
	public void EquippedTheItem(CCustmizeObject a_Object)
	{
		if (a_Object != null)
		{
			switch(a_Object.m_StoreObjectType)
			{
				case CCustmizeObject.EStoreObjectType.Hat:
					ResetEquipValue (m_Store.m_lstOfStoreHeadGear);
					break;
				
				case CCustmizeObject.EStoreObjectType.Torso:
					ResetEquipValue (m_Store.m_lstOfStoreTroso);
					break;
				
				case CCustmizeObject.EStoreObjectType.Bat:
					ResetEquipValue (m_Store.m_lstOfStoreBat);
					break;
				
				case CCustmizeObject.EStoreObjectType.Leg:
					ResetEquipValue (m_Store.m_lstOfStoreLeg);
					break;
				
				case CCustmizeObject.EStoreObjectType.shoe:
					ResetEquipValue (m_Store.m_lstOfStoreShoe);
					break;
				
				case CCustmizeObject.EStoreObjectType.Skin:
					ResetEquipValue (m_Store.m_lstOfStoreSkin);
					break;
				
				case CCustmizeObject.EStoreObjectType.Packages:
					ResetEquipValue (m_Store.m_lstOfStorePackages);
					break;
				
				case CCustmizeObject.EStoreObjectType.Stadium:
					ResetEquipValue (m_Store.m_lstOfStoreStadium);
					break;
				
				case CCustmizeObject.EStoreObjectType.Powerups:
					break;
			}
		}

		// Runs after the reset, so the new object is the only one flagged in its category.
		// AddItemintoEquippList ignores an ID already present, and setEquipID passes the choice on
		// to the store.
		if (a_Object!=null) 
		{
			a_Object.m_iEquip = 1;
			AddItemintoEquippList(a_Object.m_iID);
			m_Store.setEquipID(a_Object);

		} 
		else 
		{
			CLog.Warn ("Object Is NULL");	
		}
			
	}
	
	public void SetSelectedItemByID(int a_id)
	{
		
	}
	
	public void OnStoreItemSelected(CCustmizeObject.EStoreObjectType  a_Type)
	{
		createIconAssetBundle (a_Type);
	
	}


	public void IconAtlasCreatedSuccesfully(CCustmizeObject.EStoreObjectType a_Type)
	{
		CLog.Add ("Icon Atlas is Created Succesfully");
	}

	void createIconAssetBundle (CCustmizeObject.EStoreObjectType a_iID)
	{
		// Passes the category enum as its integer value.
		SetSelectedItemByID((int)a_iID);
	}

	/// <summary>
	/// Hat, Torso, Bat, Leg and shoe each switch to a close-up camera and play a matching batsman
	/// animation. Skin, Powerups, Packages and Stadium only switch to the Full camera, and any
	/// other type changes nothing.
	/// </summary>
	public void SelectedStoreItem(CCustmizeObject.EStoreObjectType a_iID)
	{
		switch(a_iID)
		{
		case CCustmizeObject.EStoreObjectType.Hat:
			m_CameraFsm.SwitchStoreCamera(CStoreCamera.eStoreCamera.Head);
			m_Store.SetBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Store_Head_1);
			break;
			
		case CCustmizeObject.EStoreObjectType.Torso:
			m_CameraFsm.SwitchStoreCamera(CStoreCamera.eStoreCamera.Vest);
			m_Store.SetBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Store_Torso_1);
			break;
			
		case CCustmizeObject.EStoreObjectType.Bat:
			m_CameraFsm.SwitchStoreCamera(CStoreCamera.eStoreCamera.Bat);
			m_Store.SetBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Store_Bat_1);
			break;
			
		case CCustmizeObject.EStoreObjectType.Leg:

			m_CameraFsm.SwitchStoreCamera(CStoreCamera.eStoreCamera.Pant);
			m_Store.SetBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Store_Leg_1);

			break;
			
		case CCustmizeObject.EStoreObjectType.shoe:
			m_CameraFsm.SwitchStoreCamera(CStoreCamera.eStoreCamera.Shoes);
			m_Store.SetBatsmanAnimation(CAnimationHandler.CharacterAnimation.BatsmanAnimation_Store_Shoe_1);
			break;
			
		case CCustmizeObject.EStoreObjectType.Skin:
		case CCustmizeObject.EStoreObjectType.Powerups:
		case CCustmizeObject.EStoreObjectType.Packages:
		case CCustmizeObject.EStoreObjectType.Stadium:
			m_CameraFsm.SwitchStoreCamera(CStoreCamera.eStoreCamera.Full);
			break;
			
			
		}
	}
	
	/// <summary>
	/// Order matters here. AssignMeshAndTexture sets the store's network list and repopulates
	/// categories before equip IDs are set and CheckForEquipItemAssets reads that list. The save to
	/// StoreData.DAT comes last.
	/// </summary>
	public void AddStoreNetworkObject(List<CCustmizeObject> a_lstOfObject)
	{
		if (m_lstOfNetworkStoreObject==null)
		{
			m_lstOfNetworkStoreObject = new List<CCustmizeObject>();
		}
		m_lstOfNetworkStoreObject = a_lstOfObject;
		AssignMeshAndTexture(m_lstOfNetworkStoreObject);
		m_Store.setEquipIDsForAllItems ();
		CheckForEquipItemAssets ();
		Serializer.Instance.SaveData<CStore> (m_Store, "StoreData.DAT");
	}

	/// <summary>
	/// Offline path that runs the same steps as AddStoreNetworkObject on the list the store already
	/// holds, without replacing it or saving.
	/// </summary>
	public void CheckForOffline ()
	{
		populateStoreManagerList ();
		m_Store.setEquipIDsForAllItems ();
		CheckForEquipItemAssets ();
	}
	
	public void AddOpponentStoreNetworkObject(List<CCustmizeObject> a_lstOfObject)
	{
		if (m_lstOfOppNetworkStoreObject==null)
		{
			m_lstOfOppNetworkStoreObject = new List<CCustmizeObject>();
		}
		
		m_lstOfOppNetworkStoreObject = a_lstOfObject;
		
		CLog.Add("Oppoent store list recieved ...@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ ");
		
	}

	public void ResetID()
	{
		CLog.Add("Resst IDs for Selected ...@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ ");
		Store.ResetID ();
	}
	
	/// <summary>
	/// Queues each equipped object in the store's network list. Bat, Hat and Packages go as asset
	/// bundles, and Leg, Skin, Torso and shoe as textures; other types are not queued. Nothing
	/// happens if the download manager or the list is null, but an empty list still sets the state
	/// and starts a run.
	/// </summary>
	public void CheckForEquipItemAssets()
	{
		CLog.Warn ("Download item For Equipped ");
		CDownloadManager mgr = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
		
		if (mgr != null && m_Store.m_lstOfNetworkStoreObject != null) 
		{
			if (m_Store.m_lstOfNetworkStoreObject.Count > 0) 
			{
				foreach (CCustmizeObject obj in m_Store.m_lstOfNetworkStoreObject) 
				{
					if(obj != null && obj.m_iEquip == 1)
					{
						switch(obj.m_StoreObjectType)
						{
							case CCustmizeObject.EStoreObjectType.Bat:
							case CCustmizeObject.EStoreObjectType.Hat:
							case CCustmizeObject.EStoreObjectType.Packages:
								mgr.AddToDownload(obj.m_iID, obj.m_strAssetBundle, CStoreDownloadObject.AssetType.AssetBundle, obj.Version,CDownloadedAssetBundleRef.EBundleType.EquipItem);
								break;

							case CCustmizeObject.EStoreObjectType.Leg:
							case CCustmizeObject.EStoreObjectType.Skin:
							case CCustmizeObject.EStoreObjectType.Torso:
							case CCustmizeObject.EStoreObjectType.shoe:
								mgr.AddToDownload (obj.m_iID, obj.m_strAssetBundle, CStoreDownloadObject.AssetType.Texture, obj.Version,CDownloadedAssetBundleRef.EBundleType.EquipItem);
								break;
						}
					}
				}
			}
			
			mgr.DownloadState = CDownloadManager.EDownloadingStates.EquipItemForMainMenu;
			mgr.StartDownloadStoreItem ();
		}
	}
	
	public void ReferenceStoreIcon()
	{
		if(Store.m_lstOfNetworkStoreObject != null)
		{
			foreach (CCustmizeObject custObj in Store.m_lstOfNetworkStoreObject) 
			{
				if(custObj != null)
				{
					if(custObj.m_DisplayTexture == null)
					{
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Drops every object's display texture reference. Null objects, null textures and a null list
	/// are only logged.
	/// </summary>
	public void UnReferenceStoreIcon()
	{
		if(Store.m_lstOfNetworkStoreObject != null)
		{
			foreach (CCustmizeObject custObj in Store.m_lstOfNetworkStoreObject) 
			{
				if(custObj != null)
				{
					if(custObj.m_DisplayTexture != null)
					{
						custObj.m_DisplayTexture = null;
					}
					else
					{
						CLog.Add("Texture is NULL");
					}
				}
				else
				{
					CLog.Add("Object is NULL");
				}
			}
		}
		else
		{
			CLog.Add("List is NULL");
		}
		
	}
	
	
	public void CheckForDownload()
	{
	}
	
	/// <summary>
	/// Replaces the store's network list and then repopulates the category lists through
	/// populateStoreManagerList.
	/// </summary>
	public void AssignMeshAndTexture(List<CCustmizeObject> a_lstOfObject)
	{
		m_Store.m_lstOfNetworkStoreObject = a_lstOfObject;
		CLog.Add("store list Changed ...@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ ");
		populateStoreManagerList();
	}
	
	public void GetValueOfAllEquippedItems()
	{
		m_Store.GetValueOfAllEquippedItems();
	}
	
	public int EquippedItemPowerValue
	{
		get
		{
			return m_Store.EquippedItemPowerValue;
		}
	}
	
	
	public int EquippedItemAccurcyValue
	{
		get
		{
			return m_Store.EquippedItemAccurcyValue;
		}
	}
	
	public int EquippedItemTimingValue
	{
		get
		{
			return m_Store.EquippedItemTimingValue;
		}
	}
	
	
	#region Batsman Movement
	/// <summary>
	/// Turns the clone about its vertical axis by -0.5 degrees per unit of horizontal drag, so a
	/// displacement x of 10 lowers the yaw by 5 degrees. Pitch and roll are kept.
	/// </summary>
	public void RotateCharacter(Vector3 a_vecDisplacement)
	{
		Vector3 rot = m_Store.BatsmanClone.transform.rotation.eulerAngles;
		rot.y += -0.5f * a_vecDisplacement.x;
		m_Store.BatsmanClone.transform.rotation = Quaternion.Euler(rot);
	}
	
	void SetDefaultRotation()
	{
		// Eases the yaw from its current value to 180 degrees over 0.75 seconds. iTween calls
		// UpdateCharacterRotation by name on each step, so renaming that method breaks the tween.
		iTween.ValueTo(gameObject, iTween.Hash("from", m_Store.BatsmanClone.transform.rotation.eulerAngles.y, "to", 180f, "time", 0.75f, "easetype", iTween.EaseType.easeOutExpo, "onupdate", "UpdateCharacterRotation"));
	}
	
	void UpdateCharacterRotation(float a_newVec)
	{
		// Only the y angle is replaced; x and z are read back and kept.
		Vector3 rot = m_Store.BatsmanClone.transform.rotation.eulerAngles;
		rot.y = a_newVec;
		m_Store.BatsmanClone.transform.rotation = Quaternion.Euler(rot);
	}
	
	/// <summary>
	/// Destroys the batsman, bat, hat and opponent clones, then unloads every downloaded bundle
	/// with Unload(true), which also destroys objects loaded from it. The download manager is
	/// expected to exist.
	/// </summary>
	void OnApplicationQuit()
	{
		if (m_Store.BatsmanClone!=null)
		{
			Destroy(m_Store.BatsmanClone);
		}
		
		if (m_Store.m_Bat!=null)
		{
			Destroy(m_Store.m_Bat);
		}
		
		if (m_Store.m_Hat!=null)
		{
			Destroy(m_Store.m_Hat);
		}
		
		if (m_Store.OppentBatsmanClone!=null) 
		{
			Destroy(m_Store.OppentBatsmanClone);
		}
		
		CDownloadManager iDownloadManager;
		iDownloadManager = LORROTEC.CGameManager.GetInstance<CDownloadManager>();
		foreach (CStoreDownloadObject temp in iDownloadManager.m_lstOfDownloadObject) 
		{
			if(temp != null && temp.m_assetBundle != null)
			{
				temp.m_assetBundle.Unload(true);
			}
		}
	}
	#endregion Batsman Movement
	
	#region Manage Item
	
	public void RemoveAllEquipItemReference()
	{
		m_Store.RemoveAllEquipItemReference();
	}
	
	/// <summary>
	/// Skips the add when an owned item already has this ID. Otherwise it looks the object up in
	/// the store and appends whatever GetObjectByID returns.
	/// </summary>
	public void AddItemintoOwnList(int a_iID)
	{
		foreach (CCustmizeObject cust in Store.m_lstOfStoreOwnedItem) 
		{
			if (cust.m_iID==a_iID)
			{
				return;
			}
		}
		
		CCustmizeObject CustObj =	m_Store.GetObjectByID(a_iID);
		m_Store.m_lstOfStoreOwnedItem.Add(CustObj);
	}
	
	public void RemoveItemintoEquippList(int a_iID)
	{
		foreach (CCustmizeObject cust in Store.m_lstOfStoreEquippedItem) 
		{
			if (cust.m_iID==a_iID)
			{
				// The loop breaks right after Remove because changing a list inside foreach would
				// make the next iteration throw. Only the first match is removed.
				m_Store.m_lstOfStoreEquippedItem.Remove(cust);
				break;
			}
		}
	}
	
	/// <summary>
	/// Uses the same ID check as AddItemintoOwnList, so this method never adds an ID twice.
	/// </summary>
	public void AddItemintoEquippList(int a_iID)
	{
		foreach (CCustmizeObject cust in Store.m_lstOfStoreEquippedItem) 
		{
			if (cust.m_iID==a_iID)
			{
				return;
			}
		}
		
		CCustmizeObject CustObj =	m_Store.GetObjectByID(a_iID);
		m_Store.m_lstOfStoreEquippedItem.Add(CustObj);
	}
	
	public void ChangeTexture(CCustmizeObject a_object)
	{
		Store.ChangeTexture(a_object);
	}
	
	public void InstantiateBat(CCustmizeObject a_object)
	{
		CLog.Add("a_object ID " + a_object.m_iID);
		Store.InstantiateBat(a_object);
	}
	
	
	public void InstantiateBatsman(CCustmizeObject a_object)
	{
		CLog.Warn ("Instantiate Batsman " + a_object.m_strAssetBundle);
		Store.InstantiateBatsman(a_object);
	}
	
	public void InstantiateHeadGear(CCustmizeObject a_object)
	{
		Store.InstantiateHeadGear(a_object);
	}
	
	#endregion Manage Item

}
