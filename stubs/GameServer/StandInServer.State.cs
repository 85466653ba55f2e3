// Stands in for the game's web server: the state it keeps in memory (players and profiles, items owned and equipped,
// scores, rivals, challenges, pokes, uploaded records), kept in a file when the host names one (as the real server keeps
// its database across restarts), and the members the host and tests use to read or seed it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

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

        /// <summary>
        /// Sets the levels from the game's XP table ({"levels": [{"id", "totalXP", ...}, ...]} in level order): a
        /// player's level is the last one whose total XP the player's XP has reached. Without it levels stay as they are.
        /// </summary>
        public void LoadLevelTable(string a_xpTableJson)
        {
            System.Text.Json.Nodes.JsonArray l_levels = System.Text.Json.Nodes.JsonNode.Parse(a_xpTableJson)["levels"] as System.Text.Json.Nodes.JsonArray;
            lock (m_lock)
            {
                m_levelTotalXp = l_levels.Select(l => Int((System.Text.Json.Nodes.JsonObject)l, "totalXP")).ToList();
            }
        }

        /// <summary>The total XP each level starts at, level 1 first.</summary>
        private List<int> m_levelTotalXp = new List<int>();

        /// <summary>The level that the player's XP has reached (the level kept when there is no table).</summary>
        private int LevelForXp(ServerUser a_user)
        {
            return m_levelTotalXp.Count == 0 ? a_user.Level : m_levelTotalXp.Count(t => t <= a_user.Xp);
        }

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

        /// <summary>
        /// The file the state is kept in: read at Start when it exists, written after each change. Null (the default)
        /// keeps the state in memory only. The catalogue and start profile are not in it (the host seeds them).
        /// </summary>
        public string StateFile { get; set; }

        private static readonly JsonSerializerOptions s_stateOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        /// <summary>The text last read from or written to StateFile.</summary>
        private string m_savedState;

        /// <summary>What StateFile holds.</summary>
        private sealed class SavedState
        {
            public int NextUid, NextChallengeId;
            public List<ServerUser> Users;
            public List<ServerChallenge> Challenges;
            public List<ServerScore> Scores;
            public List<KeyValuePair<int, int>> Pokes;
            public List<string> MatchData, BillingRecords;
        }

        /// <summary>Replaces the state with the one StateFile holds, when there is one.</summary>
        private void LoadState()
        {
            if (StateFile == null || !File.Exists(StateFile))
            {
                return;
            }
            string l_text = File.ReadAllText(StateFile);
            SavedState l_state = JsonSerializer.Deserialize<SavedState>(l_text, s_stateOptions);
            lock (m_lock)
            {
                m_users.Clear();
                foreach (ServerUser l_user in l_state.Users)
                {
                    m_users[l_user.Uid] = l_user;
                }
                m_challenges.Clear();
                m_challenges.AddRange(l_state.Challenges);
                m_scores.Clear();
                m_scores.AddRange(l_state.Scores);
                m_pokes.Clear();
                m_pokes.AddRange(l_state.Pokes);
                m_matchData.Clear();
                m_matchData.AddRange(l_state.MatchData);
                m_billingRecords.Clear();
                m_billingRecords.AddRange(l_state.BillingRecords);
                m_nextUid = l_state.NextUid;
                m_nextChallengeId = l_state.NextChallengeId;
                m_savedState = l_text;
            }
        }

        /// <summary>Writes the state to StateFile when it changed since it was last read or written. Call it under m_lock.</summary>
        private void SaveState()
        {
            if (StateFile == null)
            {
                return;
            }
            SavedState l_state = new SavedState
            {
                NextUid = m_nextUid, NextChallengeId = m_nextChallengeId, Users = new List<ServerUser>(m_users.Values),
                Challenges = m_challenges, Scores = m_scores, Pokes = m_pokes, MatchData = m_matchData, BillingRecords = m_billingRecords,
            };
            string l_text = JsonSerializer.Serialize(l_state, s_stateOptions);
            if (l_text != m_savedState)
            {
                File.WriteAllText(StateFile + ".tmp", l_text);
                File.Move(StateFile + ".tmp", StateFile, true);
                m_savedState = l_text;
            }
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
                SaveState();
                return l_user.Uid;
            }
        }

        /// <summary>Records a score as if the player had sent it on that day (mode 0 Arcade, 1 Endless).</summary>
        public void AddScore(int a_uid, int a_score, int a_mode, DateTime a_day)
        {
            lock (m_lock)
            {
                m_scores.Add(new ServerScore(a_uid, a_score, a_mode, a_day.Date));
                SaveState();
            }
        }

        /// <summary>Starts a challenge from one player to another as if the first had sent it; returns its id.</summary>
        public int AddChallenge(int a_fromUid, int a_toUid, int a_target)
        {
            lock (m_lock)
            {
                ServerChallenge l_challenge = new ServerChallenge { Id = m_nextChallengeId++, Uid = a_fromUid, OppUid = a_toUid, Target = a_target, Start = UnixNow() };
                m_challenges.Add(l_challenge);
                SaveState();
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
        [JsonIgnore]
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

        /// <summary>For reading the state file.</summary>
        [JsonConstructor]
        private ServerScore()
        {
        }

        [JsonInclude] public int Uid { get; private set; }
        [JsonInclude] public int Score { get; private set; }
        [JsonInclude] public int Mode { get; private set; }
        [JsonInclude] public DateTime Day { get; private set; }
    }
}
