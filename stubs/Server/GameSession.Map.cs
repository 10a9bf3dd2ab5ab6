// Stand-in for the game server's map: players seeing each other, moves, changing maps, another player's info, missions, NPC collection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UFramework;

namespace Server
{
    public static partial class Err
    {
        public const int MissionFailed = 10280;
        public const int MissionNotFoundTemplate = 10281;
        public const int MissionUnacceptable = 10282;
        public const int MissionAccepted = 10283;
        public const int MissionSubmitUnaccepted = 10284;
        public const int MissionSubmitUncompleted = 10285;
    }

    public sealed partial class GameSession
    {
        // The other sessions whose role is on a map.
        IEnumerable<GameSession> OthersOnMap(int mapId)
        {
            return World.Sessions.Where(s => s != this && s.Role != null && s.Role != Role && s.Role.MapId == mapId).ToList();
        }

        // 2016 NmHeroEntermapRes: u64 id, i32 tid, u16 cloth, u8 face, u8 gender, f32 x, f32 y, i32 dir, i32 flags, char name[32]
        static PacketWriter HeroEnter(RoleState r)
        {
            return new PacketWriter().ULong(r.Id).Int(r.TemplateId).UShort(r.Cloth).Byte(r.Face).Byte(r.Sex)
                .Float(r.X).Float(r.Y).Int(r.Dir).Int(r.Flags).Fixed(r.Name, Records.NameLen);
        }

        // After 2007: the pub state, then the map as below.
        void SendMapEntered()
        {
            SendPubs();
            EnterMapView();
        }

        // After 2007 or 2024: the players and campsites of the role's map; the others there see the role come in.
        void EnterMapView()
        {
            foreach (GameSession other in OthersOnMap(Role.MapId))
            {
                Send(2016, HeroEnter(other.Role));
                other.Send(2016, HeroEnter(Role));
            }
            SendCampsites(Role.MapId);
        }

        // The role leaves its map: the others there get 2019.
        void LeaveMap()
        {
            foreach (GameSession other in OthersOnMap(Role.MapId))
            {
                other.Send(2019, new PacketWriter().ULong(Role.Id));
            }
        }

        partial void OnClosed()
        {
            if (Role != null && !World.Sessions.Any(s => s.Role == Role))
            {
                LeaveMap();
                DropChallenges();
            }
        }

        [Handles(1003)] // NmMapMoveStartReq: f32 x, f32 y, i32 dir -> the others on the map: 2021 {u64 id, f32 x, f32 y, i32 dir}
        void MapMoveStart(PacketReader r)
        {
            MapMove(r, 2021);
        }

        [Handles(1004)] // NmMapMoveStopReq: f32 x, f32 y, i32 dir -> the others on the map: 2022 {u64 id, f32 x, f32 y, i32 dir}
        void MapMoveStop(PacketReader r)
        {
            MapMove(r, 2022);
        }

        void MapMove(PacketReader r, short syn)
        {
            if (Role == null)
            {
                return;
            }
            float x = r.Float(), y = r.Float();
            int dir = r.Int();
            CFG_Map map;
            // A move stays on the map (NodeCol x NodeRow tiles of 0.64); one outside it is put back (2023).
            if (World.Data.Maps.TryGetValue(Role.MapId, out map) && (x < 0 || y < 0 || x > map.NodeCol * TileSize || y > map.NodeRow * TileSize))
            {
                Send(2023, new PacketWriter().ULong(Role.Id).Float(Role.X).Float(Role.Y));
                return;
            }
            Role.X = x;
            Role.Y = y;
            Role.Dir = dir;
            foreach (GameSession other in OthersOnMap(Role.MapId))
            {
                other.Send(syn, new PacketWriter().ULong(Role.Id).Float(x).Float(y).Int(dir));
            }
        }

        const float TileSize = 0.64f;           // TileMap.sTileWidth / sTileHeight

        [Handles(1005)] // NmChangeMapReq: u32 mapId, f32 x, f32 y -> 2024 {u32 mapId, f32 x, f32 y}; 2019/2016 to the others
        void ChangeMap(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int mapId = (int)r.UInt();
            float x = r.Float(), y = r.Float();
            CFG_Map map;
            // The target map must exist and be open (CFG_Map.VisistCondition: a passed war); else the role stays.
            if (!World.Data.Maps.TryGetValue(mapId, out map) || (map.VisistCondition != 0 && !Role.PassedWars.Contains((uint)map.VisistCondition)))
            {
                Send(2024, new PacketWriter().UInt((uint)Role.MapId).Float(Role.X).Float(Role.Y));
                return;
            }
            bool sameMap = mapId == Role.MapId;
            if (!sameMap)
            {
                LeaveMap();
            }
            Role.MapId = mapId;
            Role.X = x;
            Role.Y = y;
            Send(2024, new PacketWriter().UInt((uint)mapId).Float(x).Float(y));
            if (sameMap)
            {
                foreach (GameSession other in OthersOnMap(mapId))
                {
                    other.Send(2020, new PacketWriter().ULong(Role.Id).Float(x).Float(y));
                }
            }
            else
            {
                EnterMapView();
            }
            MissionProgress(3, mapId);      // eMissionTargetType.VisitCity
        }

        [Handles(1001)] // NmQueryRoleBaseInfoReq: u8 kind (1 another player), u64 id -> 2012 {err, u8 n, n x (u64 id, i32 tid, char name[32], i32, i32, i16, i16)}
        void QueryRole(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            r.Byte();
            ulong id = r.ULong();
            GameSession other = World.Sessions.FirstOrDefault(s => s.Role != null && s.Role.Id == id);
            if (other == null)
            {
                SendErr(2012, Err.ChallengeTargetOffline);
                return;
            }
            RoleState o = other.Role;
            // OtherHeroInfo(id, tid, name, exp, level, grade, trans): renown exp, renown level, the main general's grade and rebirth.
            Send(2012, new PacketWriter().Int(Err.Success).Byte(1).ULong(o.Id).Int(o.TemplateId).Fixed(o.Name, Records.NameLen)
                .Int(o.RenownExp).Int(o.Level).Short(o.GradeLevel).Short(o.TransLevel));
        }

        // A mission's target start value as the role stands now (eMissionTargetType 4 GetItem, 6 GetGeneral, 7 LevelUp,
        // 8 GetCurrency); the other targets count from 0.
        int MissionStart(int type, int id)
        {
            switch (type)
            {
                case 4: return BagCount(id);
                case 6: return Role.Generals.Count(g => g.TemplateId == id);
                case 7: return Role.Level;
                case 8: return id >= 1 && id <= 5 ? (int)Math.Min(int.MaxValue, Role.Currency[id]) : 0;
                default: return 0;
            }
        }

        // Targets that count what the role has (items, generals, level, currency) follow it: 2067 for each mission changed.
        void RefreshMissions()
        {
            foreach (MissionState m in Role.ReceivedMissions)
            {
                bool changed = false;
                for (int i = 0; i < 4; i++)
                {
                    int type = m.Targets[i, 0];
                    if (type == 4 || type == 6 || type == 7 || type == 8)
                    {
                        int v = Math.Min(m.Targets[i, 2], MissionStart(type, m.Targets[i, 1]));
                        changed |= v != m.Targets[i, 3];
                        m.Targets[i, 3] = v;
                    }
                }
                if (changed)
                {
                    Send(2067, new PacketWriter().Mission(m));
                }
            }
        }

        static bool MissionDone(MissionState m)
        {
            for (int i = 0; i < 4; i++)
            {
                // A TalkNpc target is done by talking to the NPC, which is what hands the mission in.
                if (m.Targets[i, 0] != 0 && m.Targets[i, 0] != 2 && m.Targets[i, 3] < m.Targets[i, 2])
                {
                    return false;
                }
            }
            return true;
        }

        [Handles(1028)] // NmMissionAcceptReq: i32 missionId -> 2066 {err, Mission}
        void MissionAccept(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int id = r.Int();
            MissionRow row;
            if (!World.Data.Missions.TryGetValue(id, out row))
            {
                SendErr(2066, Err.MissionNotFoundTemplate);
                return;
            }
            if (Role.ReceivedMissions.Exists(m => m.Id == id))
            {
                SendErr(2066, Err.MissionAccepted);
                return;
            }
            if (!Role.AcceptableMissions.Contains(id))
            {
                SendErr(2066, Err.MissionUnacceptable);
                return;
            }
            MissionState mission = new MissionState { Id = id };
            for (int i = 0; i < 4 && i < row.Duties.Count; i++)
            {
                int[] duty = row.Duties[i];     // DutyType, TragetId, Val
                mission.Targets[i, 0] = duty[0];
                mission.Targets[i, 1] = duty[1];
                mission.Targets[i, 2] = duty[2];
                mission.Targets[i, 3] = Math.Min(duty[2], MissionStart(duty[0], duty[1]));
            }
            Role.AcceptableMissions.Remove(id);
            Role.ReceivedMissions.Add(mission);
            Send(2066, new PacketWriter().Int(Err.Success).Mission(mission));
        }

        [Handles(1029)] // NmMissionSubmitReq: i32 missionId -> the rewards (2069/2060/2071/2014), 2068 {err, id}, 2063 new acceptable ones
        void MissionSubmit(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int id = r.Int();
            MissionState mission = Role.ReceivedMissions.Find(m => m.Id == id);
            if (mission == null)
            {
                SendErr(2068, Err.MissionSubmitUnaccepted);
                return;
            }
            if (!MissionDone(mission))
            {
                SendErr(2068, Err.MissionSubmitUncompleted);
                return;
            }
            Role.ReceivedMissions.Remove(mission);
            Role.CompletedMissions.Add(id);
            int award;
            if (Tables.MissionAwards.TryGetValue(id, out award) && award != 0 && !GiveRewards(award))
            {
                Log.Info("config: no CFG_Rewards {0} for mission {1}", award, id);
            }
            Send(2068, new PacketWriter().Int(Err.Success).Int(id));
            List<int> fresh = World.AcceptableMissions(Role);
            if (fresh.Count > 0)
            {
                Role.AcceptableMissions.AddRange(fresh);
                Send(2063, IntList(fresh));
            }
        }

        [Handles(1045)] // NmTouchNpcReq: i32 npcCfgId (a collection NPC) -> its CFG_Rewards (AccessLimit "limit|5|rewardId") as 2069/2060, 2097 {err}
        void TouchNpc(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int npcId = r.Int();
            ConfigRow npc = World.Npcs().FirstOrDefault(n => n.Int(1) == npcId);
            // NpcMapId "map,x,y"; AccessLimit "accessType,min,max|eNpcFunctionType|id"
            string[] place = npc == null ? new string[0] : npc.Str(3).Split(',');
            string[] access = npc == null ? new string[0] : npc.Str(7).Split('|');
            string[] limit = access.Length > 0 ? access[0].Split(',') : new string[0];
            int mapId, function, rewardId, min, max;
            if (place.Length < 1 || !int.TryParse(place[0], out mapId) || mapId != Role.MapId
                || access.Length < 3 || !int.TryParse(access[1], out function) || function != 5 || !int.TryParse(access[2], out rewardId))
            {
                SendErr(2097, Err.Failed);
                return;
            }
            if (limit.Length >= 3 && int.TryParse(limit[1], out min) && int.TryParse(limit[2], out max) && (Role.Level < min || Role.Level > max))
            {
                SendErr(2097, Err.Failed);
                return;
            }
            if (!GiveRewards(rewardId))
            {
                SendErr(2097, Err.ConfigReward);
                return;
            }
            SendErr(2097, Err.Success);
            MissionProgress(12, npcId);     // eMissionTargetType.TouchNpc
        }
    }

    public sealed partial class GameWorld
    {
        List<ConfigRow> _npcs;

        // CFG_Npc rows: 1 ID, 3 NpcMapId, 7 AccessLimit.
        public List<ConfigRow> Npcs()
        {
            if (_npcs == null)
            {
                _npcs = ConfigRow.ReadAll(Path.Combine(Data.Folder, "CFG_Npc.bytes"));
            }
            return _npcs;
        }
    }
}
