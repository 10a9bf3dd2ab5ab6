/*
 * Fills a general's attribute panel from the general looked up by id in Map.master: level, an
 * experience bar, nine attribute texts, a cost row chosen by the general's level-up state, and
 * three skill icons. PlayAddExp only tweens the bar that Init has already set. Skill icon clicks
 * come back through ClickSkillCallBack and are passed on to ClickSkillAction without the
 * transform.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UFramework;
using System.Globalization;
public class GeneralAttrWindow : MonoBehaviour {
    /// <summary>
    /// Receives the skill id and the active flag from a clicked skill icon; while it is null,
    /// clicks are ignored.
    /// </summary>
    public System.Action<int, bool> ClickSkillAction;
    public SkillIcon mSkillIconPfb;

    public Text mLv;
    public Text Hp;
    /// <summary>
    /// 驻防
    /// </summary>
    public Text mGarrison;
    /// <summary>
    /// 抗魔
    /// </summary>
    public Text mMagicAgainest;
    /// <summary>
    /// 物防
    /// </summary>
    public Text mPhysical;
    public Text mMoveAbility;
    /// <summary>
    /// 物攻
    /// </summary>
    public Text mPower;
    public Text Technique;
    public Text mSpeed;
    public Text mLucky;

    public Image mExp;

    public Radio mBtns;
    public IconHeadModel mCurIcon;
    public Text mCurCount;

    public Transform mSkillParent;

    public Text mSkillPointText;

    /// <summary>
    /// Three skill icons, created on the first Init that finds its general and reused by later
    /// calls.
    /// </summary>
    List<SkillIcon> mListSkill = new List<SkillIcon>();
    public void Init(ulong Id) {
        // An unknown id leaves every text, the bar and the icons as they were.
        var gen = Map.master.GetGeneralLogicDic.GetValueT(Id);
        if (gen != null) {
            mLv.text = gen.Attr.Level.ToString();
            var leveupConf = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(gen.Attr.Level);
            float maxexp = gen.GetUpLevelExp();
            // Fill is Exp over the level-up requirement, so 30 of 120 gives 0.25; a requirement of
            // zero fills the bar and avoids dividing by zero.
            if(maxexp != 0) {
                mExp.fillAmount = gen.Attr.Exp / maxexp;
            } else {
                mExp.fillAmount = 1;
            }
            Hp.text = gen.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus.ToString();
            mGarrison.text = gen.Attr.mOfficerAttrs.mBasicsAttr.GarrisonPlus.ToString();
            mMagicAgainest.text = gen.Attr.mOfficerAttrs.mBasicsAttr.MagicAgainestPlus.ToString();
            mPhysical.text = gen.Attr.mOfficerAttrs.mBasicsAttr.PhysicalPlus.ToString();
            mMoveAbility.text = gen.Attr.mOfficerAttrs.mBasicsAttr.MoveAbilityPlus.ToString();
            mPower.text = gen.Attr.mOfficerAttrs.mBasicsAttr.PowerPlus.ToString();
            Technique.text = gen.Attr.mOfficerAttrs.mBasicsAttr.TechniquePlus.ToString();
            mSpeed.text = gen.Attr.mOfficerAttrs.mBasicsAttr.SpeedPlus.ToString();
            mLucky.text = gen.Attr.mOfficerAttrs.mBasicsAttr.LuckyPlus.ToString();

            // Three cases pick the radio state and the cost shown. State 1 applies when the level
            // config allows grading and the general's Grade is 1, and shows the first
            // GradeCountList entry. State 2 applies when the level allows transformation, and
            // shows the TransITemCount entry at the current Translevel. Otherwise state 0 is used.
            if (leveupConf.IsGrade == 1 && gen.Attr.Grade == 1) {
                mBtns.SetRadio(1);
                mCurCount.text =gen.GetConf().GradeCountList[0].ToString();
                var conf = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1,3);
                mCurIcon.Init(conf.ResIcon);
            } else if (leveupConf.IsTransform == 1) {
                mBtns.SetRadio(2);
                mCurCount.text = gen.GetConf().TransITemCount[(int)gen.Attr.Translevel].ToString();
                var conf = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1, 3);
                mCurIcon.Init(conf.ResIcon);
            } else {
                mBtns.SetRadio(0);
                // Remaining experience times the factor parsed from game config 9005 with the
                // invariant culture, so a '.' separator parses under any device locale; 120 - 30 =
                // 90 at 0.5 gives 45, and the int cast truncates toward zero.
                mCurCount.text = (int)((gen.GetUpLevelExp()- gen.Attr.Exp) *float.Parse(Kernel<ConfigLoaderManager>.Instance().GetGameConfig(9005).StrValue, CultureInfo.InvariantCulture)) + "";
                var conf = Kernel<ConfigLoaderManager>.Instance().GetOtherItem(1, 5);
                mCurIcon.Init(conf.ResIcon);
            }

            // Icons are created and their click handlers bound only once, so repeated Init calls
            // do not stack new icons under mSkillParent.
            if(mListSkill.Count == 0) {
                mListSkill.Add(Instantiate(mSkillIconPfb, mSkillParent));
                mListSkill.Add(Instantiate(mSkillIconPfb, mSkillParent));
                mListSkill.Add(Instantiate(mSkillIconPfb, mSkillParent));
                mListSkill[0].IntClickAction = ClickSkillCallBack;
                mListSkill[1].IntClickAction = ClickSkillCallBack;
                mListSkill[2].IntClickAction = ClickSkillCallBack;
            }
            // Slot 0 holds the first active skill with the active flag; slots 1 and 2 hold the two
            // passive skills.
            mListSkill[0].Init(gen.ActiveSkills[0].ID, true, true, gen.instanceId);
            mListSkill[1].Init(gen.PassiveSkills1.ID, true, false, gen.instanceId);
            mListSkill[2].Init(gen.PassiveSkills2.ID, true, false, gen.instanceId);

            mSkillPointText.text = gen.skillPoints.ToString();
        }
    }

    public void PlayAddExp(Action CallBack) {
       // Tweens the fill from its current value to full over 0.3 seconds and runs CallBack when
       // the tween completes; a null CallBack is skipped.
       var t = DOTween.To(() => mExp.fillAmount, x => mExp.fillAmount = x, 1, 0.3f);
        t.onComplete = delegate() {
            if (CallBack != null) {
                CallBack();
            }
        };
    }

    /// <summary>
    /// The signature matches SkillIcon.IntClickAction; Tra is accepted but not passed on.
    /// </summary>
    public void ClickSkillCallBack(int Tid,bool IsActive, Transform Tra) {
        if(ClickSkillAction!= null) {
            ClickSkillAction(Tid, IsActive);
        }
    }
}
