/*
 * Shows a single string at full opacity, fades the CanvasGroup alpha to 0 over 0.8 seconds, and
 * closes itself by name when the fade ends. Init fails unless given exactly one string.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace UFramework
{
    public class WindowTip : WindowBase
    {
        public Text Msg;
        public CanvasGroup mGroup; 

        public override bool Init(params object[] parms)
        {
            base.Init(parms);
            if (parms.Length == 1 && parms[0] is string)
            {
                Msg.text = (string)parms[0];
                mGroup.alpha = 1;
                PlayAnimation();
                return true;
            }
            MyDebug.LogError("请传入正确的参数  -描述");
            return false;
        }

        void PlayAnimation()
        {
             DOTween .To(() => mGroup.alpha, x => mGroup.alpha = x,0, 0.8f).onComplete = End;
        }
        void End()
        {
            Kernel<UIManager>.Instance().CloseWindow(m_name);
        }

    }
}
