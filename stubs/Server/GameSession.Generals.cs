// Stand-in for the game server's generals: level up (bought exp, the level-up try and its answer), grade up, rebirth, skills, teams and formations.
using System;
using System.Collections.Generic;
using System.Linq;
using UFramework;

namespace Server
{
    public static partial class Err
    {
        public const int FighterTransItemNoFind = 10141;
        public const int FighterTransLevelMax = 10143;
        public const int FighterTransItemCountError = 10145;
        public const int FighterTransLevelError = 10146;
    }

    public sealed partial class GameSession
    {
        internal const int CurrencySpiritOfJade = 3;    // eCurrencyType.SpiritOfJade

        // Level-up tries sent as 2041 and not yet answered (1016): general id -> the ChangeAttr offered.
        readonly Dictionary<ulong, int[]> _levelTries = new Dictionary<ulong, int[]>();

        // When a general's exp reaches its CFG_LevelUpGeneral GeneralLevelUpExp (and a next level exists), 2041 offers
        // the level-up: u64 id, u16 level (the current one), ChangeAttr (its CFG_General *LevDistribution gains).
        // The war code may call this after adding exp too; the answer comes back as 1016.
        public void TryLevelUp(GeneralState g)
        {
            CFG_LevelUpGeneral row = Tables.GeneralLevel(g.Level);
            CFG_General cfg;
            if (row == null || Tables.GeneralLevel(g.Level + 1) == null || g.Exp < row.GeneralLevelUpExp
                || !World.Data.Generals.TryGetValue(g.TemplateId, out cfg))
            {
                return;
            }
            int[] gain = { cfg.HpLevDistribution, cfg.PowerLevDistribution, cfg.TechniqueLevDistribution, cfg.SpeedLevDistribution,
                cfg.LuckyLevDistribution, cfg.GarrisonLevDistribution, cfg.MagicAgainestLevDistribution, cfg.PhysicalLevDistribution,
                cfg.MoveAbilityLevDistribution };
            int[] change = ChangeAttr(gain, row.LevelupAddSkillPoints);
            _levelTries[g.InstanceId] = change;
            PacketWriter w = new PacketWriter().ULong(g.InstanceId).UShort(g.Level);
            foreach (int v in change)
            {
                w.Int(v);
            }
            Send(2041, w);
        }

        // ChangeAttr (11 x i32): addCurHp, addHpMax, 8 more OfficerAttrs, addSkillPoints.
        static int[] ChangeAttr(int[] gain, int skillPoints)
        {
            int[] change = new int[11];
            change[0] = gain[0];
            Array.Copy(gain, 0, change, 1, 9);
            change[10] = skillPoints;
            return change;
        }

        static void ApplyChange(GeneralState g, int[] change)
        {
            g.CurHp += change[0];
            for (int i = 0; i < 9; i++)
            {
                g.Attrs[i] += change[i + 1];
            }
            g.SkillPoints += change[10];
        }

        static PacketWriter Change(PacketWriter w, int[] change)
        {
            foreach (int v in change)
            {
                w.Int(v);
            }
            return w;
        }

        [Handles(1019)] // NmFighterLevelupReq: u64 id -> 2045 {err, u64 id, i64 copper (absolute)}, then 2041 the level-up try
        void FighterLevelUp(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            GeneralState g = Role.FindGeneral(r.ULong());
            if (g == null)
            {
                SendErr(2045, Err.FighterNoFind);
                return;
            }
            CFG_LevelUpGeneral row = Tables.GeneralLevel(g.Level);
            if (row == null || Tables.GeneralLevel(g.Level + 1) == null)
            {
                SendErr(2045, Err.FighterTransLevelMax);
                return;
            }
            // The exp still missing to the next level is bought with copper at CFG_GameConfig 9005 per point.
            int need = Math.Max(0, row.GeneralLevelUpExp - g.Exp);
            long cost = (long)Math.Ceiling(need * Tables.Number(9005, 1f));
            if (Role.Currency[CurrencyCopper] < cost)
            {
                SendErr(2045, Err.ShopNoMoney);
                return;
            }
            Role.Currency[CurrencyCopper] -= cost;
            g.Exp += need;
            Send(2045, new PacketWriter().Int(Err.Success).ULong(g.InstanceId).Long(Role.Currency[CurrencyCopper]));
            TryLevelUp(g);
        }

        [Handles(1016)] // NmFighterLevelupTryResultReq: u64 id, u16 level, bool accept -> 2042 {err, u64 id, u16 level, u16 exp left}
        void FighterLevelUpAnswer(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            GeneralState g = Role.FindGeneral(r.ULong());
            int level = r.UShort();
            bool accept = r.Bool();
            int[] change;
            if (g == null)
            {
                return;
            }
            // (An error here would make the client read general 0 when its window is closed: it gets the state as it is.)
            if (_levelTries.TryGetValue(g.InstanceId, out change) && level == g.Level)
            {
                _levelTries.Remove(g.InstanceId);
                CFG_LevelUpGeneral row = Tables.GeneralLevel(g.Level);
                if (accept)
                {
                    g.Exp = Math.Max(0, g.Exp - row.GeneralLevelUpExp);
                    g.Level++;
                    ApplyChange(g, change);
                }
                else
                {
                    g.Exp = 0;      // the client drops the exp of a refused level-up
                }
            }
            Send(2042, new PacketWriter().Int(Err.Success).ULong(g.InstanceId).UShort(g.Level).UShort(Math.Min(g.Exp, ushort.MaxValue)));
            TryLevelUp(g);
        }

        // The CFG_General ";" count list entry at the general's rebirth level (grade and rebirth costs).
        static int CostAt(string list, int index)
        {
            string[] parts = (list ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            int v;
            return index < parts.Length && int.TryParse(parts[index].Trim(), out v) ? v : 0;
        }

        // Grade and rebirth cost: the general's own item (CFG_General.GeneralItemId) from the bag, or spirit of jade
        // when it has none. Err.Success when paid.
        int PayAdvance(CFG_General cfg, int count)
        {
            if (cfg.GeneralItemId != 0)
            {
                if (BagCount(cfg.GeneralItemId) < count)
                {
                    return Err.FighterTransItemCountError;
                }
                TakeItems(cfg.GeneralItemId, count);
                return Err.Success;
            }
            if (Role.Currency[CurrencySpiritOfJade] < count)
            {
                return Err.FighterTransItemCountError;
            }
            AddCurrency(CurrencySpiritOfJade, -count);
            return Err.Success;
        }

        static int[] EvolutionGain(CFG_General cfg)
        {
            int[] gain = { cfg.HpEvolutionGain, cfg.PowerEvolutionGain, cfg.TechniqueEvolutionGain, cfg.SpeedEvolutionGain,
                cfg.LuckyEvolutionGain, cfg.GarrisonEvolutionGain, cfg.MagicAgainestEvolutionGain, cfg.PhysicalEvolutionGain,
                cfg.MoveAbilityEvolutionGain };
            return ChangeAttr(gain, 0);
        }

        [Handles(1017)] // NmFighterGradeLevelupReq: u64 id -> 2043 {err, u64 id, i16 grade, ChangeAttr}
        void FighterGradeUp(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            GeneralState g = Role.FindGeneral(r.ULong());
            CFG_General cfg;
            if (g == null || !World.Data.Generals.TryGetValue(g.TemplateId, out cfg))
            {
                SendErr(2043, Err.FighterNoFind);
                return;
            }
            int err = PayAdvance(cfg, CostAt(cfg.GradeItemCount, g.TransLevel));
            if (err != Err.Success)
            {
                SendErr(2043, err);
                return;
            }
            int[] change = EvolutionGain(cfg);
            g.Grade++;
            ApplyChange(g, change);
            if (g.IsMain)
            {
                Role.GradeLevel = g.Grade;
            }
            Send(2043, Change(new PacketWriter().Int(Err.Success).ULong(g.InstanceId).Short(g.Grade), change));
        }

        [Handles(1018)] // NmFighterTransLevelupReq: u64 id -> 2044 {err, u64 id, i16 grade, i16 trans, u16 level, i32 exp, ChangeAttr}
        void FighterTransUp(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            GeneralState g = Role.FindGeneral(r.ULong());
            CFG_General cfg;
            if (g == null || !World.Data.Generals.TryGetValue(g.TemplateId, out cfg))
            {
                SendErr(2044, Err.FighterNoFind);
                return;
            }
            // Rebirth from a level whose CFG_LevelUpGeneral row allows it (IsTransform), of a general advanced past its
            // CFG_General grade, back to level 1 and one grade down (the client reads the grade before it as the new + 1).
            CFG_LevelUpGeneral row = Tables.GeneralLevel(g.Level);
            if (row == null || row.IsTransform == 0 || g.Grade <= cfg.Grade)
            {
                SendErr(2044, Err.FighterTransLevelError);
                return;
            }
            int err = PayAdvance(cfg, CostAt(cfg.TransITemCount, g.TransLevel));
            if (err != Err.Success)
            {
                SendErr(2044, err);
                return;
            }
            int[] change = EvolutionGain(cfg);
            g.TransLevel++;
            g.Grade--;
            g.Level = 1;
            g.Exp = 0;
            ApplyChange(g, change);
            if (g.IsMain)
            {
                Role.GradeLevel = g.Grade;
                Role.TransLevel = g.TransLevel;
            }
            Send(2044, Change(new PacketWriter().Int(Err.Success).ULong(g.InstanceId).Short(g.Grade).Short(g.TransLevel)
                .UShort(g.Level).Int(g.Exp), change));
        }

        [Handles(1020)] // NmSkillLevelupReq: u64 id, u32 skillId -> 2049 {err, u64 id, i32 old skill id, i32 next level's skill id}
        void SkillLevelUp(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            GeneralState g = Role.FindGeneral(r.ULong());
            int skillId = (int)r.UInt();
            if (g == null)
            {
                SendErr(2049, Err.FighterNoFind);
                return;
            }
            int next = 0, points = 0;
            bool found = false;
            if (skillId != 0 && g.ActiveSkill == skillId)
            {
                CFG_Skill s;
                found = Tables.Skills.TryGetValue(skillId, out s);
                next = found ? s.NextLevelID : 0;
                points = found ? s.LevelupSkillPoint : 0;
            }
            else if (skillId != 0 && (g.Passive1 == skillId || g.Passive2 == skillId))
            {
                CFG_PassiveSkill s;
                found = Tables.PassiveSkills.TryGetValue(skillId, out s);
                next = found ? s.NextLevelID : 0;
                points = found ? s.LevelupSkillPoint : 0;
            }
            if (!found || next == 0 || g.SkillPoints < points)
            {
                SendErr(2049, Err.Failed);
                return;
            }
            g.SkillPoints -= points;
            if (g.ActiveSkill == skillId) g.ActiveSkill = next;
            else if (g.Passive1 == skillId) g.Passive1 = next;
            else g.Passive2 = next;
            Send(2049, new PacketWriter().Int(Err.Success).ULong(g.InstanceId).Int(skillId).Int(next));
        }

        [Handles(1014)] // NmFighterGandupReq: u8 team, 5 x u64 -> 2038 {u8 team, 5 x u64} (the team as kept)
        void FighterTeam(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int team = r.Byte();
            ulong[] ids = new ulong[5];
            for (int i = 0; i < 5; i++)
            {
                ids[i] = r.ULong();
            }
            if (team >= Role.Teams.Length)
            {
                return;
            }
            // Only the role's own generals, each once.
            if (ids.All(id => id == 0 || Role.FindGeneral(id) != null) && ids.Where(id => id != 0).Distinct().Count() == ids.Count(id => id != 0))
            {
                Array.Copy(ids, Role.Teams[team], 5);
            }
            PacketWriter w = new PacketWriter().Byte(team);
            foreach (ulong id in Role.Teams[team])
            {
                w.ULong(id);
            }
            Send(2038, w);
        }

        [Handles(1015)] // NmFighterGroupActiveReq: u8 team -> 2039 {u8 active team}
        void FighterTeamActive(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int team = r.Byte();
            if (team < Role.Teams.Length)
            {
                Role.ActiveTeam = team;
            }
            Send(2039, new PacketWriter().Byte(Role.ActiveTeam));
        }

        [Handles(1036)] // NmFormationActiveReq: i32 slot, i32 formationTid, 4 x u64 -> 2083 {err, slot, tid, exp, 4 x u64}
        void FormationActive(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int slot = r.Int();
            int tid = r.Int();
            ulong[] ids = new ulong[4];
            for (int i = 0; i < 4; i++)
            {
                ids[i] = r.ULong();
            }
            CFG_Formation cfg;
            if (slot < 0 || slot >= Role.Formations.Length || !Tables.Formations.TryGetValue(tid, out cfg) || cfg.UnlockingLevel > Role.Level
                || ids.Count(id => id != 0) > Math.Max(cfg.GeneralCount, 0) || ids.Any(id => id != 0 && Role.FindGeneral(id) == null))
            {
                SendErr(2083, Err.Failed);
                return;
            }
            FormationState f = Role.Formations[slot];
            if (f == null || f.TemplateId != tid)
            {
                f = new FormationState { TemplateId = tid };
                Role.Formations[slot] = f;
            }
            Array.Copy(ids, f.Fighters, 4);
            PacketWriter w = new PacketWriter().Int(Err.Success).Int(slot).Int(f.TemplateId).Int(f.Exp);
            foreach (ulong id in f.Fighters)
            {
                w.ULong(id);
            }
            Send(2083, w);
        }

        [Handles(1037)] // NmFormationUnactiveReq: i32 slot -> 2084 {i32 slot}
        void FormationUnactive(PacketReader r)
        {
            if (Role == null)
            {
                return;
            }
            int slot = r.Int();
            if (slot < 0 || slot >= Role.Formations.Length)
            {
                return;
            }
            Role.Formations[slot] = null;
            Send(2084, new PacketWriter().Int(slot));
        }
    }
}
