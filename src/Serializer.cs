/*
 * Holds one process-wide Serializer around a single BinarySerializer. Each call saves or loads one
 * top-level object per file, opening, reading or writing, and closing within the call. All callers
 * share that BinarySerializer and its open-file state, so saves and loads must not overlap.
 */
using UnityEngine;

public class Serializer
{

    #region singleton

    class SerializerSingleton
    {
        internal static readonly Serializer                      instance = new Serializer();
    }

    #endregion

    private Serializer()
    {
        if (m_serializer == null)
        {
            m_serializer = new BinarySerializer();
        }
    }

    public static Serializer Instance
    {
        get { return SerializerSingleton.instance; }
    }

    private BinarySerializer m_serializer;

    /// <summary>
    /// Writes the presence flag and the object's payload; SaveData with null writes only a false
    /// flag.
    /// </summary>
    public void SaveData<T>(T a_serObject, string a_strFileName) where T : IBinarySerializable
    {
        m_serializer.OpenFile(a_strFileName, BinaryFileMode.WRITE);
        m_serializer.SerializeObject(a_serObject);
        m_serializer.CloseFile();
    }

    /// <summary>
    /// If the file cannot be opened, the read fails or finds no reader, and default(T) is returned.
    /// </summary>
    public T LoadData<T>(string a_strFileName) where T : IBinarySerializable, new()
    {
        m_serializer.OpenFile(a_strFileName, BinaryFileMode.READ);
        T t = m_serializer.DeserializeObject<T>();
        m_serializer.CloseFile();
        return t;
    }

    public bool FileExists(string a_strFileName)
    {
        return m_serializer.FileExists(a_strFileName);
    }

    public void DeleteFile(string a_strFileName)
    {
        m_serializer.DeleteFile(a_strFileName);
    }
}
