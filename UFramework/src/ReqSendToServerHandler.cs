/*
 * Holds one queued outgoing message. SetParam copies the current PackageBody bytes into a private
 * buffer, records the message id, and takes the next value of the shared static seq counter, which
 * starts at 1 and goes back to 1 after uint.MaxValue. The send-package thread reads everything
 * back through GetTos, GetSeq, GetBytes and Gettlen.
 */
using UnityEngine;
using System;
/// <summary>
/// 请求向服务器(登录)端发送指定消息的处理器
/// </summary>
class ReqSendToServerHandler : Handler
{    
    short m_tlen;
    //包序列号
    public static uint seq = 0;
    //字节
    byte m_tos = 1;
    //本包序列号
    uint m_seq;
    //数据
    byte[] m_content = new byte[PackageBody.MaxSize];
    //协议类型
    short m_msgid;
    public ReqSendToServerHandler()
    {
        
    }

    public void SetParam(short msgid, byte[] content, int leng)
    {
        //最大0x7fff--32K
        m_msgid = msgid;
        Array.Copy(content, 0, m_content, 0, leng);
        // tlen counts the body plus the 2-byte message id that GetBytes places in front; for
        // example, a 16-byte body gives 18.
        m_tlen = (short)(leng + 2);
        if (seq == uint.MaxValue)
        {
            seq = 0;
        }
        seq++;
        m_seq = seq;
    }    

    public override void Action()
    {
        
    }
    public override HandlerCache.HandlerType GetHandlerType()
    {
        return HandlerCache.HandlerType.REQ_SEND;
    }

    internal byte GetTos()
    {
        return m_tos;
    }

    internal uint GetSeq()
    {
        return m_seq;
    }

    internal byte[] GetBytes()
    {
        int p = 0;
        byte[] buffer = new byte[2 + m_content.Length];
        Array.Copy(BitConverter.GetBytes(m_msgid), 0, buffer, p, 2);
        p += 2;
        Array.Copy(m_content, 0, buffer, p, m_content.Length);
        return buffer;
    }

    internal short Gettlen()
    {
        return m_tlen;
    }
}
