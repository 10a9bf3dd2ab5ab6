/*
 * Chat window that lists the selected channel's stored messages in pooled rich-text rows and
 * mirrors the newest lines into the NewMsg strip. Init fills the rows from ChatManager and
 * subscribes to AddMsgCallBack; Exit unsubscribes. SendMsg filters the input, sends it to the
 * server and adds it locally through ChatManager.AddMsg, whose callback renders it here. ClearList
 * and ClearOne park rows in WaitQueue, and GetEmpty reuses them before cloning ShowMsgPfb.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
public class WindowChat : WindowBase
{
    public InputField mInput;
    public GameObject mChatMsgPfb;
    public GameObject mmChatMsg;
    public GameObject ShowMsgPfb;
    public GameObject BQObj;
    /// <summary>
    /// AddMsg writes the newest message into index 3, so this array needs at least four entries.
    /// </summary>
    public GalsavikRichText[] NewMsg;
    /// <summary>
    /// Inactive rows waiting to be reused.
    /// </summary>
    Queue<GalsavikRichText> WaitQueue = new Queue<GalsavikRichText>();
    /// <summary>
    /// Selected channel, starting on global.
    /// </summary>
    eChatTypes mType = eChatTypes.EChatTypeGlobal;
    /// <summary>
    /// Rows currently shown, oldest first.
    /// </summary>
    List<GalsavikRichText> UseList = new List<GalsavikRichText>();
    public override bool Init(params object[] parms)
    {
        base.Init(parms);
        // The rows are rebuilt before subscribing, so messages arriving later are appended to a
        // filled list.
        Init();
        Kernel<ChatManager>.Instance().AddMsgCallBack += GetMsgCallBack;
        return true;
    }
    public override void Exit()
    {
        // Skips unsubscribing when no ChatManager instance is returned.
        if (Kernel<ChatManager>.Instance() != null)
        {
            Kernel<ChatManager>.Instance().AddMsgCallBack -= GetMsgCallBack;
        }
        base.Exit();
    }
    /// <summary>
    /// UI按钮点击切换类型的处理
    /// </summary>
    /// <param name="type"></param>
    public void SwapTitleClick(int type)
    {
        // type is the integer value of eChatTypes. Selecting the current type does nothing; a new
        // type rebuilds the rows.
        if ((int)mType != type)
        {
            mType = (eChatTypes)type;
            Init();
        }
    }
    public void OpenBQ()
    {
        BQObj.SetActive(true);
    }
    public void CloseBQ()
    {
        BQObj.SetActive(false);
    }
    public void AddBQ(string str)
    {
        // Uses the same <BQ=...> tag form that MsgChatForString puts in front of messages.
        mInput.text += "<BQ=" + str + ">";
    }
    /// <summary>
    /// UI按钮索要发送处理消息
    /// </summary>
    public void SendMsg()
    {
        // Empty input is only logged and nothing is sent.
        if (!string.IsNullOrEmpty(mInput.text))
        {
            // The filtered text is used for both the server request and the local copy, and the
            // input is cleared between the two.
            string Filter = Kernel<ConfigLoaderManager>.Instance().Filter(mInput.text);
            Kernel<NetworkManager>.Instance().Send_Chat_Send_Req(mType, Filter, 0);
            //清空
            mInput.text = string.Empty;
            //发送消息本地
            MsgChat mChat = new MsgChat(mType, Map.master.entityName, Filter);
            // The local copy goes through ChatManager, so it is stored and reaches GetMsgCallBack
            // like any other message.
            Kernel<ChatManager>.Instance().AddMsg(mChat);
        }
        else
        {
            MyDebug.Log("不可以发送空的消息");
        }
    }
    /// <summary>
    /// One panel is shown by moving the other to y -1000.
    /// </summary>
    public void ShowAllMsg(bool IsAll)
    {
        if (IsAll)
        {
            mChatMsgPfb.transform.localPosition = new Vector3(46.4f, 2.5f, 0);
            mmChatMsg.transform.localPosition = new Vector3(0, -1000, 0);
        }
        else
        {
            mChatMsgPfb.transform.localPosition = new Vector3(0, -1000, 0);
            mmChatMsg.transform.localPosition = new Vector3(28.6f, 4.2f, 0);
        }
    }
    /// <summary>
    /// UI刚打开 或者类型切换的初始化显示处理
    /// </summary>
    void Init()
    {
        // Clears the rows and then replays the channel's stored list. For a type that GetMsgList
        // maps to null, the view stays empty.
        ClearList();
        List<MsgChat> Msg = Kernel<ChatManager>.Instance().GetMsgList(mType);
        if (Msg != null)
        {
            for (int i = 0; i < Msg.Count; i++)
            {
                AddMsg(Msg[i]);
            }
        }
    }
    /// <summary>
    /// 网络消息回调过来的处理
    /// </summary>
    /// <param name="msg"></param>
    void GetMsgCallBack(MsgChat msg)
    {
        // The global tab accepts every message, and Ystem messages show on every tab.
        if (msg.mtype == mType || mType == eChatTypes.EChatTypeGlobal || msg.mtype == eChatTypes.Ystem)
        {
            AddMsg(msg);
        }
    }
    /// <summary>
    /// 添加一条新消息
    /// </summary>
    /// <param name="mChat"></param>
    void AddMsg(MsgChat mChat)
    {
        GalsavikRichText mText = GetEmpty();
        mText.gameObject.SetActive(true);
        // Moving the row to the last sibling puts it at the end of the list.
        mText.transform.SetAsLastSibling();
        mText.text = MsgChatForString(mChat);
        UseList.Add(mText);
        // Past MAXMSG rows the oldest is recycled; the 51st message triggers ClearOne.
        if (UseList.Count > ChatManager.MAXMSG)
        {
            ClearOne();
        }

        #region 低7条
        // Each strip entry takes the text and color of the next one, so the oldest line drops off
        // the front.
        for (int i = 1; i < NewMsg.Length; i++)
        {
            NewMsg[i - 1].text = NewMsg[i].text;
            NewMsg[i - 1].color = NewMsg[i].color;
            NewMsg[i - 1].gameObject.SetActive(false);
            NewMsg[i - 1].gameObject.SetActive(true);
        }

        NewMsg[3].text = MsgChatForString(mChat); ;
        NewMsg[3].gameObject.SetActive(false);
        NewMsg[3].gameObject.SetActive(true);
        #endregion

        #region 颜色开发规范
        // Ystem is red, and every other type, including private and guild, falls to the white
        // case.
        switch (mChat.mtype)
        {
            default:
            case eChatTypes.EChatTypeGlobal:
                NewMsg[3].color = Color.white;
                mText.color = Color.white;
                break;
            case eChatTypes.Ystem:
                NewMsg[3].color = Color.red;
                mText.color = Color.red;
                break;
        }
        #endregion
    }
    /// <summary>
    /// 类转化位要显示的字符
    /// </summary>
    /// <param name="mChat"></param>
    /// <returns></returns>
    string MsgChatForString(MsgChat mChat)
    {
        // The prefix tag depends on the type, and guild gets none. Example: a global message from
        // A saying hi becomes <BQ=900>A:hi.
        StringBuilder mBuilder = new StringBuilder();
        switch (mChat.mtype)
        {
            case eChatTypes.EChatTypeGlobal:
                mBuilder.Append("<BQ=900>");
                break;
            case eChatTypes.EChatTypePrivate:
                mBuilder.Append("<BQ=901>");
                break;
            case eChatTypes.Ystem:
                mBuilder.Append("<BQ=907>");
                break;
        }
        mBuilder.AppendFormat("{0}:{1}", mChat.mSendName, mChat.mMsg);
        return mBuilder.ToString();
    }
    #region 工具方法
    /// <summary>
    /// 全部删除
    /// </summary>
    void ClearList()
    {
        // Rows are parked for reuse rather than destroyed. Unlike ClearOne, this keeps their text.
        while (UseList.Count != 0)
        {
            WaitQueue.Enqueue(UseList[0]);
            UseList[0].gameObject.SetActive(false);
            UseList.RemoveAt(0);
        }
    }
    /// <summary>
    /// 删除多余一条的
    /// </summary>
    void ClearOne()
    {
        if (UseList.Count == 0)
        {
            return;
        }

        UseList[0].text = string.Empty;
        WaitQueue.Enqueue(UseList[0]);
        UseList[0].gameObject.SetActive(false);
        UseList.RemoveAt(0);

    }
    /// <summary>
    /// 获取空对象
    /// </summary>
    /// <returns></returns>
    public GalsavikRichText GetEmpty()
    {
        // Reused rows come back inactive, and AddMsg activates them. New rows are clones of
        // ShowMsgPfb under the same parent.
        if (WaitQueue.Count != 0)
        {
            return WaitQueue.Dequeue();
        }
        return GameObject.Instantiate(ShowMsgPfb, ShowMsgPfb.transform.parent).GetComponent<GalsavikRichText>();
    }
    #endregion
}
