/*
 * Sell window for items in the package. Items not assigned to a general and matching the chosen
 * tab appear as pooled ItemHead views. Tapping one adds its instance id to SellList and shows it
 * in a matching pooled SellHead row, and the sell rows' total price is kept current. SellAllClick
 * sends every selected item to the server, and SellConnet clears the selection and rebuilds both
 * lists. Init subscribes to currency refreshes and Exit unsubscribes, so the two must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowShopSell : WindowBase
{
    /// <summary>
    /// Pooled item views; entries past the count in use are hidden, not destroyed.
    /// </summary>
    List<ItemHead> mItemList = new List<ItemHead>();
    public ItemHead mItemPfb;
    /// <summary>
    /// Row i shows the item at SellList[i]; rows past SellList.Count are hidden.
    /// </summary>
    List<SellHead> mSellHeadList = new List<SellHead>();
    public SellHead mSellPfb;
    public Text mSellAllSprice;
    public UiExtComponent.ExtScrollView mConton;
    public Text mAcer;
    public Text mCopper;
    public Text mSpiritOfJade;
    eShowType mChooseItemType = eShowType.Weapon;
    /// <summary>
    /// Instance ids chosen for sale, in the order they were picked; each id appears at most once.
    /// </summary>
    List<ulong> SellList = new List<ulong>();
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        InitItem();
        UpdateSellList();
        CurrencyCallBack();
        Map.master.GetCurrency.RefreshAction += CurrencyCallBack;
        return true;
    }
    public override void Exit()
    {
        base.Exit();
        Map.master.GetCurrency.RefreshAction -= CurrencyCallBack;
    }
    void InitItem()
    {
        if (Map.master != null)
        {
            List<ItemBase> HaveItem = Map.master.GetPackage.GetItemList();
            int Index = 0;
            for (int i = 0; i < HaveItem.Count; i++)
            {
                // An item with a generalId of 0 is listed only if it also matches the current tab.
                if (ItemIsType(HaveItem[i]) && HaveItem[i].generalId == 0)
                {
                    if (Index >= mItemList.Count)
                    {
                        ItemHead Item = Instantiate(mItemPfb, mItemPfb.transform.parent);
                        mItemList.Add(Item);
                        Item.ClickAction = ChooseSellCallBack;
                    }
                    mItemList[Index].gameObject.SetActive(true);
                    mItemList[Index].Init(HaveItem[i].instanceId, 0);
                    // A selection kept across tab switches is marked again when its item is
                    // listed.
                    if (SellList.Contains(HaveItem[i].instanceId))
                    {
                        mItemList[Index].SetIsUse(true);
                        mItemList[Index].SetIsFlag(true);
                    }
                    else
                    {
                        mItemList[Index].SetIsUse(false);
                        mItemList[Index].SetIsFlag(false);
                    }
                    Index++;
                }
            }
            // Leftover views from a longer earlier list are hidden.
            for (; Index < mItemList.Count; Index++)
            {
                mItemList[Index].gameObject.SetActive(false);
            }
        }
    }
    void ChooseSellCallBack(ulong Id, Transform Tra)
    {
        // Tapping an item already chosen is ignored, so it cannot be sold twice.
        if (SellList.Contains(Id))
        {
            return;
        }
        SellList.Add(Id);
        SetItemState(Id, true);
        // A new row is created only when the pool is shorter than the selection; otherwise the
        // next hidden row is reused.
        if (mSellHeadList.Count < SellList.Count)
        {
            SellHead mSell = Instantiate(mSellPfb, mSellPfb.transform.parent);
            mSellHeadList.Add(mSell);
            mSell.TipAction = OpenTipCallBack;
            mSell.SellAction = RemoveSellCallBack;
        }
        mSellHeadList[SellList.Count - 1].gameObject.SetActive(true);
        mSellHeadList[SellList.Count - 1].Init(Id);
        SetmAllSprice();
        mConton.UpdateContentSize();
        mConton.JumpToBottom();
    }
    void SetItemState(ulong Id, bool IsChoosed)
    {
        for (int i = 0; i < mItemList.Count; i++)
        {
            if (mItemList[i].GetItemId() == Id)
            {
                mItemList[i].SetIsUse(IsChoosed);
                mItemList[i].SetIsFlag(IsChoosed);
            }
        }
    }
    /// <summary>
    /// Consume matches base MainType 2; Weapon and Armor need an equipment item with MainClassType
    /// 1 or 2. Any other tab matches nothing.
    /// </summary>
    bool ItemIsType(ItemBase item)
    {
        switch (mChooseItemType)
        {
            case eShowType.Consume:
                if (item.GetBaseConf.MainType == 2)
                {
                    return true;
                }
                break;
            case eShowType.Weapon:
                if (item is ItemEquip && (item as ItemEquip).GetEquipConf.MainClassType == 1)
                {
                    return true;
                }
                break;
            case eShowType.Armor:
                if (item is ItemEquip && (item as ItemEquip).GetEquipConf.MainClassType == 2)
                {
                    return true;
                }
                break;
        }
        return false;
    }
    void OpenTipCallBack(ulong Id)
    {
        Kernel<UIManager>.Instance().OpenWindow("WindowItemTip", Id, (ulong)0, false,false);
    }
    void RemoveSellCallBack(ulong Id)
    {
        if (SellList.Contains(Id))
        {
            SellList.Remove(Id);
            // Removing shifts later ids down one place, so every row is laid out again to keep
            // rows aligned with SellList.
            UpdateSellList();
            SetItemState(Id, false);
            SetmAllSprice();
        }
    }
    /// <summary>
    /// Adds the sell price of each chosen item still in the package; ids no longer found count
    /// nothing. With prices 30 and 45 the text is "75".
    /// </summary>
    void SetmAllSprice()
    {
        int AllSprice = 0;
        for (int i = 0; i < SellList.Count; i++)
        {
            ItemBase Item = Map.master.GetPackage.GetItemBase(SellList[i]);
            if (Item != null)
            {
                AllSprice += Item.GetSellPrice;
            }
        }
        mSellAllSprice.text = AllSprice.ToString();
    }
    void CurrencyCallBack()
    {
        var currency = Map.master.GetCurrency;
        mAcer.text = currency.m_Acer.ToString();
        mCopper.text = (currency.m_Copper).ToString();
        mSpiritOfJade.text = currency.m_SpiritOfJade.ToString();
    }
    void UpdateSellList()
    {
        int Index = 0;
        for (; Index < SellList.Count; Index++)
        {
            if (Index >= mSellHeadList.Count)
            {
                SellHead mSell = Instantiate(mSellPfb, mSellPfb.transform.parent);
                mSell.TipAction = OpenTipCallBack;
                mSell.SellAction = RemoveSellCallBack;
                mSellHeadList.Add(mSell);
            }
            mSellHeadList[Index].gameObject.SetActive(true);
            mSellHeadList[Index].Init(SellList[Index]);
        }
        for (; Index < mSellHeadList.Count; Index++)
        {
            mSellHeadList[Index].gameObject.SetActive(false);
        }
        SetmAllSprice();
    }
    public void SwapTypeClick(int type)
    {
        if ((int)mChooseItemType == type)
        {
            return;
        }
        // The int comes from the button and is cast straight to eShowType; only the item list is
        // rebuilt, and the selection is kept.
        mChooseItemType = (eShowType)type;
        InitItem();
    }
    public void CloseClick()
    {
        // The selection is dropped so it is not carried into the next opening.
        SellList.Clear();
        Kernel<UIManager>.Instance().CloseWindow(m_name);
    }
    public void SellAllClick()
    {
        if (SellList.Count == 0)
        {
            //没有选中售卖的item
            Kernel<UIManager>.Instance().OpenWindow("WindowPromptBox", TipType.TipType_OneButton, Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11400068), null, null);
            return;
        }
        List<NetworkManager.ShopSellItem> SaleList = new List<NetworkManager.ShopSellItem>();
        for (int i = 0; i < SellList.Count; i++)
        {
            var item = Map.master.GetPackage.GetItemBase(SellList[i]);
            if (item != null)
            {
                // Each entry sells the item's whole current count.
                SaleList.Add(new NetworkManager.ShopSellItem(SellList[i], item.count, 0));
            }
        }
        Kernel<NetworkManager>.Instance().Send_Shop_Sale(SaleList);
    }
    /// <summary>
    /// Clears the selection and redraws both lists from the package as it is now.
    /// </summary>
    public void SellConnet()
    {
        SellList.Clear();
        InitItem();
        UpdateSellList();
    }
}
