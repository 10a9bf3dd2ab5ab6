// Stand-in for the game server's shared world: all accounts' roles, id counters, the sessions online, one lock for all game state.
using System;
using System.Collections.Generic;
using UFramework;

namespace Server
{
    public sealed partial class GameWorld
    {
        public readonly Settings Settings;
        public readonly GameData Data;
        public readonly Accounts Accounts;
        public readonly Dictionary<int, AccountRoles> RolesByAccount = new Dictionary<int, AccountRoles>();
        public readonly List<GameSession> Sessions = new List<GameSession>();
        public const int MaxRoles = 3;

        ulong _nextRoleId = 1000;
        ulong _nextInstanceId = 100000;

        public GameWorld(Settings settings, GameData data, Accounts accounts)
        {
            Settings = settings;
            Data = data;
            Accounts = accounts;
        }

        // Handlers run under lock (world): game state needs no other locking.
        public object Lock { get { return this; } }

        public ulong NewInstanceId() { return ++_nextInstanceId; }

        public AccountRoles RolesOf(int accountId)
        {
            AccountRoles roles;
            if (!RolesByAccount.TryGetValue(accountId, out roles))
            {
                roles = new AccountRoles { AccountId = accountId };
                RolesByAccount[accountId] = roles;
            }
            return roles;
        }

        public bool NameTaken(string name)
        {
            foreach (AccountRoles roles in RolesByAccount.Values)
            {
                if (roles.Roles.Exists(r => r.Name == name))
                {
                    return true;
                }
            }
            return false;
        }

        // A new role as its CFG_Player row sets it up: start map and position, the player's own general,
        // the owned generals and the start items.
        public RoleState NewRole(int accountId, string name, CFG_Player player, int cloth, int face, int sex)
        {
            RoleState role = new RoleState();
            role.Id = ++_nextRoleId;
            role.AccountId = accountId;
            role.Name = name;
            role.TemplateId = player.ID;
            role.Cloth = cloth;
            role.Face = face;
            role.Sex = sex;
            role.Level = Data.FirstLevel;
            role.Phy = player.MaxPhy;
            role.MapId = player.MapId;
            role.X = player.PosX;
            role.Y = player.PosY;
            CFG_Map map;
            if (role.X == 0 && role.Y == 0 && Data.Maps.TryGetValue(role.MapId, out map))
            {
                role.X = map.BornX;
                role.Y = map.BornY;
            }
            role.Camp.RobYMD = Ymd();          // RecvYMD stays 0: a new role has not harvested yet

            GeneralState main = AddGeneral(role, player.PlayerGeneralID);
            if (main != null)
            {
                main.IsMain = true;
                main.Face = face;
                main.Cloth = cloth;
                role.GradeLevel = main.Grade;
                role.TransLevel = main.TransLevel;
            }
            foreach (int[] entry in GameData.ParseIdList(player.OwnedGenerals))
            {
                if (entry[0] != player.PlayerGeneralID)
                {
                    AddGeneral(role, entry[0]);
                }
            }
            // Team 0 holds the first generals and is active.
            for (int i = 0; i < role.Generals.Count && i < 5; i++)
            {
                role.Teams[0][i] = role.Generals[i].InstanceId;
            }
            foreach (int[] entry in GameData.ParseIdList(player.ItemIds))
            {
                AddItem(role, entry[0], entry[1]);
            }
            // A new role's purse (by eCurrencyType): copper and spirit of jade to train its first generals (copper buys
            // the exp of levels 1-19 at the CFG_GameConfig 9005 rate: 19000), acer for a paid pub draw (CFG_Pub Cv).
            role.Currency[GameSession.CurrencySpiritOfJade] = 500;
            role.Currency[GameSession.CurrencyAcer] = 100;
            role.Currency[GameSession.CurrencyCopper] = 20000;
            role.AcceptableMissions.AddRange(AcceptableMissions(role));
            // A welcome mail carrying the rewards of CFG_Rewards row 1.
            MailState welcome = new MailState { Id = 1, Title = "Welcome", Content = "Welcome, " + name + "! A gift for your journey." };
            CFG_Rewards gift;
            if (WorldTables.Of(Data).Rewards.TryGetValue(1, out gift))
            {
                foreach (CFG_Rewards.Types.RewardConfig r in gift.Rewards)
                {
                    welcome.Rewards.Add(new[] { r.Type, r.TpId, r.Count });
                }
            }
            role.Mails.Add(welcome);
            return role;
        }

        public GeneralState AddGeneral(RoleState role, int templateId)
        {
            CFG_General cfg;
            if (!Data.Generals.TryGetValue(templateId, out cfg))
            {
                Log.Info("config: no CFG_General {0}", templateId);
                return null;
            }
            GeneralState g = new GeneralState();
            g.InstanceId = NewInstanceId();
            g.TemplateId = cfg.ID;
            g.Level = Math.Max(1, cfg.Level);
            g.Grade = cfg.Grade;
            g.TransLevel = cfg.TransLevel;
            int[] attrs = { cfg.Hp, cfg.Power, cfg.Technique, cfg.Speed, cfg.Lucky, cfg.Garrison, cfg.MagicAgainest, cfg.Physical, cfg.MoveAbility };
            Array.Copy(attrs, g.Attrs, attrs.Length);
            g.CurHp = cfg.Hp;
            g.Index = role.Generals.Count + 1;            // 1-based: the client looks generals up by index from 1 (1 = the main general)
            g.ActiveSkill = cfg.ActiveSkillID;
            g.Passive1 = cfg.PassiveSkillID1;
            g.Passive2 = cfg.PassiveSkillID2;
            role.Generals.Add(g);
            return g;
        }

        public ItemState AddItem(RoleState role, int templateId, int count)
        {
            if (!Data.IsItem(templateId))
            {
                Log.Info("config: no CFG_Item {0} of type 1/2/4", templateId);
                return null;
            }
            ItemState item = new ItemState();
            item.TemplateId = (uint)templateId;
            item.InstanceId = NewInstanceId();
            item.Count = Math.Max(1, count);
            item.Durable = Data.Items[templateId].Durable;
            role.Items.Add(item);
            return item;
        }

        // Missions a role may take now: first missions (no PreMission) or those whose PreMission is done,
        // with the role's level inside the row's condition range, not yet taken or done.
        public List<int> AcceptableMissions(RoleState role)
        {
            List<int> ids = new List<int>();
            foreach (MissionRow row in Data.Missions.Values)
            {
                if (role.CompletedMissions.Contains(row.ID) || role.AcceptableMissions.Contains(row.ID)
                    || role.ReceivedMissions.Exists(m => m.Id == row.ID))
                {
                    continue;
                }
                if (row.PreMission != 0 && !role.CompletedMissions.Contains(row.PreMission))
                {
                    continue;
                }
                if ((row.CondMin > 0 && role.Level < row.CondMin) || (row.CondMax > 0 && role.Level > row.CondMax))
                {
                    continue;
                }
                ids.Add(row.ID);
            }
            ids.Sort();
            return ids;
        }

        public static int Ymd()
        {
            DateTime now = DateTime.Now;
            return now.Year * 10000 + now.Month * 100 + now.Day;
        }

        public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
    }
}
