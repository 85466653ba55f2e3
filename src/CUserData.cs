/*
 * Player profile holding identity, currencies, energy, match and batting statistics, and a
 * picture, exposed as properties. Serialize and Deserialize move 17 ints and 3 strings through a
 * BinarySerializer in one fixed order, so the two must change together. Reordering them makes data
 * written earlier unreadable. Draws and the picture are left out of both methods.
 */
using UnityEngine;

[System.Serializable]
public class CUserData : IBinarySerializable {
    private int m_iID;
    private string m_strName = string.Empty;
    /// <summary>
    /// These are public fields, so reading them directly skips the zero floor that Coins and Cash
    /// apply.
    /// </summary>
    public int m_iCoins;
    public int m_iCash;
    private int m_iEnergy;
    private int m_iXP;
    private int m_iRuns;
    private int m_iWickets;
    private int m_iBalls;
    private int m_iWins;
    private int m_iLosses;
    private int m_iDraws;
    private int m_iLevel;
    private int m_iT4;
    private int m_iT6;
    private int m_iHundreads;
    private int m_iFifties;
    private int m_iPopularity;
    private int m_iPowershots;
    private string m_strFBID = string.Empty;
    private string m_strFBName = string.Empty;

    /// <summary>
    /// Runtime picture only; it is not written or read by the serializer methods.
    /// </summary>
    private Texture2D m_userPic;

    public string StrName {
        get {
            return m_strName;
        }
        set {
            m_strName = value;
        }
    }

    public int Id {
        get {
            return m_iID;
        }

        set {
            m_iID = value;
        }
    }
    public string FBId {
        get {
            return m_strFBID;
        }

        set {
            m_strFBID = value;
        }
    }

    public string FBName {
        get {
           
            return m_strFBName;
        }

        set {
            m_strFBName = value;
        }
    }
    public int Xp {
        get {
            return m_iXP;
        }

        set {
            m_iXP = value;
        }
    }

    public int Runs {
        get {
            return m_iRuns;
        }

        set {
            m_iRuns = value;
        }
    }

    public int Wickets {
        get {
            return m_iWickets;
        }

        set {
            m_iWickets = value;
        }
    }

    public int Balls {
        get {
            return m_iBalls;
        }

        set {
            m_iBalls = value;
        }
    }

    public int Level {
        get {
            return m_iLevel;
        }

        set {
            m_iLevel = value;
        }
    }

    public int T4 {
        get {
            return m_iT4;
        }

        set {
            m_iT4 = value;
        }
    }

    public int T6 {
        get {
            return m_iT6;
        }

        set {
            m_iT6 = value;
        }
    }

    public int Hundreads {
        get {
            return m_iHundreads;
        }

        set {
            m_iHundreads = value;
        }
    }

    public int Fifties {
        get {
            return m_iFifties;
        }

        set {
            m_iFifties = value;
        }
    }

    /// <summary>
    /// A negative stored value reads as 0 but stays negative in the field. With m_iCoins at -5,
    /// Coins gives 0, and adding 10 through Coins stores 10, not 5.
    /// </summary>
    public int Coins {
        get {
            if(m_iCoins < 0) {
                return 0;
            }
            return m_iCoins;
        }

        set {
            m_iCoins = value;
        }
    }

    /// <summary>
    /// Same floor as Coins: a negative m_iCash reads as 0.
    /// </summary>
    public int Cash {
        get {
            if(m_iCash < 0) {
                return 0;
            }
            return m_iCash;
        }

        set {
            m_iCash = value;
        }
    }

    public int Energy {
        get {
            return m_iEnergy;
        }

        set {
            m_iEnergy = value;
        }
    }

    public int Wins {
        get {
            return m_iWins;
        }

        set {
            m_iWins = value;
        }
    }

    public int Losses {
        get {
            return m_iLosses;
        }

        set {
            m_iLosses = value;
        }
    }

    public int Draws {
        get {
            return m_iDraws;
        }

        set {
            m_iDraws = value;
        }
    }

    public int Popularity {
        get {
            return m_iPopularity;
        }

        set {
            m_iPopularity = value;
        }
    }

    public int Powershots {
        get {
            return m_iPowershots;
        }

        set {
            m_iPowershots = value;
        }
    }

    public Texture2D UserPic {
        get {
            return m_userPic;
        }
        set {
            m_userPic = value;
        }
    }

    public void SetValues() {
        
    }
    #region IBinarySerializable implementation
    /// <summary>
    /// Writes the ints in name order with the name string between Runs and T4, then FBId and FBName
    /// last.
    /// </summary>
    public void Serialize(BinarySerializer a_serializer) {
        a_serializer.SerializePrimitive<int>(Balls);
        // Cash and Coins go through their getters, so negative values are written as 0.
        a_serializer.SerializePrimitive<int>(Cash);
        a_serializer.SerializePrimitive<int>(Coins);
        a_serializer.SerializePrimitive<int>(Energy);
        a_serializer.SerializePrimitive<int>(Fifties);
        a_serializer.SerializePrimitive<int>(Hundreads);
        a_serializer.SerializePrimitive<int>(Id);
        a_serializer.SerializePrimitive<int>(Level);
        a_serializer.SerializePrimitive<int>(Losses);
        a_serializer.SerializePrimitive<int>(Popularity);
        a_serializer.SerializePrimitive<int>(Powershots);
        a_serializer.SerializePrimitive<int>(Runs);
        
        a_serializer.SerializePrimitive<string>(StrName);
        
        a_serializer.SerializePrimitive<int>(T4);
        a_serializer.SerializePrimitive<int>(T6);
        a_serializer.SerializePrimitive<int>(Wickets);
        a_serializer.SerializePrimitive<int>(Wins);
        a_serializer.SerializePrimitive<int>(Xp);
        
        a_serializer.SerializePrimitive<string>(FBId);
        a_serializer.SerializePrimitive<string>(FBName);
    }

    /// <summary>
    /// Reads back in exactly the order Serialize wrote and assigns through the setters. Draws and
    /// UserPic keep whatever the object already held.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer) {
        Balls = a_deserializer.DeserializePrimitive<int>();
        Cash = a_deserializer.DeserializePrimitive<int>();
        Coins = a_deserializer.DeserializePrimitive<int>();
        Energy = a_deserializer.DeserializePrimitive<int>();
        Fifties = a_deserializer.DeserializePrimitive<int>();
        Hundreads = a_deserializer.DeserializePrimitive<int>();
        Id = a_deserializer.DeserializePrimitive<int>();
        Level = a_deserializer.DeserializePrimitive<int>();
        Losses = a_deserializer.DeserializePrimitive<int>();
        Popularity = a_deserializer.DeserializePrimitive<int>();
        Powershots = a_deserializer.DeserializePrimitive<int>();
        Runs = a_deserializer.DeserializePrimitive<int>();
        
        StrName = a_deserializer.DeserializePrimitive<string>();
       
        T4 = a_deserializer.DeserializePrimitive<int>();
        T6 = a_deserializer.DeserializePrimitive<int>();
        Wickets = a_deserializer.DeserializePrimitive<int>();
        Wins = a_deserializer.DeserializePrimitive<int>();
        Xp = a_deserializer.DeserializePrimitive<int>();

        FBId = a_deserializer.DeserializePrimitive<string>();
        FBName = a_deserializer.DeserializePrimitive<string>();
    }
    #endregion

}
