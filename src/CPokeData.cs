using UnityEngine;

/// <summary>
/// One saved poke flag for one match. The field order in Serialize and Deserialize must match.
/// </summary>
public class CPokeData : IBinarySerializable
{
	/// <summary>
	/// The poke state: 0 for not yet poked, 1 for already poked.
	/// </summary>
	private int m_isPoke;		//The poke state, 0 for not yet poke, 1 for already poke
	private int m_matchID;		//The match id associate with the poke
	
	public CPokeData()
	{
	}
	
	public int IsPoke
	{
		set
		{
			m_isPoke = value;
		}
		
		get
		{
			return m_isPoke;
		}
	}
	
	public int MatchID
	{
		set
		{
			m_matchID = value;
		}
		
		get
		{
			return m_matchID;
		}
	}
	
	public void Serialize(BinarySerializer a_serializer)
	{
		a_serializer.SerializePrimitive(IsPoke);
		a_serializer.SerializePrimitive(MatchID);
	}
	
	public void Deserialize(BinarySerializer a_deserializer)
	{
		IsPoke = a_deserializer.DeserializePrimitive<int>();	
		MatchID = a_deserializer.DeserializePrimitive<int>();
	}
}
