/*
 * Recomputes equipment bonuses from a general's item list. After Clear(), each qualifying item's
 * equip config adds its combat values to mAdvancedAttr and its weight to mBasicsAttr, so several
 * items stack. A null list leaves only the effect of Clear().
 */
using System.Collections.Generic;
using UFramework;

public class EquipAttr :BaseAttr
{
    public EquipAttr()
    {
    }

    public void GetEquipItem(List<ItemBase> item)
    {
        Clear();
        if (item != null)
        {
            for (int i = 0; i < item.Count; i++)
            {
                // Only items with a nonzero generalId, flagged isEquip and of type ItemEquip
                // count, and items whose equip config is null are skipped. The config's Move value
                // feeds TwoMoveAbility.
                if (item[i].generalId != 0 && item[i].isEquip && item[i] is ItemEquip)
                {
                    ItemEquip mItemEquip = item[i] as ItemEquip;
                    if (mItemEquip.GetEquipConf != null)
                    {
                        mAdvancedAttr.Atk += mItemEquip.GetEquipConf.Atk;
                        mAdvancedAttr.PhysicsDefense += mItemEquip.GetEquipConf.PhyDef;
                        mAdvancedAttr.SpellDefense += mItemEquip.GetEquipConf.MagDef;
                        mAdvancedAttr.Hit += mItemEquip.GetEquipConf.Hit;
                        mAdvancedAttr.AvoidRate += mItemEquip.GetEquipConf.Dodge;
                        mAdvancedAttr.AtkSpeed += mItemEquip.GetEquipConf.AtkSpeed;
                        mAdvancedAttr.Killrate += mItemEquip.GetEquipConf.Kill;
                        mAdvancedAttr.KillAvoidance += mItemEquip.GetEquipConf.KillDodge;
                        mAdvancedAttr.TwoMoveAbility += mItemEquip.GetEquipConf.Move;
                        mBasicsAttr.Weight += mItemEquip.GetEquipConf.Weight;
                    }
                }
            }
        }
    }
}
