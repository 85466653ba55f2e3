/*
 * Serializable record of one result-grid entry: image name, current level, name and high score.
 */
using UnityEngine;

[System.Serializable]
public class CResultScreenGridEachItemData {
    public string m_ImageName;
    public int m_iCurrentLvl;
    public string m_Name;
    public int m_iHiScore;
}
