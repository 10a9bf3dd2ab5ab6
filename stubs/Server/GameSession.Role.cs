// Stand-in for the game server's account auth, role list/create/delete/select and the state pushed on entering the map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UFramework;

namespace Server
{
    // ErrorCode values the client shows as language text 11500000 + err.
    public static partial class Err
    {
        public const int Success = 0;
        public const int Failed = 1;
        public const int AccountAuthFailed = 10000;
        public const int RoleCreateFailed = 10020;
        public const int RoleCreateNameRepeat = 10024;
        public const int RoleCreateMax = 10025;
        public const int RoleCreateTempleteId = 10026;
        public const int RoleCreateMapId = 10027;
        public const int RoleDeleteNotFound = 10046;
        public const int RoleSelectFailed = 10060;
    }

    public sealed partial class GameSession
    {
        [Handles(2)]    // NmAccountidAuthReq: str16, the whole auth_acct_pwd reply -> 2002, 2003
        void AccountAuth(PacketReader r)
        {
            Account account = null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(r.Str16()))
                {
                    JsonElement info = doc.RootElement.GetProperty("info");
                    account = World.Accounts.Verify(info.GetProperty("id").GetInt32(), info.GetProperty("sign").GetString());
                }
            }
            catch (Exception e)
            {
                Log.Info("game: auth json: {0}", e.Message);
            }
            if (account == null)
            {
                SendErr(2002, Err.AccountAuthFailed);
                return;
            }
            // The account's other connection is kicked (2009 NmRoleKickedSyn: u16 reason, 1 = logged in elsewhere); that client closes it.
            foreach (GameSession other in World.Sessions.Where(s => s != this && s.Account != null && s.Account.Id == account.Id).ToList())
            {
                other.Send(2009, new PacketWriter().UShort(1));
            }
            Account = account;
            Role = null;
            SendErr(2002, Err.Success);
            SendRoleList();
        }

        // 2003 NmRoleListSyn: u8 n, n x role entry
        void SendRoleList()
        {
            List<RoleState> roles = World.RolesOf(Account.Id).Roles;
            PacketWriter w = new PacketWriter().Byte(roles.Count);
            foreach (RoleState role in roles)
            {
                w.RoleEntry(role);
            }
            Send(2003, w);
        }

        [Handles(3)]    // NmRoleCreateReq: char name[32], i32 playerCfgId, u16 cloth, u8 face, u8 sex -> 2004
        void RoleCreate(PacketReader r)
        {
            if (Account == null)
            {
                return;
            }
            string name = r.Fixed(Records.NameLen).Trim();
            int playerCfgId = r.Int();
            int cloth = r.UShort();
            int face = r.Byte();
            int sex = r.Byte();
            CFG_Player player;
            AccountRoles roles = World.RolesOf(Account.Id);
            int err = Err.Success;
            if (name.Length == 0)
            {
                err = Err.RoleCreateFailed;
            }
            else if (roles.Roles.Count >= GameWorld.MaxRoles)
            {
                err = Err.RoleCreateMax;
            }
            else if (World.NameTaken(name))
            {
                err = Err.RoleCreateNameRepeat;
            }
            else if (!World.Data.Players.TryGetValue(playerCfgId, out player) || player.Sex != sex)
            {
                err = Err.RoleCreateTempleteId;
            }
            else if (!World.Data.Maps.ContainsKey(player.MapId))
            {
                err = Err.RoleCreateMapId;
            }
            if (err != Err.Success)
            {
                SendErr(2004, err);
                return;
            }
            RoleState role = World.NewRole(Account.Id, name, World.Data.Players[playerCfgId], cloth, face, sex);
            roles.Roles.Add(role);
            Log.Info("game: account {0} created role {1} '{2}' (player {3}, map {4} at {5},{6})",
                Account.Name, role.Id, role.Name, role.TemplateId, role.MapId, role.X, role.Y);
            PacketWriter w = new PacketWriter().Int(Err.Success);
            w.ULong(role.Id).Fixed(role.Name, Records.NameLen).UInt((uint)role.TemplateId).UShort(role.Cloth).Byte(role.Face).Byte(role.Sex);
            Send(2004, w);
        }

        [Handles(4)]    // NmRoleDeleteReq: u64 roleId -> 2005
        void RoleDelete(PacketReader r)
        {
            if (Account == null)
            {
                return;
            }
            ulong id = r.ULong();
            AccountRoles roles = World.RolesOf(Account.Id);
            RoleState role = roles.Roles.Find(x => x.Id == id);
            if (role == null)
            {
                SendErr(2005, Err.RoleDeleteNotFound);
                return;
            }
            roles.Roles.Remove(role);
            Send(2005, new PacketWriter().Int(Err.Success).ULong(id));
        }

        [Handles(5)]    // NmRoleSelectReq: u64 roleId -> 2006, the entering state, 2007
        void RoleSelect(PacketReader r)
        {
            if (Account == null)
            {
                return;
            }
            ulong id = r.ULong();
            RoleState role = World.RolesOf(Account.Id).Roles.Find(x => x.Id == id);
            if (role == null)
            {
                SendErr(2006, Err.RoleSelectFailed);
                return;
            }
            Role = role;
            role.LastTime = GameWorld.Now();

            // 2006 NmRoleSelectRes: the master and the bag
            List<ItemState> bag = role.Items.Where(i => i.GeneralId == 0).ToList();
            PacketWriter w = new PacketWriter().Int(Err.Success);
            w.ULong(role.Id).Fixed(role.Name, Records.NameLen).Int(role.TemplateId).UShort(role.Cloth).Byte(role.Face).Byte(role.Sex);
            w.Int(role.MapId).Float(role.X).Float(role.Y);
            for (int c = 1; c <= 5; c++)
            {
                w.Long(role.Currency[c]);
            }
            w.Int(role.RenownExp).Int(role.Level).Int(role.Flags);
            w.Short(bag.Count);
            foreach (ItemState item in bag)
            {
                w.Item(item);
            }
            Send(2006, w);

            SendEnterState();
            Send(2007, null);   // NmRoleGameinSyn: the map may finish loading
            SendMapEntered();   // the map's players and campsites (GameSession.Map.cs)
            SendWarReconnect();
        }

        // The master's state the client keeps (sent after 2006, which creates the master).
        void SendEnterState()
        {
            RoleState role = Role;
            // 2014 NmGeneralListSyn, one per general: GeneralInfo, u16 n, n x Item (its equipment)
            foreach (GeneralState g in role.Generals)
            {
                List<ItemState> equip = role.Items.Where(i => i.GeneralId == g.InstanceId).ToList();
                PacketWriter w = new PacketWriter().General(g).UShort(equip.Count);
                foreach (ItemState item in equip)
                {
                    w.Item(item);
                }
                Send(2014, w);
            }
            // 2038 NmFighterGandupRes per team: u8 team, 5 x u64; 2039 NmFighterGroupActiveRes: u8 team
            for (int t = 0; t < role.Teams.Length; t++)
            {
                PacketWriter w = new PacketWriter().Byte(t);
                foreach (ulong fighter in role.Teams[t])
                {
                    w.ULong(fighter);
                }
                Send(2038, w);
            }
            Send(2039, new PacketWriter().Byte(role.ActiveTeam));
            // 2083 NmFormationActiveRes per set slot: i32 err, i32 slot, i32 tid, i32 exp, 4 x u64
            for (int s = 0; s < role.Formations.Length; s++)
            {
                FormationState f = role.Formations[s];
                if (f == null || f.TemplateId == 0)
                {
                    continue;
                }
                PacketWriter w = new PacketWriter().Int(Err.Success).Int(s).Int(f.TemplateId).Int(f.Exp);
                foreach (ulong fighter in f.Fighters)
                {
                    w.ULong(fighter);
                }
                Send(2083, w);
            }
            // 2063 acceptable, 2064 completed (i16 n, n x i32); 2065 received (i16 n, n x Mission)
            Send(2063, IntList(role.AcceptableMissions));
            Send(2064, IntList(role.CompletedMissions));
            PacketWriter received = new PacketWriter().Short(role.ReceivedMissions.Count);
            foreach (MissionState m in role.ReceivedMissions)
            {
                received.Mission(m);
            }
            Send(2065, received);
            // 2013 NmWarPassedSyn: u16 n, n x u32
            PacketWriter passed = new PacketWriter().UShort(role.PassedWars.Count);
            foreach (uint war in role.PassedWars)
            {
                passed.UInt(war);
            }
            Send(2013, passed);
            // 2098 NmPveInfoSyn: i32 phy, i32 seconds to the next point
            CFG_Player player = World.Data.Players[role.TemplateId];
            Send(2098, new PacketWriter().Int(role.Phy).Int(role.Phy >= player.MaxPhy ? 0 : player.PhyInterval));
            // 2100 NmMailInfoSyn: u16 new, u16 all, bool removed
            Send(2100, new PacketWriter().UShort(role.Mails.Count(m => m.State == 0)).UShort(role.Mails.Count).Bool(false));
            // 2092 NmCampsiteUpdateSyn: the master's campsite info (other campsite messages need it)
            SendCampInfo();
            // 2070 NmHeroRenownLevelupSyn: i32 level, i32 exp
            Send(2070, new PacketWriter().Int(role.Level).Int(role.RenownExp));
        }

        // 2092: i64 campId, u8 campLv, i16 reportCnt, i32 robYMD, i32 robCnt, i32 recvYMD, i32 campSecTimer, 3 x i32 lostRes
        public void SendCampInfo()
        {
            CampState c = Role.Camp;
            PacketWriter w = new PacketWriter().Long((long)c.CampsiteId).Byte(c.CampLevel).Short(c.ReportCount)
                .Int(c.RobYMD).Int(c.RobCount).Int(c.RecvYMD).Int(CampSeconds(Role));
            foreach (int v in c.LostRes)
            {
                w.Int(v);
            }
            Send(2092, w);
        }

        static PacketWriter IntList(List<int> values)
        {
            PacketWriter w = new PacketWriter().Short(values.Count);
            foreach (int v in values)
            {
                w.Int(v);
            }
            return w;
        }
    }
}
