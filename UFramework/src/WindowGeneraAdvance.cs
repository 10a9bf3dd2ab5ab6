/*
 * Drives a window that shows a general's change of grade: the new and previous job skins side by
 * side, the general's name, both job names and ten attribute rows. Init reads the general from
 * Map.master by instance id, fills the rows and texts, and starts loading both skins from MapPool.
 * Update polls those loads and spawns each skin once it finishes. In Advanced mode the previous
 * skin is one grade lower and the rows show a base value plus a gain; in TurnAround mode it is one
 * grade higher and the gains are zero. CloseUI runs the end callback once before closing, while
 * CloseClick closes without it; both return spawned skins to the pool.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UFramework;
using DG.Tweening;

public class WindowGeneraAdvance : WindowBase
{
    public UIModel mModel;
    /// <summary>
    /// Attribute rows indexed 0 to 9 in the order Init fills them, starting with level; the list
    /// needs at least ten entries.
    /// </summary>
    public List<AddAttribute> mlist;
    public Transform IconParent;
    public Transform OldIconParent;
   
    public Text JobName;
    public Text OldJobName;
    LevelUpChangeAttr data;
    Action endAction;
    public Text GenName;
    /// <summary>
    /// Load and OldLoad are pending skin loads. Update sets each to null once its skin is spawned,
    /// so each spawns only once.
    /// </summary>
    PoolResLoadOperation Load;
    string resname;
    GameObject Icon;

    PoolResLoadOperation OldLoad;
    string Oldresname;
    GameObject OldIcon;
    ShowType type;
    bool IsClick = true;
    /// <summary>
    /// Expects exactly three parameters: the LevelUpChangeAttr, the callback that CloseUI runs, and
    /// the ShowType. With any other count, only the base setup and the IsClick reset run, and the
    /// method still returns true.
    /// </summary>
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        IsClick = true;
        if (parms.Length == 3)
        {
            data = (LevelUpChangeAttr)parms[0];
            endAction = (Action)parms[1];
            type = (ShowType)parms[2];
            // A null lookup result counts as a missing general; Init then logs the id and returns
            // false.
            GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(data.fighterInstancedId);
            CFG_General info = generalLogic != null ? Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(generalLogic.TempletID) : null;
            if (generalLogic != null)
            {
                if (type == ShowType.Advanced)
                {
                    if (info != null)
                    {
                        // The previous skin is one grade below the current one.
                        Oldresname = info.GetResNameInWar(generalLogic.Attr.Grade - 1);
                        OldLoad = Kernel<MapPool>.Instance().PreLoadTempRes(Oldresname);
                    }
                    mlist[0].Init(generalLogic.Attr.Level, 0);
                    // Each row shows the value before advancing plus the gain, so the base is the
                    // current total minus the gain. For example, HpMaxPlus 120 with addHpMax 8
                    // gives Init(112, 8). Level always shows a gain of 0.
                    mlist[1].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus - data.addHpMax, data.addHpMax);
                    mlist[2].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus - data.addPower, data.addPower);
                    mlist[3].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus - data.addTechnique, data.addTechnique);
                    mlist[4].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus - data.addSpeed, data.addSpeed);
                    mlist[5].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus - data.addLucky, data.addLucky);
                    mlist[6].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus - data.addGarrison, data.addGarrison);
                    mlist[7].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus - data.addMagicAgainest, data.addMagicAgainest);
                    mlist[8].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus - data.addPhysical, data.addPhysical);
                    mlist[9].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus - data.addMoveAbility, data.addMoveAbility);
                    if (info != null)
                        OldJobName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(info.GetJobName(generalLogic.Attr.Grade - 1));
                }
                else if (type == ShowType.TurnAround)
                {
                    if (info != null)
                    {
                        // In this mode the previous skin is one grade above the current one, and
                        // every row shows the current value with no gain.
                        Oldresname = info.GetResNameInWar(generalLogic.Attr.Grade + 1);
                        OldLoad = Kernel<MapPool>.Instance().PreLoadTempRes(Oldresname);
                    }
                    mlist[0].Init(generalLogic.Attr.Level, 0);
                    mlist[1].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus, 0);
                    mlist[2].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus, 0);
                    mlist[3].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus, 0);
                    mlist[4].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus, 0);
                    mlist[5].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus, 0);
                    mlist[6].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus, 0);
                    mlist[7].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus, 0);
                    mlist[8].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus, 0);
                    mlist[9].Init(generalLogic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus, 0);
                    if (info != null)
                        OldJobName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(info.GetJobName(generalLogic.Attr.Grade + 1));
                }


                if (info != null)
                {

                    // The current skin and both names are loaded in either mode, but only when the
                    // general's config exists.
                    resname = info.GetResNameInWar(generalLogic.Attr.Grade);
                    Load = Kernel<MapPool>.Instance().PreLoadTempRes(resname);
                   
                    GenName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(info.NameId);
                    JobName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(info.GetJobName(generalLogic.Attr.Grade));
                }
            }
            else
            {
                MyDebug.LogError("打开武将属性面板 武将里面没有此Id的武将-->" + data.fighterInstancedId);
                return false;
            }
        }
        return true;
    }



    public void Update()
    {
        // Polled every frame until the load finishes. Load is set to null first, so a later frame
        // cannot spawn a second copy.
        if (Load != null && Load.IsDone())
        {
            Load = null;
            Transform trans = Kernel<MapPool>.Instance().SpawnObj(resname, IconParent);
            if(trans!=null)
            {
                Icon = trans.gameObject;
                // The spawned skin is reset to the parent's origin with unit scale and no
                // rotation. It then loops the Standby animation on track 0 and is moved to the
                // UI_General layer, which is set on its root object only.
                Icon.transform.localPosition = Vector3.zero;
                Icon.transform.localScale = Vector3.one;
                Icon.transform.localRotation = Quaternion.identity;
                Icon.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.SetAnimation(0, "Standby", true);
                Icon.layer = LayerMask.NameToLayer("UI_General");
            }
         
        }
        if (OldLoad != null && OldLoad.IsDone())
        {
            OldLoad = null;
            // The previous-grade skin goes through the same steps under OldIconParent.
            Transform trans = Kernel<MapPool>.Instance().SpawnObj(Oldresname, OldIconParent);
            if (trans != null)
            {
                OldIcon = trans.gameObject;
                OldIcon.transform.localPosition = Vector3.zero;
                OldIcon.transform.localScale = Vector3.one;
                OldIcon.transform.localRotation = Quaternion.identity;
                OldIcon.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationState.SetAnimation(0, "Standby", true);
                OldIcon.layer = LayerMask.NameToLayer("UI_General");
            }
        }
    }
    public void CloseUI()
    {
   
        // endAction is cleared after it runs, so a second CloseUI call cannot invoke it again.
        if (endAction != null)
        {
            endAction();
            endAction = null;
        }
        // Closes the window first, then returns any spawned skins to MapPool.
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
        if (Icon != null)
            Kernel<MapPool>.Instance().DespawnObj(Icon.transform);

        if (OldIcon != null)
            Kernel<MapPool>.Instance().DespawnObj(OldIcon.transform);
    }

    /// <summary>
    /// Closes without running endAction, so the callback passed to Init is never invoked on this
    /// path.
    /// </summary>
    public  void CloseClick()
    {
    

       
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            if (Icon != null)
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
            if (OldIcon != null)
            {
                // OldIcon's layer is set back to Default before it returns to the pool, while Icon
                // is returned still on UI_General.
                OldIcon.layer = LayerMask.NameToLayer( "Default");

                Kernel<MapPool>.Instance().DespawnObj(OldIcon.transform);
            }
    }

}
