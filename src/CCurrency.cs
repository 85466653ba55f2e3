/*
 * Stores one currency type and its total, and writes and reads them as two ints through
 * BinarySerializer.
 */
using System;
using UnityEngine;

[Serializable]
public class CCurrency : IBinarySerializable
{
    public CCustmizeObject.EStoreCurrencyType m_currencyType;

    /// <summary>
    /// TotalCurrency wraps this field with no checks, so negative values pass through unchanged.
    /// </summary>
    public int m_iTotalCurrency;

    //========================================================================================
    #region Properties
    public int TotalCurrency
    {
        set
        {
            m_iTotalCurrency = value;
        }
        get
        {
            return m_iTotalCurrency;
        }
    }

    #endregion

    //========================================================================================
    #region Functions

    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive((int)m_currencyType);
        a_serializer.SerializePrimitive(m_iTotalCurrency);
    }

    /// <summary>
    /// Must read in the same order Serialize writes: first the type as an int cast back to the
    /// enum, then the total.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        m_currencyType = (CCustmizeObject.EStoreCurrencyType)a_deserializer.DeserializePrimitive<int>();

        m_iTotalCurrency = a_deserializer.DeserializePrimitive<int>();
    }

    #endregion
}
