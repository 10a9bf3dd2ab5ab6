// Stand-in for the game server's other config tables (shop, pub, rewards, skills, formations, campsites, general levels, game config, mission rewards).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Google.Protobuf;
using UFramework;

namespace Server
{
    public sealed class WorldTables
    {
        public readonly Dictionary<int, CFG_Shop> Shops = new Dictionary<int, CFG_Shop>();
        public readonly Dictionary<int, CFG_Rewards> Rewards = new Dictionary<int, CFG_Rewards>();
        public readonly Dictionary<int, CFG_Pub> Pubs = new Dictionary<int, CFG_Pub>();
        public readonly Dictionary<int, CFG_Skill> Skills = new Dictionary<int, CFG_Skill>();
        public readonly Dictionary<int, CFG_PassiveSkill> PassiveSkills = new Dictionary<int, CFG_PassiveSkill>();
        public readonly Dictionary<int, CFG_Formation> Formations = new Dictionary<int, CFG_Formation>();
        public readonly SortedDictionary<int, CampsiteRow> Campsites = new SortedDictionary<int, CampsiteRow>();
        public readonly SortedDictionary<int, CFG_LevelUpGeneral> GeneralLevels = new SortedDictionary<int, CFG_LevelUpGeneral>();
        public readonly Dictionary<int, string> GameConfig = new Dictionary<int, string>();
        public readonly Dictionary<int, int> MissionAwards = new Dictionary<int, int>();    // CFG_Mission.ID -> AwardId (field 17)

        static WorldTables _tables;

        // Read once, from the same folder as GameData.
        public static WorldTables Of(GameData data)
        {
            if (_tables == null)
            {
                WorldTables t = new WorldTables();
                string folder = data.Folder;
                foreach (CFG_Shop row in Read(folder, "CFG_Shop", CFG_Shop_ARRAY.Parser).Items) t.Shops[row.ID] = row;
                foreach (CFG_Rewards row in Read(folder, "CFG_Rewards", CFG_Rewards_ARRAY.Parser).Items) t.Rewards[row.ID] = row;
                foreach (CFG_Pub row in Read(folder, "CFG_Pub", CFG_Pub_ARRAY.Parser).Items) t.Pubs[row.Id] = row;
                foreach (CFG_Skill row in Read(folder, "CFG_Skill", CFG_Skill_ARRAY.Parser).Items) t.Skills[row.ID] = row;
                foreach (CFG_PassiveSkill row in Read(folder, "CFG_PassiveSkill", CFG_PassiveSkill_ARRAY.Parser).Items) t.PassiveSkills[row.ID] = row;
                foreach (CFG_Formation row in Read(folder, "CFG_Formation", CFG_Formation_ARRAY.Parser).Items) t.Formations[row.Id] = row;
                foreach (CampsiteRow row in CampsiteRow.ReadAll(Path.Combine(folder, "CFG_Campsite.bytes"))) t.Campsites[row.Lv] = row;
                foreach (CFG_LevelUpGeneral row in Read(folder, "CFG_LevelUpGeneral", CFG_LevelUpGeneral_ARRAY.Parser).Items) t.GeneralLevels[row.Level] = row;
                foreach (CFG_GameConfig row in Read(folder, "CFG_GameConfig", CFG_GameConfig_ARRAY.Parser).Items) t.GameConfig[row.Id] = row.StrValue;
                foreach (ConfigRow row in ConfigRow.ReadAll(Path.Combine(folder, "CFG_Mission.bytes"))) t.MissionAwards[row.Int(1)] = row.Int(17);
                Log.Info("config: {0} shops, {1} rewards, {2} pubs, {3}+{4} skills, {5} formations, {6} campsite levels, {7} general levels",
                    t.Shops.Count, t.Rewards.Count, t.Pubs.Count, t.Skills.Count, t.PassiveSkills.Count, t.Formations.Count,
                    t.Campsites.Count, t.GeneralLevels.Count);
                _tables = t;
            }
            return _tables;
        }

        static T Read<T>(string folder, string table, MessageParser<T> parser) where T : IMessage<T>
        {
            string path = Path.Combine(folder, table + ".bytes");
            if (!File.Exists(path))
            {
                Log.Info("config: no {0}", path);
                return parser.ParseFrom(new byte[0]);
            }
            return parser.ParseFrom(File.ReadAllBytes(path));
        }

        public float Number(int id, float otherwise)
        {
            string text;
            float v;
            return GameConfig.TryGetValue(id, out text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : otherwise;
        }

        public CFG_LevelUpGeneral GeneralLevel(int level)
        {
            CFG_LevelUpGeneral row;
            return GeneralLevels.TryGetValue(level, out row) ? row : null;
        }
    }

    // The CFG_Campsite fields the server needs, read field by field (the game's CFG_Campsite reflection file holds
    // other code): 1 Lv, 4 FigtherNum, 6 Time (seconds of a full camp), 7 UpgradeCost, 8 FireScale, 9 SaveScale, 10 MakeRes ({1 ct, 2 tid, 3 cv}).
    public sealed class CampsiteRow
    {
        public int Lv, FigtherNum, Time;
        public float FireScale, SaveScale;
        public readonly List<int[]> UpgradeCost = new List<int[]>();
        public readonly List<int[]> MakeRes = new List<int[]>();

        public static List<CampsiteRow> ReadAll(string path)
        {
            return ConfigRow.Rows(path).ConvertAll(bytes => Read(bytes.CreateCodedInput()));
        }

        static CampsiteRow Read(CodedInputStream input)
        {
            CampsiteRow row = new CampsiteRow();
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (WireFormat.GetTagFieldNumber(tag))
                {
                    case 1: row.Lv = input.ReadInt32(); break;
                    case 4: row.FigtherNum = input.ReadInt32(); break;
                    case 6: row.Time = input.ReadInt32(); break;
                    case 8: row.FireScale = input.ReadFloat(); break;
                    case 9: row.SaveScale = input.ReadFloat(); break;
                    case 7: row.UpgradeCost.Add(Cost(input.ReadBytes().CreateCodedInput())); break;
                    case 10: row.MakeRes.Add(Cost(input.ReadBytes().CreateCodedInput())); break;
                    default: input.SkipLastField(); break;
                }
            }
            return row;
        }

        // {ct, tid, cv}
        static int[] Cost(CodedInputStream input)
        {
            int[] v = new int[3];
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                int field = WireFormat.GetTagFieldNumber(tag);
                if (field >= 1 && field <= 3 && WireFormat.GetTagWireType(tag) == WireFormat.WireType.Varint)
                {
                    v[field - 1] = input.ReadInt32();
                }
                else
                {
                    input.SkipLastField();
                }
            }
            return v;
        }
    }
}
