/*
 * Plain data holder for one leaderboard entry: identifiers, name, score, rank and location.
 */
#region Using Directives
using UnityEngine;
using LORROTEC;
#endregion

public class CLeaderBoardData
{
	public 	int  	iUID;
	public 	string  iFB_UID;
	public 	string  iNAME;
	public 	int  	iScore;
	public  int  	iRANK;
	public  int  	iFRIEND;
	public 	string 	iLOCAtION;
}
