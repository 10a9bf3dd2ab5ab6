/*
 * A list button for one war configuration. Init stores the CFG_War and fills the name and
 * description texts from the language config. It also sets the selected visuals and shows the
 * passed flag according to Map.master. OnClick hands the stored config to OnClickListener and then
 * marks only this tag as selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UFramework;


/// <summary>
/// 副本选择按钮.
/// </summary>
public class WarTag : MonoBehaviour
{
    private CFG_War _warCfg;
    public int WarCfgId
    {
        get
        {
            // Returns 0 until Init has stored a non-null config.
            return (_warCfg == null ? 0 : _warCfg.WarID);
        }
    }
    public Text m_highLightedNameTxt;
    public Text Des;
    public Text m_normalNameTxt;//如果是Toggle类型，则不需要设置此项
    public GameObject m_passedFlag;


    public GameObject m_selectedObject;
    public GameObject m_unselectedObject;
    public Action<CFG_War> OnClickListener;

    public void Init(CFG_War warCfg, bool isSelected = false, bool taskFlagActived = false)
    {
        if (warCfg == null)
        {
            MyDebug.LogError("初始化WarTag 时, 传入的WarCfg不能为空!");
            // Returns before any field or text changes, so the tag keeps its previous config and
            // visuals.
            return;
        }

        _warCfg = warCfg;
        // Both name texts show the same localized string; m_normalNameTxt is optional.
        string nameStr = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(warCfg.WarNameID);
        if (m_highLightedNameTxt != null)
            m_highLightedNameTxt.text = nameStr;

        if (m_normalNameTxt != null)
            m_normalNameTxt.text = nameStr;

        SetSelectState(isSelected);

        SetPassedState(Map.master.CheckWarPassed(warCfg.WarID));

        Des.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(warCfg.WarsDes);
    }

    public void SetSelectState(bool isSelected)
    {
        if (m_selectedObject != null)
            m_selectedObject.SetActive(isSelected);

        if (m_unselectedObject != null)
            m_unselectedObject.SetActive(!isSelected);
    }

    public void SetPassedState(bool active)
    {
        if (m_passedFlag != null)
            m_passedFlag.SetActive(active);
    }

    public void OnClick()
    {
        if (OnClickListener != null)
            OnClickListener(_warCfg);

        // Runs after the listener, so the listener still sees this tag's earlier selection
        // visuals.
        SetSelectState(true);
    }
}
