/*
 * Holds one challenge record that pairs the player's values with the opponent's. Most values sit
 * in public fields, each mirrored by a public property that reads or writes it directly. setValues
 * copies another record into this one, and Serialize and Deserialize stream it through
 * BinarySerializer. All three go through the properties in the same fixed order. Because the
 * fields are public as well, code may use either form with the same effect.
 */
using UnityEngine;

public class CChallengeLogData : IBinarySerializable
{
    /// <summary>
    /// Each field with an opp or Opp prefix backs the matching Opponent property, alongside the
    /// field for the player's own value.
    /// </summary>
    public int iMatchId;
    public int iUid;
    public int iOpponentId;
    public string strFB_uid;
    public string strFB_op_uid;
    public string strName;
    public string strOppName;
    public int iTarget;
    public int iOppTarget;
    public int iWickets;
    public int oppwickets;
    public int balls;
    public int oppballs;
    public int c4;
    public int oppc4;
    public int c6;
    public int oppc6;
    public int t4;
    public int oppt4;
    public int t6;
    public int oppt6;
    public int oppxp;
    /// <summary>
    /// The two picture fields and balltrace have no property and take no part in setValues or
    /// serialization. They keep only what is assigned to them directly.
    /// </summary>
    public string strUserpic;
    public string strOppuserpic;
    public int state;
    /// <summary>
    /// start backs StartTime but is neither copied by setValues nor written by Serialize. After
    /// Deserialize it keeps its earlier value, which is 0 on a new object.
    /// </summary>
    public double start;
    public string strChallenegtype;
    public int balltrace;
    public int win;
    public int oppwin;
    public int claimtime;


    /// <summary>
    /// Each property only forwards to its field, with no checks. Any int, including negative ones,
    /// and null strings pass straight through.
    /// </summary>
    public int MatchID
    {
        get
        {

            return iMatchId;
        }
        set
        {

            iMatchId = value;
        }
    }


    public int UserId
    {
        get
        {

            return iUid;
        }
        set
        {

            iUid = value;
        }
    }


    public int OpponentId
    {
        get
        {

            return iOpponentId;
        }
        set
        {

            iOpponentId = value;
        }
    }


    public string FacebookUserId
    {
        get
        {

            return strFB_uid;
        }
        set
        {

            strFB_uid = value;
        }
    }


    public string FacebookOpponentId
    {
        get
        {

            return strFB_op_uid;
        }
        set
        {

            strFB_op_uid = value;
        }
    }


    public string Name
    {
        get
        {

            return strName;
        }
        set
        {

            strName = value;
        }
    }


    public string OpponentName
    {
        get
        {

            return strOppName;
        }
        set
        {

            strOppName = value;
        }
    }


    public int Target
    {
        get
        {

            return iTarget;
        }
        set
        {

            iTarget = value;
        }
    }


    public int OpponentTarget
    {
        get
        {

            return iOppTarget;
        }
        set
        {

            iOppTarget = value;
        }
    }


    public int Wickets
    {
        get
        {

            return iWickets;
        }
        set
        {

            iWickets = value;
        }
    }


    public int OpponentWickets
    {
        get
        {

            return oppwickets;
        }
        set
        {

            oppwickets = value;
        }
    }


    public int Balls
    {
        get
        {

            return balls;
        }
        set
        {

            balls = value;
        }
    }


    public int OpponentBalls
    {
        get
        {

            return oppballs;
        }
        set
        {

            oppballs = value;
        }
    }


    public int C4
    {
        get
        {

            return c4;
        }
        set
        {

            c4 = value;
        }
    }


    public int OpponentC4
    {
        get
        {

            return oppc4;
        }
        set
        {

            oppc4 = value;
        }
    }


    public int C6
    {
        get
        {

            return c6;
        }
        set
        {

            c6 = value;
        }
    }


    public int OpponentC6
    {
        get
        {

            return oppc6;
        }
        set
        {

            oppc6 = value;
        }
    }


    public int T4
    {
        get
        {

            return t4;
        }
        set
        {

            t4 = value;
        }
    }


    public int OpponentT4
    {
        get
        {

            return oppt4;
        }
        set
        {

            oppt4 = value;
        }
    }


    public int T6
    {
        get
        {

            return t6;
        }
        set
        {

            t6 = value;
        }
    }


    public int OpponentT6
    {
        get
        {

            return oppt6;
        }
        set
        {

            oppt6 = value;
        }
    }


    public int OpponentXP
    {
        get
        {

            return oppxp;
        }
        set
        {

            oppxp = value;
        }
    }


    public int State
    {
        get
        {

            return state;
        }
        set
        {

            state = value;
        }
    }


    /// <summary>
    /// StartTime is the only double, and the only property left out of copying and streaming.
    /// </summary>
    public double StartTime
    {
        get
        {

            return start;
        }
        set
        {

            start = value;
        }
    }


    public string ChallengeType
    {
        get
        {

            return strChallenegtype;
        }
        set
        {

            strChallenegtype = value;
        }
    }

    /// <summary>
    /// Win and OpponentWin are stored separately; nothing here keeps them consistent with each
    /// other.
    /// </summary>
    public int Win
    {
        get
        {

            return win;
        }
        set
        {

            win = value;
        }
    }
    public int OpponentWin
    {
        get
        {

            return oppwin;
        }
        set
        {

            oppwin = value;
        }
    }

    public int ClaimTime
    {
        get
        {

            return claimtime;
        }
        set
        {

            claimtime = value;
        }
    }

    /// <summary>
    /// Copies 27 values from data through the properties, the same set that Serialize writes. data
    /// must not be null. Strings are copied by reference, which has no side effects because .NET
    /// strings are immutable.
    /// </summary>
    public void setValues(CChallengeLogData data)
    {

        this.MatchID = data.MatchID;
        this.UserId = data.UserId;
        this.OpponentId = data.OpponentId;
        this.FacebookUserId = data.FacebookUserId;
        this.FacebookOpponentId = data.FacebookOpponentId;
        this.Name = data.Name;
        this.OpponentName = data.OpponentName;
        this.Target = data.Target;
        this.OpponentTarget = data.OpponentTarget;
        this.Wickets = data.Wickets;
        this.OpponentWickets = data.OpponentWickets;
        this.Balls = data.Balls;
        this.OpponentBalls = data.OpponentBalls;
        this.C4 = data.C4;
        this.OpponentC4 = data.OpponentC4;
        this.C6 = data.C6;
        this.OpponentC6 = data.OpponentC6;
        this.T4 = data.T4;
        this.OpponentT4 = data.OpponentT4;
        this.T6 = data.T6;
        this.OpponentT6 = data.OpponentT6;
        this.OpponentXP = data.OpponentXP;
        this.State = data.State;
        this.ChallengeType = data.ChallengeType;
        this.Win = data.Win;
        this.OpponentWin = data.OpponentWin;
        this.ClaimTime = data.ClaimTime;
    }




    // Serialize and Deserialise
    public void Serialize(BinarySerializer a_serializer)
    {
        // Writes 27 values, 22 ints and 5 strings, in a fixed order that Deserialize reads back in
        // sequence. Adding, removing or reordering one value here needs the same change there.
        // Otherwise every later value is read into the wrong field, and streams written with the
        // old layout no longer read back.
        a_serializer.SerializePrimitive<int>(MatchID);
        a_serializer.SerializePrimitive<int>(UserId);
        a_serializer.SerializePrimitive<int>(OpponentId);
        a_serializer.SerializePrimitive<string>(FacebookUserId);
        a_serializer.SerializePrimitive<string>(FacebookOpponentId);
        a_serializer.SerializePrimitive<string>(Name);
        a_serializer.SerializePrimitive<string>(OpponentName);
        a_serializer.SerializePrimitive<int>(Target);
        a_serializer.SerializePrimitive<int>(OpponentTarget);
        a_serializer.SerializePrimitive<int>(Wickets);
        a_serializer.SerializePrimitive<int>(OpponentWickets);
        a_serializer.SerializePrimitive<int>(Balls);
        a_serializer.SerializePrimitive<int>(OpponentBalls);
        a_serializer.SerializePrimitive<int>(C4);
        a_serializer.SerializePrimitive<int>(OpponentC4);
        a_serializer.SerializePrimitive<int>(C6);
        a_serializer.SerializePrimitive<int>(OpponentC6);
        a_serializer.SerializePrimitive<int>(T4);
        a_serializer.SerializePrimitive<int>(OpponentT4);
        a_serializer.SerializePrimitive<int>(T6);
        a_serializer.SerializePrimitive<int>(OpponentT6);
        a_serializer.SerializePrimitive<int>(OpponentXP);
        a_serializer.SerializePrimitive<int>(State);
        a_serializer.SerializePrimitive<string>(ChallengeType);
        a_serializer.SerializePrimitive<int>(Win);
        a_serializer.SerializePrimitive<int>(OpponentWin);
        a_serializer.SerializePrimitive<int>(ClaimTime);
    }

    /// <summary>
    /// Reads in exactly Serialize's order. The five string reads sit at positions 4 to 7 and 24,
    /// matching the writes, so the types line up.
    /// </summary>
    public void Deserialize(BinarySerializer a_deserializer)
    {
        MatchID = a_deserializer.DeserializePrimitive<int>();
        UserId = a_deserializer.DeserializePrimitive<int>();
        OpponentId = a_deserializer.DeserializePrimitive<int>();
        FacebookUserId = a_deserializer.DeserializePrimitive<string>();
        FacebookOpponentId = a_deserializer.DeserializePrimitive<string>();
        Name = a_deserializer.DeserializePrimitive<string>();
        OpponentName = a_deserializer.DeserializePrimitive<string>();
        Target = a_deserializer.DeserializePrimitive<int>();
        OpponentTarget = a_deserializer.DeserializePrimitive<int>();
        Wickets = a_deserializer.DeserializePrimitive<int>();
        OpponentWickets = a_deserializer.DeserializePrimitive<int>();
        Balls = a_deserializer.DeserializePrimitive<int>();
        OpponentBalls = a_deserializer.DeserializePrimitive<int>();
        C4 = a_deserializer.DeserializePrimitive<int>();
        OpponentC4 = a_deserializer.DeserializePrimitive<int>();
        C6 = a_deserializer.DeserializePrimitive<int>();
        OpponentC6 = a_deserializer.DeserializePrimitive<int>();
        T4 = a_deserializer.DeserializePrimitive<int>();
        OpponentT4 = a_deserializer.DeserializePrimitive<int>();
        T6 = a_deserializer.DeserializePrimitive<int>();
        OpponentT6 = a_deserializer.DeserializePrimitive<int>();
        OpponentXP = a_deserializer.DeserializePrimitive<int>();
        State = a_deserializer.DeserializePrimitive<int>();
        ChallengeType = a_deserializer.DeserializePrimitive<string>();
        Win = a_deserializer.DeserializePrimitive<int>();
        OpponentWin = a_deserializer.DeserializePrimitive<int>();
        ClaimTime = a_deserializer.DeserializePrimitive<int>();
    }
}
