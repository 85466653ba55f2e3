// Stands in for the game's web server: the state it keeps in memory (players and profiles, items owned and equipped,
// scores, rivals, challenges, pokes, uploaded records) and the members the host and tests use to read or seed it.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        private readonly Dictionary<int, ServerUser> m_users = new Dictionary<int, ServerUser>();
        private readonly List<ServerChallenge> m_challenges = new List<ServerChallenge>();
        private readonly Random m_random = new Random(7);
        private int m_nextUid = 1;
        private int m_nextChallengeId = 1;

        /// <summary>
        /// A server with a small world of other players (uids 9001 to 9005), so that a new guest finds opponents.
        /// </summary>
        public StandInServer()
        {
            m_nextUid = 9001;
            string[] l_names = { "Arjun", "Ben", "Chloe", "Dev", "Emma" };
            for (int i = 0; i < l_names.Length; i++)
            {
                NewUser(l_names[i], i * 400);
            }
            m_nextUid = 1;
        }

        /// <summary>
        /// Sets what a newly registered guest starts with from a profile in the game's own format (the fields of
        /// Player/GetGuestUser: coins, cash, xp, level, energy as strings); without it a guest starts at zero, level 1.
        /// </summary>
        public void LoadStartProfile(string a_profileJson)
        {
            System.Text.Json.Nodes.JsonObject l_profile = System.Text.Json.Nodes.JsonNode.Parse(a_profileJson) as System.Text.Json.Nodes.JsonObject;
            if (l_profile == null)
            {
                return;
            }
            lock (m_lock)
            {
                m_startProfile = new ServerUser
                {
                    Coins = Int(l_profile, "coins"),
                    Cash = Int(l_profile, "cash"),
                    Xp = Int(l_profile, "xp"),
                    Level = System.Math.Max(1, Int(l_profile, "level")),
                    Energy = Int(l_profile, "energy"),
                };
            }
        }

        private ServerUser m_startProfile = new ServerUser { Level = 1 };

        private readonly List<ServerScore> m_scores = new List<ServerScore>();
        private readonly List<KeyValuePair<int, int>> m_pokes = new List<KeyValuePair<int, int>>();

        /// <summary>Scores received (SetScore, SetScoreBulk), and those a test added.</summary>
        public IReadOnlyList<ServerScore> Scores
        {
            get { lock (m_lock) { return m_scores.ToArray(); } }
        }

        /// <summary>Pokes received, as (from uid, to uid).</summary>
        public IReadOnlyList<KeyValuePair<int, int>> Pokes
        {
            get { lock (m_lock) { return m_pokes.ToArray(); } }
        }

        /// <summary>Match records received (SetMatchData), as their JSON text.</summary>
        private readonly List<string> m_matchData = new List<string>();

        /// <summary>Operator billing records received, as their JSON text.</summary>
        private readonly List<string> m_billingRecords = new List<string>();

        /// <summary>Challenges, in the order they were started.</summary>
        public IReadOnlyList<ServerChallenge> Challenges
        {
            get { lock (m_lock) { return m_challenges.ToArray(); } }
        }

        /// <summary>The player with this uid, or null.</summary>
        public ServerUser User(int a_uid)
        {
            lock (m_lock)
            {
                return UserOrNull(a_uid);
            }
        }

        /// <summary>Adds another player (a social-network id makes them a possible friend); returns the uid.</summary>
        public int AddPlayer(string a_name, int a_xp, string a_fbUid = null)
        {
            lock (m_lock)
            {
                ServerUser l_user = NewUser(a_name, a_xp);
                l_user.FbUid = a_fbUid;
                return l_user.Uid;
            }
        }

        /// <summary>Records a score as if the player had sent it on that day (mode 0 Arcade, 1 Endless).</summary>
        public void AddScore(int a_uid, int a_score, int a_mode, DateTime a_day)
        {
            lock (m_lock)
            {
                m_scores.Add(new ServerScore(a_uid, a_score, a_mode, a_day.Date));
            }
        }

        /// <summary>Starts a challenge from one player to another as if the first had sent it; returns its id.</summary>
        public int AddChallenge(int a_fromUid, int a_toUid, int a_target)
        {
            lock (m_lock)
            {
                ServerChallenge l_challenge = new ServerChallenge { Id = m_nextChallengeId++, Uid = a_fromUid, OppUid = a_toUid, Target = a_target, Start = UnixNow() };
                m_challenges.Add(l_challenge);
                return l_challenge.Id;
            }
        }

        private ServerUser NewUser(string a_name, int a_xp)
        {
            ServerUser l_user = new ServerUser { Uid = m_nextUid++, Xp = a_xp, Level = 1 };
            l_user.Name = a_name ?? GuestName(l_user.Uid);
            GiveStartItems(l_user);
            m_users[l_user.Uid] = l_user;
            return l_user;
        }

        private ServerUser UserOrNull(int a_uid)
        {
            ServerUser l_user;
            return m_users.TryGetValue(a_uid, out l_user) ? l_user : null;
        }

        /// <summary>A guest is known by its uid, as the game names it.</summary>
        private static string GuestName(int a_uid)
        {
            return a_uid.ToString(CultureInfo.InvariantCulture);
        }

        private static long UnixNow()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }

    /// <summary>A player as the server keeps it.</summary>
    public sealed class ServerUser
    {
        public int Uid;
        public string Name;
        public string DeviceId;
        public string DeviceToken;
        public string FbUid;
        public HashSet<string> FbFriends = new HashSet<string>();
        public int Coins, Cash, Xp, Level, Energy, Wins, Losses, Draws, Popularity, Powershots, Fours, Sixes, Wickets, Hundreds, Fifties, Runs;
        /// <summary>Item id to count owned.</summary>
        public Dictionary<int, int> Owned = new Dictionary<int, int>();
        public HashSet<int> Equipped = new HashSet<int>();
        public List<int> Rivals = new List<int>();
    }

    /// <summary>A challenge: the challenger's score (Target) and, once played, the opponent's (OppTarget).</summary>
    public sealed class ServerChallenge
    {
        public int Id, Uid, OppUid, Target, Wickets, Balls, Mode, OppWickets, OppBalls;
        public int? OppTarget;
        public long Start;
        public HashSet<int> ClosedBy = new HashSet<int>();

        /// <summary>The uid with the higher score once both have played; 0 for a draw or while open.</summary>
        public int WinnerUid
        {
            get
            {
                if (OppTarget == null || OppTarget.Value == Target)
                {
                    return 0;
                }
                return OppTarget.Value > Target ? OppUid : Uid;
            }
        }
    }

    /// <summary>One score sent by a player.</summary>
    public sealed class ServerScore
    {
        public ServerScore(int a_uid, int a_score, int a_mode, DateTime a_day)
        {
            Uid = a_uid;
            Score = a_score;
            Mode = a_mode;
            Day = a_day;
        }

        public int Uid { get; }
        public int Score { get; }
        public int Mode { get; }
        public DateTime Day { get; }
    }
}
