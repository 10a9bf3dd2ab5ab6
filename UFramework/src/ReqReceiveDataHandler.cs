/*
 * Wraps an asynchronous receive result so that _ThreadReceiveData, and with it the socket's
 * OnReceiveFinish, runs on whichever processor thread executes this handler.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
/// <summary>
/// 服务器端传来新消息后记性处理的handler
/// </summary>
class ReqReceiveDataHandler : Handler
{
    IAsyncResult ar;
    public ReqReceiveDataHandler()
    {
        
    }

    public void SetParam(IAsyncResult ar)
    {
        this.ar = ar;
    }
   
    public override void Action()
    {
        Kernel<NetworkManager>.Instance()._ThreadReceiveData(ar);
    }
    public override HandlerCache.HandlerType GetHandlerType()
    {
        return HandlerCache.HandlerType.REQ_RECEIVE;
    }
}
