/*
 * Carries a connect request to the net-processor thread. ConnectTo fills it with SetParam on the
 * caller's thread, and Action later replays the stored address, port and callbacks into
 * _ThreadHandleConnectTo. Instances come from HandlerCache and the fields persist, so SetParam
 * must run before every submission or an earlier request's values would be used.
 */
using UnityEngine;
using System;
/// <summary>
/// 请求连接服务器的处理器
/// </summary>
class ReqConnectToServerHandler : Handler
{
    private string address;
    private int port;
    Action<string, int> connectCallback;
    Action<string, int> disconnectCallback;
    Action<short, byte[], int> receiveCallback;
    public ReqConnectToServerHandler()
    {
        
    }

    public void SetParam(string address, int port,
              Action<string, int> connectCallback,
              Action<string, int> disconnectCallback,
              Action<short, byte[], int> receiveCallback)
    {
        this.address = address;       
        this.port = port;
        this.connectCallback = connectCallback;
        this.disconnectCallback = disconnectCallback;
        this.receiveCallback = receiveCallback;
    }

    public override void Action()
    {
        Kernel<NetworkManager>.Instance()._ThreadHandleConnectTo(address, port, 
                connectCallback, disconnectCallback, receiveCallback);
    }
    public override HandlerCache.HandlerType GetHandlerType()
    {
        return HandlerCache.HandlerType.REQ_CONNECT;
    }
}
