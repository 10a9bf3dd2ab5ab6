// Stand-in for the game server's campsites: one campsite per map with up to 9 tents, camping, harvest or strike, upgrade, robbing and the reports.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public static partial class Err
    {
        public const int CampsiteNotFound = 10340;
        public const int CampsiteCampingDupli = 10341;
        public const int CampsiteNotCamped = 10342;
        public const int CampsiteFull = 10343;
        public const int CampsiteLevelIsMax = 10344;
        public const int CampsiteNoMoney = 10345;
        public const int CampsiteFireCountInsufficient = 10346;
        public const int CampsiteNoTarget = 10347;
    }

    // CampBattleReport (61 B): i64 time, i64 robbed hero id, u8 winner, 3 x i32 lost resources, char robber name[32]
    public sealed class CampReport
    {
        public long Time;
        public ulong Robbed;
        public int Winner;
        public readonly int[] Lost = new int[3];
        public string Robber;
    }

    public sealed partial class GameSession
    {
        const int MaxTents = 9;                 // StringLeng.MAX_CAMPSITE_BASEINFO_CAMPS

        // The map's campsite: three tiles right of CFG_Map's born point (MasterCampInfo.MakeInstanceId).
        ulong CampsiteOf(int mapId)
        {
            UFramework.CFG_Map map;
            if (!World.Data.Maps.TryGetValue(mapId, out map))
            {
                return 0;
            }
            ulong x = (ulong)((int)(map.BornX / TileSize) + 3), y = (ulong)(int)(map.BornY / TileSize);
            return (7ul << 56) | ((ulong)mapId & 0xFFFFFF) << 32 | (x & 0xFFFF) << 16 | (y & 0xFFFF);
        }

        // The roles camping at a campsite, in tent order.
        List<RoleState> Campers(ulong campsiteId)
        {
            return World.RolesByAccount.Values.SelectMany(a => a.Roles).Where(r => campsiteId != 0 && r.Camp.CampsiteId == campsiteId)
                .OrderBy(r => r.Id).ToList();
        }

        // 2091 NmCampsiteBaseinfoSyn: u64 campsite, u8 level (unused), 9 x u8 tent levels (0 = free)
        PacketWriter CampsiteInfo(ulong campsiteId)
        {
            List<RoleState> campers = Campers(campsiteId);
            PacketWriter w = new PacketWriter().ULong(campsiteId).Byte(0);
            for (int i = 0; i < MaxTents; i++)
            {
                w.Byte(i < campers.Count ? campers[i].Camp.CampLevel : 0);
            }
            return w;
        }

        void SendCampsites(int mapId)
        {
            ulong id = CampsiteOf(mapId);
            if (id != 0)
            {
                Send(2091, CampsiteInfo(id));
            }
        }

        // The campsite's tents and the role's camping flag changed: everyone on the map gets 2091, the others 2011 flags.
        void CampsiteChanged(ulong campsiteId)
        {
            Send(2091, CampsiteInfo(campsiteId));
            foreach (GameSession other in OthersOnMap(Role.MapId))
            {
                other.Send(2091, CampsiteInfo(campsiteId));
                other.Send(2011, new PacketWriter().Long((long)Role.Id).Byte(1).Byte(10).Int(Role.Flags));
            }
            SendCampInfo();
        }

        // Seconds camped so far (2092 campSecTimer).
        int CampSeconds(RoleState role)
        {
            long start;
            return role.Camp.CampsiteId == 0 || !World.CampStart.TryGetValue(role.Id, out start) ? 0 : (int)(GameWorld.Now() - start);
        }

        // A CFG_Campsite cost or make entry {ct, tid, cv} as a currency type.
        static int CurrencyOf(int[] entry)
        {
            return entry[1] >= 1 && entry[1] <= 5 ? entry[1] : entry[0];
        }

        PacketWriter CampTail(PacketWriter w)
        {
            foreach (int v in Role.Camp.LostRes)
            {
                w.Int(v);
            }
            return w;
        }

        [Handles(1039)] // NmCampsiteCampingReq: u64 campsite -> 2087 {err, i64 campId, i32 timer, 3 x i32 lost}, 2091, 2092
        void CampsiteCamping(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong id = r.ULong();
            if (id == 0 || id != CampsiteOf(Role.MapId))
            {
                SendErr(2087, Err.CampsiteNotFound);
                return;
            }
            if (Role.Camp.CampsiteId != 0)
            {
                SendErr(2087, Err.CampsiteCampingDupli);
                return;
            }
            if (Campers(id).Count >= MaxTents)
            {
                SendErr(2087, Err.CampsiteFull);
                return;
            }
            Role.Camp.CampsiteId = id;
            Array.Clear(Role.Camp.LostRes, 0, 3);
            World.CampStart[Role.Id] = GameWorld.Now();
            Role.Flags |= 1 << 2;           // eRoleFlags.Camping
            Send(2087, CampTail(new PacketWriter().Int(Err.Success).Long((long)id).Int(0)));
            CampsiteChanged(id);
        }

        [Handles(1040)] // NmCampsiteDiscampingReq -> harvest when camped long enough (once a day) or strike: 2069, 2088 {err, i64 0, i32 timer, 3 x i32, bool got, [3 x i32]}
        void CampsiteDiscamping(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong id = Role.Camp.CampsiteId;
            if (id == 0)
            {
                SendErr(2088, Err.CampsiteNotCamped);
                return;
            }
            CampsiteRow row;
            Tables.Campsites.TryGetValue(Role.Camp.CampLevel, out row);
            int seconds = CampSeconds(Role);
            bool got = row != null && seconds >= row.Time && Role.Camp.RecvYMD != GameWorld.Ymd();
            int[] gained = new int[3];
            if (got)
            {
                for (int i = 0; i < 3 && i < row.MakeRes.Count; i++)
                {
                    gained[i] = Math.Max(0, row.MakeRes[i][2] - Role.Camp.LostRes[i]);
                    AddCurrency(CurrencyOf(row.MakeRes[i]), gained[i]);
                }
                Role.Camp.RecvYMD = GameWorld.Ymd();
            }
            Role.Camp.CampsiteId = 0;
            Array.Clear(Role.Camp.LostRes, 0, 3);
            World.CampStart.Remove(Role.Id);
            Role.Flags &= ~(1 << 2);
            PacketWriter w = CampTail(new PacketWriter().Int(Err.Success).Long(0).Int(0)).Bool(got);
            if (got)
            {
                foreach (int v in gained)
                {
                    w.Int(v);
                }
            }
            Send(2088, w);
            CampsiteChanged(id);
        }

        [Handles(1041)] // NmCampsiteUpgradeReq -> the CFG_Campsite UpgradeCost as 2069, 2089 {err}, 2092 the new level
        void CampsiteUpgrade(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            CampsiteRow row;
            if (!Tables.Campsites.TryGetValue(Role.Camp.CampLevel, out row) || !Tables.Campsites.ContainsKey(Role.Camp.CampLevel + 1)
                || row.UpgradeCost.Count == 0)
            {
                SendErr(2089, Err.CampsiteLevelIsMax);
                return;
            }
            if (row.UpgradeCost.Any(c => Role.Currency[CurrencyOf(c)] < c[2]))
            {
                SendErr(2089, Err.CampsiteNoMoney);
                return;
            }
            foreach (int[] c in row.UpgradeCost)
            {
                AddCurrency(CurrencyOf(c), -c[2]);
            }
            Role.Camp.CampLevel++;
            SendErr(2089, Err.Success);
            if (Role.Camp.CampsiteId != 0)
            {
                CampsiteChanged(Role.Camp.CampsiteId);
            }
            else
            {
                SendCampInfo();
            }
        }

        [Handles(1038)] // NmCampsiteQueryReq: u64 campsite -> 2086 {err, i64 campsite, u8 n, n x CampFullInfo} (the other campers)
        void CampsiteQuery(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong id = r.ULong();
            if (id == 0 || id != CampsiteOf(Role.MapId))
            {
                SendErr(2086, Err.CampsiteNotFound);
                return;
            }
            List<RoleState> campers = Campers(id).Where(c => c != Role).ToList();
            PacketWriter w = new PacketWriter().Int(Err.Success).Long((long)id).Byte(campers.Count);
            foreach (RoleState c in campers)
            {
                // CampFullInfo: u64 hero, u8 camp level, i32 hero template, 3 x i32 lost, char name[32]
                w.ULong(c.Id).Byte(c.Camp.CampLevel).Int(c.TemplateId);
                foreach (int v in c.Camp.LostRes)
                {
                    w.Int(v);
                }
                w.Fixed(c.Name, Records.NameLen);
            }
            Send(2086, w);
        }

        [Handles(1042)] // NmCampsiteFireReq: i64 campsite, i64 target -> 2069 the robbed resources, 2090 {err}, 2093 the report to both
        void CampsiteFire(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            ulong id = (ulong)r.Long();
            ulong targetId = (ulong)r.Long();
            RoleState target = Campers(id).Find(c => c.Id == targetId && c != Role);
            if (target == null)
            {
                SendErr(2090, Err.CampsiteNoTarget);
                return;
            }
            // Robs a day: CFG_LevelUpPlayer.CampFireCount at the role's level.
            UFramework.CFG_LevelUpPlayer level;
            int allowed = World.Data.PlayerLevels.TryGetValue(Role.Level, out level) ? level.CampFireCount : 0;
            if (Role.Camp.RobYMD != GameWorld.Ymd())
            {
                Role.Camp.RobYMD = GameWorld.Ymd();
                Role.Camp.RobCount = 0;
            }
            if (Role.Camp.RobCount >= allowed)
            {
                SendErr(2090, Err.CampsiteFireCountInsufficient);
                return;
            }
            Role.Camp.RobCount++;
            // No battle: the robber takes what the client shows (CampFullInfo.GetOnceRabValueInReal): the tent's make
            // value less what it lost and its safe share, at most its FireScale share.
            CampsiteRow row;
            Tables.Campsites.TryGetValue(target.Camp.CampLevel, out row);
            CampReport report = new CampReport { Time = GameWorld.Now(), Robbed = target.Id, Winner = 1, Robber = Role.Name };
            for (int i = 0; row != null && i < 3 && i < row.MakeRes.Count; i++)
            {
                int cv = row.MakeRes[i][2];
                float real = cv - target.Camp.LostRes[i] - cv * row.SaveScale;
                int v = (int)(real > cv * row.FireScale ? cv * row.FireScale : Math.Max(0, real));
                target.Camp.LostRes[i] += v;
                report.Lost[i] = v;
                AddCurrency(CurrencyOf(row.MakeRes[i]), v);
            }
            report.Winner = report.Lost.Any(v => v > 0) ? 2 : 1;     // 2: robbed (CampBattleReportUnit then shows the losses)
            target.Camp.ReportCount++;
            Role.Camp.ReportCount++;
            World.CampReports.Add(report);
            SendErr(2090, Err.Success);
            SendCampInfo();
            Send(2093, Report(new PacketWriter().Long((long)Role.Id), report));
            GameSession other = SessionOfRole(target.Id);
            if (other != null)
            {
                other.Send(2093, Report(new PacketWriter().Long((long)target.Id), report));
                other.SendCampInfo();
            }
        }

        static PacketWriter Report(PacketWriter w, CampReport report)
        {
            w.Long(report.Time).Long((long)report.Robbed).Byte(report.Winner);
            foreach (int v in report.Lost)
            {
                w.Int(v);
            }
            return w.Fixed(report.Robber, Records.NameLen);
        }

        [Handles(1043)] // NmCampsiteReportReq -> 2094 {err, u8 n, n x CampBattleReport} (the robberies by or of the role)
        void CampsiteReports(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            List<CampReport> reports = World.CampReports.Where(p => p.Robbed == Role.Id || p.Robber == Role.Name)
                .OrderByDescending(p => p.Time).Take(255).ToList();
            PacketWriter w = new PacketWriter().Int(Err.Success).Byte(reports.Count);
            foreach (CampReport report in reports)
            {
                Report(w, report);
            }
            Role.Camp.ReportCount = reports.Count;
            Send(2094, w);
        }
    }

    public sealed partial class GameWorld
    {
        public readonly Dictionary<ulong, long> CampStart = new Dictionary<ulong, long>();     // role -> camping since (epoch s)
        public readonly List<CampReport> CampReports = new List<CampReport>();
    }
}
