/*
 * Shows one general's head, job icon, name, level, nine attribute values and star count, or an
 * empty state when the id is 0. Close reports the removed id through CallBackAction and then
 * redraws itself empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamHead : MonoBehaviour {
    /// <summary>
    /// 添加或者删除时回调
    /// </summary>
    public System.Action<bool, ulong> CallBackAction;
    public Radio mHead;
    /// <summary>
    /// 头像
    /// </summary>
    public IconHeadModel mHeadIcon;
    /// <summary>
    /// 职业
    /// </summary>
    public IconHeadModel mJob;
    public Text mName;
    public Text mLevel;
    public GameObject[] Star;
    public Text[] Attr;

    private ulong Id;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="GeneralId"></param>
    public void Init(ulong GeneralId = 0)
    {
        Id = GeneralId;
        // Radio state 0 is used for id 0 and 1 otherwise. For id 0 the texts and icons are not
        // cleared; only the radio state changes.
        mHead.SetRadio(Id == 0 ? 0 : 1);

        if (Id != 0 && Map.master != null)
        {
            GeneralLogic logic = Map.master.GetGeneralLogicDic.GetValueT(Id);
            if (logic != null)
            {
                mLevel.text = logic.Attr.Level.ToString();
                mName.text = logic.GetGeneralName();
                mHeadIcon.Init(logic.GetConf().GetHeadResName(1));
                mJob.Init(logic.GetConf().GetJobResName(1));
                // Attr must hold at least nine Text entries, filled in this fixed order of stats.
                Attr[0].text = logic.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus.ToString();
                Attr[1].text = logic.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus.ToString();
                Attr[2].text = logic.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus.ToString();
                Attr[3].text = logic.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus.ToString();
                Attr[4].text = logic.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus.ToString();
                Attr[5].text = logic.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus.ToString();
                Attr[6].text = logic.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus.ToString();
                Attr[7].text = logic.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus.ToString();
                Attr[8].text = logic.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus.ToString();
                // Star needs at least five entries. A config Star of 3 shows entries 0 to 2 and
                // hides 3 and 4.
                for (int i = 0; i < 5; i++)
                {
                    Star[i].SetActive(i < logic.GetConf().Star);
                }
            }
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        if (CallBackAction != null)
        {
            // The callback receives the id before it is reset, with false to mark a removal.
            CallBackAction(false, Id);
        }
        Id = 0;
        Init(Id);
    }
}
