/*
 * Fills an item detail panel in five sections: icon, name, type and job; wearing requirement; stat
 * rows with durability; description; and sell price. One Init overload shows an item instance from
 * the player's package, optionally checked against a general and compared with a second item. The
 * other shows a bare config by template id. Both feed the same Init*Attr helpers, which read
 * CFG_Item and, for MainType 1 or 2, the equipment or consumable config. Stat rows fill from index
 * 0 in a fixed order, zero stats are skipped and leftover rows are blanked.
 */
using System;
using System.Text;
using UnityEngine;
using UFramework;
using UnityEngine.UI;

public class ItemAttrWindow : MonoBehaviour {
    /// <summary>
    /// 是否是装备
    /// </summary>
    public GameObject mIsEquipment;
    /// <summary>
    /// 图标
    /// </summary>
    public IconHeadModel mItemIcon;
    /// <summary>
    /// 道具名
    /// </summary>
    public Text mItemName;
    /// <summary>
    /// 道具类型
    /// </summary>
    public Text ItemSubType;
    /// <summary>
    /// 道具使用职业类型
    /// </summary>
    public Text ItemUseJobType;
    /// <summary>
    /// 道具穿戴限制
    /// </summary>
    public Text WearRequirements;
    /// <summary>
    /// 道具Attr
    /// </summary>
    public Text[] AttrType;
    /// <summary>
    /// Value texts paired by index with AttrType; SetAttr and the clearing loops use one counter
    /// for both arrays, so CountText needs at least as many entries as AttrType.
    /// </summary>
    public Text[] CountText;
    /// <summary>
    /// 耐久
    /// </summary>
    public Text DurableText;
    /// <summary>
    /// 道具描述
    /// </summary>
    public Text DesText;
    /// <summary>
    /// 出售图标
    /// </summary>
    public IconHeadModel mCurIcon;
    /// <summary>
    /// 出售价格
    /// </summary>
    public Text PriceText;

    /// <summary>
    /// ItemInPackage is required; GeneralId and ItemInGeneral are optional, with 0 meaning none.
    /// The general decides the red or white colouring of the job and wearing requirement texts, and
    /// ItemInGeneral supplies the equipment whose stats are compared row by row.
    /// </summary>
    public void Init(ulong ItemInPackage,ulong GeneralId = 0, ulong ItemInGeneral = 0) {
        GeneralLogic gen = null;
        // A GeneralId that finds no general falls back to the display with no general.
        if (GeneralId != 0) {
            gen = Map.master.GetGeneralLogicDic.GetValueT(GeneralId);
        }
        var item = Map.master.GetPackage.GetItemBase(ItemInPackage);
        // A missing package item logs an error and leaves the panel unchanged.
        if (item == null) {
            MyDebug.LogError("传入的道具id不正确："+ ItemInPackage);
            return;
        }
        ItemBase item2 = null;
        if (ItemInGeneral != 0) {
            item2 = Map.master.GetPackage.GetItemBase(ItemInGeneral);
        }
       

        if (gen == null) {
            InitOneAttr(item.GetBaseConf, item.isEquip);
        } else {
            // Passing the general's job lets InitOneAttr compare it with the item's UseJob.
            InitOneAttr(item.GetBaseConf, item.isEquip, (eGeneralJobType)gen.GetConf().JobType);
        }
        InitTwoAttr(item.GetBaseConf, gen);
        // The instance's current durability is shown against its config maximum; the comparison
        // item is reduced to its config.
        InitThreeAttr(item.GetBaseConf, item.durable, item2== null ? null :item2.GetBaseConf);
        InitFourAttr(item.GetBaseConf);
        // Price comes from the instance's sell price, shown beside the "Money_TongQian" icon.
        InitFiveAttr("Money_TongQian", item.GetSellPrice);
    }

    /// <summary>
    /// Template view: no general, no comparison and no current durability, so durability shows as
    /// full and the price is the config Price truncated to int. An unknown id leaves the panel
    /// unchanged.
    /// </summary>
    public void Init(int ItemTid) {
        var item= Kernel<ConfigLoaderManager>.Instance().GetItemConfig(ItemTid);
        if(item!= null) {
            InitOneAttr(item, false);
            InitTwoAttr(item);
            InitThreeAttr(item);
            InitFourAttr(item);

            InitFiveAttr("Money_TongQian", (int)item.Price);
        }
    }

    /// <summary>
    /// eJob defaults to EmEGeneralJobTypeMax, which stands for no general to check against.
    /// </summary>
    void InitOneAttr(CFG_Item Conf, bool IsEquipment, eGeneralJobType eJob = eGeneralJobType.EmEGeneralJobTypeMax) {
        mIsEquipment.SetActive(IsEquipment);
        mItemIcon.Init(Conf.IconRes);
        mItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.NameId);
        ItemSubType.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageItemSubConfig(Conf.SubType);
        // UseJob -1 shows "-" and, below, always keeps the text white.
        if (Conf.UseJob == -1) {
            ItemUseJobType.text = "-";
        } else {
            ItemUseJobType.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageJobConfig(Conf.UseJob);
        }
        // White when UseJob is -1, no general was given, or the general's job equals UseJob; red
        // otherwise.
        if (Conf.UseJob == -1 || eJob == eGeneralJobType.EmEGeneralJobTypeMax || (int)eJob == Conf.UseJob) {
            ItemUseJobType.color = Color.white;
        } else {
            ItemUseJobType.color = Color.red;
        }
    }
    
    void InitTwoAttr(CFG_Item Conf, GeneralLogic Gen = null) {
        // Only MainType 1 items read an equipment config; all other items show language text
        // 11000003 in white.
        if (Conf.MainType == 1) {
            CFG_ItemEquip conf = Kernel<ConfigLoaderManager>.Instance().GetItemEquipConfig(Conf.ID);
            // TransLevel 0 shows the same text as non-equipment.
            if (conf.TransLevel == 0) {
                WearRequirements.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11000003);
                WearRequirements.color = Color.white;
            } else {
                StringBuilder sBuilder = new StringBuilder();
                // Language text 11400093 is used as a format string with the required TransLevel
                // as {0}.
                sBuilder.AppendFormat(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400093), conf.TransLevel);
                WearRequirements.text = sBuilder.ToString();
                // Red only when a general is given and its Translevel is below the requirement; a
                // general at 1 against an item needing 2 gives red.
                if (Gen == null) {
                    WearRequirements.color = Color.white;
                } else if (Gen.Attr.Translevel >= conf.TransLevel) {
                    WearRequirements.color = Color.white;
                } else {
                    WearRequirements.color = Color.red;
                }
            }
        } else {
            WearRequirements.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11000003);
            WearRequirements.color = Color.white;
        }
    }

    /// <summary>
    /// Durable -1 means no instance durability; ContrastConf is the item to compare against, null
    /// for no comparison.
    /// </summary>
    void InitThreeAttr(CFG_Item Conf, int Durable = -1, CFG_Item ContrastConf = null) {
        if (Conf.MainType == 1) {
            CFG_ItemEquip conf = Kernel<ConfigLoaderManager>.Instance().GetItemEquipConfig(Conf.ID);
            CFG_ItemEquip ContrastItemConf = null;
            if (ContrastConf != null) {
                ContrastItemConf = Kernel<ConfigLoaderManager>.Instance().GetItemEquipConfig(ContrastConf.ID);
            }
            // count is the next free row; each non-zero stat takes one row in the order below, so
            // an item with only Atk and Move fills rows 0 and 1. AttrType needs at least as many
            // rows as the item has non-zero stats.
            int count = 0;
            if (conf.Atk != 0) {
                if(ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(54), conf.Atk);
                } else {
                    // With a comparison item, SetAttr colours the value by how it compares with
                    // the same stat on that item.
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(54), conf.Atk, ContrastItemConf.Atk);
                }
                count++;
            }
            if (conf.PhyDef != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(55), conf.PhyDef);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(55), conf.PhyDef, ContrastItemConf.PhyDef);
                }
                count++;
            }
            if (conf.MagDef != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(7), conf.MagDef);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(7), conf.MagDef, ContrastItemConf.MagDef);
                }
                count++;
            }
            if (conf.Hit != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(57), conf.Hit);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(57), conf.Hit, ContrastItemConf.Hit);
                }
                count++;
            }
            if (conf.Dodge != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(59), conf.Dodge);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(59), conf.Dodge, ContrastItemConf.Dodge);
                }
                count++;
            }
            if (conf.AtkSpeed != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(53), conf.AtkSpeed);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(53), conf.AtkSpeed, ContrastItemConf.AtkSpeed);
                }
                count++;
            }
            if (conf.Weight != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(62), conf.Weight);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(62), conf.Weight, ContrastItemConf.Weight);
                }
                count++;
            }
            if (conf.Kill != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(58), conf.Kill);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(58), conf.Kill, ContrastItemConf.Kill);
                }
                count++;
            }
            if (conf.KillDodge != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(61), conf.KillDodge);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(61), conf.KillDodge, ContrastItemConf.KillDodge);
                }
                count++;
            }
            if (conf.Move != 0) {
                if (ContrastItemConf == null) {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(9), conf.Move);
                } else {
                    SetAttr(count, Kernel<ConfigLoaderManager>.Instance().GetLanguageAttrConfig(9), conf.Move, ContrastItemConf.Move);
                }
                count++;
            }
            // Blanks every row after the last one written, so texts from a previously shown item
            // do not remain.
            for (; count < AttrType.Length; count++) {
                AttrType[count].text = string.Empty;
                CountText[count].text = string.Empty;
            }
        } else if (Conf.MainType == 2) {
            // Consumables use only row 0, for their effect description; all rows are blanked
            // first, and a missing consumable config leaves them all empty. Items of any other
            // MainType leave the stat rows as they were.
            CFG_ItemConsume conf = Kernel<ConfigLoaderManager>.Instance().GetItemConsumeConfig(Conf.ID);
            for (int i = 0; i < AttrType.Length; i++) {
                AttrType[i].text = string.Empty;
                CountText[i].text = string.Empty;
            }
            if (conf != null) {
                AttrType[0].text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(conf.EffectDes);
            }
        }
        // With no instance durability, a config Durable of 0 shows "-/-" and any other value shows
        // as full, so 50 gives "50/50"; an instance shows current over maximum, so 30 and 50 give
        // "30/50".
        if (Durable == -1) {
            if (Conf.Durable == 0) {
                DurableText.text = "-/-";
            } else {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.AppendFormat("{0}/{1}", Conf.Durable, Conf.Durable);
                DurableText.text = sBuilder.ToString();
            }
        } else {
            StringBuilder sBuilder = new StringBuilder();
            sBuilder.AppendFormat("{0}/{1}", Durable, Conf.Durable);
            DurableText.text = sBuilder.ToString();
        }
    }
    /// <summary>
    /// 道具描述
    /// </summary>
    void InitFourAttr(CFG_Item Conf) {
        DesText.text= Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(Conf.DescId);
    }

    /// <summary>
    /// Res names the currency icon resource; Count is written as plain digits.
    /// </summary>
    void InitFiveAttr(string Res,int Count) {
        mCurIcon.Init(Res);
        PriceText.text = Count.ToString();
    }
    /// <summary>
    /// Sting Count
    /// </summary>
    void SetAttr(int Index,string sting,int Count,int Count2 = -1) {
        // Writes the label and value to row Index. Count2 -1 means no comparison and gives white;
        // otherwise green when Count is higher than Count2, red when lower and white when equal,
        // so Atk 12 against 10 shows green.
        AttrType[Index].text = sting;
        CountText[Index].text = Count.ToString();
        if(Count2 == -1) {
            CountText[Index].color = Color.white;
        } else {
            if (Count == Count2 ) {
                CountText[Index].color = Color.white;
            } else if(Count > Count2 ) {
                CountText[Index].color = Color.green;
            } else if (Count < Count2 ) {
                CountText[Index].color = Color.red;
            }
        }
       
    }
}
