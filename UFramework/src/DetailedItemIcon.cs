/*
 * Shows one package item as a detailed entry: name, description, durability, and the head of any
 * general using it. Init with id 0 clears the entry and shows a placeholder name. Otherwise Init
 * reads the item from Map.master's package and starts a pool preload when the icon resource
 * changes, and Update spawns the icon once that load is done. ChooseClick passes the item id and
 * this transform to ClickAction.
 */
using System;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class DetailedItemIcon : MonoBehaviour
{

    UInt64 Itmeid;

    public Text ItemName;

    public Text DurabilityText;

    public Text Msg;

    public Transform IconParent;

    public GameObject IsHaveObj;

    public IconHeadModel mUseGeneral;

    GameObject Icon;
    PoolResLoadOperation IconLoader;
    string IconName = string.Empty;

    public Action<UInt64, Transform> ClickAction;

    public GameObject BackGroud;

    public void Init(UInt64 id = 0, UInt64 GeneralIdData = 0)
    {
        // The highlight background is hidden on every Init; only SetBackGroud shows it again.
        BackGroud.SetActive(false);
        if (id == 0)
        {
            Itmeid = id;
            ItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(11100001);
            DurabilityText.text = string.Empty;
            Msg.text = string.Empty;
            mUseGeneral.Init(string.Empty);
            IsHaveObj.SetActive(false);
            IconName = string.Empty;
            // Dropping the loader stops a pending preload from spawning an icon into the cleared
            // entry.
            IconLoader = null;
            if (Icon != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                Icon = null;
            }
            return;
        }
        Itmeid = id;
        ItemBase m_ItemBase = Map.master.GetPackage.GetItemBase(id);
        ItemName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(m_ItemBase.GetBaseConf.NameId);
        // Config text stores line breaks as a literal backslash followed by n; they become real
        // newlines here.
        Msg.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(m_ItemBase.GetBaseConf.DescId).Replace("\\n", "\n");
        // A config durability of 0 hides the durability text. Otherwise it shows current over max,
        // for example 35/100.
        if (m_ItemBase.GetBaseConf.Durable == 0)
        {
            DurabilityText.text = string.Empty;
        }
        else
        {
            DurabilityText.text = m_ItemBase.durable.ToString()+"/"+ m_ItemBase.GetBaseConf.Durable.ToString();
        }
        if (IconName != m_ItemBase.GetBaseConf.IconRes)
        {
            IconName = m_ItemBase.GetBaseConf.IconRes;
            IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);

            if (Icon != null)
            {
                Kernel<MapPool>.Instance().DespawnObj(Icon.transform);
                Icon = null;
            }
        }
        // A non-zero generalId shows that general's grade-based head, and the owned marker lights
        // only if the item is also equipped.
        if (m_ItemBase.generalId != 0)
        {
            GeneralLogic m_generalLogic = Map.master.GetGeneralLogicDic.GetValueT(m_ItemBase.generalId);
            mUseGeneral.Init(m_generalLogic.GetConf().GetHeadResName(m_generalLogic.Attr.Grade));
            IsHaveObj.SetActive(m_ItemBase.isEquip);
        }
        else
        {
            mUseGeneral.Init(string.Empty);
            IsHaveObj.SetActive(false);
        }

    }
    public void SetBackGroud(bool IsShow)
    {
        BackGroud.SetActive(IsShow);
    }

    void Update()
    {
        // Cleared before spawning so each preload yields one icon.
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
            }
        }
    }

    public void ChooseClick()
    {
  
        if(ClickAction!=null)
           ClickAction(Itmeid,transform);
    }
}
