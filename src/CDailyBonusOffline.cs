using System;

/// <summary>
/// A claimed daily bonus waiting to be told to the server (DailyBonusOffline.DAT): the balances
/// after the claim, when it was claimed and the store item id of the reward.
/// </summary>
public class CDailyBonusOffline : IBinarySerializable
{
    private int m_iCurrentCoins;
    private int m_iCurrentCash;
    private DateTime m_DailyBonusDateTime;
    private int m_iItemId;

    public int CurrentCoins
    {
        get { return m_iCurrentCoins; }
        set { m_iCurrentCoins = value; }
    }

    public int CurrentCash
    {
        get { return m_iCurrentCash; }
        set { m_iCurrentCash = value; }
    }

    /// <summary>
    /// UTC time of the claim.
    /// </summary>
    public DateTime DailyBonusDateTime
    {
        get { return m_DailyBonusDateTime; }
        set { m_DailyBonusDateTime = value; }
    }

    public int ItemId
    {
        get { return m_iItemId; }
        set { m_iItemId = value; }
    }

    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive(CurrentCoins);
        a_serializer.SerializePrimitive(CurrentCash);
        a_serializer.SerializePrimitive(DailyBonusDateTime);
        a_serializer.SerializePrimitive(ItemId);
    }

    /// <summary>
    /// The time comes back as text without its kind; it was written as UTC.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        CurrentCoins = a_deserializer.DeserializePrimitive<int>();
        CurrentCash = a_deserializer.DeserializePrimitive<int>();
        DailyBonusDateTime = DateTime.SpecifyKind(a_deserializer.DeserializePrimitive<DateTime>(), DateTimeKind.Utc);
        ItemId = a_deserializer.DeserializePrimitive<int>();
    }
}
