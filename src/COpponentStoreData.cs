/*
 * Plain record of the equipment id an opponent has in each slot, keyed by m_OpponentID.
 */
using UnityEngine;

public class COpponentStoreData {

	public int m_OpponentID;
	public int m_iEquipPackagesID;
	public int m_iEquipBatID;
	public int m_iEquipHeadID;
	public int m_iEquipTorsoID;
	public int m_iEquipShoeID;
	public int m_iEquipSkinID;
	public int m_iEquipPantID;

}
