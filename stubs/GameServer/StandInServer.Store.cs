// Stands in for the game's web server: the store catalogue and each player's items (owned counts, equipped set),
// answering Store/* and Inventory/* calls. Buying is paid from the player's coins or cash as the server keeps them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class StandInServer
    {
        private List<JsonObject> m_catalogue = new List<JsonObject>();
        private Dictionary<int, int> m_startOwned = new Dictionary<int, int>();
        private HashSet<int> m_startEquipped = new HashSet<int>();

        /// <summary>
        /// True when a catalogue row names a_file as its mesh asset (the name of its asset bundle).
        /// </summary>
        private bool IsCatalogueBundle(string a_file)
        {
            return a_file.Length > 0 && m_catalogue.Any(a_row => Str(a_row, "mesh_asset") == a_file);
        }

        /// <summary>
        /// Sets the catalogue to the rows of a store file in the game's own format ({"items":[...]}, every
        /// value a string). Rows marked owned / equipped there are what a player starts with.
        /// </summary>
        public void LoadStoreCatalogue(string a_itemsJson)
        {
            JsonArray l_items = (JsonNode.Parse(a_itemsJson) as JsonObject)?["items"] as JsonArray;
            if (l_items == null)
            {
                return;
            }
            lock (m_lock)
            {
                m_catalogue = new List<JsonObject>();
                m_startOwned = new Dictionary<int, int>();
                m_startEquipped = new HashSet<int>();
                foreach (JsonObject l_item in l_items.OfType<JsonObject>())
                {
                    JsonObject l_row = (JsonObject)l_item.DeepClone();
                    int l_id = Int(l_row, "itemId");
                    if (Int(l_row, "owned") > 0)
                    {
                        m_startOwned[l_id] = Int(l_row, "owned");
                    }
                    if (Int(l_row, "equipped") == 1)
                    {
                        m_startEquipped.Add(l_id);
                    }
                    l_row.Remove("owned");
                    l_row.Remove("equipped");
                    m_catalogue.Add(l_row);
                }
                // The world's players, made before the catalogue came, start with its items too.
                foreach (ServerUser l_user in m_users.Values)
                {
                    GiveStartItems(l_user);
                }
            }
        }

        /// <summary>A new player's items: the catalogue's starting inventory and outfit.</summary>
        private void GiveStartItems(ServerUser a_user)
        {
            a_user.Owned = new Dictionary<int, int>(m_startOwned);
            a_user.Equipped = new HashSet<int>(m_startEquipped);
        }

        private JsonNode GetConfigData(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            JsonArray l_owned = new JsonArray();
            JsonArray l_equipped = new JsonArray();
            if (l_user != null)
            {
                foreach (KeyValuePair<int, int> l_item in l_user.Owned)
                {
                    l_owned.Add(l_item.Key + "_" + l_item.Value);
                }
                foreach (int l_item in l_user.Equipped)
                {
                    l_equipped.Add(l_item + "_1");
                }
            }
            JsonArray l_store = new JsonArray();
            foreach (JsonObject l_row in m_catalogue)
            {
                l_store.Add(l_row.DeepClone());
            }
            return new JsonObject { ["owned"] = l_owned, ["equipped"] = l_equipped, ["store"] = l_store };
        }

        private JsonNode GetUserStoreItems(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            if (l_user == null)
            {
                return new JsonObject { ["items"] = null };
            }
            JsonArray l_items = new JsonArray();
            foreach (JsonObject l_row in m_catalogue)
            {
                int l_id = Int(l_row, "itemId");
                JsonObject l_item = (JsonObject)l_row.DeepClone();
                int l_count;
                l_item["owned"] = S(l_user.Owned.TryGetValue(l_id, out l_count) ? l_count : 0);
                l_item["equipped"] = l_user.Equipped.Contains(l_id) ? "1" : "0";
                l_items.Add(l_item);
            }
            return new JsonObject { ["items"] = l_items };
        }

        private JsonNode GetStoreItems(JsonObject a_in)
        {
            int l_tag = Int(a_in, "itemTag");
            JsonArray l_items = new JsonArray();
            foreach (JsonObject l_row in m_catalogue.Where(r => l_tag == 0 || Int(r, "itemId") == l_tag || Int(r, "itemId") / 1000 == l_tag))
            {
                l_items.Add(l_row.DeepClone());
            }
            return new JsonObject { ["items"] = l_items };
        }

        private JsonNode Purchase(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            int l_id = Int(a_in, "itemId");
            int l_cash = Int(a_in, "cash");
            int l_coins = Int(a_in, "coins");
            if (l_user == null || !m_catalogue.Any(r => Int(r, "itemId") == l_id))
            {
                return new JsonObject { ["error"] = "invalid request" };
            }
            // The price is paid here; an item the player cannot pay for is not given.
            if (l_cash < 0 || l_coins < 0 || l_user.Cash < l_cash || l_user.Coins < l_coins)
            {
                return new JsonObject { ["error"] = "not enough money", ["itemId"] = S(l_id) };
            }
            l_user.Cash -= l_cash;
            l_user.Coins -= l_coins;
            // A scratch card (17xxx) is not kept, as the game keeps none: only its reward is.
            if (l_id / 1000 != 17)
            {
                Give(l_user, l_id);
            }
            if (a_in["itemId1"] != null && Int(a_in, "itemId1") > 0)
            {
                Give(l_user, Int(a_in, "itemId1"));
            }
            return new JsonObject { ["itemId"] = S(l_id) };
        }

        private JsonNode SetDailyBonus(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            if (l_user == null)
            {
                return new JsonObject { ["error"] = "invalid request" };
            }
            foreach (int l_id in IntList(a_in, "itemIds").Where(i => m_catalogue.Any(r => Int(r, "itemId") == i)))
            {
                Give(l_user, l_id);
            }
            return Success();
        }

        private JsonNode UseItems(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "userId"));
            if (l_user == null)
            {
                return new JsonObject { ["error"] = "invalid request" };
            }
            bool l_consume = Str(a_in, "type") == "consume";
            foreach (int l_id in IntList(a_in, "itemId"))
            {
                int l_count;
                if (!l_user.Owned.TryGetValue(l_id, out l_count) || l_count <= 0)
                {
                    continue;
                }
                if (l_consume)
                {
                    l_user.Owned[l_id] = l_count - 1;
                }
                else
                {
                    // One item per category (the id's thousands) is worn at a time.
                    l_user.Equipped.RemoveWhere(e => e / 1000 == l_id / 1000);
                    l_user.Equipped.Add(l_id);
                }
            }
            return Success();
        }

        private JsonNode GetEquipData(JsonObject a_in)
        {
            ServerUser l_user = UserOrNull(Int(a_in, "uid"));
            if (l_user == null || l_user.Equipped.Count == 0)
            {
                return new JsonObject { ["r"] = null };
            }
            JsonArray l_r = new JsonArray();
            foreach (int l_id in l_user.Equipped)
            {
                l_r.Add(new JsonObject { ["itemId"] = S(l_id), ["equipped"] = "1" });
            }
            return new JsonObject { ["r"] = l_r };
        }

        private static void Give(ServerUser a_user, int a_itemId)
        {
            int l_count;
            a_user.Owned.TryGetValue(a_itemId, out l_count);
            a_user.Owned[a_itemId] = l_count + 1;
        }
    }
}
