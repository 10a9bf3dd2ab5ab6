/*
 * Shows one general as a detailed card, with name, serial number and a job icon, and then either
 * an HP bar with a revive countdown or an owned-item count. Init looks the general up by id in
 * Map.master and fills the texts at once. Icons load in two steps: Init only records a resource
 * name and starts a pool preload, and Update spawns the pooled object under its parent once the
 * loader reports done. Resource names are cached, so an Init or Refresh with an unchanged grade
 * keeps the spawned icons instead of despawning and reloading them. ChooseClick hands the stored
 * id to ClickAction.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class DetailedGeneralIcon : MonoBehaviour
{
    /// <summary>
    /// Invoked with m_Id by ChooseClick; while it is null, clicks do nothing.
    /// </summary>
    public Action<UInt64> ClickAction;

    UInt64 m_Id;

    public Text GeneralName;

    public Text SerialNumber;
    
    public Transform IconParent;

    public GameObject IsCulture;

    public Text CultureTime;

    public Image CultureImage;

    public GameObject BloodObj;

    public Text Count;

    public Text ResurrectionCountdownText;

    /// <summary>
    /// Spine skin built in Init from the cloth and face ids. Update applies it only when the
    /// spawned head has a SkeletonGraphic and the name is not empty.
    /// </summary>
    string SkinName;

    GameObject Icon;
    PoolResLoadOperation IconLoader;
    /// <summary>
    /// Resource currently loaded or loading under IconParent. It starts empty, so the first Init
    /// always differs and triggers a preload; later Inits compare against it to skip redundant
    /// reloads.
    /// </summary>
    string IconName = string.Empty;

    public Transform JobIconParent;

    GameObject JobIcon;
    PoolResLoadOperation JobIconLoader;
    string JobIconName = string.Empty;

    /// <summary>
    /// Mode chosen in Init. True shows head art and HP, false shows the general's item icon and
    /// package count; Refresh and the per-frame countdown both read it.
    /// </summary>
    bool IsGeneral;

    public void Init(UInt64 Id, bool ShowGeneral = true)
    {
        m_Id = Id;
        IsGeneral = ShowGeneral;
        GeneralLogic m_GlData=Map.master.GetGeneralLogicDic.GetValueT(Id);
        if(m_GlData!=null)
        {
            CFG_General conf = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(m_GlData.TempletID);
            SkinName = Helper.GetSkinName(m_GlData.ClothId, m_GlData.FaceId);
            SerialNumber.text = m_GlData.Index.ToString();
            // The job icon reloads only when the grade-dependent resource name changes. The old
            // pooled icon is returned right away, so two never sit under JobIconParent, and the
            // new one appears a few frames later in Update.
            if(!JobIconName.Equals(conf.GetJobResName(m_GlData.Attr.Grade)))
            {
                JobIconName = conf.GetJobResName(m_GlData.Attr.Grade);
                JobIconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(JobIconName);
                if (JobIcon != null)
                {
                    Kernel<MapPool>.Instance().DespawnObj(JobIcon.transform);
                    JobIcon = null;
                }
            }

            if(IsGeneral)
            {
                Count.gameObject.SetActive(false);
                BloodObj.SetActive(true);
                GeneralName.text = m_GlData.GetGeneralName();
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
                // Current HP over max HP, for example 300 of 1200 gives 0.25. Both values are cast
                // to float first so the division is not truncated to 0.
                CultureImage.fillAmount = (float)(m_GlData.Attr.CurrentHp) / (float)(m_GlData.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus);
                // Zero HP swaps the HP bar for the culture overlay; Update then keeps its
                // countdown current until the general is no longer dead.
                if (m_GlData.Attr.CurrentHp == 0)
                {
                    IsCulture.SetActive(true);
                    BloodObj.SetActive(false);
                   
                }
                else
                {
                    IsCulture.SetActive(false);
                    BloodObj.SetActive(true);
                }

            }
            else
            {
              
                Count.gameObject.SetActive(true);
                BloodObj.SetActive(false);
                CFG_Item GeneralItemConfig = Kernel<ConfigLoaderManager>.Instance().GetItemConfig(conf.GeneralItemId);
                // Inserts the number of this general's item held in the package into the format
                // string from language id 11100004.
                Count.text = string.Format(Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100004), Map.master.GetPackage.GetItemCount(conf.GeneralItemId));
                GeneralName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(GeneralItemConfig.NameId);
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
                IsCulture.SetActive(false);

            }
      
        }
        else
        {
            MyDebug.LogError("武将里面没有此Id的武将-->"+Id);
            return;
        }
    }

    void Update()
    {
        // The loader is cleared before spawning so the spawn runs once per preload; only a later
        // Init with a new name sets another loader.
        if (IconLoader != null && IconLoader.IsDone())
        {
            IconLoader = null;
            Transform icon = Kernel<MapPool>.Instance().SpawnObj(IconName, IconParent);
            if (icon != null)
            {
                Icon = icon.gameObject;
                Icon.transform.localPosition = Vector3.zero;
                Icon.transform.localScale = new Vector3(1f, 1f, 1f);
                Icon.transform.localRotation = Quaternion.identity;
                var graphic = icon.gameObject.GetComponent<Spine.Unity.SkeletonGraphic>();
                if (graphic != null && !string.IsNullOrEmpty(SkinName))
                {
                    graphic.Skeleton.SetSkin(SkinName);
                }
            }
        }

        if (JobIconLoader != null && JobIconLoader.IsDone())
        {
            JobIconLoader = null;
            Transform icon = Kernel<MapPool>.Instance().SpawnObj(JobIconName, JobIconParent);
            if (icon != null)
            {
                JobIcon = icon.gameObject;
                JobIcon.transform.localPosition = Vector3.zero;
                JobIcon.transform.localScale = new Vector3(1f, 1f, 1f);
                JobIcon.transform.localRotation = Quaternion.identity;
            }
        }
        #region 进图信息
        // While the overlay is visible, the general is re-read every frame. While it is dead, the
        // text shows its resurrection countdown as formatted by Utility.GetCountDown with argument
        // 2; once alive, the overlay hides and the HP bar returns with a fresh fill.
        if (IsGeneral && IsCulture.gameObject.activeSelf == true)
        {
            GeneralLogic m_HerosGlData = Map.master.GetGeneralLogicDic.GetValueT(m_Id);
            if (m_HerosGlData != null && m_HerosGlData.IsDead())
            {
                ResurrectionCountdownText.text = Utility.GetCountDown((int)m_HerosGlData.SetResurrectionCountdown, 2);
            }
            else if (m_HerosGlData != null && !m_HerosGlData.IsDead())
            {
                IsCulture.SetActive(false);
                CultureImage.fillAmount = (float)(m_HerosGlData.Attr.CurrentHp) / (float)(m_HerosGlData.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus);
                BloodObj.SetActive(true);
            }
        }
        #endregion
    }

    /// <summary>
    /// 武将英灵头像刷新方法
    /// </summary>
    public void Refresh()
    {
        // Re-runs Init with the saved id and mode, so only resource names that changed cause
        // reloads.
        Init(m_Id, IsGeneral);
    }

  public  void ChooseClick()
    {
        if (ClickAction != null)
            ClickAction(m_Id);
    }
}
