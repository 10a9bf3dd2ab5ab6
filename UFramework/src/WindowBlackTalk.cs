/*
 * Dialogue window that plays a list of talk lines one after another through TalkAnimation. Init
 * splits the message on "/|" into Talk entries and keeps an optional close callback. AfterEnter
 * starts the first line, and each finished line reveals either the next button or the over button.
 * OverClick runs the callback once and closes the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UFramework;

public class WindowBlackTalk : WindowBase
{
    public Action BlackCallBack;
    private List<CFG_Npc.Talk> mTalk = new List<CFG_Npc.Talk>();
    public TalkAnimation m_TalkAnimation;

    public GameObject Skip;
    public GameObject Over;
    public GameObject NextButton;

    private int CurUseCount = 0;

    public override bool Init(params object[] parms)
    {
        base.Init(parms);

        Skip.SetActive(false);
        Over.SetActive(false);
        NextButton.SetActive(false);

        mTalk.Clear();

        // One parameter is the packed dialogue string. A second parameter, if present, must be an
        // Action run on close. Any other count fails Init.
        if (parms.Length == 1)
        {
            string str = (parms[0] as string).Replace("/|", "&");
            string[] temp = str.Split(new char[1] { '&' });
            for (int i = 0; i < temp.Length; i++)
            {
                mTalk.Add(new CFG_Npc.Talk(temp[i]));
            }
            CurUseCount = 0;

            // Clears the text. Through PlayOver with a null callback, it also drops any finish
            // callback left from an earlier line.
            m_TalkAnimation.ShowTextAnimation(string.Empty, false, null);
            return true;
        }
        else if(parms.Length == 2)
        {
            string str = (parms[0] as string).Replace("/|", "&");
            string[] temp = str.Split(new char[1] { '&' });
            for (int i = 0; i < temp.Length; i++)
            {
                mTalk.Add(new CFG_Npc.Talk(temp[i]));
            }
            CurUseCount = 0;

            m_TalkAnimation.ShowTextAnimation(string.Empty, false, null);
            BlackCallBack = (Action)parms[1];
            return true;
        }
        else
        {
            MyDebug.LogError("参数不正确-------对话的内容");
            return false;
        }
    }

    public override void AfterEnter()
    {
        base.AfterEnter();
        SetAnimation();
        Skip.SetActive(true);
    }

    private void SetAnimation()
    {
        // Any {0} in a line is replaced with the player's entity name.
        string str = mTalk[CurUseCount].Msg;
        if(mTalk[CurUseCount].Msg.Contains("{0}"))
            str = string.Format(mTalk[CurUseCount].Msg, Map.master.entityName);

        m_TalkAnimation.ShowTextAnimation(str, true, Next);
        // While this line plays, CurUseCount already points at the next one; Next and NextClick
        // compare it against mTalk.Count.
        ++CurUseCount;
    }

    private void Next() 
    {
        if (CurUseCount >= mTalk.Count)
        {
            Over.SetActive(true);
        }
        else
        {
            NextButton.SetActive(true);
        }
    }

    public void NextClick()
    {
        if (CurUseCount < mTalk.Count)
        {
            // PlayOver fires Next, which may show NextButton again, so the button is hidden only
            // after the new line has started.
            m_TalkAnimation.PlayOver();
            SetAnimation();
            NextButton.SetActive(false);
        }
    }

    public void OverClick()
    {
        if (BlackCallBack != null)
        {
            BlackCallBack();
            // Cleared so the callback cannot run a second time.
            BlackCallBack = null;
        }
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);
    }
}
