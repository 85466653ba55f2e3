using System;

/// <summary>
/// The daily bonus streak as DailyBonusData.DAT keeps it: the day reached, what each of the five
/// days gave (count and sprite) and when the last bonus was claimed. Serialize and Deserialize
/// must keep the same field order.
/// </summary>
public class CDailyBonus : IBinarySerializable
{
    private int m_iBonusDay;
    private int m_iDay1Count;
    private int m_iDay2Count;
    private int m_iDay3Count;
    private int m_iDay4Count;
    private int m_iDay5Count;
    private string m_strDay1Sprite = string.Empty;
    private string m_strDay2Sprite = string.Empty;
    private string m_strDay3Sprite = string.Empty;
    private string m_strDay4Sprite = string.Empty;
    private string m_strDay5Sprite = string.Empty;
    private DateTime m_DailyBonusDateTime;

    /// <summary>
    /// Streak day of the last claim, 1 to 5; 0 after a reset.
    /// </summary>
    public int BonusDay
    {
        get { return m_iBonusDay; }
        set { m_iBonusDay = value; }
    }

    public int Day1Count
    {
        get { return m_iDay1Count; }
        set { m_iDay1Count = value; }
    }

    public int Day2Count
    {
        get { return m_iDay2Count; }
        set { m_iDay2Count = value; }
    }

    public int Day3Count
    {
        get { return m_iDay3Count; }
        set { m_iDay3Count = value; }
    }

    public int Day4Count
    {
        get { return m_iDay4Count; }
        set { m_iDay4Count = value; }
    }

    public int Day5Count
    {
        get { return m_iDay5Count; }
        set { m_iDay5Count = value; }
    }

    public string Day1Sprite
    {
        get { return m_strDay1Sprite; }
        set { m_strDay1Sprite = value; }
    }

    public string Day2Sprite
    {
        get { return m_strDay2Sprite; }
        set { m_strDay2Sprite = value; }
    }

    public string Day3Sprite
    {
        get { return m_strDay3Sprite; }
        set { m_strDay3Sprite = value; }
    }

    public string Day4Sprite
    {
        get { return m_strDay4Sprite; }
        set { m_strDay4Sprite = value; }
    }

    public string Day5Sprite
    {
        get { return m_strDay5Sprite; }
        set { m_strDay5Sprite = value; }
    }

    /// <summary>
    /// UTC time of the last claim (or of the last reset).
    /// </summary>
    public DateTime DailyBonusDateTime
    {
        get { return m_DailyBonusDateTime; }
        set { m_DailyBonusDateTime = value; }
    }

    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive(BonusDay);
        a_serializer.SerializePrimitive(Day1Count);
        a_serializer.SerializePrimitive(Day2Count);
        a_serializer.SerializePrimitive(Day3Count);
        a_serializer.SerializePrimitive(Day4Count);
        a_serializer.SerializePrimitive(Day5Count);
        a_serializer.SerializePrimitive(Day1Sprite);
        a_serializer.SerializePrimitive(Day2Sprite);
        a_serializer.SerializePrimitive(Day3Sprite);
        a_serializer.SerializePrimitive(Day4Sprite);
        a_serializer.SerializePrimitive(Day5Sprite);
        a_serializer.SerializePrimitive(DailyBonusDateTime);
    }

    /// <summary>
    /// The time is stored as text, which drops its kind; every writer stores a UTC time, so it is
    /// read back as UTC.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        BonusDay = a_deserializer.DeserializePrimitive<int>();
        Day1Count = a_deserializer.DeserializePrimitive<int>();
        Day2Count = a_deserializer.DeserializePrimitive<int>();
        Day3Count = a_deserializer.DeserializePrimitive<int>();
        Day4Count = a_deserializer.DeserializePrimitive<int>();
        Day5Count = a_deserializer.DeserializePrimitive<int>();
        Day1Sprite = a_deserializer.DeserializePrimitive<string>();
        Day2Sprite = a_deserializer.DeserializePrimitive<string>();
        Day3Sprite = a_deserializer.DeserializePrimitive<string>();
        Day4Sprite = a_deserializer.DeserializePrimitive<string>();
        Day5Sprite = a_deserializer.DeserializePrimitive<string>();
        DailyBonusDateTime = DateTime.SpecifyKind(a_deserializer.DeserializePrimitive<DateTime>(), DateTimeKind.Utc);
    }
}
