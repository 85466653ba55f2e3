/*
 * Login record that pairs a user id with an identifier string. Serialize writes the int and then
 * the string, and Deserialize reads them back in that same order, so the two methods must stay in
 * step.
 */
using UnityEngine;

public class CUserLoginData : IBinarySerializable {
    private int m_iUserID;

    public int UserID {
        get {
            return m_iUserID;
        }
        set {
            m_iUserID = value;
        }
    }

    private string m_strUnityIdentifier;

    public string UnityIdentifier {
        get {
            return m_strUnityIdentifier;
        }
        set {
            m_strUnityIdentifier = value;
        }
    }

    #region IBinarySerializable implementation

    public void Serialize(BinarySerializer a_serializer) {
       
        a_serializer.SerializePrimitive<int>(UserID);
        a_serializer.SerializePrimitive<string>(UnityIdentifier);
    }

    public void Deserialize(BinarySerializer a_deserializer) {
        
        UserID = a_deserializer.DeserializePrimitive<int>();
        UnityIdentifier = a_deserializer.DeserializePrimitive<string>();
    }

    #endregion
}
