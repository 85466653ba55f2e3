/*
 * Defines operator billing, store, profile and score records, each with a matching list wrapper,
 * all implementing IBinarySerializable. Each record's Serialize writes its properties in a fixed
 * order and Deserialize reads them back in that same order. The two methods must change together,
 * because data written in one order and read in another lands in the wrong fields. Each list
 * wrapper writes its count first and writes the list only when the count is positive. On reading,
 * a count of zero or less leaves the list property untouched, so a fresh wrapper keeps it null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Billing entry whose five fields, money amounts included, are all strings; the binary order is
/// Cash, Money, ProductID, TransactionID, Status.
/// </summary>
public class COfflineOperatorBillingData:IBinarySerializable
{
    private string m_cash;
    /// <summary>
    /// Held as text, so any arithmetic on the amount needs the caller to parse it first.
    /// </summary>
    public string Cash
    {
        get
        {
            return m_cash;
        }
        set
        {
            m_cash = value;
        }
    }
    
    private string m_money;
    public string Money
    {
        get
        {
            return m_money;
        }
        set
        {
            m_money = value;
        }
    }
    
    private string m_productID;
    public string ProductID
    {
        get
        {
            return m_productID;
        }
        set
        {
            m_productID = value;
        }
    }
    
    private string m_transactionID;
    public string TransactionID
    {
        get
        {
            return m_transactionID;
        }
        set
        {
            m_transactionID = value;
        }
    }
    
    /// <summary>
    /// Free-form status string; this class applies no checks to its value.
    /// </summary>
    private string m_status;
    public string Status
    {
        get
        {
            return m_status;
        }
        set
        {
            m_status = value;
        }
    }
    /// <summary>
    /// The order here is the record layout; Deserialize below must read the same five strings in
    /// the same sequence.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<string>(Cash);
        a_serializer.SerializePrimitive<string>(Money);
        a_serializer.SerializePrimitive<string>(ProductID);
        a_serializer.SerializePrimitive<string>(TransactionID);
        a_serializer.SerializePrimitive<string>(Status);
    }
    public void Deserialize(BinarySerializer a_deserializer)
    {
        Cash = a_deserializer.DeserializePrimitive<string>();
        Money = a_deserializer.DeserializePrimitive<string>();
        ProductID = a_deserializer.DeserializePrimitive<string>();
        TransactionID = a_deserializer.DeserializePrimitive<string>();
        Status = a_deserializer.DeserializePrimitive<string>();
    }
}


/// <summary>
/// Wraps billing entries with a separately stored count. The count property is not updated from the
/// list, so callers must keep the two in step.
/// </summary>
public class COfflineOperatorBillingDataList :IBinarySerializable
{
    private int m_iOfflineOperatorBillingDataCount ;
    public int OfflineOperatorBillingDataCount 
    {
        get
        {
            return m_iOfflineOperatorBillingDataCount;
        }
        set
        {
            m_iOfflineOperatorBillingDataCount = value;
        }
    }
        
    
    /// <summary>
    /// Stays null until it is assigned or until Deserialize reads a positive count.
    /// </summary>
    private List<COfflineOperatorBillingData> m_listOfOperatorBillingDataList=null;
    public List<COfflineOperatorBillingData> OfflineOperatorBillingDataList
    {
        get{
            return m_listOfOperatorBillingDataList;
        }
        set{
            m_listOfOperatorBillingDataList = value;
        }
    }
    
    public void Serialize(BinarySerializer a_serializer)
    {
        // The count is written even when zero, so a reader always finds it first.
        a_serializer.SerializePrimitive<int>(OfflineOperatorBillingDataCount)   ;
        if (OfflineOperatorBillingDataCount > 0)
        {
            // Runs only for a positive count; the list length is not checked against the count
            // here.
            a_serializer.SerializeObjectList<COfflineOperatorBillingData>(OfflineOperatorBillingDataList) ;
        }
    }
    
    public void Deserialize(BinarySerializer a_deserializer)
    {
        // A zero or negative count skips the list read entirely, matching Serialize.
        OfflineOperatorBillingDataCount = a_deserializer.DeserializePrimitive<int>();
        
        if (OfflineOperatorBillingDataCount > 0)
        {
            OfflineOperatorBillingDataList = a_deserializer.DeserializeObjectList<COfflineOperatorBillingData>() ;
        }
    }
}


#region **************************** Offline StoreData ****************************

/// <summary>
/// Store record whose numeric fields are ints, unlike the string amounts in the billing entry.
/// </summary>
public class COfflineStoreData:IBinarySerializable
{
    /// <summary>
    /// Not part of Serialize or Deserialize, so its value does not survive a binary round trip.
    /// </summary>
    private string m_strStoreData ;
    public string StrStoreData
    {
        get
        {
            return m_strStoreData;
        }
        set
        {
            m_strStoreData = value;
        }
    }
   
    private int m_itemid  ;
    public int ItemID
    {
        get
        {
            return m_itemid;
        }
        set
        {
            m_itemid = value;
        }
    }
   
    private  int m_ExtraItemid;
    public int ExtraItemID
    {
        get
        {
            return m_ExtraItemid;
        }
        set
        {
            m_ExtraItemid = value;
        }
    }
   
    /// <summary>
    /// Item type is text and is written after all four integers.
    /// </summary>
    private string m_itemType ; 
    public string ItemType
    {
        get
        {
            return m_itemType;
        }
        set
        {
            m_itemType = value;
        }
    }
    
    private int m_coins ;
    public int Coins
    {
        get
        {
            return m_coins;
        }
        set
        {
            m_coins = value;
        }
    }
    
    private int m_cash;
    public int Cash
    {
        get
        {
            return m_cash;
        }
        set
        {
            m_cash = value;
        }
    }
    
    /// <summary>
    /// Written last in the binary record.
    /// </summary>
    private string m_purchaseFlag;
    public string PurchaseFlag
    {
        get
        {
            return m_purchaseFlag;
        }
        set
        {
            m_purchaseFlag = value;
        }
    }
    
    /// <summary>
    /// Writes the four ints before the two strings, which differs from the declaration order;
    /// Deserialize must follow this write order, not the property order.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<int>(ItemID);
        a_serializer.SerializePrimitive<int>(ExtraItemID);
        a_serializer.SerializePrimitive<int>(Coins);
        a_serializer.SerializePrimitive<int>(Cash);
        a_serializer.SerializePrimitive<string>(ItemType);
        a_serializer.SerializePrimitive<string>(PurchaseFlag);
    }
    
    /// <summary>
    /// Reads the ints and then the strings, mirroring Serialize; swapping any two lines would shift
    /// every later field.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        ItemID = a_deserializer.DeserializePrimitive<int>();
        ExtraItemID = a_deserializer.DeserializePrimitive<int>();
        Coins = a_deserializer.DeserializePrimitive<int>();
        Cash = a_deserializer.DeserializePrimitive<int>();
        ItemType = a_deserializer.DeserializePrimitive<string>();
        PurchaseFlag = a_deserializer.DeserializePrimitive<string>();
    }
}


/// <summary>
/// Count-plus-list wrapper for store records, following the same zero-count rule as the billing
/// list.
/// </summary>
public class COfflineStoreDataList:IBinarySerializable
{
    private int m_iOfflineStoreDataCount ;
    public int OfflineStoreDataCount
    {
        get
        {
            return m_iOfflineStoreDataCount;
        }
        set
        {
            m_iOfflineStoreDataCount = value;
        }
    }
        
    
    private List<COfflineStoreData> m_listOfOfflineStoreData =null;
    public List<COfflineStoreData> OfflineStoreDataList
    {
        get{
            return m_listOfOfflineStoreData;
        }
        set{
            m_listOfOfflineStoreData = value;
        }
    }
    
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<int>(OfflineStoreDataCount)   ;
        // When the count is zero or less nothing follows it, so the list, even if null, is not
        // passed on.
        if (OfflineStoreDataCount > 0)
        {
            a_serializer.SerializeObjectList<COfflineStoreData>(OfflineStoreDataList) ;
        }
    }
    
    public void Deserialize(BinarySerializer a_deserializer)
    {
        // After reading, OfflineStoreDataCount reflects the stored data, while the list keeps its
        // previous value if that count is not positive.
        OfflineStoreDataCount = a_deserializer.DeserializePrimitive<int>();
        
        if (OfflineStoreDataCount > 0)
        {
            OfflineStoreDataList = a_deserializer.DeserializeObjectList<COfflineStoreData>() ;
        }
    }

}
#endregion
/******************** OFFLINE DATA *******************/


/***********************PROFILE DATA**********************/
#region **************************** Offline ProfileData ****************************

public class COfflineProfileData:IBinarySerializable
{
    /// <summary>
    /// Profile record of five ints; Serialize and Deserialize both use the order Coins, Cash, XP,
    /// Energy, ActionType.
    /// </summary>
    private int m_coins;
    public int Coins
    {
        get
        {
            return m_coins;
        }
        set
        {
            m_coins = value;
        }
    }
    
    private int m_cash;
    public int Cash
    {
        get
        {
            return m_cash;
        }
        set
        {
            m_cash = value;
        }
    }
    
    private int m_xp;
    public int XP
    {
        get
        {
            return m_xp;
        }
        set
        {
            m_xp = value;
        }
    }
    
    private int m_energy;
    public int Energy
    {
        get
        {
            return m_energy;
        }
        set
        {
            m_energy = value;
        }
    }
    
    /// <summary>
    /// Stored as a plain int; no range is enforced here.
    /// </summary>
    private int m_actionType;
    public int ActionType
    {
        get
        {
            return m_actionType;
        }
        set
        {
            m_actionType = value;
        }
    }
    
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<int>(Coins);
        a_serializer.SerializePrimitive<int>(Cash);
        a_serializer.SerializePrimitive<int>(XP);
        a_serializer.SerializePrimitive<int>(Energy);
        a_serializer.SerializePrimitive<int>(ActionType); 
    }
    
    public void Deserialize(BinarySerializer a_deserializer)
    {
        Coins = a_deserializer.DeserializePrimitive<int>();
        Cash = a_deserializer.DeserializePrimitive<int>();
        XP = a_deserializer.DeserializePrimitive<int>();
        Energy = a_deserializer.DeserializePrimitive<int>();
        ActionType = a_deserializer.DeserializePrimitive<int>();
    }
}


/// <summary>
/// Profile list wrapper; its Serialize and Deserialize mirror the store list, with the count first
/// and the list only for a positive count.
/// </summary>
public class COfflineProfileDataList:IBinarySerializable
{
    /// <summary>
    /// Written before the list and used as the only switch for whether a list follows.
    /// </summary>
    private int m_iOfflineProfileDataCount ;
    public int OfflineProfileDataCount 
    {
        get
        {
            return m_iOfflineProfileDataCount;
        }
        set
        {
            m_iOfflineProfileDataCount = value;
        }
    }
        
    
    private List<COfflineProfileData> m_listOfOfflineProfileData=null;
    public List<COfflineProfileData> OfflineProfileDataList
    {
        get{
            return m_listOfOfflineProfileData;
        }
        set{
            m_listOfOfflineProfileData = value;
        }
    }
    
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<int>(OfflineProfileDataCount)   ;
        if (OfflineProfileDataCount > 0)
        {
            a_serializer.SerializeObjectList<COfflineProfileData>(OfflineProfileDataList) ;
        }
    }
    
    public void Deserialize(BinarySerializer a_deserializer)
    {
        // A stored count of 0 leaves OfflineProfileDataList null on a fresh wrapper, so readers
        // should test for null before iterating.
        OfflineProfileDataCount = a_deserializer.DeserializePrimitive<int>();
        
        if (OfflineProfileDataCount > 0)
        {
            OfflineProfileDataList = a_deserializer.DeserializeObjectList<COfflineProfileData>() ;
        }
    }
}
#endregion
/***********PROFILE DATA**********/

/**********OFFLINE SCORE DATA**********/
#region **************************** Offline ScoreData ****************************

public class COfflineScoreData:IBinarySerializable
{
    /// <summary>
    /// Score record; TimeStamp is kept as a string and written last, after Score and Mode.
    /// </summary>
    private int m_score;
    public int Score
    {
        get
        {
            return m_score;
        }
        set
        {
            m_score = value;
        }
    }
    
    private int m_mode;
    public int Mode
    {
        get
        {
            return m_mode;
        }
        set
        {
            m_mode = value;
        }
    }
    
    /// <summary>
    /// Not parsed here; whatever format the writer uses is stored as it is.
    /// </summary>
    private string m_timeStamp;
    public string TimeStamp
    {
        get
        {
            return m_timeStamp;
        }
        set
        {
           m_timeStamp = value;
        }
    }
    
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<int>(Score);
        a_serializer.SerializePrimitive<int>(Mode);
        a_serializer.SerializePrimitive<string>(TimeStamp);
    }
    
    /// <summary>
    /// Mirrors Serialize; adding a field means appending it to both methods at the same position.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        Score = a_deserializer.DeserializePrimitive<int>();
        Mode = a_deserializer.DeserializePrimitive<int>();
        TimeStamp = a_deserializer.DeserializePrimitive<string>();
    }
}


/// <summary>
/// Score list wrapper with the same count-then-list layout; for example, a count of 3 with three
/// scores writes the int 3 and then the list via SerializeObjectList.
/// </summary>
public class COfflineScoreDataList:IBinarySerializable
{
    private int m_iOfflineScoreDataCount ;
    public int OfflineScoreDataCount 
    {
        get
        {
            return m_iOfflineScoreDataCount;
        }
        set
        {
            m_iOfflineScoreDataCount = value;
        }
    }
        
    
    /// <summary>
    /// Left null by Deserialize when the stored count is zero or less.
    /// </summary>
    private List<COfflineScoreData> m_listOfOfflineScoreData=null;
    public List<COfflineScoreData> OfflineScoreDataList
    {
        get{
            return m_listOfOfflineScoreData;
        }
        set{
            m_listOfOfflineScoreData = value;
        }
    }
    
    public void Serialize(BinarySerializer a_serializer)
    {
        a_serializer.SerializePrimitive<int>(OfflineScoreDataCount)   ;
        // Count and list must agree: a positive count with a null list is passed to
        // SerializeObjectList as it is.
        if (OfflineScoreDataCount > 0)
        {
            a_serializer.SerializeObjectList<COfflineScoreData>(OfflineScoreDataList) ;
        }
    }
    
    public void Deserialize(BinarySerializer a_deserializer)
    {
        OfflineScoreDataCount = a_deserializer.DeserializePrimitive<int>();
        
        if (OfflineScoreDataCount > 0)
        {
            // The list replaces any previous one only on this branch.
            OfflineScoreDataList = a_deserializer.DeserializeObjectList<COfflineScoreData>() ;
        }
    }
}
#endregion
/***********OFFLINE SCORE DATA******/
