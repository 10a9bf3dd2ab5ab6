// Stand-in for the game server's war requests: PvE start, prepare, the fight turns, the enemy side's turn, surrender, the end with rewards, reconnect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UFramework;

namespace Server
{
    public sealed partial class GameSession
    {
        const int ErrPveNoPhy = 10360;          // ErrorCode.PveNoPhy
        const int ErrConfigWar = 11005;         // ErrorCode.ConfigWar
        const int MaxFightersInWar = 5;         // StringLeng.MAX_FIGHTERS_INWAR
        const int MaxFormations = 8;            // StringLeng.MAX_HERO_FORMATION_NUMBER

        [Handles(1046)] // NmPveStartReq: u32 warId -> 2099 on failure; 2098, 2026, 2027
        void PveStart(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int warId = (int)r.UInt();
            WarRow row = World.WarRow(warId);
            int err = Err.Success;
            if (row == null)
            {
                err = ErrConfigWar;
            }
            else if (World.WarOf(Role) != null || !WarOpen(row))
            {
                err = Err.Failed;
            }
            else if (Role.Phy < row.ChallengeCost)
            {
                err = ErrPveNoPhy;
            }
            if (err != Err.Success)
            {
                SendErr(2099, err);
                return;
            }
            WarState war = World.NewWar(row, Role, null);
            Role.Phy -= row.ChallengeCost;
            CFG_Player player = World.Data.Players[Role.TemplateId];
            Send(2098, new PacketWriter().Int(Role.Phy).Int(Role.Phy >= player.MaxPhy ? 0 : player.PhyInterval));
            Log.Info("war {0}: {1} starts war {2} against {3} enemies", war.InstanceId, Role.Name, row.ID, war.Fighters.Count);
            SendWarStart(war);
            SendEnemies(war, 2);
        }

        // CFG_War.OpenConditions: each {openType, value} must hold (WarOpenType 1 war passed, 2 renown level, 3 mission done).
        bool WarOpen(WarRow row)
        {
            if (string.IsNullOrEmpty(row.OpenConditions) || row.OpenConditions == "null")
            {
                return true;
            }
            using (JsonDocument doc = JsonDocument.Parse(row.OpenConditions))
            {
                foreach (JsonElement c in doc.RootElement.EnumerateArray())
                {
                    int value = c.GetProperty("value").GetInt32();
                    switch (c.GetProperty("openType").GetInt32())
                    {
                        case 1: if (!Role.PassedWars.Contains((uint)value)) return false; break;
                        case 2: if (Role.Level < value) return false; break;
                        case 3: if (!Role.CompletedMissions.Contains(value)) return false; break;
                    }
                }
            }
            return true;
        }

        // 2026 NmWarStartSyn: i32 err, u64 mapInsId, u32 warTid, u64 heroA, u64 heroB, char nameA[32], char nameB[32]
        public void SendWarStart(WarState war)
        {
            Send(2026, new PacketWriter().Int(Err.Success).ULong(war.InstanceId).UInt((uint)war.Row.ID)
                .ULong(war.Hero(1)).ULong(war.Hero(2)).Fixed(war.Roles[1].Name, Records.NameLen).Fixed(war.Roles[2].Name, Records.NameLen));
        }

        // 2027 NmWarEnemyFightersSyn: u32 n, u16 formations (0), n x WarFighterDetail: the fighters of the given side
        void SendEnemies(WarState war, int side)
        {
            List<WarFighter> enemies = war.Living(side);
            PacketWriter w = new PacketWriter().UInt((uint)enemies.Count).UShort(0);
            foreach (WarFighter f in enemies)
            {
                FighterDetail(w, war, f);
            }
            Send(2027, w);
        }

        // WarFighterDetail (205 B): u32 x, u32 y, GeneralInfo, 4 x Item (its owner's items on it; templateId 0 = none)
        static void FighterDetail(PacketWriter w, WarState war, WarFighter f)
        {
            w.UInt((uint)f.X).UInt((uint)f.Y).General(f.General);
            List<ItemState> items = war.Roles[f.Side].Items.Where(i => i.GeneralId == f.Id).Take(4).ToList();
            for (int i = 0; i < 4; i++)
            {
                if (i < items.Count)
                {
                    w.Item(items[i]);
                }
                else
                {
                    w.UInt(0).ULong(0).ULong(0).UShort(0).Int(0).UShort(0);
                }
            }
        }

        // Zero-filled WarFighterDetail for the unused slots of 2025.
        static void EmptyFighterDetail(PacketWriter w)
        {
            w.UInt(0).UInt(0).General(new GeneralState { InstanceId = 0, TemplateId = 0, Level = 0 });
            for (int i = 0; i < 4; i++)
            {
                w.UInt(0).ULong(0).ULong(0).UShort(0).Int(0).UShort(0);
            }
        }

        [Handles(1006)] // NmWarPreparedReq: u32 n, 5 x (u64 fighterId, u32 x, u32 y) -> 2029 once both sides are ready (PvP: 2027 first)
        void WarPrepared(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            int side = war == null ? 0 : war.SideOf(Role);
            if (war == null || war.Started || war.Prepared[side])
            {
                return;
            }
            int n = (int)r.UInt();
            for (int i = 0; i < MaxFightersInWar; i++)
            {
                ulong id = r.ULong();
                int x = (int)r.UInt();
                int y = (int)r.UInt();
                GeneralState g = i < n ? Role.FindGeneral(id) : null;
                if (g != null && g.CurHp > 0 && war.Fighter(id) == null && war.OnMap(x, y) && !war.Occupied(x, y, null))
                {
                    CFG_General cfg;
                    World.Data.Generals.TryGetValue(g.TemplateId, out cfg);
                    war.Fighters.Add(new WarFighter { General = g, Cfg = cfg, Side = side, X = x, Y = y });
                }
            }
            war.Prepared[side] = true;
            if (!war.Prepared[1] || !war.Prepared[2])
            {
                return;
            }
            war.Started = true;
            war.RoundStart = Environment.TickCount64;
            for (int s = 1; s <= 2; s++)
            {
                GameSession session = World.SessionOf(war.Roles[s]);
                if (session == null || (war.Pve && s == 2))
                {
                    continue;
                }
                if (!war.Pve)
                {
                    session.SendEnemies(war, 3 - s);
                }
                // 2029 NmWarBeginRoundRes: bool isSwap, u32 n, n x (u64 id, u32 x, u32 y); side A plays first on both clients
                List<WarFighter> own = war.Living(s);
                PacketWriter w = new PacketWriter().Bool(s == 2).UInt((uint)own.Count);
                foreach (WarFighter f in own)
                {
                    w.ULong(f.Id).UInt((uint)f.X).UInt((uint)f.Y);
                }
                session.Send(2029, w);
            }
            if (war.Living(1).Count == 0 || war.Living(2).Count == 0)
            {
                EndWar(war, war.Living(1).Count == 0 ? 2 : 1);
            }
        }

        // The fighter of this session's side that may act now, or null.
        WarFighter Acting(WarState war, ulong id)
        {
            if (war == null || !war.Started || war.Ended || war.Operator != war.SideOf(Role))
            {
                return null;
            }
            WarFighter f = war.Fighter(id);
            return f != null && f.Side == war.Operator && f.Alive && !f.Done ? f : null;
        }

        // A living fighter of the other side, or null.
        static WarFighter Target(WarState war, WarFighter atk, ulong id)
        {
            WarFighter t = war.Fighter(id);
            return t != null && t.Side != atk.Side && t.Alive ? t : null;
        }

        [Handles(1009)] // NmWarMoveReq: u64 fighterId, u32 x, u32 y, u32 round -> 2033 {i32 err, u64 id, [u32 x, u32 y]}
        void WarMove(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            ulong id = r.ULong();
            int x = (int)r.UInt();
            int y = (int)r.UInt();
            WarFighter f = Acting(war, id);
            if (f == null || !war.OnMap(x, y) || war.Occupied(x, y, f))
            {
                Send(2033, new PacketWriter().Int(Err.Failed).ULong(id));
                return;
            }
            Move(war, f, x, y);
        }

        // A move ends where asked; the fighter is done for the round.
        void Move(WarState war, WarFighter f, int x, int y)
        {
            f.X = x;
            f.Y = y;
            f.Done = true;
            Broadcast(war, 2033, new PacketWriter().Int(Err.Success).ULong(f.Id).UInt((uint)x).UInt((uint)y));
        }

        [Handles(1010)] // NmWarFightReq: u64 atkId, u64 dfsId, u32 round, u32 skillTid -> 2034 {i32 err, FightBase, [u8 n, n x FightData]}
        void WarFight(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            ulong atkId = r.ULong();
            ulong dfsId = r.ULong();
            r.UInt();
            uint skill = r.UInt();
            WarFighter atk = Acting(war, atkId);
            WarFighter dfs = atk == null ? null : Target(war, atk, dfsId);
            if (dfs == null)
            {
                Send(2034, FightBase(new PacketWriter().Int(Err.Failed), atkId, skill, war == null ? 0 : war.SideOf(Role), false, dfsId));
                return;
            }
            Fight(war, atk, dfs, skill, false);
        }

        [Handles(1011)] // NmWarMoveFightReq: u32 round, u64 atkId, u32 x, u32 y, u64 dfsId, u32 skillTid -> 2036 {i32 err, FightBase, [u32 x, u32 y, u8 n, n x FightData]}
        void WarMoveFight(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            r.UInt();
            ulong atkId = r.ULong();
            int x = (int)r.UInt();
            int y = (int)r.UInt();
            ulong dfsId = r.ULong();
            uint skill = r.UInt();
            WarFighter atk = Acting(war, atkId);
            WarFighter dfs = atk == null ? null : Target(war, atk, dfsId);
            if (dfs == null || !war.OnMap(x, y) || war.Occupied(x, y, atk))
            {
                Send(2036, FightBase(new PacketWriter().Int(Err.Failed), atkId, skill, war == null ? 0 : war.SideOf(Role), false, dfsId));
                return;
            }
            atk.X = x;
            atk.Y = y;
            Fight(war, atk, dfs, skill, true);
        }

        [Handles(1008)] // NmWarIdleReq: u64 fighterId, u32 round -> 2032 {u64 fighterId}
        void WarIdle(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            WarFighter f = Acting(war, r.ULong());
            if (f == null)
            {
                return;
            }
            f.Done = true;
            Broadcast(war, 2032, new PacketWriter().ULong(f.Id));
        }

        // FightBase (39 B): u64 atkId, u32 skillTid, i32 atkCamp, bool remote, 5 x bool (critical, doubleHit, critical2,
        // transposition, beatback), bool atkDead, u32 suckBlood, u32 suckBlood2, u64 dfsId
        static PacketWriter FightBase(PacketWriter w, ulong atkId, uint skill, int camp, bool remote, ulong dfsId)
        {
            w.ULong(atkId).UInt(skill).Int(camp).Bool(remote);
            for (int i = 0; i < 5; i++)
            {
                w.Bool(false);
            }
            return w.Bool(false).UInt(0).UInt(0).ULong(dfsId);
        }

        // One attack (2034, or 2036 after a move), then the attacker's exp, mission progress and the war's end if a side is gone.
        static void Fight(WarState war, WarFighter atk, WarFighter dfs, uint skill, bool moved)
        {
            bool remote = atk.Distance(dfs.X, dfs.Y) > 1;
            int damage = war.Hit(atk, dfs);
            PacketWriter w = FightBase(new PacketWriter().Int(Err.Success), atk.Id, skill, atk.Side, remote, dfs.Id);
            if (moved)
            {
                w.UInt((uint)atk.X).UInt((uint)atk.Y);
            }
            // FightData (56 B): u64 dfsId, bool remote, bool dead, bool dodge, i32 lifeChange, u32 bounce, bool dodge2,
            // i32 lifeChange2, u32 bounce2, bool respond, bool critical, i32 atkLifeChange, u32 suck, u32 atkBounce,
            // bool respond2, bool critical2, i32 atkLifeChange2, u32 suck2, u32 atkBounce2 (no counter-attack)
            w.Byte(1).ULong(dfs.Id).Bool(false).Bool(!dfs.Alive).Bool(false).Int(-damage).UInt(0).Bool(false).Int(0).UInt(0)
                .Bool(false).Bool(false).Int(0).UInt(0).UInt(0).Bool(false).Bool(false).Int(0).UInt(0).UInt(0);
            Broadcast(war, (short)(moved ? 2036 : 2034), w);
            Log.Info("war {0}: {1} hits {2} for {3} ({4} hp left)", war.InstanceId, atk.Id, dfs.Id, damage, dfs.General.CurHp);

            GameSession session = FindSession(war, atk.Side);
            if (session != null)
            {
                session.AddFightExp(war, atk, dfs);
                if (!dfs.Alive)
                {
                    session.MissionProgress(9, dfs.General.TemplateId);    // eMissionTargetType.KillGeneral
                }
            }
            if (war.Living(1).Count == 0 || war.Living(2).Count == 0)
            {
                EndWar(war, war.Living(1).Count == 0 ? 2 : 1);
            }
        }

        // The session playing a side now (none for the war's own enemies or an offline player).
        static GameSession FindSession(WarState war, int side)
        {
            return war.Pve && side == 2 ? null : war.World.SessionOf(war.Roles[side]);
        }

        // General exp from CFG_LevelUpGeneral at the target's level (AttackExp, KilledExp on a kill) -> 2040 {u64 id, u16 exp},
        // then 2041 when it reaches the next level;
        // formation exp (AttackFormationExp, KilledFormationExp) for the active formations holding the fighter -> 2085.
        void AddFightExp(WarState war, WarFighter atk, WarFighter dfs)
        {
            ConfigRow level = World.GeneralLevel(dfs.General.Level);
            if (level == null)
            {
                return;
            }
            int exp = level.Int(CFG_LevelUpGeneral.AttackExpFieldNumber) + (dfs.Alive ? 0 : level.Int(CFG_LevelUpGeneral.KilledExpFieldNumber));
            if (exp > 0)
            {
                atk.General.Exp += exp;
                Send(2040, new PacketWriter().ULong(atk.Id).UShort(exp));
                TryLevelUp(atk.General);
            }
            int formationExp = level.Int(CFG_LevelUpGeneral.AttackFormationExpFieldNumber) + (dfs.Alive ? 0 : level.Int(CFG_LevelUpGeneral.KilledFormationExpFieldNumber));
            List<int> slots = new List<int>();
            for (int s = 0; s < Role.Formations.Length && slots.Count < 3; s++)
            {
                FormationState f = Role.Formations[s];
                if (f != null && f.TemplateId != 0 && f.Fighters.Contains(atk.Id))
                {
                    f.Exp += formationExp;
                    slots.Add(s);
                }
            }
            if (formationExp > 0 && slots.Count > 0 && atk.Alive)
            {
                // 2085 NmFormationAddexpSyn: i32 exp, u64 fighterId, 3 x i32 slot (-1 = none)
                PacketWriter w = new PacketWriter().Int(formationExp).ULong(atk.Id);
                for (int i = 0; i < 3; i++)
                {
                    w.Int(i < slots.Count ? slots[i] : -1);
                }
                Send(2085, w);
            }
        }

        // Mission targets of a type (1 Clearance: war id, 9 KillGeneral: general id) move on by one -> 2067 {Mission}.
        void MissionProgress(int targetType, int id)
        {
            foreach (MissionState m in Role.ReceivedMissions)
            {
                bool changed = false;
                for (int i = 0; i < 4; i++)
                {
                    if (m.Targets[i, 0] == targetType && m.Targets[i, 1] == id && m.Targets[i, 3] < m.Targets[i, 2])
                    {
                        m.Targets[i, 3]++;
                        changed = true;
                    }
                }
                if (changed)
                {
                    Send(2067, new PacketWriter().Mission(m));
                }
            }
        }

        [Handles(1012)] // NmWarRoundGiveupReq: u32 round -> 2037 (the client then sends 1013)
        void WarRoundGiveup(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            if (war == null || !war.Started || war.Ended || war.Operator != war.SideOf(Role))
            {
                return;
            }
            Send(2037, null);
        }

        [Handles(1013)] // NmWarRoundFreeReq: u32 round -> 2030 {round, next operator}; against the war's own enemies, their turn and 2030 back
        void WarRoundFree(PacketReader r)
        {
            uint round = r.UInt();
            WarState war = World.WarOf(Role);
            // Both clients send it when a side's turn is over: only the playing side's, for the current round, counts.
            if (war == null || !war.Started || war.Ended || war.Operator != war.SideOf(Role) || (war.RoundSent && round != war.Round))
            {
                return;
            }
            NextRound(war);
        }

        static void NextRound(WarState war)
        {
            war.Round++;
            war.Operator = 3 - war.Operator;
            war.RoundSent = true;
            war.RoundStart = Environment.TickCount64;
            foreach (WarFighter f in war.Fighters)
            {
                f.Done = false;
            }
            if (war.Operator == 1 && war.Row.MaxRound > 0 && (war.Round - 1) / 2 >= war.Row.MaxRound / 2)
            {
                EndWar(war, 0);
                return;
            }
            // 2030 NmWarNextRoundRes: u32 round, u64 operatorHeroId
            Broadcast(war, 2030, new PacketWriter().UInt(war.Round).ULong(war.Hero(war.Operator)));
            if (war.Pve && war.Operator == 2)
            {
                EnemyTurn(war);
                if (!war.Ended)
                {
                    NextRound(war);
                }
            }
        }

        // The war's own enemies: each attacks the nearest fighter of side A it can reach (from where it stands, or after a
        // move) or ends its turn.
        static void EnemyTurn(WarState war)
        {
            foreach (WarFighter f in war.Living(2))
            {
                WarFighter target;
                int x, y;
                if (!f.Alive)
                {
                    continue;
                }
                if (!war.ChooseAttack(f, out target, out x, out y))
                {
                    f.Done = true;
                    Broadcast(war, 2032, new PacketWriter().ULong(f.Id));
                    continue;
                }
                bool moved = x != f.X || y != f.Y;
                f.X = x;
                f.Y = y;
                Fight(war, f, target, 0, moved);
                if (war.Ended)
                {
                    return;
                }
            }
        }

        [Handles(1007)] // NmWarSurrenderReq -> 2031 {1 failed} (the other side of a PvP war: win)
        void WarSurrender(PacketReader r)
        {
            WarState war = World.WarOf(Role);
            if (war == null || war.Ended)
            {
                return;
            }
            EndWar(war, 3 - war.SideOf(Role));
        }

        // The end: winner 1 or 2 (0 = draw when the round limit passed). 2067 mission progress goes first (the client
        // drops queued war messages after 2031), then 2031 to each side, then the rewards as 2069/2060 and 2013.
        static void EndWar(WarState war, int winner)
        {
            war.Ended = true;
            for (int side = 1; side <= 2; side++)
            {
                RoleState role = war.Roles[side];
                if (war.Pve && side == 2)
                {
                    continue;
                }
                bool lostNone = war.Fighters.TrueForAll(f => f.Side != side || f.Alive);
                int result = winner == 0 ? 0 : winner == side ? (lostNone ? 3 : 2) : 1;
                GameSession session = FindSession(war, side);
                if (session != null)
                {
                    session.SendWarEnd(war, result);
                }
                // Generals leave the war healed, as the client shows them.
                foreach (GeneralState g in role.Generals)
                {
                    g.CurHp = g.Attrs[0];
                }
                war.World.Wars.Remove(role.Id);
            }
            Log.Info("war {0}: over after round {1}, winner side {2}", war.InstanceId, war.Round, winner);
        }

        // 2031 NmWarEndRes: u32 result; on a win: 5 x u32 first-pass currency, 5 x (u64, u32, u32) first-pass items,
        // 5 x u32 currency, 5 x (u64, u32, u32) items. A PvE win pays CFG_War's rewards (first pass only once).
        void SendWarEnd(WarState war, int result)
        {
            bool win = result == 2 || result == 3;
            if (win && war.Pve)
            {
                MissionProgress(1, war.Row.ID);     // eMissionTargetType.Clearance
            }
            PacketWriter w = new PacketWriter().UInt((uint)result);
            List<ItemState> items = new List<ItemState>();
            int[] currency = new int[5];
            if (win)
            {
                bool first = war.Pve && !Role.PassedWars.Contains((uint)war.Row.ID);
                for (int pass = 0; pass < 2; pass++)
                {
                    int[] coins = !war.Pve || (pass == 0 && !first) ? new int[5] : pass == 0 ? war.Row.FirstPassCurrency : war.Row.PassCurrency;
                    string list = !war.Pve || (pass == 0 && !first) ? string.Empty : pass == 0 ? war.Row.FirstPassRewards : war.Row.PassFixedRewards;
                    foreach (int c in coins)
                    {
                        w.UInt((uint)c);
                    }
                    List<ItemState> got = new List<ItemState>();
                    foreach (int[] entry in GameData.ParseIdList(list).Take(5))
                    {
                        ItemState item = World.AddItem(Role, entry[0], entry[1]);
                        if (item != null)
                        {
                            got.Add(item);
                        }
                    }
                    for (int i = 0; i < 5; i++)
                    {
                        if (i < got.Count)
                        {
                            w.ULong(got[i].InstanceId).UInt(got[i].TemplateId).UInt((uint)got[i].Count);
                        }
                        else
                        {
                            w.ULong(0).UInt(0).UInt(0);
                        }
                    }
                    for (int c = 0; c < 5; c++)
                    {
                        currency[c] += coins[c];
                    }
                    items.AddRange(got);
                }
            }
            Send(2031, w);
            if (!win || !war.Pve)
            {
                return;
            }
            for (int c = 0; c < 5; c++)
            {
                if (currency[c] != 0)
                {
                    Role.Currency[c + 1] += currency[c];
                    Send(2069, new PacketWriter().Byte(c + 1).Long(currency[c]));    // NmCurrencyChangeSyn: u8 type, i64 delta
                }
            }
            foreach (ItemState item in items)
            {
                Send(2060, new PacketWriter().Item(item));                              // NmItemAddSyn
            }
            if (Role.PassedWars.Add((uint)war.Row.ID))
            {
                PacketWriter passed = new PacketWriter().UShort(Role.PassedWars.Count);    // NmWarPassedSyn: u16 n, n x u32
                foreach (uint id in Role.PassedWars)
                {
                    passed.UInt(id);
                }
                Send(2013, passed);
            }
        }

        // Sends a war message to both sides' sessions (the war's own enemies have none).
        static void Broadcast(WarState war, short msgId, PacketWriter w)
        {
            for (int side = 1; side <= 2; side++)
            {
                GameSession session = FindSession(war, side);
                if (session != null)
                {
                    session.Send(msgId, w);
                }
            }
        }

        // After a role select: a role still in a war gets it back. 2025 NmWarReconnectSyn.
        void SendWarReconnect()
        {
            WarState war = World.WarOf(Role);
            if (war == null)
            {
                return;
            }
            int side = war.SideOf(Role);
            int other = 3 - side;
            PacketWriter w = new PacketWriter().ULong(war.InstanceId).UInt((uint)war.Row.ID).Bool(side == 2)
                .ULong(war.Hero(other)).Fixed(war.Roles[other].Name, Records.NameLen);
            // round: > 0 started, 0 prepared and waiting for the other side, -1 still preparing
            w.Int(war.Started ? (int)war.Round : war.Prepared[side] ? 0 : -1);
            w.ULong((ulong)(Environment.TickCount64 - war.RoundStart)).ULong(war.Hero(war.Operator));
            List<WarFighter> mine = war.Living(side);
            w.Byte(mine.Count);
            for (int i = 0; i < MaxFightersInWar; i++)
            {
                if (i < mine.Count)
                {
                    w.ULong(mine[i].Id).UInt((uint)mine[i].X).UInt((uint)mine[i].Y);
                }
                else
                {
                    w.ULong(0).UInt(0).UInt(0);
                }
            }
            for (int i = 0; i < MaxFightersInWar; i++)
            {
                w.Bool(i < mine.Count && mine[i].Done);
            }
            for (int i = 0; i < MaxFightersInWar; i++)
            {
                w.Int(0);       // active skill cooldowns
            }
            List<WarFighter> theirs = war.Living(other);
            w.Byte(theirs.Count);
            for (int i = 0; i < MaxFightersInWar; i++)
            {
                if (i < theirs.Count)
                {
                    FighterDetail(w, war, theirs[i]);
                }
                else
                {
                    EmptyFighterDetail(w);
                }
            }
            for (int i = 0; i < MaxFightersInWar; i++)
            {
                w.Bool(i < theirs.Count && theirs[i].Done);
            }
            w.Byte(0);          // enemy formations
            for (int i = 0; i < MaxFormations; i++)
            {
                w.UInt(0).Int(0).ULong(0).ULong(0).ULong(0).ULong(0);
            }
            for (int k = 0; k < 2; k++)
            {
                w.Byte(0);      // reinforcements (mine, then the enemy's)
                for (int i = 0; i < MaxFightersInWar; i++)
                {
                    EmptyFighterDetail(w);
                }
                for (int i = 0; i < MaxFightersInWar; i++)
                {
                    w.Bool(false);
                }
            }
            w.Int(0);           // buffs
            Send(2025, w);
            Log.Info("war {0}: {1} reconnected (round {2})", war.InstanceId, Role.Name, war.Round);
        }
    }
}
