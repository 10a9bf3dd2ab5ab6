/*
 * Plays a scripted dialogue one line at a time, then calls back and closes. Init parses the line
 * list from a config entry and starts the first line. PlayNext advances through the list and shows
 * each line on the left or right panel through PlayLeft or PlayRight. Each line's text animation
 * calls PlayNext back when it is done, and the IsTaskFinish flag makes that callback only mark the
 * line finished, so the next line waits for NextClick. CloseClick ends the whole dialogue at once.
 */
using System.Collections.Generic;
using UFramework;
using UnityEngine;
using UnityEngine.UI;

public class WindowStoryTalk : WindowBase
{
    public GameObject Leftobj;
    public TalkAnimation LeftTalk;
    public IconHeadModel LeftHead; //是谁说话 界面显示
    public Text LeftName; //是谁说话 名称


    public GameObject Rightobj;
    public TalkAnimation RightTalk;
    public IconHeadModel RightHead;//是谁说话 界面显示
    public Text RightName;//是谁说话 名称

    /// <summary>
    /// Final text of the current line after the player-name substitution, kept so NextClick can
    /// show it in full.
    /// </summary>
    private string str;

    private List<Plot> mList;
    /// <summary>
    /// Position in mList of the next line to play, not of the one on screen.
    /// </summary>
    private int Index;
    private System.Action FinishCallBack;
    /// <summary>
    /// False while the current line is shown but not yet marked finished; a PlayNext call in that
    /// state sets it true and returns instead of advancing.
    /// </summary>
    private bool IsTaskFinish;

    private Plot CurPlot;

    public override bool Init(params object[] parms)
    {
        base.Init(parms);

        // Needs exactly two parameters: an int plot id and a System.Action called once the
        // dialogue ends.
        if (parms.Length != 2)
        {
            MyDebug.LogError("传入的数据不正确    0->剧情Id ,   1->一个回调事件");
            return false;
        }
        Map.master.StopActiveMove();
        Index = 0;
        //读取剧情配置
        CFG_PlotDialogue strParse = Kernel<ConfigLoaderManager>.Instance().GetPlotDialogueConfig((int)parms[0]);

        mList = LitJson.JsonMapper.ToObject<List<Plot>>(new LitJson.JsonReader(strParse.PlotTalk));

        FinishCallBack = (System.Action)parms[1];
        IsTaskFinish = true;
        PlayNext();

        return true;
    }


    private void PlayLeft(Plot mplot)
    {
        // 0 是玩家自己。
        if (mplot.TalkerId == 0)
        {
            LeftName.text = Map.master.entityName;
            GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(Map.master.GeneralId);
            if (null != general)
            {
                LeftHead.Init(general.GetConf().GetTalkRes(general.Attr.Grade, general.FaceId));
            }
        }
        else
        {
            // Any other talker id is looked up as an NPC. If none is found, the name and head from
            // the previous line stay on screen.
            CFG_Npc coTalker = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(mplot.TalkerId);
            if (coTalker != null)
            {
                LeftName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(coTalker.NameId);

                LeftHead.Init(coTalker.TalkRes);
            }
        }

        str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mplot.TalkMsgId);
        MyDebug.LogWarning("到底是为什么呢00L");

        // A {0} placeholder in the text is replaced with the player's entity name.
        if (str.Contains("{0}"))
        {
            str = string.Format(str, Map.master.entityName);
        }


        LeftTalk.ShowTextAnimation(str, true, PlayNext);
    }


    private void PlayRight(Plot mplot)
    {
        // 0 是玩家自己。
        if (mplot.TalkerId == 0)
        {
            RightName.text = Map.master.entityName;
            GeneralLogic general = Map.master.GetGeneralLogicDic.GetValueT(Map.master.GeneralId);
            if (null != general)
            {
                RightHead.Init(general.GetConf().GetTalkRes(general.Attr.Grade, general.FaceId));
            }
        }
        else
        {
            CFG_Npc coTalker = Kernel<ConfigLoaderManager>.Instance().GetNpcConfig(mplot.TalkerId);
            if (coTalker != null)
            {
                RightName.text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(coTalker.NameId);

                RightHead.Init(coTalker.TalkRes);
            }
        }

        str = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(mplot.TalkMsgId);
        MyDebug.LogWarning("到底是为什么呢00R");
        if (str.Contains("{0}"))
        {
            str = string.Format(str, Map.master.entityName);
        }

        RightTalk.ShowTextAnimation(str, true, PlayNext);
    }


    private void PlayNext()
    {
        if (IsTaskFinish == false)
        {
            //没有播完 界面中显示的是 所有文字 这里不作处理
            IsTaskFinish = true;
            return;
        }
        if (Index < mList.Count)
        {
            IsTaskFinish = false;
            CurPlot = mList[Index];
            Index += 1;
            if (CurPlot.IsLeft)
            {
                Leftobj.SetActive(true);
                Rightobj.SetActive(false);
                PlayLeft(CurPlot);
            }
            else
            {
                Leftobj.SetActive(false);
                Rightobj.SetActive(true);
                PlayRight(CurPlot);
            }
        }
        else
        {
            if (FinishCallBack != null)
            {
                FinishCallBack();
                // Cleared after the call, so the callback runs at most once, even if CloseClick
                // follows.
                FinishCallBack = null;
            }
            // 全部播放完毕
            Kernel<UIManager>.Instance().CloseWindow(m_name, false);
        }
    }


    public void NextClick()
    {
        // While the line is unfinished, a click writes the full text into the Text component and
        // ends the animation instead of advancing.
        if (IsTaskFinish == false)
        {
            //说明还没有说完
            if (CurPlot.IsLeft)
            {
                LeftTalk.GetComponent<UnityEngine.UI.Text>().text = str;
                LeftTalk.PlayOver();
            }
            else
            {
                RightTalk.GetComponent<UnityEngine.UI.Text>().text = str;
                RightTalk.PlayOver();

            }
        }
        else
        {
            PlayNext();
        }
    }


    public void CloseClick()
    {
        if (CurPlot.IsLeft)
        {
            // This text is read straight from the language config, without the {0} substitution
            // applied to str.
            LeftTalk.GetComponent<UnityEngine.UI.Text>().text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(CurPlot.TalkMsgId);
            LeftTalk.PlayOver();
        }
        else
        {
            RightTalk.GetComponent<UnityEngine.UI.Text>().text = Kernel<ConfigLoaderManager>.Instance().GetLanguageConfig(CurPlot.TalkMsgId);
            RightTalk.PlayOver();

        }

        if (FinishCallBack != null)
        {
            FinishCallBack();
            FinishCallBack = null;
        }
        Kernel<UIManager>.Instance().CloseWindow(m_name, false);

    }


}
