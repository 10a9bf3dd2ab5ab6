/*
 * Shows a tooltip for one item, optionally beside the item of the same type that the general
 * already wears, and offers the action that fits the item's state. Init takes either four values
 * (item id, general id, comparison flag, button flag) or a single template id for a shop entry.
 * SetBtn picks a button layout from the same fields, and the click handlers check them before
 * sending equip, transfer or use requests and closing the window.
 */
using System;
using UnityEngine;
using UFramework;

public class WindowItemTip : WindowBase
{
    //第一个道具属性信息
    public ItemAttrWindow FirstItem;
    //第二个道具属性信息
    public ItemAttrWindow SecondItem;
    //根据状态不同所产生的按钮
    public Radio mBtn;

    //此道具的Id
    private ulong ItemId = 0;
    //武将的Id
    private ulong GeneralId = 0;
    //道具的Tid
    private int ItemTid = 0;
    //判断是否给玩家产生按钮
    private Boolean IsShowBtn = false;
    public override bool Init(params object[] parms)
    {

        base.Init(parms);
        // The ids are cleared on each open because the window is reused; a call with neither one
        // nor four values leaves them 0, which SetBtn turns into layout 0.
        ItemId = 0;
        GeneralId = 0;
        ItemTid = 0;
        if (parms.Length == 4)
        {
            ItemId = (ulong)parms[0];
            GeneralId = (ulong)parms[1];
            Boolean IsShowOther = (bool)parms[2];   //是否显示对换信息
            IsShowBtn = (bool)parms[3];

            // A comparison needs a general; with general id 0 only the first panel is shown.
            if (IsShowOther && GeneralId != 0)
            {
                ItemBase mIB = Map.master.GetPackage.GetItemBase(ItemId);
                if(mIB.isEquip || mIB.GetBaseConf.MainType == 2)    //当前道具已经被装备或者为消耗品
                {
                    FirstItem.Init(ItemId, GeneralId,0);
                    SecondItem.gameObject.SetActive(false);
                }
                else //当前道具为非装备状态
                {
                    GeneralLogic mData = Map.master.GetGeneralLogicDic.GetValueT(GeneralId);
                    // For an unequipped item, the general's equipped item of the same main type is
                    // looked up; when one exists, each panel is given the other's id so the two
                    // are shown against each other.
                    ulong Id = mData.GetEquipment((eItemMainType)mIB.GetBaseConf.MainType);
                    if (Id != 0)    //若武将已装备此类型的道具
                    {
                        FirstItem.Init(ItemId, GeneralId, Id);
                        SecondItem.gameObject.SetActive(true);
                        SecondItem.Init(Id, GeneralId, ItemId);
                    }
                    else
                    {
                        FirstItem.Init(ItemId, GeneralId,0);
                        SecondItem.gameObject.SetActive(false);
                    }
                }
            }
            else //此时只有道具列表窗口可以打开，并且不能打开更换窗口
            {
                FirstItem.Init(ItemId, GeneralId,0);
                SecondItem.gameObject.SetActive(false);
            }
        }
        else if(parms.Length == 1)  //打开商店的界面
        {
            // A shop entry gives only a template id, so the panel is filled from config and
            // IsShowBtn is forced off.
            ItemTid = (int)parms[0];
            IsShowBtn = false;
            FirstItem.Init(ItemTid);
            SecondItem.gameObject.SetActive(false);
        }
        SetBtn();
        return true;
    }
    //设置按钮的样式
    private void SetBtn()
    {
        // Layout 0 is also the fallback for every case that the checks below do not match.
        if(GeneralId == 0 && ItemId == 0)
        {
            mBtn.SetRadio(0);
            return;
        }
        // The checks run in order. An equipped item gets layout 0. An unequipped item owned by
        // this general gets 2 for equipment or 3 for a consumable. An item owned by another
        // general gets 1, and anything else falls through to 0.
        if(IsShowBtn)   //从道具列表窗口
        {
            ItemBase mIB = Map.master.GetPackage.GetItemBase(ItemId);
            if (mIB.isEquip)
            {
                mBtn.SetRadio(0);
                return;
            }
            if (!mIB.isEquip && mIB.generalId == GeneralId && mIB.GetBaseConf.MainType == (int)eItemMainType.EmItemMainTypeEquip)
            {
                mBtn.SetRadio(2); //身上的道具可以被武将穿上
                return;
            }
            if(!mIB.isEquip && mIB.generalId == GeneralId && mIB.GetBaseConf.MainType == (int)eItemMainType.EmItemMainTypeConsume)
            {
                mBtn.SetRadio(3); //消耗道具
                return ;
            }
            if(!mIB.isEquip && mIB.generalId != GeneralId)
            {
                mBtn.SetRadio(1); //交换道具
                return;
            }
        }
        mBtn.SetRadio(0);
    }
    public void CloseClick()
    {
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }
    //交换道具
    public void EquipmentClick()
    {
        GeneralLogic mGL = Map.master.GetGeneralLogicDic.GetValueT(GeneralId);
        // A general already holding four or more items cannot receive another, and an item this
        // general already owns cannot be transferred to it; both cases open a prompt instead.
        if (mGL != null && mGL.GetUseItem().Count >= 4)
        {
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400047), null, null);
            return;
        }
        ItemBase mIB = Map.master.GetPackage.GetItemBase(ItemId);
        if(mIB != null)
        {
            if(mIB.generalId == GeneralId)
            {
                Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400048), null, null);
                return;
            }
            // Sends the target general, the item's current owner and the item id, then closes the
            // tip.
            Kernel<NetworkManager>.Instance().Send_Item_Dispense(GeneralId, mIB.generalId, ItemId);
            CloseClick();
        }
    }
    //确认使用装备
    public void UseEquipmentClick()
    {
        ItemBase item = Map.master.GetPackage.GetItemBase(ItemId);
        if (!(item is ItemEquip))
            return;
        ItemEquip mIE = item as ItemEquip;
        GeneralLogic mGL = Map.master.GetGeneralLogicDic.GetValueT(GeneralId);
        if(null == mGL)
        {
            MyDebug.LogError("没有对应的武将");
            return;
        }
        CFG_General mCFG = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(mGL.TempletID);
        // Main class type 2 items only need to be unequipped. Equipment-type items also need the
        // general's weapon mask to share a bit with the item subtype, and a Translevel of at least
        // the item's TransLevel.
        if (mIE.GetEquipConf.MainClassType == 2)  //宝物类型
        {
            if(!mIE.isEquip)
            {
                Kernel<NetworkManager>.Instance().Send_Item_Equip(GeneralId, ItemId);
                CloseClick();
            }
            else
                MyDebug.LogWarning("此装备已经装备");
        }
        else if(mIE.GetEquipConf.MainClassType == (int)eItemMainType.EmItemMainTypeEquip) //装备类型
        {
            // For example, HoldWeapons 0b0110 and SubType 0b0010 give a nonzero AND, so the item
            // fits, while SubType 0b1000 gives 0 and opens the prompt. If the item's TransLevel is
            // above the general's, the click does nothing.
            if((mCFG.HoldWeapons & mIE.GetBaseConf.SubType) != 0)    //可以穿此装备
            {
                if (mIE.GetEquipConf.TransLevel <= mGL.Attr.Translevel)
                {
                    if (!mIE.isEquip)
                    {
                        Kernel<NetworkManager>.Instance().Send_Item_Equip(GeneralId, ItemId);
                        CloseClick();
                    }
                    else
                        MyDebug.LogWarning("此装备已经装备");
                }
            }
            else
                Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox",TipType.TipType_OneButton,Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400114), null, null);
        }
    }
    //使用药品
    public void UseConsumablesClick()
    {
        ItemBase mItem = Map.master.GetPackage.GetItemsDic()[ItemId];
        GeneralLogic mGL = Map.master.GetGeneralLogicDic.GetValueT(GeneralId);
        if(null == mGL || null == mItem)
        {
            MyDebug.LogError("没有找到对应的道具和武将");
            return;
        }
        if(mItem.GetBaseConf.MainType == (int)eItemMainType.EmItemMainTypeConsume)
        {
            // Permanent potions are refused on a dead general, temporary potions are always
            // refused here, and relive stones work only on a dead general; other subtypes do
            // nothing.
            switch((eItemSubType)mItem.GetBaseConf.SubType)
            {
                case eItemSubType.EmItemSubTypePermanentPotion: //回血药品
                    if(mGL.IsDead())
                        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400041), null, null);
                    else
                    {
                        Kernel<NetworkManager>.Instance().Send_Item_Use(GeneralId, ItemId);
                        CloseClick();
                    }
                    break;
                case eItemSubType.EmItemSubTypeTemporaryPotion:  //临时药品,战场限时给召唤者用的
                    Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400042), null, null);
                    break;
                case eItemSubType.EmItemSubTypeReliveStone:  //战场复活石,战场上有其他玩家死亡才可以使用
                    if(mGL.IsDead())
                    {
                        Kernel<NetworkManager>.Instance().Send_Item_Use(GeneralId, ItemId);
                        CloseClick();
                    }
                    else
                        Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400043), null, null);
                    break;
            }
        }
    }
}
