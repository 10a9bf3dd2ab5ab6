/*
 * Shows a message with one or two buttons and runs a caller-supplied callback for the button
 * pressed. Init expects exactly four parameters: a TipType choosing which button group to show,
 * the message string, and the confirm and cancel Actions. Either Action may be null. Both click
 * handlers close the window by name after running their callback.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

//提示框

namespace UFramework
{

    public class WindowPromptBox : WindowBase
    {

        public GameObject OneButtonObj;//一个按钮 时  物体
        public GameObject TwoButtonObj;//两个按钮时 

        public Text Msg; //消息文本

        Action DetermineAction; //确认的时候事项
        Action CancelAction;    //取消的时候事项


        //--参数--类型--描述--确认回调--取消回调
        public override bool Init(params object[] parms)
        {
            base.Init(parms);
            OneButtonObj.SetActive(false);
            TwoButtonObj.SetActive(false);
            // Any other parameter count logs an error and returns false, leaving both button
            // groups hidden.
            if (parms.Length == 4)
            {
                // A TipType other than these two cases leaves both groups hidden, though the
                // message and callbacks are still set.
                switch ((TipType)parms[0])
                {
                    case TipType.TipType_OneButton:
                        OneButtonObj.SetActive(true);
                        break;
                    case TipType.TipType_TwoButton:
                        TwoButtonObj.SetActive(true);
                        break;
                }

                Msg.text = (string)parms[1];
                DetermineAction = (Action)parms[2];
                CancelAction = (Action)parms[3];
                return true;
            }

            MyDebug.LogError("请传入正确的参数  类型--描述--确认回调--取消回调");
            return false;
        }
        ////////////////////////////////////////////////////////////////////////

        public void DetermineClick()
        {
            if (DetermineAction != null)
            {
                DetermineAction();
            }

            Kernel<UIManager>.Instance().CloseWindow(m_name);
        }

        public void CancelClick()
        {
            if (CancelAction != null)
            {
                CancelAction();
            }

            Kernel<UIManager>.Instance().CloseWindow(m_name);
        }

    }
}
