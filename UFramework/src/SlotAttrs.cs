/// <summary>
/// Turns a tile's attribute config into advanced-stat bonuses. SetAttrs calls Clear(), then walks
/// data.Attrs, casting each AttrTp to eTileAttrType and adding its Value to the matching field.
/// Repeated types stack, so two AddAtk entries of 5 and 8 add 13 to Atk. Types without a case are
/// skipped, AddMoveAbility lands in TwoMoveAbility, and no basic stats are touched.
/// </summary>
public class SlotAttrs : BaseAttr
{
    public SlotAttrs()
    {
    }


    public void SetAttrs(UFramework.CFG_TileAttr data)
    {
        Clear();
        foreach (UFramework.CFG_TileAttr.Types.TileAttr TileAttr in data.Attrs)
        {
            switch ((eTileAttrType) TileAttr.AttrTp)
            {
                case eTileAttrType.AddAtk:
                    mAdvancedAttr.Atk += TileAttr.Value;
                    break;
                case eTileAttrType.AddPhysicsDef:
                    mAdvancedAttr.PhysicsDefense += TileAttr.Value;
                    break;
                case eTileAttrType.AddSpellDef:
                    mAdvancedAttr.SpellDefense += TileAttr.Value;
                    break;
                case eTileAttrType.AddHit:
                    mAdvancedAttr.Hit += TileAttr.Value;
                    break;
                case eTileAttrType.AddAvodRate:
                    mAdvancedAttr.AvoidRate += TileAttr.Value;
                    break;
                case eTileAttrType.AddAtkSpeed:
                    mAdvancedAttr.AtkSpeed += TileAttr.Value;
                    break;
                case eTileAttrType.AddKill:
                    mAdvancedAttr.Killrate += TileAttr.Value;
                    break;
                case eTileAttrType.AddKillAvoidance:
                    mAdvancedAttr.KillAvoidance += TileAttr.Value;
                    break;
                case eTileAttrType.AddMoveAbility:
                    mAdvancedAttr.TwoMoveAbility += TileAttr.Value;
                    break;
            }
        }
    }
}
