/*
 * Keeps recent chat messages in memory: one list of every message plus a guild list and a private
 * list, each capped at MAXMSG by dropping its oldest entry. AddMsg first puts the message in the
 * global list. It then files it by type into the guild or private list, with Ystem messages going
 * into both, and finally notifies AddMsgCallBack subscribers. GetMsgList hands out the live lists,
 * so windows can rebuild their view from them.
 */
using System;
using System.Collections.Generic;
public class ChatManager : Kernel<ChatManager>
{
    /// <summary>
    /// Capacity of each list: when a list holds 50, the next add removes index 0 first, so no list
    /// grows past 50.
    /// </summary>
    public static readonly int MAXMSG = 50;
    public Action<MsgChat> AddMsgCallBack;
    List<MsgChat> AllMsg = new List<MsgChat>();
    List<MsgChat> FriendMsg = new List<MsgChat>();
    List<MsgChat> PrivateMsg = new List<MsgChat>();
    /// <summary>
    /// Returns the stored list itself rather than a copy, so callers see later additions. Guild
    /// maps to FriendMsg, and any type without a case here, such as Ystem, yields null.
    /// </summary>
    public List<MsgChat> GetMsgList(eChatTypes type)
    {
        switch (type)
        {
            case eChatTypes.EChatTypeGlobal:
                {
                    return AllMsg;
                }
            case eChatTypes.EChatTypePrivate:
                {
                    return PrivateMsg;
                }
            case eChatTypes.EChatTypeGuild:
                {
                    return FriendMsg;
                }
        }
        return null;
    }
    public void AddMsg(MsgChat msg)
    {
        // Every message lands in AllMsg, whatever its type.
        if (AllMsg.Count == MAXMSG)
        {
            AllMsg.RemoveAt(0);
        }
        AllMsg.Add(msg);
        switch (msg.mtype)
        {
            case eChatTypes.EChatTypeGuild:
                {
                    if (FriendMsg.Count == MAXMSG)
                    {
                        FriendMsg.RemoveAt(0);
                    }
                    FriendMsg.Add(msg);
                }
                break;
            case eChatTypes.EChatTypePrivate:
                {
                    if (PrivateMsg.Count == MAXMSG)
                    {
                        PrivateMsg.RemoveAt(0);
                    }
                    PrivateMsg.Add(msg);
                }
                break;
            // Ystem messages are added to both channel lists, so they appear in the guild and
            // private lists as well.
            case eChatTypes.Ystem:
                {
                    if (FriendMsg.Count == MAXMSG)
                    {
                        FriendMsg.RemoveAt(0);
                    }
                    FriendMsg.Add(msg);
                    if (PrivateMsg.Count == MAXMSG)
                    {
                        PrivateMsg.RemoveAt(0);
                    }
                    PrivateMsg.Add(msg);
                }
                break;
        }
        // Runs after all lists are updated, so a handler that calls GetMsgList already sees the
        // new message.
        if (AddMsgCallBack != null)
        {
            AddMsgCallBack(msg);
        }
    }
}
