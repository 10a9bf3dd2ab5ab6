/*
 * Displays one item slot: name, description, durability, an equipped marker and an icon spawned
 * from a pool. Init(ulong) reads an item instance from the player's package, Init(int) reads an
 * item config by template id, and an id of 0 or a missing instance shows an empty-slot text
 * instead. Icons load asynchronously: Init starts a preload when the icon resource changes, and
 * Update spawns the icon under IconParent once the load finishes. ChooseClick reports the stored
 * id and this transform to ClickAction.
 */
using System;
using UnityEngine;
using UFramework;
using UnityEngine.UI;

public class ItemInGeneral : MonoBehaviour {
    public Action<ulong, Transform> ClickAction;
    /// <summary>
    /// Last id passed to Init: an instance id from Init(ulong) or a template id widened from
    /// Init(int); ChooseClick reports it either way.
    /// </summary>
    ulong Itmeid = 0;
    /// <summary>
    /// 道具名
    /// </summary>
    public Text ItemName;
    /// <summary>
    /// 耐久信息
    /// </summary>
    public Text DurabilityText;
    /// <summary>
    /// 头像
    /// </summary>
    public Transform IconParent;
    /// <summary>
    /// 已装备
    /// </summary>
    public GameObject IsHaveObj;
    /// <summary>
    /// 描述
    /// </summary>
    public Text DescribeText;
    /// <summary>
    /// 背景
    /// </summary>
    public GameObject BackGroud;
    /// <summary>
    /// Icon currently spawned from MapPool; it goes back to the pool whenever the resource changes
    /// or the slot empties.
    /// </summary>
    private GameObject Icon;

    /// <summary>
    /// Resource name of the current or loading icon; it is compared with the next item's so that an
    /// unchanged icon is neither reloaded nor respawned.
    /// </summary>
    string IconName = string.Empty;
    /// <summary>
    /// Pending preload; non-null only until Update sees it finish and spawns the icon.
    /// </summary>
    PoolResLoadOperation IconLoader;
    public void Init(ulong id = 0) {
        // Every Init(ulong) call hides the highlight; SetBackGroud turns it back on.
        BackGroud.SetActive(false);
        if (id != 0) {
            Itmeid = id;
            var item= Map.master.GetPackage.GetItemBase(id);
            if(item != null) {
                ItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.GetBaseConf.NameId);
              
                // Config text stores line breaks as a backslash followed by n; they are replaced
                // with real newlines.
                DescribeText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.GetBaseConf.DescId).Replace("\\n","\n");
                if (item.GetBaseConf.Durable == 0) {
                    DurabilityText.text = string.Empty;
                } else {
                   
                    // Language text 11100003 is used as a format string with current durability as
                    // {0} and the config maximum as {1}.
                    DurabilityText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100003), item.durable, item.GetBaseConf.Durable); 
                }
                // Only a different resource starts a new preload; the old icon returns to the pool
                // at once, and the new one appears when Update sees the load finish.
                if (!IconName.Equals(item.GetBaseConf.IconRes)) {
                    IconName = item.GetBaseConf.IconRes;
                    IconLoader =  Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if(Icon != null) {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
                IsHaveObj.SetActive(item.isEquip);

            } else {
                // A missing instance clears the slot in the same way as id 0 but still keeps the
                // id for ChooseClick.
                Itmeid = id;
                ItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100001);
                DurabilityText.text = string.Empty;
                if (Icon != null) {
                    Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                    Icon = null;
                }
                IconLoader = null;
                IconName = string.Empty;
                IsHaveObj.SetActive(false);
                DescribeText.text = string.Empty;
            }
           
        } else {
            // Clearing IconName makes the next item's icon load even when it matches the one just
            // removed.
            Itmeid = id;
            ItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100001);
            DurabilityText.text = string.Empty;
            if (Icon != null) {
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                Icon = null;
            }
            IconLoader = null;
            IconName = string.Empty;
            IsHaveObj.SetActive(false);
            DescribeText.text = string.Empty;
        }
    }

    public void SetBackGroud(bool IsShow) {
        BackGroud.SetActive(IsShow);
    }

    /// <summary>
    /// Template view: durability shows as full and the equipped marker is hidden. An id of 0 or an
    /// unknown config leaves the slot as it was, and the background is never touched.
    /// </summary>
    public void Init(int ItemConfId) {
        if(ItemConfId != 0) {
            Itmeid = (ulong)ItemConfId;
            var item = Kernel<ConfigLoaderManager>.Instance().GetItemConfig((int)Itmeid);
            if (item != null) {
                ItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.NameId);
                DescribeText.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(item.DescId).Replace("\\n","\n");
                if (item.Durable == 0) {
                    DurabilityText.text = string.Empty;
                } else {
                    DurabilityText.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100003), item.Durable, item.Durable);
                }
                if (!IconName.Equals(item.IconRes)) {
                    IconName = item.IconRes;
                    IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if (Icon != null) {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
                IsHaveObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Polls the preload each frame; clearing IconLoader first makes the spawn happen once. A spawn
    /// that returns null leaves Icon null.
    /// </summary>
    void Update() {
        if (IconLoader != null) {
            if (IconLoader.IsDone()) {
                IconLoader = null;
                Transform tra = Kernel<MapPool>.Instance().SpawnObj(IconName, IconParent);
                if (tra != null) {
                    Icon = tra.gameObject;
                    // Resets local position, scale and rotation so the pooled object sits at
                    // IconParent's origin whatever its earlier placement.
                    Icon.transform.localPosition = Vector3.zero;
                    Icon.transform.localScale = new Vector3(1, 1, 1);
                    Icon.transform.localRotation = Quaternion.identity;
                }
            }
        }
    }

    public  void ChooseClick() {
        if(ClickAction != null) {
            ClickAction(Itmeid, transform);
        }
    }
}
