// Stand-in for the game server's battles: the wars running, their fighters and turns, and the plain fight rules (damage = attack - defence, at least 1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Google.Protobuf;
using UFramework;

namespace Server
{
    // The CFG_War fields the server needs. The game's CFG_War class uses the engine's enums, so its bytes are read
    // field by field (numbers from UFramework/Config/CFG_War.proto).
    public sealed class WarRow
    {
        public int ID;                  // 1
        public int WarType;             // 4  WarType: 0 PvE, 1 PvP
        public string DataResName;      // 6  the war map's tile data (WarData_<id>.json)
        public int ColCnt, RowCnt;      // 8, 9
        public int MaxRound;            // 14 half turns (MaxRound / 2 full turns, the client's count) before the war ends in a draw
        public string Enemys;           // 17 CFG_General ids of the enemy side
        public int ChallengeCost;       // 18 phy
        public readonly int[] FirstPassCurrency = new int[5];   // 20-24 wood, ore, jade, acer, copper
        public string FirstPassRewards; // 25 "tid:count;..."
        public readonly int[] PassCurrency = new int[5];        // 26-30
        public string PassFixedRewards; // 31
        public string OpenConditions;   // 35 LitJson [{openType, value}] or "null"

        public static WarRow From(ConfigRow row)
        {
            WarRow w = new WarRow();
            w.ID = row.Int(1);
            w.WarType = row.Int(4);
            w.DataResName = row.Str(6);
            w.ColCnt = row.Int(8);
            w.RowCnt = row.Int(9);
            w.MaxRound = row.Int(14);
            w.Enemys = row.Str(17);
            w.ChallengeCost = row.Int(18);
            w.FirstPassRewards = row.Str(25);
            w.PassFixedRewards = row.Str(31);
            w.OpenConditions = row.Str(35);
            for (int i = 0; i < 5; i++)
            {
                w.FirstPassCurrency[i] = row.Int(20 + i);
                w.PassCurrency[i] = row.Int(26 + i);
            }
            return w;
        }
    }

    // A config row read field by field: varint fields as ints, length-delimited ones (strings, sub-messages) as strings.
    public sealed class ConfigRow
    {
        readonly Dictionary<int, long> _ints = new Dictionary<int, long>();
        readonly Dictionary<int, string> _strings = new Dictionary<int, string>();

        public int Int(int field) { long v; return _ints.TryGetValue(field, out v) ? (int)v : 0; }
        public string Str(int field) { string v; return _strings.TryGetValue(field, out v) ? v : string.Empty; }

        // The rows of a CFG_<Table>_ARRAY (field 1, repeated).
        public static List<ConfigRow> ReadAll(string path)
        {
            return Rows(path).ConvertAll(Read);
        }

        // The encoded rows of a CFG_<Table>_ARRAY file (field 1, repeated); a missing file has none.
        public static List<ByteString> Rows(string path)
        {
            if (!File.Exists(path))
            {
                Log.Info("config: no {0}", path);
                return new List<ByteString>();
            }
            return Rows(File.ReadAllBytes(path));
        }

        public static List<ByteString> Rows(byte[] bytes)
        {
            List<ByteString> rows = new List<ByteString>();
            CodedInputStream input = new CodedInputStream(bytes);
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                if (WireFormat.GetTagFieldNumber(tag) == 1 && WireFormat.GetTagWireType(tag) == WireFormat.WireType.LengthDelimited)
                {
                    rows.Add(input.ReadBytes());
                }
                else
                {
                    input.SkipLastField();
                }
            }
            return rows;
        }

        static ConfigRow Read(ByteString bytes)
        {
            ConfigRow row = new ConfigRow();
            CodedInputStream input = bytes.CreateCodedInput();
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                int field = WireFormat.GetTagFieldNumber(tag);
                switch (WireFormat.GetTagWireType(tag))
                {
                    case WireFormat.WireType.Varint: row._ints[field] = input.ReadInt64(); break;
                    case WireFormat.WireType.LengthDelimited: row._strings[field] = input.ReadBytes().ToStringUtf8(); break;   // sub-messages too: no UTF-8 check
                    default: input.SkipLastField(); break;
                }
            }
            return row;
        }
    }

    public sealed class WarFighter
    {
        public GeneralState General;            // the role's own general (its CurHp is the fighter's HP), or the enemy's
        public CFG_General Cfg;
        public int Side;                        // WarCampType: 1 A, 2 B
        public int X, Y;
        public bool Done;                       // acted this round

        public ulong Id { get { return General.InstanceId; } }
        public bool Alive { get { return General.CurHp > 0; } }
        public int Attack { get { return General.Attrs[1]; } }                             // power (the client's Atk)
        public int Defence { get { return General.Attrs[5] + General.Attrs[7] / 2; } }     // garrison + physical / 2 (PhysicsDefense)
        public int MoveAbility { get { return General.Attrs[8]; } }
        public int MinAtkDis { get { return Math.Max(1, Cfg == null ? 1 : Cfg.MinAtkDis); } }
        public int MaxAtkDis { get { return Math.Max(MinAtkDis, Cfg == null ? 1 : Cfg.MaxAtkDis); } }

        public int Distance(int x, int y) { return Math.Abs(X - x) + Math.Abs(Y - y); }
    }

    public sealed class WarState
    {
        public GameWorld World;
        public ulong InstanceId;
        public WarRow Row;
        public bool Pve;                                        // side B is the war's own enemies (Roles[2] has no session)
        public readonly RoleState[] Roles = new RoleState[3];   // [1] side A, [2] side B
        public readonly bool[] Prepared = new bool[3];
        public readonly List<WarFighter> Fighters = new List<WarFighter>();
        public bool Started;
        public bool Ended;
        public uint Round = 1;                                  // half turns: side A plays the odd ones
        public bool RoundSent;                                  // a 2030 went out, so the clients' rounds are the server's
        public int Operator = 1;                                // the side whose turn it is
        public long RoundStart;                                 // ms, for the reconnect's passed time

        public int SideOf(RoleState role) { return Roles[1] == role ? 1 : Roles[2] == role ? 2 : 0; }
        public ulong Hero(int side) { return Roles[side].Id; }
        public WarFighter Fighter(ulong id) { return Fighters.Find(f => f.Id == id); }
        public List<WarFighter> Living(int side) { return Fighters.FindAll(f => f.Side == side && f.Alive); }

        public bool Occupied(int x, int y, WarFighter except)
        {
            return Fighters.Exists(f => f != except && f.Alive && f.X == x && f.Y == y);
        }

        public bool OnMap(int x, int y) { return x >= 0 && y >= 0 && x < Row.ColCnt && y < Row.RowCnt; }

        // One attack by the plain rule: the target loses the attacker's attack less its defence, at least 1.
        public int Hit(WarFighter atk, WarFighter dfs)
        {
            int damage = Math.Max(1, atk.Attack - dfs.Defence);
            dfs.General.CurHp = Math.Max(0, dfs.General.CurHp - damage);
            atk.Done = true;
            return damage;
        }

        // The enemy's plain choice: the nearest living fighter of the other side, if it can be hit from where this one
        // stands or from a free tile within its move; false (the fighter ends its turn) otherwise.
        public bool ChooseAttack(WarFighter f, out WarFighter target, out int x, out int y)
        {
            target = null;
            x = f.X;
            y = f.Y;
            foreach (WarFighter t in Living(3 - f.Side))
            {
                if (target == null || f.Distance(t.X, t.Y) < f.Distance(target.X, target.Y))
                {
                    target = t;
                }
            }
            if (target == null)
            {
                return false;
            }
            int d = f.Distance(target.X, target.Y);
            if (d >= f.MinAtkDis && d <= f.MaxAtkDis)
            {
                return true;
            }
            int best = int.MaxValue;
            for (int tx = 0; tx < Row.ColCnt; tx++)
            {
                for (int ty = 0; ty < Row.RowCnt; ty++)
                {
                    int move = f.Distance(tx, ty);
                    int reach = Math.Abs(tx - target.X) + Math.Abs(ty - target.Y);
                    if (move <= f.MoveAbility && move < best && reach >= f.MinAtkDis && reach <= f.MaxAtkDis && !Occupied(tx, ty, f))
                    {
                        best = move;
                        x = tx;
                        y = ty;
                    }
                }
            }
            return best != int.MaxValue;
        }
    }

    public sealed partial class GameWorld
    {
        // The war each role is in (both roles of a PvP war point at the same one).
        public readonly Dictionary<ulong, WarState> Wars = new Dictionary<ulong, WarState>();
        Dictionary<int, WarRow> _warRows;
        SortedDictionary<int, ConfigRow> _generalLevels;

        public WarRow WarRow(int id)
        {
            if (_warRows == null)
            {
                _warRows = new Dictionary<int, WarRow>();
                foreach (ConfigRow row in ConfigRow.ReadAll(Path.Combine(Data.Folder, "CFG_War.bytes")))
                {
                    WarRow w = Server.WarRow.From(row);
                    _warRows[w.ID] = w;
                }
            }
            WarRow found;
            return _warRows.TryGetValue(id, out found) ? found : null;
        }

        // CFG_LevelUpGeneral row of a level.
        public ConfigRow GeneralLevel(int level)
        {
            if (_generalLevels == null)
            {
                _generalLevels = new SortedDictionary<int, ConfigRow>();
                foreach (ConfigRow row in ConfigRow.ReadAll(Path.Combine(Data.Folder, "CFG_LevelUpGeneral.bytes")))
                {
                    _generalLevels[row.Int(CFG_LevelUpGeneral.LevelFieldNumber)] = row;
                }
            }
            ConfigRow found;
            return _generalLevels.TryGetValue(level, out found) ? found : null;
        }

        public WarState WarOf(RoleState role)
        {
            WarState war;
            return role != null && Wars.TryGetValue(role.Id, out war) ? war : null;
        }

        // The session now playing a role (the last one, after a reconnect), or null.
        public GameSession SessionOf(RoleState role)
        {
            return Sessions.FindLast(s => s.Role == role);
        }

        // The war map's born tiles of a side (BornTp 1 = A, 2 = B), from the game's tile data shipped with the server.
        public List<int[]> BornTiles(WarRow row, int side)
        {
            List<int[]> tiles = new List<int[]>();
            string dir = Path.GetDirectoryName(Data.Folder.TrimEnd(Path.DirectorySeparatorChar));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, row.DataResName + ".json", SearchOption.AllDirectories) : new string[0];
            if (files.Length == 0)
            {
                Log.Info("war {0}: no tile data {1}.json under {2}", row.ID, row.DataResName, dir);
                return tiles;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(files[0])))
            {
                foreach (JsonElement tile in doc.RootElement.EnumerateArray())
                {
                    JsonElement born;
                    if (tile.ValueKind == JsonValueKind.Object && tile.TryGetProperty("BornTp", out born) && born.GetInt32() == side)
                    {
                        tiles.Add(new[] { tile.GetProperty("X").GetInt32(), tile.GetProperty("Y").GetInt32() });
                    }
                }
            }
            return tiles;
        }

        // A new war between side A and side B (B = the war's own enemies when enemy is null), registered for both roles.
        public WarState NewWar(WarRow row, RoleState a, RoleState b)
        {
            WarState war = new WarState();
            war.World = this;
            war.InstanceId = NewInstanceId();
            war.Row = row;
            war.Roles[1] = a;
            war.Pve = b == null;
            if (b == null)
            {
                // The enemy side: a hero of its own with the war's enemy generals on the B born tiles.
                b = new RoleState();
                b.Id = NewInstanceId();
                b.Name = string.Empty;
                List<int[]> born = BornTiles(row, 2);
                foreach (int[] entry in GameData.ParseIdList(row.Enemys))
                {
                    GeneralState g = AddGeneral(b, entry[0]);
                    if (g == null)
                    {
                        continue;
                    }
                    int i = war.Fighters.Count;
                    WarFighter f = new WarFighter { General = g, Cfg = Data.Generals[g.TemplateId], Side = 2 };
                    f.X = i < born.Count ? born[i][0] : i;
                    f.Y = i < born.Count ? born[i][1] : row.RowCnt - 1;
                    war.Fighters.Add(f);
                }
                war.Prepared[2] = true;
            }
            war.Roles[2] = b;
            Wars[a.Id] = war;
            if (!war.Pve)
            {
                Wars[b.Id] = war;
            }
            return war;
        }

        // For the duel code: starts a PvP war between two sessions' roles (a is side A and plays first), sending
        // 2026 to both; the rest (prepare 1006, turns, end) goes as in a PvE war. False (nothing sent) when either
        // has no role, is already in a war, or no war row exists.
        public bool StartPvpWar(GameSession a, GameSession b)
        {
            if (a.Role == null || b.Role == null || WarOf(a.Role) != null || WarOf(b.Role) != null)
            {
                return false;
            }
            WarRow row = PvpWarRow();
            if (row == null)
            {
                Log.Info("war: no CFG_War row for a PvP war");
                return false;
            }
            WarState war = NewWar(row, a.Role, b.Role);
            a.SendWarStart(war);
            b.SendWarStart(war);
            return true;
        }

        // The CFG_War row of WarType 1 (PvP) with the lowest id, else the lowest id of all.
        WarRow PvpWarRow()
        {
            WarRow(0);
            WarRow best = null;
            foreach (WarRow row in _warRows.Values)
            {
                bool pvp = row.WarType == 1, bestPvp = best != null && best.WarType == 1;
                if (best == null || (pvp && !bestPvp) || (pvp == bestPvp && row.ID < best.ID))
                {
                    best = row;
                }
            }
            return best;
        }
    }
}
