/*
 * Small item slot showing a pooled item icon and an owned marker. Init takes either an instance
 * id, read from Map.master's package, or an ItemBase directly; id 0 or null clears the slot. The
 * marker follows flags set beforehand: SetUseObjUseFlag ties it to the item being equipped, and
 * SetUseObjFlag to the item having a general. When both are set the second wins, because it is
 * applied last. Update spawns the icon once its preload completes, and ChooseClick reports the
 * item id with this transform.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class ItemHead : MonoBehaviour
{
    public Action<UInt64, Transform> ClickAction;
    public GameObject IsHaveObj;
    public Transform IconParent;

    public GameObject BackGroud;

    /// <summary>
    /// Marker rules, both false by default. Unless one is set, Init(UInt64) only hides the marker
    /// when the icon resource changes.
    /// </summary>
    bool IsActivedHave;
    bool IsUseHave;
    UInt64 item_id;
    UInt64 general_id;

    GameObject Icon;
    PoolResLoadOperation IconLoader;
    string IconName = string.Empty;

    public void Init(UInt64 id, UInt64 generalId = 0)
    {
        // Hidden on each id-based Init, including the null-item path; only SetIsUse shows it
        // again.
        BackGroud.SetActive(false);
        if (id == 0)
        {
            item_id = id;
            general_id = generalId;
            IconName = string.Empty;
            // Dropping the loader keeps a pending preload from spawning into the cleared slot.
            IconLoader = null;

            if (Icon != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                Icon = null;
            }
            IsHaveObj.SetActive(false);

            return;
        }
        item_id = id;
        general_id = generalId;
        ItemBase itemData = Map.master.GetPackage.GetItemBase(item_id);
        if (!IconName.Equals(itemData.GetBaseConf.IconRes))
        {
            IconName = itemData.GetBaseConf.IconRes;
            IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);

            if (Icon != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                Icon = null;
            }


            IsHaveObj.SetActive(false);
        }
        if (IsUseHave)
        {
            IsHaveObj.SetActive(itemData.isEquip);
        }
        if (IsActivedHave)
        {
            IsHaveObj.SetActive(itemData.generalId != 0);
        }
    }

    public void Init(ItemBase item =null)
    {
        if(item==null)
        {
            // The literal 0UL selects the UInt64 overload and its clearing branch; a plain 0 would
            // bind to Init(int), which does nothing.
            Init(0UL);
            return;
        }
        item_id = item.instanceId;
        if (!IconName.Equals(item.GetBaseConf.IconRes))
        {
            IconName = item.GetBaseConf.IconRes;
            IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);

            if (Icon != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                Icon = null;
            }
        }
        if (IsUseHave)
        {
            IsHaveObj.SetActive(item.isEquip);
        }
        if (IsActivedHave)
        {
            IsHaveObj.SetActive(item.generalId != 0);
        }
    }

    public void Init(int Tid)
    { 
        
    }

    public void Update()
    {
        if (IconLoader != null && IconLoader.IsDone())
        {
            // Cleared before spawning so each preload spawns one icon.
            IconLoader = null;
            Transform icon = Kernel<MapPool>.Instance().SpawnObj(IconName, IconParent);
            if (icon != null)
            {
                Icon = icon.gameObject;
                Icon.transform.localPosition = Vector3.zero;
                Icon.transform.localScale = new Vector3(1f, 1f, 1f);
                Icon.transform.localRotation = Quaternion.identity;
            }
        }
    }


    public void ChooseClick()
    {
        if (ClickAction != null)
            ClickAction(item_id,transform);
    }

    public void SetIsUse(bool IsUse)
    {
        BackGroud.SetActive(IsUse);
    }

    public void SetIsFlag(bool IsUse)
    {
        IsHaveObj.SetActive(IsUse);
    }

    public void SetUseObjFlag(bool actived = true)
    {
        IsActivedHave = actived;
    }
    public void SetUseObjUseFlag(bool actived = true)
    {
        IsUseHave = actived;
    }

    public UInt64 GetItemId()
    {
        return item_id;
    }
}
