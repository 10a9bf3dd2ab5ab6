/*
 * Lists the package items of one category that are not held by a general, as ItemHead entries
 * under mContent. Init resets to the weapon tab, and SwapTitleClick switches tabs and rebuilds.
 * Entries are created as needed, reused across rebuilds and hidden when surplus; a clicked entry's
 * id reaches ChooseItemAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UFramework;
using UnityEngine.UI;

public class ItemListWindow : MonoBehaviour {

    public System.Action<ulong> ChooseItemAction;
    public UiExtComponent.BaseButtonGroup mGroup;
    public ItemHead mItemHeadPfb;
    /// <summary>
    /// Item父物体
    /// </summary>
    public Transform mContent;

    eShowType mChooseItemType = eShowType.Weapon;
    List<ItemHead> mItemList = new List<ItemHead>();

    public void Init() {
        mGroup.SetTargetOn(0);
        mChooseItemType = eShowType.Weapon;
        UpdateItem();
    }

    /// <summary>
    /// Consume matches MainType 2 items; Weapon and Armor match equipment whose MainClassType is 1
    /// or 2; every other item or show type returns false.
    /// </summary>
    bool ItemIsType(ItemBase item) {
        switch (mChooseItemType) {
            case eShowType.Consume:
                if(item.GetBaseConf.MainType == 2) {
                    return true;
                }
                break;
            case eShowType.Weapon:
                if(item is ItemEquip) {
                    if((item as ItemEquip).GetEquipConf.MainClassType == 1) {
                        return true;
                    }
                }
                break;
            case eShowType.Armor:
                if (item is ItemEquip ) {
                    if ((item as ItemEquip).GetEquipConf.MainClassType == 2) {
                        return true;
                    }
                }
                break;
        }
        return false;
    }
    void UpdateItem() {
        if(Map.master != null) {
            // count is the number of entries shown so far, so 5 matching items with 8 entries
            // built shows entries 0 to 4 and hides 5 to 7. Nothing happens while Map.master is
            // null.
            var list = Map.master.GetPackage.GetItemList();
            int count = 0;
            for(int i = 0; i < list.Count; i++) {
                if(ItemIsType(list[i])) {
                    // generalId 0 marks an item not held by a general.
                    if(list[i].generalId == 0) {
                        if (count >= mItemList.Count) {
                            var item = Instantiate(mItemHeadPfb, mContent);
                            mItemList.Add(item);
                            // The click handler is bound once, when the entry is created.
                            mItemList[count].ClickAction = ChooseItemCallBack;
                        }
                        mItemList[count].gameObject.SetActive(true);
                        mItemList[count].Init(list[i].instanceId);
                        count++;
                    }
                }
            }
            for(; count < mItemList.Count; count++) {
                mItemList[count].gameObject.SetActive(false);
            }
        }
    }

    void ChooseItemCallBack(ulong Id,Transform tra) {
        if(ChooseItemAction != null) {
            ChooseItemAction(Id);
        }
    }

    public void SwapTitleClick(int type) {
        // Clicking the current tab does nothing; type is cast straight to eShowType.
        if((int)mChooseItemType == type) {
            return;
        }
        mChooseItemType = (eShowType)type;
        UpdateItem();
    }
}
