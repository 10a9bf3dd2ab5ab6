// Stand-in for the game server's player database: per-account roles with their generals, bag, teams, missions and the rest, in memory.
using System;
using System.Collections.Generic;

namespace Server
{
    public sealed class AccountRoles
    {
        public int AccountId;
        public readonly List<RoleState> Roles = new List<RoleState>();
    }

    public sealed class RoleState
    {
        public ulong Id;
        public int AccountId;
        public string Name;
        public int TemplateId;                  // CFG_Player.ID (job + sex)
        public int Cloth;
        public int Face;
        public int Sex;                         // GenderType
        public int Level = 1;                   // master (renown) level
        public int RenownExp;
        public int MapId;
        public float X, Y;
        public int Dir = 5;                     // DirectionType.D
        public int Flags;                       // bit (eRoleFlags - 1)
        public long LastTime;                   // epoch seconds of the last select
        public readonly long[] Currency = new long[6];  // by eCurrencyType: 1 wood, 2 ore, 3 spirit of jade, 4 acer, 5 copper
        public int Phy;
        public int GradeLevel, TransLevel;      // shown in the role list (the main general's)

        public readonly List<GeneralState> Generals = new List<GeneralState>();
        public readonly List<ItemState> Items = new List<ItemState>();           // bag and equipment (GeneralId != 0)
        public readonly ulong[][] Teams = new ulong[5][];                        // 5 teams x 5 general ids
        public int ActiveTeam;
        public readonly FormationState[] Formations = new FormationState[8];     // MAX_HERO_FORMATION_NUMBER slots
        public readonly List<int> AcceptableMissions = new List<int>();
        public readonly List<int> CompletedMissions = new List<int>();
        public readonly List<MissionState> ReceivedMissions = new List<MissionState>();
        public readonly HashSet<uint> PassedWars = new HashSet<uint>();
        public readonly List<MailState> Mails = new List<MailState>();
        public readonly CampState Camp = new CampState();

        public RoleState()
        {
            for (int i = 0; i < Teams.Length; i++)
            {
                Teams[i] = new ulong[5];
            }
        }

        public GeneralState MainGeneral
        {
            get { return Generals.Find(g => g.IsMain); }
        }

        public GeneralState FindGeneral(ulong id) { return Generals.Find(g => g.InstanceId == id); }

        public ItemState FindItem(ulong id) { return Items.Find(i => i.InstanceId == id); }
    }

    public sealed class GeneralState
    {
        public ulong InstanceId;
        public int TemplateId;                  // CFG_General.ID
        public int Level = 1;
        public int Exp;
        public int Grade;
        public int TransLevel;
        public int CurHp;
        // OfficerAttrs: hpMax, power, technique, speed, lucky, garrison, magicAgainest, physical, moveAbility
        public readonly int[] Attrs = new int[9];
        public int Index;
        public bool IsMain;
        public int Face, Cloth;
        public int ActiveSkill, Passive1, Passive2;
        public int SkillPoints;
    }

    public sealed class ItemState
    {
        public uint TemplateId;                 // CFG_Item.ID, never 0
        public ulong InstanceId;
        public ulong GeneralId;                 // 0 = in the bag
        public int Count = 1;
        public int Durable;
        public bool IsEquip;
    }

    public sealed class FormationState
    {
        public int TemplateId;
        public int Exp;
        public readonly ulong[] Fighters = new ulong[4];
    }

    public sealed class MissionState
    {
        public int Id;
        // 4 x (targetType, endType, endValue, startValue); targetType 0 = unused
        public readonly int[,] Targets = new int[4, 4];
    }

    public sealed class MailState
    {
        public int Id;
        public int State;                       // eMailStates: 0 new, 1 read, 2 received
        public string Title, Content;
        public readonly List<int[]> Rewards = new List<int[]>();   // (eRewardType, tpId, count)
    }

    public sealed class CampState
    {
        public ulong CampsiteId;                // 0 = not camped
        public int CampLevel = 1;
        public int ReportCount;
        public int RobYMD, RobCount, RecvYMD;
        public readonly int[] LostRes = new int[3];
    }
}
