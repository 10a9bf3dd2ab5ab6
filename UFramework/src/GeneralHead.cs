/*
 * Compact general head for a choose list, built on GeneralChooseUnitBase. Init looks the general
 * up in Map.master and loads a job icon plus either the grade-based head art or, in item mode, the
 * general's item icon. Loading takes two steps: Init sets a resource name and a preload operation,
 * and Update spawns the pooled object into its parent when that operation is done, applying the
 * Spine skin to head graphics. Resource names are remembered, so an Init or Refresh with unchanged
 * names keeps the current icons. ChooseClick reports the stored id through ClickAction.
 */
using Google.Protobuf.Collections;
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class GeneralHead : GeneralChooseUnitBase
{

    public Action<UInt64> ClickAction;
    UInt64 m_Id;

    public Transform IconParent;

    GameObject Icon;
    PoolResLoadOperation IconLoader;
    /// <summary>
    /// Resource under IconParent, either head or item icon. It starts empty, so the first Init
    /// always preloads.
    /// </summary>
    string IconName = string.Empty;

    public Transform JobIconParent;
    GameObject JobIcon;
    PoolResLoadOperation JobIconLoader;
    string JobIconName = string.Empty;

    bool IsGeneral;

    /// <summary>
    /// Spine skin name from the cloth and face ids, set in Init and applied when the head spawns.
    /// </summary>
    string SkinName;

    public void Init(UInt64 Id, bool ShowGeneral = true)
    {
        m_Id = Id;
        IsGeneral = ShowGeneral;
        GeneralLogic m_GlData = Map.master.GetGeneralLogicDic.GetValueT(m_Id);
        if(m_GlData!=null)
        {
            CFG_General conf = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(m_GlData.TempletID);
            SkinName = Helper.GetSkinName(m_GlData.ClothId, m_GlData.FaceId);
            // Only a change of the grade-dependent job resource restarts loading. The previous job
            // icon is despawned at once, and its replacement appears in a later Update.
            if (!JobIconName.Equals(conf.GetJobResName(m_GlData.Attr.Grade)))
            {
                JobIconName = conf.GetJobResName(m_GlData.Attr.Grade);
                JobIconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(JobIconName);
                MyDebug.Log("preload res "+JobIconName);
                if (JobIcon != null)
                {
                    Kernel<MapPool>.Instance().DespawnObj(JobIcon.transform);
                    JobIcon = null;
                }
            }
            // True loads the head resource for the general's current grade; false loads the icon
            // of the item tied to this general's config.
            if(IsGeneral)
            {
                if (!IconName.Equals(conf.GetHeadResName(m_GlData.Attr.Grade)))
                {
                    IconName = conf.GetHeadResName(m_GlData.Attr.Grade);
                    IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if (Icon != null)
                    {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
               
            }
            else
            {
                CFG_Item GeneralItemConfig = Kernel<ConfigLoaderManager>.Instance().GetItemConfig(conf.GeneralItemId);
                if (!IconName.Equals(GeneralItemConfig.IconRes))
                {
                    IconName = GeneralItemConfig.IconRes;
                    IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
                    if (Icon != null)
                    {
                        Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                        Icon = null;
                    }
                }
            }
        }
        // An unknown id only logs an error. m_Id and IsGeneral are already overwritten at this
        // point, while icons and names keep their previous values.
        if (m_GlData == null)
        {
            MyDebug.LogError("武将里面没有此Id的武将-->" + Id);
            return;
        }
    }

    void Update()
    {
        if (IconLoader != null && IconLoader.IsDone())
        {
            // Clearing the loader first makes the spawn happen once per preload.
            IconLoader = null;
            Transform icon = Kernel<MapPool>.Instance().SpawnObj(IconName, IconParent);
            if (icon != null)
            {
                Icon = icon.gameObject;
                Icon.transform.localPosition = Vector3.zero;
                Icon.transform.localScale = Vector3.one;
                Icon.transform.localRotation = Quaternion.identity;
                var graphic= icon.gameObject.GetComponent<Spine.Unity.SkeletonGraphic>();
                if(graphic!=null&&!string.IsNullOrEmpty(SkinName))
                {
                    graphic.Skeleton.SetSkin(SkinName);
                }
            }
        }
        // The job icon follows the same once-per-preload spawn, without skinning.
        if (JobIconLoader != null && JobIconLoader.IsDone())
        {
            JobIconLoader = null;
            Transform icon = Kernel<MapPool>.Instance().SpawnObj(JobIconName, JobIconParent);
            if (icon != null)
            {
                JobIcon = icon.gameObject;
                JobIcon.transform.localPosition = Vector3.zero;
                JobIcon.transform.localScale = Vector3.one;
                JobIcon.transform.localRotation = Quaternion.identity;
            }
        }
    }
    /// <summary>
    /// 武将英灵头像刷新方法
    /// </summary>
    public void Refresh()
    {
        // Re-runs Init with the saved id and mode.
        Init(m_Id, IsGeneral);
    }

    public  void ChooseClick()
    {
        if (ClickAction != null)
            ClickAction(m_Id);
    }

    void OnDestroy()
    {
    }
}
