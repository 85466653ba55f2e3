/*
 * List of poke records saved as binary data. The count is written first and the list only when the
 * count is positive, and reading mirrors that order. A zero count never sets PokeDataList, which
 * stays null on a new instance, so IsAlreadyPoke checks it for null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CPokeDataList : IBinarySerializable
{	
	private int m_iPokeDataCount;
	private List<CPokeData> m_listOfPokeData;
	
	public CPokeDataList()
	{
	}
	
	public int PokeDataCount
	{
		set
		{
			m_iPokeDataCount = value;
		}
		
		get
		{
			return m_iPokeDataCount;
		}
	}
	
	public List<CPokeData> PokeDataList
	{
		set
		{
			m_listOfPokeData = value;
		}
		
		get
		{
			return m_listOfPokeData;
		}
	}
	
	public void Serialize(BinarySerializer a_serializer)
	{
		a_serializer.SerializePrimitive(PokeDataCount);
		
		if (PokeDataCount > 0)
		{
			a_serializer.SerializeObjectList(PokeDataList);
		}
	}
	
	public void Deserialize(BinarySerializer a_deserializer)
	{
		PokeDataCount = a_deserializer.DeserializePrimitive<int>();
		
		if (PokeDataCount > 0)
		{
			PokeDataList = a_deserializer.DeserializeObjectList<CPokeData>();
		}
	}
}
