/*
 * Shows the quick-fight panel for two generals, right and left, each with an HP text and a fill
 * bar. Init takes two entity ids and fills both sides from current HP. PlayFastFight applies every
 * HP change from a list of fight animations to the two generals and sets the texts at once. It
 * then tweens both bars over 0.3 seconds. When the left bar's tween finishes, PlayOver tells the
 * fight manager it is over and closes the window. Awake registers the window with UIManager and
 * closes it at once, so it starts hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WindowFastFight : WindowBase
{
    public Image RightImage;
    public Image LeftImage;
    public Text RightText;
    public Text LeftText;


    public void Awake()
    {
        Kernel<UIManager>.Instance().RegisterDefaultWindow(this);
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }

    void OnDestroy()
    {
        UIManager mUIMansger = Kernel<UIManager>.Instance();
        if (mUIMansger != null)
        {
            mUIMansger.DestroyWindow(m_name);
        }
    }

    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        // Expects exactly two ulong ids, right then left; any other count leaves the panel
        // unfilled and returns false.
        if (parms.Length == 2)
        {
            OpenFastFight((ulong)parms[0], (ulong)parms[1]);
            return true;
        }
        return false;
    }

    public void OpenFastFight(ulong rightid, ulong leftid)
    {
        General attack = Kernel<WorldManager>.Instance().war.GetEntity(rightid) as General;
        General defense = Kernel<WorldManager>.Instance().war.GetEntity(leftid) as General;
        RightText.text = attack.m_attrs.CurrentHp.ToString();
        LeftText.text = defense.m_attrs.CurrentHp.ToString();
        // Fill is current HP over HpMaxPlus, e.g. 300 of 1200 gives 0.25; Convert.ToSingle makes
        // this a float division rather than an integer one.
        RightImage.fillAmount = Convert.ToSingle(attack.m_attrs.CurrentHp) / (attack.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus);
        LeftImage.fillAmount =  Convert.ToSingle(defense.m_attrs.CurrentHp) / (defense.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus);
    }

    public void PlayFastFight(ulong rightid, ulong leftid, List<FightAnimation> mAnimations)
    {
        General attack = Kernel<WorldManager>.Instance().war.GetEntity(rightid) as General;
        General defense = Kernel<WorldManager>.Instance().war.GetEntity(leftid) as General;

        if (attack == null || defense == null)
        {
            MyDebug.LogError("传入的实体Id不存在");
            return;
        }
        // Starting HP is read before any HpChange so the bar targets can be worked out as start
        // plus summed deltas.
        int mRightStart = attack.m_attrs.CurrentHp;
        int mLeftStart = defense.m_attrs.CurrentHp;
        int right = 0;
        int left = 0;
        // Each animation holds changes for its attacker (AtkFixAttr) and defender (DefFixAttr).
        // When the right general is the first animation's attacker, attacker changes go to the
        // right side; otherwise the sides swap. The first entry alone decides this for the whole
        // list, which must not be empty.
        if (rightid == mAnimations[0].AtkId)
        {
            for (int i = 0; i < mAnimations.Count; i++)
            {
                for (int j = 0; j < mAnimations[i].AtkFixAttr.Count; j++)
                {
                    BaseAttrType mType = mAnimations[i].AtkFixAttr[j].mtype;
                    // Only Hp entries count; other attribute types are skipped.
                    if (mType != BaseAttrType.Hp) { continue; }
                    attack.HpChange(mAnimations[i].AtkFixAttr[j].mCount);
                    // Signed deltas add up, e.g. -120 then -80 gives right = -200.
                    right += mAnimations[i].AtkFixAttr[j].mCount;
                }
                for (int j = 0; j < mAnimations[i].DefFixAttr.Count; j++)
                {
                    BaseAttrType mType = mAnimations[i].DefFixAttr[j].mtype;
                    if (mType != BaseAttrType.Hp) { continue; }
                    defense.HpChange(mAnimations[i].DefFixAttr[j].mCount);
                    left += mAnimations[i].DefFixAttr[j].mCount;
                }
            }
        }
        else
        {
            for (int i = 0; i < mAnimations.Count; i++)
            {
                for (int j = 0; j < mAnimations[i].AtkFixAttr.Count; j++)
                {
                    BaseAttrType mType = mAnimations[i].AtkFixAttr[j].mtype;
                    if (mType != BaseAttrType.Hp) { continue; }
                    defense.HpChange(mAnimations[i].AtkFixAttr[j].mCount);
                    left += mAnimations[i].AtkFixAttr[j].mCount;
                }
                for (int j = 0; j < mAnimations[i].DefFixAttr.Count; j++)
                {
                    BaseAttrType mType = mAnimations[i].DefFixAttr[j].mtype;
                    if (mType != BaseAttrType.Hp) { continue; }
                    attack.HpChange(mAnimations[i].DefFixAttr[j].mCount);
                    right += mAnimations[i].DefFixAttr[j].mCount;
                }
            }
        }
        // The texts jump straight to the final HP while the bars animate toward it.
        RightText.text = attack.m_attrs.CurrentHp.ToString();
        LeftText.text = defense.m_attrs.CurrentHp.ToString();

        // Target is (start + delta) / HpMaxPlus, e.g. start 1000, delta -250 and max 1000 move the
        // bar from 1.0 to 0.75.
        DOTween.To(() => RightImage.fillAmount, x => RightImage.fillAmount = x, Convert.ToSingle((mRightStart + right)) / (attack.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus), 0.3f);
        // Only the left tween ends the step; both last 0.3 s, so they finish together.
        DOTween.To(() => LeftImage.fillAmount, x => LeftImage.fillAmount = x, Convert.ToSingle((mLeftStart + left)) / (defense.m_attrs.mOfficerAttrs.mBasicsAttr.HpMaxPlus),0.3f).onComplete += PlayOver;

    }

    private void PlayOver()
    {
        // Tells the fight manager the quick fight is over before the window closes, so the fight
        // can move on.
        Kernel<WorldManager>.Instance().fight.OverCallBack();
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }
}
