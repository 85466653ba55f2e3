/*
 * Plain holder for an opponent's names, ids and XP.
 */
using UnityEngine;

public class COpponentData {
    public string strName;
    public string strFBName;
    public int iID;
    public int iXP;
    public string strFBId;
}
