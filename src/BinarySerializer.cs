/*
 * Writes and reads a sequential binary layout through one BinaryWriter or BinaryReader, attached
 * by OpenFile to a file in a platform-dependent folder and released by CloseFile. Objects
 * implementing IBinarySerializable call back into this same instance from their Serialize and
 * Deserialize methods, so nested objects, lists and primitives all land in one stream in call
 * order. A value passed to SerializeObject gets a leading bool presence flag, a list gets a
 * leading Int32 count, and primitives are chosen by TypeCode. Reads must mirror the writes in the
 * same order and with the same types. Most failures are logged and swallowed, and readers then
 * return null or default.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class BinarySerializer
{
    private BinaryFormatter m_BinaryFormatter;
    /// <summary>
    /// Set by OpenFile in WRITE mode or through the public setter; CloseFile closes it but does not
    /// clear the field.
    /// </summary>
    private BinaryWriter m_writer;
    /// <summary>
    /// Set by OpenFile in READ mode or through the public setter; like the writer, it stays
    /// assigned after CloseFile closes it.
    /// </summary>
    private BinaryReader m_reader;
    /// <summary>
    /// Stream under whichever reader or writer OpenFile created last; CloseFile closes it and sets
    /// it to null.
    /// </summary>
    private FileStream m_fileStream;

    public BinarySerializer()
    {
    }

    /// <summary>
    /// The public setter lets a caller point serialization at any stream, not only at a file opened
    /// by OpenFile.
    /// </summary>
    public BinaryWriter Writer
    {
        get
        {
            if (m_writer != null)
            {
                return m_writer;
            }
            return null;
        }
        set
        {
            m_writer = value;
        }
    }

    public BinaryReader Reader
    {
        get
        {
            if (m_reader != null)
            {
                return m_reader;
            }
            return null;
        }
        set
        {

            m_reader = value;
        }
    }


    /// <summary>
    /// Layout is an Int32 count followed by each item's own Serialize output, with no per-item
    /// flag. For example, three items give the 4-byte value 3 and then three payloads. A null list
    /// is written as count 0, and DeserializeObjectList reads that back as null.
    /// </summary>
    public void SerializeObjectList<T>(List<T> a_lstItems) where T : IBinarySerializable
    {
        try
        {
            if (m_BinaryFormatter != null && a_lstItems != null)
            {
                Writer.Write(a_lstItems.Count);
            }

            if (Writer != null)
            {
                if (a_lstItems != null)
                {

                    Writer.Write(a_lstItems.Count);
                    // A null item throws when its Serialize is called; the exception is logged and
                    // the bytes already written stay in the stream.
                    foreach (T item in a_lstItems)
                    {
                        item.Serialize(this);
                    }

                }
                else
                {


                    Writer.Write(0);
                }
            }
            else
            {
                // The catch below takes this exception, so a missing writer writes nothing and the
                // caller sees no exception.
                throw new System.NullReferenceException();
            }

        }
        catch (Exception ex)
        {
            // For class types, Type.GetTypeCode gives Object, so the message does not name the
            // concrete type.
            LORROTEC.CLog.Warn("Exception occured while serializing list of user defined objects" + Type.GetTypeCode(typeof(T)) + " " + ex.Message);
           
        }
    }

    /// <summary>
    /// Elements are written at the width of T's static TypeCode, so DeserializePrimitiveList with
    /// the same T reads the same number of bytes. For example, List&lt;short&gt;{1,2} takes 4 bytes
    /// for the count plus 2 bytes per element, 8 bytes in all.
    /// </summary>
    public void SerializePrimitiveList<T>(List<T> a_lstItems) where T : IConvertible
    {
        // The start offset is recorded only on a seekable stream (-1 otherwise), so the catch
        // block can cut partial output away.
        long l_startPos = (Writer != null && Writer.BaseStream.CanSeek) ? Writer.BaseStream.Position : -1;
        try
        {
            if (Writer != null)
            {
                if (a_lstItems != null)
                {
                    Writer.Write(a_lstItems.Count);

                    // Dispatch uses T rather than each element's runtime type, so every element in
                    // the list gets the same width.
                    TypeCode enumType = Type.GetTypeCode(typeof(T));
                    switch (enumType)
                    {
                        case TypeCode.Int32:
                            a_lstItems.ForEach(i => Writer.Write(i.ToInt32(null)));
                            break;
                        case TypeCode.Int16:
                            a_lstItems.ForEach(i => Writer.Write(i.ToInt16(null)));
                            break;
                        case TypeCode.Int64:
                            a_lstItems.ForEach(i => Writer.Write(i.ToInt64(null)));
                            break;
                        case TypeCode.UInt16:
                            a_lstItems.ForEach(i => Writer.Write(i.ToUInt16(null)));
                            break;
                        case TypeCode.UInt32:
                            a_lstItems.ForEach(i => Writer.Write(i.ToUInt32(null)));
                            break;
                        case TypeCode.UInt64:
                            a_lstItems.ForEach(i => Writer.Write(i.ToUInt64(null)));
                            break;
                        case TypeCode.Double:
                            a_lstItems.ForEach(i => Writer.Write(i.ToDouble(null)));
                            break;
                        case TypeCode.String:
                            // BinaryWriter writes each string with its own length prefix, which
                            // lets ReadString find its end.
                            a_lstItems.ForEach(i => Writer.Write(i.ToString()));
                            break;
                        case TypeCode.Single:
                            a_lstItems.ForEach(i => Writer.Write(i.ToSingle(null)));
                            break;
                        // The count has already been written, so an unsupported T, such as bool,
                        // DateTime or byte, leaves a count with no elements after it.
                        // DeserializePrimitiveList for that T reads the count and returns null.
                        default:
                            LORROTEC.CLog.Warn("the list of arguments passed are not supported for serialisation");
                            break;
                    }
                }

                else
                {
                    Writer.Write(0);
                }


            }
            else
            {
                throw new System.NullReferenceException();
            }



        }
        catch (Exception ex)
        {
            LORROTEC.CLog.Warn("Exception While Writing list of primitive data types" + ex.Message);
            // The writer is flushed first so buffered bytes reach the stream. The stream is then
            // cut back to where this list began, and a count of 0 replaces the list so that later
            // fields keep their positions. On a non-seekable stream, only the 0 is appended after
            // whatever was already written.
            if (l_startPos >= 0)
            {
                Writer.Flush();
                Writer.BaseStream.SetLength(l_startPos);
                Writer.BaseStream.Position = l_startPos;
            }
            Writer.Write(0);
        }
    }

    /// <summary>
    /// A true flag followed by the object's payload, or a lone false for null; DeserializeObject
    /// reads this same flag. Without a writer, nothing is written and nothing is thrown, because
    /// there is no else branch here.
    /// </summary>
    public void SerializeObject<T>(T a_Obj) where T : IBinarySerializable
    {
        try
        {
            if (Writer != null)
            {
                if (a_Obj != null)
                {
                    Writer.Write(true);
                    a_Obj.Serialize(this);
                }
                else
                {
                    Writer.Write(false);
                }
            }
        }
        catch (Exception ex)
        {
            LORROTEC.CLog.Warn("Exception occured while serializing user defined object" + Type.GetTypeCode(typeof(T)) + " " + ex.Message);
        }
    }

    /// <summary>
    /// The literal 1 or 0 is an int, so a bool takes 4 bytes as Int32. DeserializeBoolPrimitive
    /// reads an Int32 and compares it with 1.
    /// </summary>
    public void SerializeBoolPrimitive(bool a_obj)
    {
        if (a_obj == true)
        {
            SerializePrimitive(1);
        }
        else
        {
            SerializePrimitive(0);
        }
    }
    /// <summary>
    /// The TypeCode is taken from the runtime value, not from T. Boxed or interface-typed arguments
    /// are therefore written as their real type. A null argument (a string not set) is written as an
    /// empty string, so the fields after it stay in place.
    /// </summary>
    public void SerializePrimitive<T>(T a_obj) where T : IConvertible
    {
        // Exceptions thrown while converting or writing are logged here, not rethrown, so one
        // failed field does not end the caller's Serialize.
        try
        {

            if (Writer != null)
            {
                TypeCode enumType = a_obj == null ? TypeCode.String : Type.GetTypeCode(a_obj.GetType());

                switch (enumType)
                {
                    case TypeCode.Int32:
                        {
                            Writer.Write(a_obj.ToInt32(null));
                        } break;
                    case TypeCode.Int16:
                        {
                            Writer.Write(a_obj.ToInt16(null));
                        } break;
                    case TypeCode.Int64:
                        {
                            Writer.Write(a_obj.ToInt64(null));
                        } break;
                    case TypeCode.UInt16:
                        {
                            Writer.Write(a_obj.ToUInt16(null));
                        } break;
                    case TypeCode.UInt32:
                        {
                            Writer.Write(a_obj.ToUInt32(null));
                        } break;
                    case TypeCode.UInt64:
                        {
                            Writer.Write(a_obj.ToUInt64(null));
                        } break;
                    case TypeCode.Double:
                        {
                            Writer.Write(a_obj.ToDouble(null));
                        } break;
                    case TypeCode.String:
                        {
                            Writer.Write(a_obj == null ? string.Empty : a_obj.ToString());
                        } break;
                    case TypeCode.Single:
                        {
                            Writer.Write(a_obj.ToSingle(null));
                        } break;
                    case TypeCode.DateTime:
                        {
                            // A DateTime is stored as its ToString text and restored with
                            // DateTime.Parse in DeserializePrimitive, so both sides must use a
                            // culture that round-trips the format.
                            Writer.Write(a_obj.ToDateTime(null).ToString());
                        } break;
                    // Types such as Boolean, Byte, Char or Decimal land here and write nothing, so
                    // bools must go through SerializeBoolPrimitive.
                    default:
                        LORROTEC.CLog.Warn("the list of arguments passed are not supported for serialisation");
                        break;
                }
            }
            else
            {
                throw new System.NullReferenceException();
            }

        }
        catch (Exception ex)
        {

            LORROTEC.CLog.Warn("Exception occured while serilaizing Primitive datatype" + ex.Message);
        }

    }

    //list deserialisers
    public List<T> DeserializeObjectList<T>() where T : IBinarySerializable, new()
    {
        // Reads the Int32 count, then creates count new T instances, and each fills itself from
        // the stream through Deserialize. A count of 0 or less gives null, not an empty list, so a
        // list written empty or null reads back as null.
        try
        {
            int count;
            if (Reader != null)
            {
                count = Reader.ReadInt32();
                if (count > 0)
                {
                    List<T> objectList = new List<T>();
                    for (int i = 0; i < count; i++)
                    {
                        T obj = new T();
                        obj.Deserialize(this);
                        objectList.Add(obj);
                    }
                    return objectList;
                }
            }
            return null;
        }

        catch (Exception ex)
        {
            LORROTEC.CLog.Warn("Exception occured while reading list of user defined objects" + Type.GetTypeCode(typeof(T)) + " " + ex.Message);

            return null;
        }


    }

    /// <summary>
    /// Reads the Int32 count, then count values at the width chosen by T's TypeCode. Each value is
    /// boxed back to T with Convert.ChangeType. A count of 0 or less logs and returns null. An
    /// unsupported T consumes the count and then returns null, which matches SerializePrimitiveList
    /// writing a bare count for such types.
    /// </summary>
    public List<T> DeserializePrimitiveList<T>() where T : IConvertible
    {
        try
        {
            int count;
            if (Reader != null)
            {
                List<T> PrimitiveList = new List<T>();
                count = Reader.ReadInt32();
                if (count > 0)
                {
                    TypeCode enumType = Type.GetTypeCode(typeof(T));
                    switch (enumType)
                    {
                        case TypeCode.Int16:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                  
                                    short obj = Reader.ReadInt16();
                                    
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.Int32:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    Int32 obj = Reader.ReadInt32();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.Int64:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    Int64 obj = Reader.ReadInt64();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.UInt16:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    UInt16 obj = Reader.ReadUInt16();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.UInt32:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    UInt32 obj = Reader.ReadUInt32();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.UInt64:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    UInt64 obj = Reader.ReadUInt64();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.Single:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    float obj = Reader.ReadSingle();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.Double:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    double obj = Reader.ReadDouble();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        case TypeCode.String:
                            {
                                for (int i = 0; i < count; i++)
                                {
                                    string obj = Reader.ReadString();
                                    T p_obj = (T)Convert.ChangeType(obj, typeof(T));
                                    PrimitiveList.Add(p_obj);
                                }
                                return PrimitiveList;
                            }
                        default:
                            return null;

                    }
                }
                else
                {
                    LORROTEC.CLog.Warn("no objects available to deserialize");
                    return null;
                }


            }
            return null;
        }
        catch (Exception ex)
        {
            LORROTEC.CLog.Warn("Exception occured while de-serializing the primitive list" + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Reads the presence flag that SerializeObject wrote. If the flag is false, or there is no
    /// reader, it returns default(T), which is null for classes, and consumes no payload.
    /// </summary>
    public T DeserializeObject<T>() where T : IBinarySerializable, new()
    {
        try
        {
            if (Reader != null)
            {
                //read whether object exist or not
                if (Reader.ReadBoolean() == true)
                {
                    T obj = new T();
                    obj.Deserialize(this);
                    return obj;
                }
            }
            return default(T);
        }
        catch (Exception ex)
        {
            LORROTEC.CLog.Warn("Exception occured while reading user defined object" + typeof(T) + " " + ex.Message);
            return default(T);
        }
    }

    public bool DeserializeBoolPrimitive()
    {
        // Only an Int32 of exactly 1 gives true; 0, any other value, and the default returned
        // after a failed read all give false.
        if (DeserializePrimitive<int>() == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Dispatch uses T's static type, while SerializePrimitive uses the value's runtime type. The
    /// two match only when the reader's T is the value's actual type: an int written through an
    /// IConvertible variable takes 4 bytes and must be read with DeserializePrimitive&lt;int&gt;.
    /// </summary>
    public T DeserializePrimitive<T>() where T : IConvertible
    {
        try
        {
            if (Reader != null)
            {
                TypeCode enumType = Type.GetTypeCode(typeof(T));
                switch (enumType)
                {
                    case TypeCode.Int16:
                        {
                            short obj = Reader.ReadInt16();
                            // Converting to the TypeCode the value already has only boxes it, so
                            // that the cast to T succeeds.
                            return (T)Convert.ChangeType(obj, TypeCode.Int16);
                        }
                    case TypeCode.Int32:
                        {
                            int obj = Reader.ReadInt32();
                            return (T)Convert.ChangeType(obj, TypeCode.Int32);
                        }
                    case TypeCode.Int64:
                        {
                            Int64 obj = Reader.ReadInt64();
                            return (T)Convert.ChangeType(obj, TypeCode.Int64);
                        }
                    case TypeCode.UInt16:
                        {
                            UInt16 obj = Reader.ReadUInt16();
                            return (T)Convert.ChangeType(obj, TypeCode.UInt16);
                        }
                    case TypeCode.UInt32:
                        {
                            UInt32 obj = Reader.ReadUInt32();
                            return (T)Convert.ChangeType(obj, TypeCode.UInt32);
                        }
                    case TypeCode.UInt64:
                        {
                            UInt64 obj = Reader.ReadUInt64();
                            return (T)Convert.ChangeType(obj, TypeCode.UInt64);
                        }
                    case TypeCode.Single:
                        {
                            float obj = Reader.ReadSingle();
                            return (T)Convert.ChangeType(obj, TypeCode.Single);
                        }
                    case TypeCode.Double:
                        {
                            double obj = Reader.ReadDouble();
                            return (T)Convert.ChangeType(obj, TypeCode.Double);
                        }
                    case TypeCode.String:
                        {
                            string obj = Reader.ReadString();
                            return (T)Convert.ChangeType(obj, TypeCode.String);
                        }
                    case TypeCode.DateTime:
                        {
                            string obj = Reader.ReadString();
                            // DateTime.Parse uses the current culture and throws FormatException
                            // on text it cannot parse. The catch below then returns default(T),
                            // which is DateTime.MinValue.
                            DateTime lastWatch = DateTime.Parse(obj);
                            LORROTEC.CLog.Add("datetime : " + obj + " : " + lastWatch.ToString());
                            return (T)Convert.ChangeType(lastWatch, TypeCode.DateTime);
                        }
                    default:
                        // Unsupported types consume no bytes, so the stream position is unchanged
                        // for the next read.
                        return default(T);

                }
            }
            return default(T);
        }
        catch (Exception ex)
        {
            LORROTEC.CLog.Warn("Exception occured while de serializing primitive" + ex.Message);
            return default(T);
        }
    }


    public bool FileExists(string a_Filename)
    {
        // The name is resolved through pathForDocumentsFile, the same way OpenFile and DeleteFile
        // resolve it.
        string path = pathForDocumentsFile(a_Filename);
        LORROTEC.CLog.Add("path ---- " + path);
        return File.Exists(path);
    }

    public void DeleteFile(string a_Filename)
    {
        string path = pathForDocumentsFile(a_Filename);
        File.Delete(path);
    }

    /// <summary>
    /// WRITE mode creates the file at the resolved path and attaches a new writer; READ mode opens
    /// the existing file and attaches a new reader. If opening throws, for example because a file
    /// read in READ mode is missing, the exception is logged. In that case Reader, Writer and the
    /// stream field are not reassigned.
    /// </summary>
    public void OpenFile(string a_Filename, BinaryFileMode a_mode)
    {
        try{
            if (a_mode == BinaryFileMode.WRITE)
            {
                if (File.Exists(a_Filename))
                {
                    File.Delete(a_Filename);
                }
    
               string  path = pathForDocumentsFile(a_Filename);
                // File.Create truncates any existing file at the resolved path, so the earlier
                // contents are replaced.
                m_fileStream = File.Create(path);
                if (m_fileStream != null)
                {
                    Writer = new BinaryWriter(m_fileStream);
                }
                else
                {
                    LORROTEC.CLog.Warn("Unable to get a handle to the file");
                    return;
                }
            }
            else if (a_mode == BinaryFileMode.READ)
            {  
                string path = pathForDocumentsFile(a_Filename);
                // FileMode.Open throws when the file does not exist; the catch below logs the
                // error, and Reader is not assigned.
                m_fileStream = File.Open(path, FileMode.Open);

                if (m_fileStream != null)
                {
                    Reader = new BinaryReader(m_fileStream);
                }
                else
                {
                    LORROTEC.CLog.Warn("Unable to get a handle to the file");
                    return;
                }
            }
            else
            {
                LORROTEC.CLog.Warn("unable to get a handle to the Storage");
                return;
            }
        }
        catch(Exception ex)
        {
            LORROTEC.CLog.Warn("Exception occured while initialising storage" + ex.Message);
        }
    }

    /// <summary>
    /// Each branch takes a Unity path and cuts it at its last '/' to reach the parent folder. On
    /// iOS, five characters are first removed from dataPath and "Documents" is added, so
    /// "/a/b/c12345" becomes "/a/b/c", then "/a/b", then "/a/b/Documents/name". On Android,
    /// "/p/q/files" gives "/p/q/name"; on other platforms, dataPath's parent is used the same way.
    /// </summary>
    public string pathForDocumentsFile(string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), filename);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));

            return Path.Combine(path, filename);
        }
        else
        {
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
    public void CloseFile()
    {
        // The writer is closed first, so its buffered bytes are flushed into the file before the
        // stream itself is closed.
        if (Writer != null)
        {
            Writer.Close();
        }

        if (Reader != null)
        {
            Reader.Close();
        }

        // The stream field is set to null here, but Reader and Writer keep pointing at their
        // closed objects until the next OpenFile replaces them.
        if (m_fileStream != null)
        {
            m_fileStream.Close();
            m_fileStream.Dispose();
            m_fileStream = null;
        }
    }
    public void CreateTextFile(string a_Filename, string a_contents)
    {
    }
}
