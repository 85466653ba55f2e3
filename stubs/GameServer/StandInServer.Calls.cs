// Stands in for the game's web server: the index.php calls (class/method) answered from the in-memory state, with the
// reply fields and value kinds (string or number) that the game's parsers read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        private JsonNode Call(string a_call, JsonObject a_in, int a_formUid)
        {
            switch (a_call)
            {
                case "Registration/SetGuestUser": return SetGuestUser(a_in);
                case "Registration/FBMapping": return FacebookMapping(a_in);
                case "Registration/FbReMapping": return FacebookReMapping(a_in);
                case "Registration/UnLink": return UnLink(a_in);
                case "Player/GetGuestUser": return Profile(UserOrNull(Int(a_in, "uid")));
                case "Player/UpdateProfileData": return UpdateProfile(a_in);
                case "Player/GetWorld": return GetWorld(a_in);
                case "Player/GetWorldBulk": return GetWorldBulk(a_in);
                case "Player/GetRivals": return GetRivals(a_in);
                case "Player/SetRivals": return SetRivals(a_in);
                case "Player/GetCash": return GetCash();
                case "Player/GetFbFriendList": return GetFbFriendList(a_in);
                case "Player/SetFbFriendList": return SetFbFriendList(a_in);
                case "Player/OperatorBilling": return OperatorBilling(a_in);
                case "Store/GetConfigData": return GetConfigData(a_in);
                case "Store/GetUserStoreItems": return GetUserStoreItems(a_in);
                case "Store/GetStoreItems": return GetStoreItems(a_in);
                case "Store/Purchase": return Purchase(a_in);
                case "Store/SetDailyBonus": return SetDailyBonus(a_in);
                case "Inventory/UseItemBulk":
                case "Inventory/UseItem": return UseItems(a_in);
                case "Inventory/GetEquipData": return GetEquipData(a_in);
                case "Challenges/StartNewChallenge": return StartNewChallenge(a_in);
                case "Challenges/SetChallengeResult": return SetChallengeResult(a_in);
                case "Challenges/CloseChallenge": return CloseChallenge(a_in);
                case "Challenges/ViewChallenges": return ViewChallenges(a_in);
                case "Challenges/PokePushNotification": return Poke(a_in);
                case "Challenges/SetScore": return SetScore(a_in);
                case "Challenges/SetScoreBulk": return SetScoreBulk(a_in);
                case "Challenges/SetMatchData": return SetMatchData(a_in);
            }
            if (a_call.StartsWith("LeaderBoard/", StringComparison.Ordinal))
            {
                return LeaderBoard(a_call.Substring(12), a_in);
            }
            return null;
        }

        // ------------------------------------------------------------------ registration and profile

        private JsonNode SetGuestUser(JsonObject a_in)
        {
            // One device keeps one account: a second registration from the same device gets its uid back.
            string l_device = Str(a_in, "unityid");
            ServerUser l_user = m_users.Values.FirstOrDefault(u => !string.IsNullOrEmpty(l_device) && u.DeviceId == l_device);
            if (l_user == null)
            {
                l_user = NewUser(null, m_startProfile.Xp);
                l_user.DeviceId = l_device;
                l_user.Coins = m_startProfile.Coins;
                l_user.Cash = m_startProfile.Cash;
                l_user.Level = m_startProfile.Level;
                l_user.Energy = m_startProfile.Energy;
            }
            l_user.DeviceToken = Str(a_in, "device_token");
            return new JsonObject { ["uid"] = l_user.Uid.ToString(CultureInfo.InvariantCulture) };
        }

        private JsonNode Profile(ServerUser a_user)
        {
            if (a_user == null)
            {
                return new JsonObject { ["error"] = "no such user" };
            }
            return new JsonObject
            {
                ["name"] = a_user.Name,
                ["coins"] = S(a_user.Coins),
                ["cash"] = S(a_user.Cash),
                ["xp"] = S(a_user.Xp),
                ["level"] = S(a_user.Level),
                ["energy"] = S(a_user.Energy),
                ["wins"] = S(a_user.Wins),
                ["losses"] = S(a_user.Losses),
                ["draws"] = S(a_user.Draws),
                ["popularity"] = S(a_user.Popularity),
                ["powershots"] = S(a_user.Powershots),
                ["total_four"] = S(a_user.Fours),
                ["total_six"] = S(a_user.Sixes),
                ["total_wc"] = S(a_user.Wickets),
                ["hundreds"] = S(a_user.Hundreds),
                ["fifties"] = S(a_user.Fifties),
                ["total_runs"] = S(a_user.Runs),
            };
        }

        private JsonNode UpdateProfile(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            if (l_user == null)
            {
                return new JsonObject { ["error"] = "no such user" };
            }
            // "add" is the only action the game sends; the amounts carry their sign.
            l_user.Coins += Int(a_in, "coins");
            l_user.Cash += Int(a_in, "cash");
            l_user.Xp += Int(a_in, "xp");
            l_user.Level = LevelForXp(l_user);
            l_user.Energy += Int(a_in, "energy");
            return Profile(l_user);
        }

        private JsonNode FacebookMapping(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "uid"));
            string l_fbUid = Str(a_in, "fb_uid");
            if (l_user == null || string.IsNullOrEmpty(l_fbUid))
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            ServerUser l_owner = m_users.Values.FirstOrDefault(u => u.FbUid == l_fbUid);
            if (l_owner != null && l_owner != l_user)
            {
                return new JsonObject { ["r"] = "This facebook account is already mapped with uid " + l_owner.Uid };
            }
            l_user.FbUid = l_fbUid;
            if (Str(a_in, "name") != null)
            {
                l_user.Name = Str(a_in, "name");
            }
            return new JsonObject { ["r"] = new JsonObject { ["name"] = l_user.Name } };
        }

        private JsonNode FacebookReMapping(JsonObject a_in)
        {
            // The account keeps being played from uid1 (the device's), so the social id moves from uid2 to uid1.
            ServerUser l_user = UserOrNull(Int(a_in, "uid1"));
            ServerUser l_other = UserOrNull(Int(a_in, "uid2"));
            string l_fbUid = Str(a_in, "fb_uid");
            if (l_user == null || string.IsNullOrEmpty(l_fbUid))
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            if (l_other != null && l_other.FbUid == l_fbUid)
            {
                l_other.FbUid = null;
            }
            l_user.FbUid = l_fbUid;
            if (Str(a_in, "name") != null)
            {
                l_user.Name = Str(a_in, "name");
            }
            return new JsonObject { ["r"] = new JsonObject { ["name"] = l_user.Name } };
        }

        private JsonNode UnLink(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "uid1"));
            if (l_user == null)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            if (l_user.FbUid == Str(a_in, "fb_uid"))
            {
                l_user.FbUid = null;
                l_user.FbFriends.Clear();
                l_user.Name = GuestName(l_user.Uid);
            }
            return new JsonObject { ["r"] = new JsonObject { ["name"] = l_user.Name } };
        }

        private JsonNode SetFbFriendList(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "uid"));
            List<string> l_ids = StrList(a_in, "fb_ids");
            if (l_user != null)
            {
                l_user.FbFriends = new HashSet<string>(l_ids);
            }
            JsonArray l_r = new JsonArray();
            foreach (ServerUser l_friend in m_users.Values.Where(u => u.FbUid != null && l_ids.Contains(u.FbUid) && u != l_user))
            {
                l_r.Add(new JsonObject { ["id"] = S(l_friend.Uid), ["fb_uid"] = l_friend.FbUid, ["xp"] = S(l_friend.Xp) });
            }
            // 140 is the answer for "none of these friends plays"; the game then drops its friend list.
            return l_r.Count == 0 ? new JsonObject { ["r"] = "140" } : new JsonObject { ["r"] = l_r };
        }

        private JsonNode GetFbFriendList(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "uid"));
            JsonArray l_r = new JsonArray();
            if (l_user != null)
            {
                foreach (ServerUser l_friend in m_users.Values.Where(u => u.FbUid != null && l_user.FbFriends.Contains(u.FbUid)).Take(Math.Max(0, Int(a_in, "limit"))))
                {
                    l_r.Add(new JsonObject { ["id"] = S(l_friend.Uid), ["fb_uid"] = l_friend.FbUid, ["name"] = l_friend.Name, ["xp"] = S(l_friend.Xp) });
                }
            }
            return new JsonObject { ["r"] = l_r };
        }

        // ------------------------------------------------------------------ opponents and rivals

        private JsonNode GetWorld(JsonObject a_in)
        {
            int l_uid = Int(a_in, "uid");
            List<ServerUser> l_others = m_users.Values.Where(u => u.Uid != l_uid).ToList();
            if (l_others.Count == 0)
            {
                return new JsonObject { ["error"] = "no players" };
            }
            ServerUser l_pick = l_others[m_random.Next(l_others.Count)];
            return new JsonObject { ["name"] = l_pick.Name, ["id"] = S(l_pick.Uid), ["xp"] = S(l_pick.Xp) };
        }

        private JsonNode GetWorldBulk(JsonObject a_in)
        {
            int l_uid = Int(a_in, "uid");
            JsonArray l_r = new JsonArray();
            foreach (ServerUser l_user in m_users.Values.Where(u => u.Uid != l_uid).Take(Math.Max(0, Int(a_in, "limit"))))
            {
                l_r.Add(new JsonObject { ["name"] = l_user.Name, ["id"] = S(l_user.Uid), ["xp"] = S(l_user.Xp), ["fb_uid"] = l_user.FbUid ?? string.Empty });
            }
            return new JsonObject { ["r"] = l_r };
        }

        private JsonNode GetRivals(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "uid"));
            if (l_user == null || l_user.Rivals.Count == 0)
            {
                return new JsonObject { ["response"] = "no rivals" };
            }
            int l_start = Math.Max(0, Int(a_in, "start"));
            int l_end = Int(a_in, "end");
            JsonArray l_list = new JsonArray();
            foreach (int l_rivalId in l_user.Rivals.Skip(l_start).Take(Math.Max(0, l_end - l_start)))
            {
                ServerUser l_rival = UserOrNull(l_rivalId);
                if (l_rival == null)
                {
                    continue;
                }
                List<ServerChallenge> l_between = m_challenges.Where(c => (c.Uid == l_user.Uid && c.OppUid == l_rivalId) || (c.Uid == l_rivalId && c.OppUid == l_user.Uid)).ToList();
                l_list.Add(new JsonObject
                {
                    ["id"] = S(l_rival.Uid),
                    ["fb_uid"] = l_rival.FbUid ?? string.Empty,
                    ["name"] = l_rival.Name,
                    ["xp"] = S(l_rival.Xp),
                    ["tot_challenge"] = S(l_between.Count),
                    ["win"] = l_between.Count(c => c.WinnerUid == l_user.Uid),
                    ["oppwin"] = S(l_between.Count(c => c.WinnerUid == l_rivalId)),
                });
            }
            return new JsonObject { ["response"] = l_list };
        }

        private JsonNode SetRivals(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            int l_rival = Int(a_in, "pid");
            if (l_user == null || UserOrNull(l_rival) == null || l_rival == l_user.Uid)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            if (!l_user.Rivals.Contains(l_rival))
            {
                l_user.Rivals.Add(l_rival);
            }
            return Success();
        }

        // ------------------------------------------------------------------ challenges

        private JsonNode StartNewChallenge(JsonObject a_in)
        {
            ServerChallenge l_challenge = new ServerChallenge
            {
                Id = m_nextChallengeId++,
                Uid = Int(a_in, "userid"),
                OppUid = Int(a_in, "oppid"),
                Target = Int(a_in, "target"),
                Wickets = Int(a_in, "wickets"),
                Balls = Int(a_in, "balls"),
                Mode = Int(a_in, "mode"),
                Start = UnixNow(),
            };
            if (UserOrNull(l_challenge.Uid) == null || UserOrNull(l_challenge.OppUid) == null)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            m_challenges.Add(l_challenge);
            return new JsonObject { ["r"] = "success", ["id"] = S(l_challenge.Id) };
        }

        private JsonNode SetChallengeResult(JsonObject a_in)
        {
            ServerChallenge l_challenge = m_challenges.FirstOrDefault(c => c.Id == Int(a_in, "challengeId"));
            if (l_challenge == null || l_challenge.OppUid != Int(a_in, "userId") || l_challenge.OppTarget != null)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            l_challenge.OppTarget = Int(a_in, "Runs");
            l_challenge.OppWickets = Int(a_in, "Wickets");
            l_challenge.OppBalls = Int(a_in, "Balls");
            ServerUser l_challenger = UserOrNull(l_challenge.Uid);
            ServerUser l_opponent = UserOrNull(l_challenge.OppUid);
            if (l_challenge.WinnerUid == 0)
            {
                l_challenger.Draws++;
                l_opponent.Draws++;
            }
            else
            {
                UserOrNull(l_challenge.WinnerUid).Wins++;
                UserOrNull(l_challenge.WinnerUid == l_challenger.Uid ? l_opponent.Uid : l_challenger.Uid).Losses++;
            }
            return Success();
        }

        private JsonNode CloseChallenge(JsonObject a_in)
        {
            int l_uid = Int(a_in, "userId");
            ServerChallenge l_challenge = m_challenges.FirstOrDefault(c => c.Id == Int(a_in, "challengeId") && (c.Uid == l_uid || c.OppUid == l_uid));
            if (l_challenge == null)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            l_challenge.ClosedBy.Add(l_uid);
            return Success();
        }

        private JsonNode ViewChallenges(JsonObject a_in)
        {
            int l_uid = Int(a_in, "userid");
            ServerUser l_viewer = UserOrNull(l_uid);
            JsonArray l_c = new JsonArray();
            foreach (ServerChallenge l_challenge in m_challenges.Where(c => (c.Uid == l_uid || c.OppUid == l_uid) && !c.ClosedBy.Contains(l_uid)))
            {
                // Every row is told from the viewer's side: uid/name/target are the viewer's, opp* the other player's.
                bool l_mine = l_challenge.Uid == l_uid;
                ServerUser l_other = UserOrNull(l_mine ? l_challenge.OppUid : l_challenge.Uid);
                int l_myScore = l_mine ? l_challenge.Target : (l_challenge.OppTarget ?? 0);
                int l_otherScore = l_mine ? (l_challenge.OppTarget ?? 0) : l_challenge.Target;
                l_c.Add(new JsonObject
                {
                    ["id"] = S(l_challenge.Id),
                    ["uid"] = S(l_uid),
                    ["oppuid"] = S(l_other.Uid),
                    ["fb_uid"] = l_viewer.FbUid ?? string.Empty,
                    ["fb_op_uid"] = l_other.FbUid ?? string.Empty,
                    ["name"] = l_viewer.Name,
                    ["oppname"] = l_other.Name,
                    ["userpic"] = string.Empty,
                    ["oppuserpic"] = string.Empty,
                    ["target"] = S(l_myScore),
                    ["opptarget"] = S(l_otherScore),
                    ["wickets"] = S(l_mine ? l_challenge.Wickets : l_challenge.OppWickets),
                    ["oppwickets"] = l_mine ? l_challenge.OppWickets : l_challenge.Wickets,
                    ["balls"] = S(l_mine ? l_challenge.Balls : l_challenge.OppBalls),
                    ["oppballs"] = l_mine ? l_challenge.OppBalls : l_challenge.Balls,
                    ["c4"] = "0", ["oppc4"] = 0, ["c6"] = "0", ["oppc6"] = 0,
                    ["t4"] = "0", ["oppt4"] = 0, ["t6"] = "0", ["oppt6"] = 0,
                    ["oppxp"] = S(l_other.Xp),
                    ["state"] = S(StateFor(l_challenge, l_uid)),
                    ["start"] = S((int)l_challenge.Start),
                    ["challenegtype"] = "g",
                });
            }
            return new JsonObject { ["c"] = l_c.Count == 0 ? null : l_c };
        }

        /// <summary>The game's CChallengesLog.EChallengeState values, from the viewer's side.</summary>
        private int StateFor(ServerChallenge a_challenge, int a_viewer)
        {
            const int Win = 0, Lose = 1, Pending = 2, Waiting = 3, Expired = 4, Draw = 8;
            if (a_challenge.OppTarget == null)
            {
                if (UnixNow() - a_challenge.Start > 24 * 60 * 60)
                {
                    return Expired;
                }
                return a_challenge.Uid == a_viewer ? Waiting : Pending;
            }
            if (a_challenge.WinnerUid == 0)
            {
                return Draw;
            }
            return a_challenge.WinnerUid == a_viewer ? Win : Lose;
        }

        private JsonNode Poke(JsonObject a_in)
        {
            m_pokes.Add(new KeyValuePair<int, int>(Int(a_in, "uid"), Int(a_in, "opp_uid")));
            return Success();
        }

        // ------------------------------------------------------------------ scores and leaderboards

        private JsonNode SetScore(JsonObject a_in)
        {
            if (UserOrNull(Int(a_in, "uid")) == null)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            m_scores.Add(new ServerScore(Int(a_in, "uid"), Int(a_in, "score"), Int(a_in, "mode"), DateTime.Today));
            return Success();
        }

        private JsonNode SetScoreBulk(JsonObject a_in)
        {
            int l_uid = Int(a_in, "uid");
            JsonArray l_data = a_in["data"] as JsonArray;
            if (UserOrNull(l_uid) == null || l_data == null)
            {
                return new JsonObject { ["r"] = "invalid request" };
            }
            foreach (JsonArray l_row in l_data.OfType<JsonArray>())
            {
                m_scores.Add(new ServerScore(l_uid, ToInt(l_row[0]), ToInt(l_row[1]), DateTime.Today));
            }
            return Success();
        }

        private JsonNode SetMatchData(JsonObject a_in)
        {
            m_matchData.Add(a_in.ToJsonString());
            return Success();
        }

        /// <summary>Alltime/Daily/Weekly/Friend + Arcade (mode 0) or Endless (mode 1); best score per player.</summary>
        private JsonNode LeaderBoard(string a_board, JsonObject a_in)
        {
            int l_uid = Int(a_in, "uid");
            ServerUser l_viewer = UserOrNull(l_uid);
            int l_mode = a_board.EndsWith("Endless", StringComparison.Ordinal) ? 1 : 0;
            DateTime l_day = ParseDay(Str(a_in, "rank_date"));
            IEnumerable<ServerScore> l_scores = m_scores.Where(s => s.Mode == l_mode);
            if (a_board.StartsWith("Daily", StringComparison.Ordinal))
            {
                l_scores = l_scores.Where(s => s.Day == l_day);
            }
            else if (a_board.StartsWith("Weekly", StringComparison.Ordinal))
            {
                l_scores = l_scores.Where(s => s.Day > l_day.AddDays(-7) && s.Day <= l_day);
            }
            else if (a_board.StartsWith("Friend", StringComparison.Ordinal))
            {
                l_scores = l_scores.Where(s => s.Uid == l_uid || IsFriend(l_viewer, UserOrNull(s.Uid)));
            }
            else if (!a_board.StartsWith("Alltime", StringComparison.Ordinal))
            {
                return null;
            }
            List<ServerScore> l_best = l_scores.GroupBy(s => s.Uid).Select(g => g.OrderByDescending(s => s.Score).First())
                .OrderByDescending(s => s.Score).ThenBy(s => s.Uid).ToList();

            JsonArray l_ten = new JsonArray();
            for (int i = 0; i < l_best.Count && i < 10; i++)
            {
                ServerUser l_user = UserOrNull(l_best[i].Uid);
                l_ten.Add(new JsonObject
                {
                    ["uid"] = l_user.Uid,
                    ["fb_uid"] = l_user.FbUid ?? string.Empty,
                    ["name"] = l_user.Name,
                    ["score"] = S(l_best[i].Score),
                    ["rank"] = i + 1,
                    ["friend"] = IsFriend(l_viewer, l_user) ? 1 : 0,
                    ["location"] = string.Empty,
                });
            }
            int l_rank = l_best.FindIndex(s => s.Uid == l_uid);
            JsonNode l_player = "no record";
            if (l_rank >= 0)
            {
                l_player = new JsonObject
                {
                    ["uid"] = S(l_uid),
                    ["fb_uid"] = l_viewer.FbUid ?? string.Empty,
                    ["name"] = l_viewer.Name,
                    ["score"] = S(l_best[l_rank].Score),
                    ["rank"] = S(l_rank + 1),
                    ["friend"] = "0",
                    ["location"] = string.Empty,
                };
            }
            return new JsonObject { ["ten"] = l_ten.Count == 0 ? (JsonNode)"no record" : l_ten, ["player"] = l_player };
        }

        private static bool IsFriend(ServerUser a_viewer, ServerUser a_other)
        {
            return a_viewer != null && a_other != null && a_other.FbUid != null && a_viewer.FbFriends.Contains(a_other.FbUid);
        }

        private static DateTime ParseDay(string a_date)
        {
            // The game sends the date as year-month-day without zero padding, e.g. "2024-3-7".
            string[] l_parts = (a_date ?? string.Empty).Split('-');
            int l_year, l_month, l_day;
            if (l_parts.Length == 3 && int.TryParse(l_parts[0], out l_year) && int.TryParse(l_parts[1], out l_month) && int.TryParse(l_parts[2], out l_day))
            {
                return new DateTime(l_year, l_month, l_day);
            }
            return DateTime.Today;
        }

        // ------------------------------------------------------------------ billing records

        private JsonNode GetCash()
        {
            JsonArray l_offers = new JsonArray();
            foreach (string[] l_offer in s_cashOffers)
            {
                l_offers.Add(new JsonObject
                {
                    ["id"] = l_offer[0], ["cash"] = l_offer[1], ["free_cash"] = l_offer[2], ["usd"] = l_offer[3],
                    ["coins"] = "0", ["ct"] = "1", ["item_name"] = l_offer[1] + " Diamond Balls",
                });
            }
            return new JsonObject { ["response"] = l_offers };
        }

        private static readonly string[][] s_cashOffers =
        {
            new[] { "90001", "100", "0", "0.99" },
            new[] { "90002", "200", "20", "1.99" },
            new[] { "90003", "500", "100", "4.99" },
            new[] { "90004", "1000", "300", "9.99" },
            new[] { "90005", "2500", "1000", "19.99" },
            new[] { "90006", "5000", "2500", "49.99" },
        };

        private JsonNode OperatorBilling(JsonObject a_in)
        {
            // Operator (SMS) billing records are only kept; nothing is credited for them here.
            m_billingRecords.Add(a_in.ToJsonString());
            return new JsonObject { ["response"] = "success" };
        }

        // ------------------------------------------------------------------ helpers

        private static JsonObject Success()
        {
            return new JsonObject { ["r"] = "success" };
        }

        private static string S(int a_value)
        {
            return a_value.ToString(CultureInfo.InvariantCulture);
        }

        private static int Int(JsonObject a_in, string a_key)
        {
            return ToInt(a_in[a_key]);
        }

        private static int ToInt(JsonNode a_node)
        {
            if (a_node is JsonValue l_value)
            {
                if (l_value.TryGetValue(out int l_int))
                {
                    return l_int;
                }
                if (l_value.TryGetValue(out string l_text) && int.TryParse(l_text, NumberStyles.Integer, CultureInfo.InvariantCulture, out l_int))
                {
                    return l_int;
                }
                if (l_value.TryGetValue(out JsonElement l_element) && l_element.ValueKind == JsonValueKind.Number && l_element.TryGetInt32(out l_int))
                {
                    return l_int;
                }
            }
            return 0;
        }

        private static string Str(JsonObject a_in, string a_key)
        {
            JsonNode l_node = a_in[a_key];
            if (l_node is JsonValue l_value && l_value.TryGetValue(out string l_text))
            {
                return l_text;
            }
            return l_node?.ToJsonString();
        }

        private static List<string> StrList(JsonObject a_in, string a_key)
        {
            List<string> l_list = new List<string>();
            if (a_in[a_key] is JsonArray l_array)
            {
                foreach (JsonNode l_node in l_array)
                {
                    if (l_node is JsonValue l_value && l_value.TryGetValue(out string l_text))
                    {
                        l_list.Add(l_text);
                    }
                }
            }
            return l_list;
        }

        private static List<int> IntList(JsonObject a_in, string a_key)
        {
            List<int> l_list = new List<int>();
            if (a_in[a_key] is JsonArray l_array)
            {
                foreach (JsonNode l_node in l_array)
                {
                    l_list.Add(ToInt(l_node));
                }
            }
            else if (a_in[a_key] != null)
            {
                l_list.Add(ToInt(a_in[a_key]));
            }
            return l_list;
        }
    }
}
