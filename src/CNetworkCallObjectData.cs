/*
 * Holds the parameters of one server request and reads or writes them with the binary serializer.
 */
using LORROTEC;
using System.Text;

public class CNetworkCallObjectData : IBinarySerializable {

    public string url = null;

    public string m_serviceName = null;
    public string m_actionName = null;
    public int m_uid;
    public StringBuilder m_sb;

    #region Binary_Serialization
    /// <summary>
    /// Copies every field, but m_sb refers to the same StringBuilder afterwards, so a later change
    /// to the body shows in both objects.
    /// </summary>
    public void setValues(CNetworkCallObjectData data)
    {
        url = data.url;
        m_serviceName = data.m_serviceName;
        m_actionName = data.m_actionName;
        m_uid = data.m_uid;
        m_sb = data.m_sb;
    }

    /// <summary>
    /// The body in m_sb is not written. Deserialize must read the same four values in this order,
    /// and it leaves m_sb as it was.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive(m_serviceName);
        a_serializer.SerializePrimitive(m_actionName);
        a_serializer.SerializePrimitive(m_uid);
        a_serializer.SerializePrimitive(url);
    }

    public void Deserialize(BinarySerializer a_deserializer)
    {
        m_serviceName = a_deserializer.DeserializePrimitive<string>();
        m_actionName = a_deserializer.DeserializePrimitive<string>();
        m_uid = a_deserializer.DeserializePrimitive<int>();
        url = a_deserializer.DeserializePrimitive<string>();
    }
    #endregion
}
