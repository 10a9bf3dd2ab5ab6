/*
 * Plays a queue of formation upgrade animations, one for each slot index passed in parms[0]. When
 * the queue is empty it runs the callback from parms[1] and closes the window. For each slot the
 * chain runs in order: a one-second fill of the bar, a half-second scale-in of the new level text,
 * an optional Spine effect on the row of a newly gained attribute, and then NextClick is allowed.
 * NextClick drops the head of the queue and starts the next slot. The old level is shown as
 * FormationLv - 1, so the slot data must already hold the upgraded level when this runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UFramework;
using DG.Tweening;

public class WindowBattleArrayUpgrade : WindowBase
{
    public UnityEngine.UI.Image mImage;
    public UnityEngine.UI.Text CurLevel;
    public UnityEngine.UI.Text NextLevel;
    public Spine.Unity.SkeletonGraphic m_UIEffect;
    public List<CreatRoleModel> mModelList;
    public BattleAttr mBattleAttr;
    public BattleArray[] mBattleArray;
    Action endAction;
    /// <summary>
    /// Stays false until the animation chain for the current slot finishes, so NextClick cannot
    /// skip ahead mid-animation.
    /// </summary>
    bool IsClick;

    List<int> mFomationSlotList = new List<int>();
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        if (parms.Length != 2)
        {
            MyDebug.LogError("传入的参数不争取 0->升级的阵法的格子   1->完成后执行的");
        }

        // The indices are copied into the window's own list, which NextClick consumes with
        // RemoveAt, so the caller's list is left untouched.
        mFomationSlotList.Clear();

        List<int> templist = (List<int>)parms[0];
        for (int i = 0; i < templist.Count; i++)
        {
            mFomationSlotList.Add(templist[i]);
        }

        endAction = (Action)parms[1];

        PlayAnimation();


        return true;
    }
    void PlayAnimation()
    {
        // The callback is cleared after running, so a later empty pass cannot invoke it again
        // before the window closes.
        if (mFomationSlotList.Count == 0)
        {
            if (endAction != null) endAction();
            endAction = null;
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
            return;
        }

        FormationSlot tempFormation = Map.master.GetFormation.UnLockList[mFomationSlotList[0]];
        if (tempFormation == null || tempFormation.UseFormation == null)
        {
            MyDebug.LogError("服务器传过来的阵法格子Id 不正确");
        }
        // For example, FormationLv 4 shows "3" as the current level and "4" as the next level.
        CurLevel.text = (tempFormation.UseFormation.FormationLv-1).ToString();
        NextLevel.text = tempFormation.UseFormation.FormationLv.ToString();
        IsClick = false;

        NextLevel.transform.localScale = Vector3.zero;
        mBattleAttr.Init(tempFormation.UseFormation.Templateid, tempFormation.UseFormation.FormationLv-1);


        // Only the BattleArray whose position equals the formation config's Index is shown and
        // filled with the formation's generals; every other one is hidden.
        for (int i = 0; i < mBattleArray.Length; i++)
        {
            if (i == tempFormation.UseFormation.Conf.Index)
            {
                mBattleArray[i].gameObject.SetActive(true);
                mBattleArray[i].Init(mModelList, tempFormation.UseFormation.GeneralList, transform);
            }
            else
            {
                mBattleArray[i].gameObject.SetActive(false);
            }
        }
        mImage.fillAmount = 0;
        DOTween.To(() => mImage.fillAmount, (X) => { mImage.fillAmount = X; }, 1f, 1f).OnComplete(TextAniamtion);
    }
    void TextAniamtion()
    {
        DOTween.To(() => NextLevel.transform.localScale, (X) => { NextLevel.transform.localScale = X; }, Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(SpineEffect);
    }
    void SpineEffect()
    {


        FormationSlot tempFormation = Map.master.GetFormation.UnLockList[mFomationSlotList[0]];
        if (tempFormation == null || tempFormation.UseFormation == null)
        {
            MyDebug.LogError("服务器传过来的阵法格子Id 不正确");
        }
        // A result of -1 means this level adds no new attribute. Any other value is the
        // attribute's row, and the effect moves down 36.2 units per row, so row 2 gives y = -72.4.
        int tempValue = mBattleAttr.GetNewAttr(tempFormation.UseFormation.FormationLv);
        if (tempValue!=-1)
        {
            mBattleAttr.Init(tempFormation.UseFormation.Templateid, tempFormation.UseFormation.FormationLv);
            m_UIEffect.gameObject.SetActive(true);
            m_UIEffect.transform.localPosition=new Vector3(m_UIEffect.transform.localPosition.x, -36.2F * tempValue, m_UIEffect.transform.localPosition.z);
            m_UIEffect.AnimationState.SetAnimation(0, "animation", false);
            // Invoke looks the method up by its string name, so renaming SpineEffectEnd requires
            // changing this string too. Clicking is enabled half a second later.
            Invoke("SpineEffectEnd", 0.5F);
        }
        else
        {
            SpineEffectEnd();
        }

    }
    void SpineEffectEnd()
    {
        IsClick = true;
    }
    public void NextClick()
    {
        if (!IsClick) return;
        mFomationSlotList.RemoveAt(0);
        PlayAnimation();
    }
}
