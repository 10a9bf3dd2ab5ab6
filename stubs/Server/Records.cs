// Stand-in for the game server's shared record layouts: Item, GeneralInfo, Mission, ... as the client's readers take them.
namespace Server
{
    public static class Records
    {
        public const int NameLen = 32;          // StringLeng.NAME_LEN

        // Item (28 B): u32 templateId, u64 instanceId, u64 generalId, u16 count, i32 durable, u16 isEquip
        public static PacketWriter Item(this PacketWriter w, ItemState item)
        {
            return w.UInt(item.TemplateId).ULong(item.InstanceId).ULong(item.GeneralId)
                .UShort(item.Count).Int(item.Durable).UShort(item.IsEquip ? 1 : 0);
        }

        // GeneralAttrs (50 B): u16 level, i32 exp, i16 grade, i16 transLevel, i32 curHp, 9 x i32 OfficerAttrs
        public static PacketWriter GeneralAttrs(this PacketWriter w, GeneralState g)
        {
            w.UShort(g.Level).Int(g.Exp).Short(g.Grade).Short(g.TransLevel).Int(g.CurHp);
            foreach (int v in g.Attrs)
            {
                w.Int(v);
            }
            return w;
        }

        // GeneralInfo (85 B): u64 id, u32 templateId, GeneralAttrs, u16 index, bool isMain, i16 face, i16 cloth,
        // i32 activeSkill, i32 passive1, i32 passive2, i32 skillPoints
        public static PacketWriter General(this PacketWriter w, GeneralState g)
        {
            return w.ULong(g.InstanceId).UInt((uint)g.TemplateId).GeneralAttrs(g).UShort(g.Index).Bool(g.IsMain)
                .Short(g.Face).Short(g.Cloth).Int(g.ActiveSkill).Int(g.Passive1).Int(g.Passive2).Int(g.SkillPoints);
        }

        // Mission (68 B): i32 id, 4 x (i32 targetType, i32 endType, i32 endValue, i32 startValue)
        public static PacketWriter Mission(this PacketWriter w, MissionState m)
        {
            w.Int(m.Id);
            for (int i = 0; i < 4; i++)
            {
                w.Int(m.Targets[i, 0]).Int(m.Targets[i, 1]).Int(m.Targets[i, 2]).Int(m.Targets[i, 3]);
            }
            return w;
        }

        // Role list entry (68 B): u64 id, char name[32], u32 templateId, u16 cloth, u8 face, u8 gender,
        // i32 gradeLevel, i32 transLevel, i32 level, i64 lastTime
        public static PacketWriter RoleEntry(this PacketWriter w, RoleState r)
        {
            return w.ULong(r.Id).Fixed(r.Name, NameLen).UInt((uint)r.TemplateId).UShort(r.Cloth).Byte(r.Face).Byte(r.Sex)
                .Int(r.GradeLevel).Int(r.TransLevel).Int(r.Level).Long(r.LastTime);
        }
    }
}
