/*
 * Fills one detailed roster row for a general: sort number, head and job icons, name, level and
 * experience. It also shows either an HP bar, or a resting marker with placeholder text when the
 * general is dead. Clicks go out through OnClickDelegate, and selection is shown by toggling
 * m_selectStateFlag.
 */
using UnityEngine;
using UnityEngine.UI;
using UFramework;
using UiExtComponent;

public class FightGeneralDetailUnit : GeneralChooseUnitBase
{
    public BaseButton m_btn;
    public Text m_nameText;
    public Text m_lvText;
    public Text m_expText;
    public Text m_sortNumText;
    public GameObject m_restRoot;
    public Text m_restTimingText;

    public GameObject m_hpRoot;
    public Image m_hpProgressImg;

    public GameObject m_selectStateFlag;

    public IconHeadModel m_headIcon;
    public IconHeadModel m_jobIcon;

    public override void Init(ulong generalInsId, int sortNum, bool isSelect)
    {
        base.Init(generalInsId, sortNum, isSelect);

        // Set before the null check, so the number shows even when the instance id resolves to no
        // general.
        this.m_sortNumText.text = sortNum.ToString();

        if (CurGeneral == null)
        {
            return;
        }

        CFG_General generalConf = CurGeneral.GetConf();

        if (m_headIcon != null)
        {
            m_headIcon.Init(generalConf.GetHeadResName(this.CurGeneral.Attr.Grade));
        }

        if (m_nameText != null)
        {
            this.m_nameText.text = this.CurGeneral.GetGeneralName();
        }

        if (m_jobIcon != null)
        {
            this.m_jobIcon.Init(generalConf.GetJobResName(this.CurGeneral.Attr.Grade));
        }

        if (m_lvText != null)
        {
            this.m_lvText.text = this.CurGeneral.Attr.Level.ToString();
        }

        if (m_expText != null)
        {
            this.m_expText.text = this.CurGeneral.Attr.Exp.ToString();
        }

        // Unlike the optional fields above, m_hpRoot, m_restRoot, m_restTimingText and
        // m_hpProgressImg have no null checks and must be assigned.
        m_hpRoot.SetActive(!CurGeneral.IsDead());
        m_restRoot.SetActive(CurGeneral.IsDead());
        if (CurGeneral.IsDead())
        {
            m_restTimingText.text = "未知";
        }
        else
        {
            // The fill is CurrentHp over HpMaxPlus, so 300 of 1200 gives 0.25; a max of 0 or less
            // gives an empty bar.
            m_hpProgressImg.fillAmount = CurGeneral.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus > 0
                ? (((float)CurGeneral.Attr.CurrentHp) / (float)CurGeneral.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus) : 0f;
        }
    }

    /// <summary>
    /// Sends the resolved general, which may be null, to whatever OnClickDelegate the owner set.
    /// </summary>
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
        if (m_selectStateFlag != null)
        {
            m_selectStateFlag.SetActive(selectstate);
        }
    }
}
