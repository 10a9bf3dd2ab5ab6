/*
 * Compact roster icon for a general: head and job icons, an HP bar while alive and a stencil
 * overlay when dead. Init resolves the general through the base class, and OnClick forwards it to
 * OnClickDelegate.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;
using UiExtComponent;

public class FightGeneralIconUnit : GeneralChooseUnitBase
{
    public GameObject m_stencilRoot;

    public GameObject m_hpRoot;
    public Image m_hpProgressImg;

    public GameObject m_selectStateFlag;


    public IconHeadModel m_headIcon;
    public IconHeadModel m_jobIcon;

    public override void Init(ulong generalInsId, int sortNum, bool isSelect)
    {
        base.Init(generalInsId, sortNum, isSelect);

        if (CurGeneral == null)
        {
            return;
        }
        CFG_General generalConf = CurGeneral.GetConf();

        if (m_headIcon != null)
        {
            m_headIcon.Init(generalConf.GetHeadResName(this.CurGeneral.Attr.Grade));
        }

        if (m_jobIcon != null)
        {
            this.m_jobIcon.Init(generalConf.GetJobResName(this.CurGeneral.Attr.Grade));
        }

        if (m_hpRoot != null)
        {
            m_hpRoot.SetActive(!CurGeneral.IsDead());
        }
        if (m_stencilRoot != null)
        {
            m_stencilRoot.SetActive(CurGeneral.IsDead());
        }
        // Only living generals update the fill, computed as CurrentHp over HpMaxPlus, or 0 when
        // the max is not positive. For a dead general the old fill stays, but its HP root is
        // hidden above.
        if (!CurGeneral.IsDead())
        {
            m_hpProgressImg.fillAmount = CurGeneral.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus > 0
                ? (((float)CurGeneral.Attr.CurrentHp) / (float)CurGeneral.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus) : 0f;
        }
    }

    public void OnClick()
    {
        if (OnClickDelegate != null)
        {
            OnClickDelegate(CurGeneral);
        }
    }

    public override void SetSelectState(bool selectstate)
    {
        base.SetSelectState(selectstate);
        // The flag is optional; the base still records IsSelected.
        if (m_selectStateFlag != null)
        {
            m_selectStateFlag.SetActive(selectstate);
        }
    }
}
