/**
 * @description : holder class of opponent friends.
 */
public class CRivalFriendsData : IBinarySerializable
{

		#region Information

		/// <summary>
		/// This is the record id; the fields below are written and read in declaration order.
		/// </summary>
		public int iId;
		public string	strFBId;
		public string	strName;
		/// <summary>
		/// Experience points; the friend list displays one more than the level computed from this
		/// value.
		/// </summary>
		public int	iXp;
		public int	iTotalChallenges;
		public int	iWins;
		public int	iOpponentWins;

		#endregion
	
		#region Methods
		/// <summary>
		/// Copies every field from data; a null data throws a NullReferenceException.
		/// </summary>
		public void setValues (CRivalFriendsData data)
		{
		iId = data.iId;
		strFBId = data.strFBId;
		strName  = data.strName;
		iXp  = data.iXp;
		iTotalChallenges  = data.iTotalChallenges;
		iWins  = data.iWins;
		iOpponentWins  = data.iOpponentWins;
		}

		/// <summary>
		/// Deserialize reads the same seven values in the same order. Changing the order in one
		/// method without the other misaligns every later field.
		/// </summary>
		public void Serialize (BinarySerializer a_serializer)
		{
		a_serializer.SerializePrimitive (iId);	
		a_serializer.SerializePrimitive (strFBId);	
		a_serializer.SerializePrimitive (strName);	
		a_serializer.SerializePrimitive (iXp);	
		a_serializer.SerializePrimitive (iTotalChallenges);	
		a_serializer.SerializePrimitive (iWins);	
		a_serializer.SerializePrimitive (iOpponentWins);	
		}

		public void Deserialize (BinarySerializer a_deserializer)
		{
		iId= a_deserializer.DeserializePrimitive< System.Int32 > ();
		strFBId = a_deserializer.DeserializePrimitive< System.String > ();
		strName = a_deserializer.DeserializePrimitive< System.String > ();
		iXp = a_deserializer.DeserializePrimitive< System.Int32 > ();
		iTotalChallenges = a_deserializer.DeserializePrimitive< System.Int32 > ();
		iWins = a_deserializer.DeserializePrimitive< System.Int32 > ();
		iOpponentWins = a_deserializer.DeserializePrimitive< System.Int32 > ();
		}
		#endregion

}
