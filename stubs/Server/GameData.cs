// Stand-in for the game server's config data: the game's own CFG_<Table>.bytes tables, read with the game's generated classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Google.Protobuf;
using UFramework;

namespace Server
{
    public sealed class GameData
    {
        public readonly Dictionary<int, CFG_Player> Players = new Dictionary<int, CFG_Player>();
        public readonly Dictionary<int, CFG_General> Generals = new Dictionary<int, CFG_General>();
        public readonly Dictionary<int, CFG_Item> Items = new Dictionary<int, CFG_Item>();
        public readonly Dictionary<int, CFG_Map> Maps = new Dictionary<int, CFG_Map>();
        public readonly SortedDictionary<int, CFG_LevelUpPlayer> PlayerLevels = new SortedDictionary<int, CFG_LevelUpPlayer>();
        public readonly Dictionary<int, MissionRow> Missions = new Dictionary<int, MissionRow>();

        public string Folder { get; private set; }

        public static GameData Load(string folder)
        {
            GameData data = new GameData();
            data.Folder = folder;
            foreach (CFG_Player row in data.Read("CFG_Player", CFG_Player_ARRAY.Parser).Items) data.Players[row.ID] = row;
            foreach (CFG_General row in data.Read("CFG_General", CFG_General_ARRAY.Parser).Items) data.Generals[row.ID] = row;
            foreach (CFG_Item row in data.Read("CFG_Item", CFG_Item_ARRAY.Parser).Items) data.Items[row.ID] = row;
            foreach (CFG_Map row in data.Read("CFG_Map", CFG_Map_ARRAY.Parser).Items) data.Maps[row.MapID] = row;
            foreach (CFG_LevelUpPlayer row in data.Read("CFG_LevelUpPlayer", CFG_LevelUpPlayer_ARRAY.Parser).Items) data.PlayerLevels[row.Level] = row;
            foreach (MissionRow row in MissionRow.ReadAll(data.Bytes("CFG_Mission"))) data.Missions[row.ID] = row;
            Log.Info("config {0}: {1} players, {2} generals, {3} items, {4} maps, {5} levels, {6} missions", folder,
                data.Players.Count, data.Generals.Count, data.Items.Count, data.Maps.Count, data.PlayerLevels.Count, data.Missions.Count);
            return data;
        }

        byte[] Bytes(string table)
        {
            string path = Path.Combine(Folder, table + ".bytes");
            if (!File.Exists(path))
            {
                Log.Info("config: no {0}", path);
                return new byte[0];
            }
            return File.ReadAllBytes(path);
        }

        T Read<T>(string table, MessageParser<T> parser) where T : IMessage<T>
        {
            return parser.ParseFrom(Bytes(table));
        }

        // An item row the client can build (CFG_Item.MainType 1 equip, 2 consume, 4 normal).
        public bool IsItem(int templateId)
        {
            CFG_Item row;
            return Items.TryGetValue(templateId, out row) && (row.MainType == 1 || row.MainType == 2 || row.MainType == 4);
        }

        public int FirstLevel { get { return PlayerLevels.Count == 0 ? 1 : PlayerLevels.Keys.First(); } }

        // Lists in config strings: entries split by ';' (or ','), an entry "id" or "id:count".
        public static List<int[]> ParseIdList(string text)
        {
            List<int[]> list = new List<int[]>();
            foreach (string entry in (text ?? string.Empty).Split(new[] { ';', ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = entry.Split(new[] { ':', '*', '_' }, StringSplitOptions.RemoveEmptyEntries);
                int id, count = 1;
                if (parts.Length == 0 || !int.TryParse(parts[0].Trim(), out id))
                {
                    continue;
                }
                if (parts.Length > 1)
                {
                    int.TryParse(parts[1].Trim(), out count);
                }
                list.Add(new[] { id, count });
            }
            return list;
        }
    }

    // The CFG_Mission fields the server needs. The game's CFG_Mission class uses the engine, so its bytes are read
    // field by field (numbers from UFramework/Config/CFG_Mission.proto).
    public sealed class MissionRow
    {
        public int ID;               // 1
        public int MissionType;      // 5  eMissionType
        public int CondType;         // 7.1
        public int CondMin;          // 7.2
        public int CondMax;          // 7.3
        public int PreMission;       // 12
        public readonly List<int[]> Duties = new List<int[]>();   // 8: DutyType, TragetId, Val, P1, P2

        public static List<MissionRow> ReadAll(byte[] bytes)
        {
            return ConfigRow.Rows(bytes).ConvertAll(Read);
        }

        static MissionRow Read(ByteString bytes)
        {
            MissionRow row = new MissionRow();
            CodedInputStream input = bytes.CreateCodedInput();
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (WireFormat.GetTagFieldNumber(tag))
                {
                    case 1: row.ID = input.ReadInt32(); break;
                    case 5: row.MissionType = input.ReadInt32(); break;
                    case 12: row.PreMission = input.ReadInt32(); break;
                    case 7:
                        {
                            int[] c = Ints(input.ReadBytes(), 3);
                            row.CondType = c[0]; row.CondMin = c[1]; row.CondMax = c[2];
                            break;
                        }
                    case 8: row.Duties.Add(Ints(input.ReadBytes(), 5)); break;
                    default: input.SkipLastField(); break;
                }
            }
            return row;
        }

        // A sub-message of int32 fields 1..n.
        static int[] Ints(ByteString bytes, int n)
        {
            int[] values = new int[n];
            CodedInputStream input = bytes.CreateCodedInput();
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                int field = WireFormat.GetTagFieldNumber(tag);
                if (field >= 1 && field <= n && WireFormat.GetTagWireType(tag) == WireFormat.WireType.Varint)
                {
                    values[field - 1] = input.ReadInt32();
                }
                else
                {
                    input.SkipLastField();
                }
            }
            return values;
        }
    }
}
