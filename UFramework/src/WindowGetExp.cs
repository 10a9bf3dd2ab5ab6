/*
 * Shows a general's experience gain as an animated bar, then applies it. Init reads the general's
 * current experience and the amount its level needs, sets the bar to the current fraction, and
 * sets the text to the gained percentage capped at 100. It then tweens the bar toward the new
 * fraction, capped at 1. When the tween completes, End applies the experience, closes the window
 * and runs the caller's callback.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WindowGetExp :WindowBase
{
    public float aniamtiontime;
    public Text mexp;
    public Image expimage;
    Action endAction;
    ulong m_Id;
    int getexp;
    public override bool Init(params object[] parms)
    {
        // Exactly three arguments are expected: a boxed ulong id, a boxed int amount and an
        // Action. Unboxing needs the exact type, so a boxed int passed as the id throws.
        if (parms.Length == 3)
        {
            m_Id = (ulong)parms[0];
            getexp = (int)parms[1];
            endAction = (Action)parms[2];

            GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(m_Id);
            if (generalLogic != null)
            {
                int needexp = Kernel<ConfigLoaderManager>.Instance().GetLevelUpGeneral(generalLogic.Attr.Level).GeneralLevelUpExp;
                expimage.fillAmount = (float)generalLogic.Attr.Exp / needexp;
                // Integer division truncates the percentage: Exp 30, gain 55, need 100 gives "85";
                // Exp 80, gain 50 gives 130, shown as "100".
                mexp.text = ((generalLogic.Attr.Exp + getexp) * 100) / needexp >= 100 ? "100" : ((generalLogic.Attr.Exp + getexp) * 100) / needexp + "";
                DOTween.To(() => expimage.fillAmount,
         x => expimage.fillAmount = x, (float)(generalLogic.Attr.Exp + getexp) / (float)needexp > 1 ? 1 : (float)(generalLogic.Attr.Exp + getexp) / (float)needexp, aniamtiontime).onComplete += End;

            }
            else
            {
                MyDebug.LogError("获取经验的武将 武将里面没有此Id的武将-->" + m_Id);
                return false;
            }

           

            base.Init(parms);
            return true;
        }
        return false;
    }

    void End()
    {
        if (Map.master.GetGeneralLogicDic != null)
        {
            GeneralLogic generalLogic = Map.master.GetGeneralLogicDic.GetValueT(m_Id);
            if (generalLogic != null)
            {
                // The experience is changed only after the animation, so the bar animates from the
                // old value.
                generalLogic.ChangeExp(getexp);
            }
            else
            {
                MyDebug.LogError("获取经验是 武将里面没有此Id的武将-->" + m_Id);
                return;
            }
        }
     
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
        if (endAction != null)
        {
            endAction();
            // Cleared after the call so the callback runs at most once.
            endAction = null;
        }
    }
}
