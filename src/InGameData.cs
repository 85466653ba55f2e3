/*
 * Holds ball, match and match-list records that save to and load from a binary stream: CBallData
 * for one ball, CMatchData for a match summary with tallies, and CMISData for a list of matches.
 * Each class writes bare values with no field names through a BinarySerializer, so each
 * Deserialize must read exactly the fields its Serialize writes, in the same order and with the
 * same types. CMISData puts a match count ahead of its list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]	
public class CBallData : IBinarySerializable
{
	/// <summary>
	/// Stored as its int value, None = 0 up to Leg = 5, so inserting or reordering members changes
	/// what saved files decode to.
	/// </summary>
	public enum EShotRegions : int {
		None,
		Off,
		StraightOff,
		Straight,
		StraightLeg,
		Leg
	}
	
	/// <summary>
	/// Of this class's data, only the seven values written in Serialize are saved; the rest, such
	/// as ballid, score and hitbox, are lost on a round trip.
	/// </summary>
	int ballid;
	string difficulty;	
	string type;
	public EShotRegions regionofshot;
	public string shotyype;
	public float slingpower;	
	public string wickettype;	
	public string scoretype;	
	public int distanceinfeet;	
	bool goldentarget;	
	public bool combo;	
	int trappatternid;	
	
	public bool powerups;
	public bool overtheboundary;
	public int score;
	public float sling;
	public int hitbox;
	public int m_DistanceTravel;
	public CHitRegion.HitRegionKind m_Timing;
	
	/// <summary>
	/// Each property reads and writes its field directly with no checks, so a public field and its
	/// property are two routes to the same value.
	/// </summary>
	public int BallId{get{return ballid;}set{ballid = value;}}
	public string Difficulty{get{return difficulty;}set{difficulty = value;}}
	public string Type{get{return type;}set{type = value;}}
	public EShotRegions RegionOfShot{get{return regionofshot;}set{regionofshot = value;}}
	public string ShotType{get{return shotyype;}set{shotyype = value;}}
	public float SlingPower{get{return slingpower;}set{slingpower = value;}}
	public string WicketType{get{return wickettype;}set{wickettype = value;}}
	public string ScoreType{get{return scoretype;}set{scoretype = value;}}
	public int DistanceInFeet{get{return distanceinfeet;}set{distanceinfeet = value;}}
	public bool GoldenTarget{get{return goldentarget;}set{goldentarget = value;}}
	public bool Combo{get{return combo;}set{combo = value;}}
	public int TrapPatternId{get{return trappatternid;}set{trappatternid = value;}}
	
	public bool PowerUps{get{return powerups;}set{powerups = value;}}
	public bool OverTheBoundary{get{return overtheboundary;}set{overtheboundary = value;}}
	public int Score{get{return score;}set{score = value;}}
	public float Sling{get{return sling;}set{sling = value;}}
	public int Hitbox{get{return hitbox;}set{hitbox = value;}}
	public int DistanceTravel{get{return m_DistanceTravel;}set{m_DistanceTravel = value;}}
	public CHitRegion.HitRegionKind Timing{get{return m_Timing;}set{m_Timing = value;}}
	
	/// <summary>
	/// Does nothing; a CBallData needs no setup beyond its field defaults.
	/// </summary>
	public void init() {}

	/// <summary>
	/// Enums go out as ints and bools through SerializeBoolPrimitive; Deserialize must keep this
	/// exact sequence of seven values.
	/// </summary>
	public void Serialize(BinarySerializer a_serializer)
	{
		a_serializer.SerializePrimitive((int)RegionOfShot);
		a_serializer.SerializePrimitive(SlingPower);
		a_serializer.SerializeBoolPrimitive(PowerUps);
		a_serializer.SerializePrimitive((int)Timing);
		a_serializer.SerializePrimitive(DistanceTravel);
		a_serializer.SerializeBoolPrimitive(OverTheBoundary);
		a_serializer.SerializeBoolPrimitive(Combo);
	}
	public void Deserialize(BinarySerializer a_deserializer)
	{
		// The cast has no range check, so an int with no matching member is kept as an unnamed
		// enum value.
		RegionOfShot = (EShotRegions)a_deserializer.DeserializePrimitive<int>();
		SlingPower = a_deserializer.DeserializePrimitive<float>();
		PowerUps = a_deserializer.DeserializeBoolPrimitive();
		Timing = (CHitRegion.HitRegionKind)a_deserializer.DeserializePrimitive<int>();
		DistanceTravel = a_deserializer.DeserializePrimitive<int>();
		OverTheBoundary = a_deserializer.DeserializeBoolPrimitive();
		Combo = a_deserializer.DeserializeBoolPrimitive();
	}
}

/// <summary>
/// Its stream form is the match count, followed by the list only when that count is above zero.
/// </summary>
[System.Serializable]	
public class CMISData : IBinarySerializable
{
	public List<CMatchData> m_ListOfMatches;
	/// <summary>
	/// Scratch value only: Serialize recomputes it from the list and Deserialize overwrites it from
	/// the stream.
	/// </summary>
	int m_iTotalMatches=0;
	
	/// <summary>
	/// Creates the list on first use, so no setup is needed before the first match; adding the same
	/// match twice stores it twice.
	/// </summary>
	public void AddData(CMatchData a_matchData)
	{
		if(m_ListOfMatches == null)
		{
			m_ListOfMatches = new List<CMatchData>();
		}
		m_ListOfMatches.Add(a_matchData);
	}
	
	/// <summary>
	/// A null list and an empty list both save as a single 0 with nothing after it; three matches
	/// save as 3 followed by the list.
	/// </summary>
	public void Serialize(BinarySerializer a_serializer)
	{
		if (m_ListOfMatches != null)
		{
			m_iTotalMatches = m_ListOfMatches.Count;
		}
		else
		{
			m_iTotalMatches = 0;	
		}
		
		a_serializer.SerializePrimitive(m_iTotalMatches);
		if(m_iTotalMatches > 0)
		{
			a_serializer.SerializeObjectList(m_ListOfMatches);
		}
	}
	/// <summary>
	/// When the stored count is 0 nothing more is read and the current list is left as it was, null
	/// or not; otherwise it is replaced by the list read from the stream.
	/// </summary>
	public void Deserialize(BinarySerializer a_deserializer)
	{
		m_iTotalMatches = a_deserializer.DeserializePrimitive<int>();
		if(m_iTotalMatches > 0)
		{
			if(m_ListOfMatches == null)
				m_ListOfMatches = new List<CMatchData>();
			m_ListOfMatches = a_deserializer.DeserializeObjectList<CMatchData>();
		}
	}
}

/// <summary>
/// One match's summary: header values, outfit ids, rewards and tallies. The per-ball list itself is
/// never written.
/// </summary>
[System.Serializable]	
public class CMatchData : IBinarySerializable
{
	/// <summary>
	/// Like the other enums here, members are stored by int position, so their order is part of the
	/// save format.
	/// </summary>
	public enum EMatchType : int {
		None,
		singleplayer,
		sendchallenge,
		acceptchallege
	}
	public enum EGameModeType : int
	{
		Arcade,
		Infinite
	}
	/// <summary>
	/// LeftAbruptly is saved as 0 and Completed as 1.
	/// </summary>
	public enum EMatchState : int {
		LeftAbruptly,
		Completed
	}
	
		
	public EMatchType typeofmatch; //sendchallenge, acceptchallege, singleplayer
	public EGameModeType gamemode; // Arcade, infinite
	public int lifeused;
	public float timespent;	
	public EMatchState matchstate; // Completed, lefteabruptly
	/// <summary>
	/// cash, level and owneditems live only in memory: Serialize never writes them and Deserialize
	/// leaves them unchanged.
	/// </summary>
	public int cash;
	public int coins;
	public int xp;
	public int level;
	public int m_PackageCharacterID;
	public int headgear;
	public int torso;
	public int pant;
	public int shoes;
	public int bat;
	public int skin;
	public int owneditems;	
	public int m_Score;
	
	public EMatchType TypeOfMatch{get{return typeofmatch;}set{typeofmatch = value;}}
	public EGameModeType GameMode{get{return gamemode;}set{gamemode = value;}}
	public int LifeUsed{get{return lifeused;}set{lifeused = value;}}
	public float TimeSpent{get{return timespent;}set{timespent = value;}}
	public EMatchState MatchState{get{return matchstate;}set{matchstate = value;}}
	public int Cash{get{return cash;}set{cash = value;}}
	public int Coins{get{return coins;}set{coins = value;}}
	public int Xp{get{return xp;}set{xp = value;}}
	public int Level{get{return level;}set{level = value;}}	
	public int PackageCharacterID{get{return m_PackageCharacterID;}set{m_PackageCharacterID = value;}}	
	public int HeadGear{get{return headgear;}set{headgear=value;}}
	public int Torso{get{return torso;}set{torso=value;}}
	public int Pant{get{return pant;}set{pant=value;}}
	public int Shoes{get{return shoes;}set{shoes=value;}}
	public int Bat{get{return bat;}set{bat=value;}}
	public int Skin{get{return skin;}set{skin=value;}}
	public int OwnedItems{get{return owneditems;}set{owneditems=value;}}
	public int Score{get{return m_Score;}set{m_Score=value;}}
		
	/// <summary>
	/// Null until init creates it; since it is never written, a loaded match keeps whatever list
	/// the object already had.
	/// </summary>
	public List<CBallData> m_listOfPerBallData;
		public int BallFaced;
		/// <summary>
		/// Tallies named after the EShotRegions members; ResetMatchData zeroes them together.
		/// </summary>
		public int RegionNone,RegionOff,RegionStraightOff,RegionStraight,RegionStraightLeg,RegionLeg;
		public float SlingPower;
		public int TotalPowerUpsUse;
		/// <summary>
		/// Cleared by ResetMatchData but neither saved nor loaded, unlike the timing counters below
		/// it.
		/// </summary>
		public int Timing;
		public int DistanceTravel;
		public int TotalOverTheBoundary;
		public int TotalCombo;
		public int Perfect,EarlyGood,LateGood,EarlyMiss,LateMiss,Early,Late;
		
	/// <summary>
	/// Zeroes the tallies only; header values, outfit ids, rewards, BallFaced and the per-ball list
	/// keep their values.
	/// </summary>
	public void ResetMatchData()
	{
		RegionNone =0;RegionOff = 0; RegionStraightOff =0;RegionStraight =0;RegionStraightLeg =0;RegionLeg =0;
		SlingPower =0;
		TotalPowerUpsUse =0;
		Timing =0;
		DistanceTravel=0;
		TotalOverTheBoundary =0;
		TotalCombo=0;
		Perfect=0; EarlyGood=0;LateGood =0;EarlyMiss=0;LateMiss =0;Early =0;Late =0;
	}
	
	/// <summary>
	/// Replaces any existing per-ball list with an empty one, so a Serialize straight after init
	/// writes BallFaced as 0.
	/// </summary>
	public void init()
	{
		m_listOfPerBallData = null;
		m_listOfPerBallData = new List<CBallData>();
	}
	
	/// <summary>
	/// Writes 34 values, all ints except TimeSpent and SlingPower, which are floats.
	/// </summary>
	public void Serialize(BinarySerializer a_serializer)
	{
		a_serializer.SerializePrimitive((int)TypeOfMatch);
		a_serializer.SerializePrimitive((int)GameMode);
		a_serializer.SerializePrimitive((int)MatchState);
		a_serializer.SerializePrimitive(HeadGear);
		a_serializer.SerializePrimitive(Torso);
		a_serializer.SerializePrimitive(Pant);
		a_serializer.SerializePrimitive(Shoes);
		a_serializer.SerializePrimitive(Bat);
		a_serializer.SerializePrimitive(Skin);
		a_serializer.SerializePrimitive(PackageCharacterID);
		a_serializer.SerializePrimitive(Coins);
		a_serializer.SerializePrimitive(Xp);
		a_serializer.SerializePrimitive(Score);
		a_serializer.SerializePrimitive(LifeUsed);
		a_serializer.SerializePrimitive(TimeSpent);
		
		// BallFaced is taken from the per-ball list at save time, overwriting any value set by
		// hand; a record read back from a file has no list and keeps its count.
		if (m_listOfPerBallData != null)
		{
			BallFaced = m_listOfPerBallData.Count;
		}
		a_serializer.SerializePrimitive(BallFaced);
		
		a_serializer.SerializePrimitive(RegionNone);
		a_serializer.SerializePrimitive(RegionOff);
		a_serializer.SerializePrimitive(RegionStraightOff);
		a_serializer.SerializePrimitive(RegionStraight);
		a_serializer.SerializePrimitive(RegionStraightLeg);
		a_serializer.SerializePrimitive(RegionLeg);
		
		a_serializer.SerializePrimitive(SlingPower);
		
		a_serializer.SerializePrimitive(TotalPowerUpsUse);
		a_serializer.SerializePrimitive(DistanceTravel);
		a_serializer.SerializePrimitive(TotalOverTheBoundary);		
		a_serializer.SerializePrimitive(TotalCombo);
		
		a_serializer.SerializePrimitive(Perfect);		
		a_serializer.SerializePrimitive(EarlyGood);
		a_serializer.SerializePrimitive(LateGood);
		a_serializer.SerializePrimitive(EarlyMiss);
		a_serializer.SerializePrimitive(LateMiss);
		a_serializer.SerializePrimitive(Early);
		a_serializer.SerializePrimitive(Late);
	}
	/// <summary>
	/// Reads back in the write order above; a value added to only one of the two methods misaligns
	/// every field after it.
	/// </summary>
	public void Deserialize(BinarySerializer a_deserializer)
	{
		TypeOfMatch = (EMatchType)a_deserializer.DeserializePrimitive<int>();
		GameMode = (EGameModeType)a_deserializer.DeserializePrimitive<int>();
		MatchState = (EMatchState)a_deserializer.DeserializePrimitive<int>();
		HeadGear = a_deserializer.DeserializePrimitive<int>();
		Torso = a_deserializer.DeserializePrimitive<int>();
		Pant = a_deserializer.DeserializePrimitive<int>();
		Shoes = a_deserializer.DeserializePrimitive<int>();
		Bat = a_deserializer.DeserializePrimitive<int>();
		Skin = a_deserializer.DeserializePrimitive<int>();
		PackageCharacterID = a_deserializer.DeserializePrimitive<int>();
		Coins = a_deserializer.DeserializePrimitive<int>();
		Xp = a_deserializer.DeserializePrimitive<int>();
		Score = a_deserializer.DeserializePrimitive<int>();
		LifeUsed = a_deserializer.DeserializePrimitive<int>();
		TimeSpent = a_deserializer.DeserializePrimitive<float>();
		// Taken straight from the stream here, since the per-ball list is not restored.
		BallFaced = a_deserializer.DeserializePrimitive<int>();
		RegionNone = a_deserializer.DeserializePrimitive<int>();
		RegionOff = a_deserializer.DeserializePrimitive<int>();
		RegionStraightOff = a_deserializer.DeserializePrimitive<int>();
		RegionStraight = a_deserializer.DeserializePrimitive<int>();
		RegionStraightLeg = a_deserializer.DeserializePrimitive<int>();
		RegionLeg = a_deserializer.DeserializePrimitive<int>();	
		SlingPower= a_deserializer.DeserializePrimitive<float>();
		TotalPowerUpsUse = a_deserializer.DeserializePrimitive<int>();
		DistanceTravel = a_deserializer.DeserializePrimitive<int>();
		TotalOverTheBoundary = a_deserializer.DeserializePrimitive<int>();
		TotalCombo= a_deserializer.DeserializePrimitive<int>();
		Perfect = a_deserializer.DeserializePrimitive<int>();
		EarlyGood= a_deserializer.DeserializePrimitive<int>();
		LateGood= a_deserializer.DeserializePrimitive<int>();
		EarlyMiss= a_deserializer.DeserializePrimitive<int>();
		LateMiss= a_deserializer.DeserializePrimitive<int>();
		Early= a_deserializer.DeserializePrimitive<int>();
		Late= a_deserializer.DeserializePrimitive<int>();
	}
}
