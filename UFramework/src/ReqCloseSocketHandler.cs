/*
 * Close request that, when the net-processor thread runs it, closes the NetworkManager's current
 * socket through _ThreadCloseSocket.
 */
using UnityEngine;
using System;
/// <summary>
/// 请求关闭socket的处理器
/// </summary>
class ReqCloseSocketHandler : Handler
{
    public ReqCloseSocketHandler()
    {

    }
    public override void Action()
    {
        Kernel<NetworkManager>.Instance()._ThreadCloseSocket();
    }
    public override HandlerCache.HandlerType GetHandlerType()
    {
        return HandlerCache.HandlerType.REQ_CLOSE;
    }
}
