/*
 * Keeps the bag's items twice: indexed by instanceId in a dictionary and in arrival order in a
 * list, with both edited together. Adding an item whose instanceId is already present replaces it
 * in place. The equip methods only change an item's general id and equip flag, and UseItem takes
 * one durability point and can drop the item. Most changes raise ItemChangeAction so listeners can
 * refresh, but SetItemCount does not; lookups of an unknown id return null, false or 0, several
 * after logging.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 包裹，负责管理道具的数据
/// 绑定Item的改变
/// </summary>
public class Package
{
    /// <summary>
    /// Holds the same ItemBase objects as mList; every add, replace and remove edits both, so the
    /// two stay the same size.
    /// </summary>
    Dictionary<UInt64, ItemBase> mDic = new Dictionary<UInt64, ItemBase>();

    /// <summary>
    /// Arrival order; the template searches walk this list, so the earliest-added match wins.
    /// </summary>
    List<ItemBase> mList = new List<ItemBase>();

    public void AddAndSwap(ItemBase item)
    {
        if (mDic.ContainsKey(item.instanceId))
        {
            // IndexOf finds the old object, so the new item takes its exact slot and keeps its
            // list position.
            mList[mList.IndexOf(mDic[item.instanceId])] = item;
            mDic[item.instanceId] = item;
            PlayItemChange();
        }
        else
        {
            mDic.Add(item.instanceId, item);
            mList.Add(item);
            PlayItemChange();
        }
    }

    public void Remove(ItemBase item)
    {
        Remove(item.instanceId);
    }

    /// <summary>
    /// An unknown id only logs; no change event is raised.
    /// </summary>
    public void Remove(ulong id)
    {
        if (mDic.ContainsKey(id))
        {
            mList.Remove(mDic[id]);
            mDic.Remove(id);
            PlayItemChange();
        }
        else
        {
            MyDebug.Log("此Id不存在于背包中--->" + id);
        }
    }

    /// <summary>
    /// 卸下装备
    /// </summary>
    public ItemBase UnEquip(ulong id)
    {
        if (mDic.ContainsKey(id))
        {

            // Clears the general link and the equip flag but keeps the item in the bag, and
            // returns that same instance.
            mDic[id].SetGeneralId = 0;
            mDic[id].SetIsEquip = false;
            PlayItemChange();
            return mDic[id];
        }
        else
        {
            MyDebug.Log("此Id不存在于背包中--->" + id);
        }
        return null;
    }

    /// <summary>
    /// 穿上装备
    /// </summary>
    /// <param name="id">武将Id</param>
    /// <param name="itemid">道具实例Id</param>
    /// <param name="IsEquip"></param>
    public ItemBase Carry(ulong id, ulong itemid, bool IsEquip)
    {
        if (mDic.ContainsKey(itemid))
        {

            mDic[itemid].SetGeneralId = id;
            mDic[itemid].SetIsEquip = IsEquip;
            PlayItemChange();
            return mDic[itemid];
        }
        else
        {
            MyDebug.Log("此Id不存在于背包中--->" + id);
        }
        return null;
    }

    /// <summary>
    /// 装备身上的替换
    /// </summary>
    /// <param name="itemid">换上的道具实例Id</param>
    /// <param name="itemid2">换下的道具实例Id</param>
    public void Equipment(ulong itemid, ulong itemid2)
    {
        // Only the two equip flags change, general ids are left as they are, and the event is
        // raised even when neither id is found.
        if (mDic.ContainsKey(itemid))
        {
            mDic[itemid].SetIsEquip = true;
        }

        if (mDic.ContainsKey(itemid2))
        {
            mDic[itemid2].SetIsEquip = false;
        }
        PlayItemChange();
    }

    /// <summary>
    /// 交换包裹和武将的装备
    /// 1、武将身上的装备先卸下来
    /// 2、把背包中待装备的穿到武将身上去
    /// </summary>
    public ItemBase SwapPackageToGeneral(ulong Id, ulong Item1, bool IsEquip, ulong Item2)
    {
        // Unequipping Item2 raises one change event and Carry another; if Item1 is missing, Item2
        // is still unequipped and null is returned.
        if (mDic.ContainsKey(Item2))//武将身上有
        {
            UnEquip(Item2);
        }

        if (mDic.ContainsKey(Item1))//穿上装备1
        {
            return Carry(Id, Item1, IsEquip);
        }
        return null;
    }

    /// <summary>
    /// 得到Item实例
    /// </summary>
    public ItemBase GetItemBase(ulong id)
    {
        if (mDic.ContainsKey(id))
        {
            return mDic[id];
        }

        return null;
    }

    /// <summary>
    /// 使用道具
    /// 道具使用之后，耐久度减一，耐久度为0时从背包中删除
    /// </summary>
    public bool UseItem(ulong id)
    {
        if (mDic.ContainsKey(id))
        {
            mDic[id].SetDurable = mDic[id].durable - 1;

            if (mDic[id].durable == 0)
            {
                Remove(id);
                PlayItemChange();
                return true;
            }
            else
            {
                PlayItemChange();
                return false;
            }
        }
        else
        {
            MyDebug.Log("此Id不存在于背包中--->" + id);
        }
        return false;
    }

    /// <summary>
    /// Returns the item's general id, with IsOver set true once durability reaches 0; an unknown id
    /// returns 0 and leaves IsOver untouched.
    /// </summary>
    public ulong UseItem(ulong id, int count, ref bool IsOver)
    {
        if (mDic.ContainsKey(id))
        {
            mDic[id].SetDurable = mDic[id].durable - 1;

            if (mDic[id].durable == 0)
            {
                // Read before any removal, since the item may leave the bag just below.
                ulong result = mDic[id].generalId;
                // Used-up equipment stays in the bag; any other type is taken off its general and
                // removed.
                if (mDic[id].GetBaseConf.MainType != (int)eItemMainType.EmItemMainTypeEquip)
                {
                    // The general drops the used-up item before the bag does, so no view meets an item that is gone.
                    Map.master.GetGeneralLogicDic.GetValueT(result)?.UnEquip(id);
                    Remove(id);
                }
                PlayItemChange();

                IsOver = true;
                return result;
            }
            else
            {
                PlayItemChange();
                IsOver = false;
                return mDic[id].generalId;
            }
        }
        else
        {
            MyDebug.Log("此Id不存在于背包中--->" + id);
        }

        return 0;
    }

    #region
    /// <summary>
    /// These hand out the live collections, not copies, so edits through them skip the paired
    /// collection and the change event.
    /// </summary>
    public Dictionary<UInt64, ItemBase> GetItemsDic()
    {
        return mDic;
    }

    public List<ItemBase> GetItemList()
    {
        return mList;
    }
    #endregion

    /// <summary>
    /// 根据ItemId获取其在背包中的实例Id
    /// </summary>
    public UInt64 GetItemInstransId(int Template)
    {
        // First match in list order; 0 when no item has that template.
        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i].templeteId == Template)
            {
                return mList[i].instanceId;
            }
        }

        return 0;
    }

    /// <summary>
    /// 根据实例ID获取道具数量 如果返回0则没有该实例道具
    /// </summary>
    public int GetItemCount(ulong id)
    {
        if (mDic.ContainsKey(id))
        {
            return mDic[id].count;
        }

        return 0;
    }

    /// <summary>
    /// ID获取道具数量
    /// </summary>
    public int GetItemCount(int Template)
    {
        // Sums every stack of the template: stacks of 5 and 3 give 8.
        int result = 0;
        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i].templeteId == Template)
            {
                result += mList[i].count;
            }
        }

        return result;
    }

    public void SetItemCount(ulong id, int count)
    {
        if (mDic.ContainsKey(id))
        {
            // The ushort cast wraps values outside 0 to 65535, so 70000 is stored as 4464; no
            // change event is raised here.
            mDic[id].SetCount = (ushort)count;
        }
    }

    public System.Action ItemChangeAction;

    void PlayItemChange()
    {
        if (ItemChangeAction != null)
        {
            ItemChangeAction();
        }
    }
}
