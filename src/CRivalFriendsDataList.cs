/*
 * Holds a list of rival friend records for binary serialization. It writes a count first, followed
 * by the records only when the count is above zero.
 */
using System;
using System.Collections.Generic;

/**
 * @description : holder class of opponent friendsList.
 */
public class CRivalFriendsDataList : IBinarySerializable
{

		#region Information
		public int RivalsDataCount;
		
		private List<CRivalFriendsData> m_lstRivalsData;

		/// <summary>
		/// The list is created empty on first read, so callers never see null unless null is
		/// assigned.
		/// </summary>
		public List<CRivalFriendsData> RivalsDataList {
				get {
						if (m_lstRivalsData == null) {
								m_lstRivalsData = new List<CRivalFriendsData> ();
						}
			
						return m_lstRivalsData;
				}
				
				set {
						m_lstRivalsData = value;
				}
		}
		#endregion
	
		#region Methods

		public void Serialize (BinarySerializer a_serializer)
		{
		RivalsDataCount = RivalsDataList.Count;
		a_serializer.SerializePrimitive< int > (RivalsDataCount) ;
		if (RivalsDataCount > 0) {
				a_serializer.SerializeObjectList< CRivalFriendsData > (RivalsDataList);
		}
		}

		public void Deserialize (BinarySerializer a_deserializer)
		{
		RivalsDataCount = a_deserializer.DeserializePrimitive< System.Int32 > ();	
		// With a count of 0, nothing more is read and the existing list is kept. After a fresh
		// construction, that list reads as empty.
		if (RivalsDataCount > 0) {
				RivalsDataList = a_deserializer.DeserializeObjectList< CRivalFriendsData > ();
		}
		}
		#endregion
}
