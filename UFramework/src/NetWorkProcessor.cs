/*
 * Runs connect and close handlers on the net-processor thread, using HandlerProcessor's default
 * behaviour.
 */
using System.Net.Sockets;
using UnityEngine;

public class NetWorkProcessor : HandlerProcessor
{
    public NetWorkProcessor() : base("net-processor")
    {

    }

    protected override void OnBeforeThreadIdle()
    {
        base.OnBeforeThreadIdle();
    }
}
