/*
 * Runs the send thread. Each pass first moves any leftover bytes of an earlier package into an
 * 8192-byte batch buffer. It then takes send handlers from the queue under its lock, frames each
 * one with an 8-byte header, and packs them into the batch until the batch is full or the queue is
 * empty. The batch is written through NetworkManager.Send in one call and then reset. Frame
 * buffers come from a NetCacheAlloctor and are freed once copied, and exceptions are logged while
 * the loop keeps going as long as m_running is set.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class SendPackageProcessor : HandlerProcessor
{
    /// <summary>
    /// Wire header of 8 bytes: hlen (1), tos (1), tlen (2, native byte order) and seq (4). tlen
    /// counts the header as well as the payload.
    /// </summary>
    private struct PackageHead
    {
        public byte hlen;   //协议头长度
        public byte tos;    //是否优先，暂时未使用
        public short tlen;  //数据长度
        public uint seq;    //消息序列号
    }

    // 一次性发送长度
    private static readonly int MAX_SEND_SIZE = 8192;
    /// <summary>
    /// Interval in milliseconds for the timing check at the end of each pass. A pass that ends less
    /// than this long after m_lastPingTime sleeps 10 ms; otherwise the current time is recorded and
    /// the next pass starts at once.
    /// </summary>
    private static readonly int SEND_PING_TIME = 16;
    private int m_sendOnceSize = 0;
    private byte[] m_sendOnceBuffer = new byte[MAX_SEND_SIZE];

    private NetCacheAlloctor m_allocator;
    /// <summary>
    /// Holds an encoded package that did not fit in the batch. m_remainBufferIdx is the next byte
    /// to copy and m_remainBufferSize is the number of bytes still to send.
    /// </summary>
    private byte[] m_remainBuffer;
    private int m_remainBufferSize = 0;
    private int m_remainBufferIdx = 0;
    private ulong m_lastPingTime = 0u;

    public SendPackageProcessor() : base("send-package-processor")
    {
        m_allocator = new NetCacheAlloctor();
        m_allocator.Init(512, 32, 32, 10);
    }

    protected override void threadMain(object obj)
    {
        while (m_running)
        {
            try
            {
                //0。如果发现m_remainBuffer里有数据，就先把那里的数据搬过来
                if (m_remainBuffer != null && m_remainBufferSize > 0)
                {
                    int can = MAX_SEND_SIZE - m_sendOnceSize;
                    // The first branch copies only what fits and keeps the rest for a later pass.
                    // The second copies everything left and returns the buffer to the allocator.
                    if (m_remainBufferSize > can)
                    {
                        //如果大于
                        Array.Copy(m_remainBuffer,m_remainBufferIdx,
                            m_sendOnceBuffer, m_sendOnceSize, can);
                        m_remainBufferSize = m_remainBufferSize - can;
                        m_remainBufferIdx = m_remainBufferIdx + can;
                        m_sendOnceSize = m_sendOnceSize + can;
                    }
                    else
                    {
                        //如果小于等于
                        Array.Copy(m_remainBuffer, m_remainBufferIdx,
                            m_sendOnceBuffer, m_sendOnceSize, m_remainBufferSize);
                        m_sendOnceSize = m_sendOnceSize + m_remainBufferSize;
                        // Freed only after its last byte has been copied, since earlier passes
                        // still read from it.
                        m_allocator.Free(m_remainBuffer);
                        m_remainBufferSize = 0;
                        m_remainBufferIdx = 0;
                    }
                }
                //1.取包
                while (m_sendOnceSize < MAX_SEND_SIZE)
                {
                    Handler h0 = null;
                    // The queue is shared with the submitting threads, so it is touched only under
                    // its lock. Encoding happens after the lock is released.
                    lock (m_queue)
                    {
                        if (m_queue.Count > 0)
                        {
                            h0 = m_queue.Dequeue();
                        }
                    }
                    if (h0 == null)
                    {
                        break;
                    }
                    else if (h0.GetHandlerType() == HandlerCache.HandlerType.REQ_SEND)
                    {
                        ReqSendToServerHandler h = h0 as ReqSendToServerHandler;
                        int sendSize = 0;
                        byte[] data = _EncodePackage(h.GetTos(), h.GetSeq(), h.GetBytes(), h.Gettlen(), out sendSize);
                        // Recycled right after encoding, because the frame already holds
                        // everything needed from the handler.
                        HandlerCache.GetInstance().RecycleHandler(h.GetHandlerType(), h);
                        // Example: with 8000 bytes already batched and a 300-byte frame, can is
                        // 192. The whole frame is deferred to the remain buffer, and the next pass
                        // copies all 300 bytes into an empty batch.
                        int can = MAX_SEND_SIZE - m_sendOnceSize;
                        //如果长度大于能拷贝的长度
                        if (sendSize > can)
                        {
                            //当此包数据不足够发的时候，放到剩余缓冲里下次循环继续发送
                            m_remainBuffer = data;
                            m_remainBufferSize = sendSize;
                            m_remainBufferIdx = m_remainBufferIdx;
                            break;
                        }
                        else
                        {
                            Array.Copy(data, 0, m_sendOnceBuffer, m_sendOnceSize, sendSize);
                            m_sendOnceSize = m_sendOnceSize + sendSize;
                            m_allocator.Free(data);
                        }
                    }
                    else
                    {
                        // Handlers of any other type are logged and dropped here.
                        Debug.LogError("发送线程中存在非ReqSendHandler: "+ h0.GetHandlerType());
                    }
                }



                //3.发送
                if (m_sendOnceSize > 0)
                {
                    // One Send call carries every frame batched in this pass. m_sendOnceSize is
                    // reset so the next pass starts an empty batch.
                    Kernel<NetworkManager>.Instance().Send(m_sendOnceBuffer, m_sendOnceSize);
                    m_sendOnceSize = 0;
                }

                // Uses wall-clock milliseconds, so a change to the system clock shifts when the
                // sleep happens.
                ulong curTimemillisecond = Utility.DateTimeToUnixMilliseconds(System.DateTime.Now);
                if (curTimemillisecond - m_lastPingTime >= (ulong)SEND_PING_TIME)
                {
                    m_lastPingTime = curTimemillisecond;
                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (System.Exception e)
            {
                // An exception leaves the batch and remain-buffer fields as they were, so the next
                // pass continues from that state.
                Debug.LogError(e);
            }
        }
    }


    /// <summary>
    /// Builds one frame in an allocator buffer: the header, then the first len bytes of data, which
    /// begin with the 2-byte message id. Example: a 16-byte body gives len 18 and tlen 26, so
    /// sendSize is 26.
    /// </summary>
    private byte[] _EncodePackage(byte tos, uint seq, byte[] data, short len, out  int sendSize)
    {
        PackageHead head = new PackageHead();
        head.hlen = 8;
        head.tos = tos;
        head.tlen = (short)(head.hlen + len);
        head.seq = seq;
        byte[] buffer = m_allocator.Alloc(head.tlen);
        int idx = 0;
        //协议长度
        buffer[idx++] = head.hlen;
        //是否忽略等待
        buffer[idx++] = head.tos;
        //数据包长度
        Array.Copy(BitConverter.GetBytes(head.tlen), 0, buffer, idx, 2);
        idx += 2;
        //包序列号
        Array.Copy(BitConverter.GetBytes(head.seq), 0, buffer, idx, 4);
        idx += 4;
        //包体
        Array.Copy(data, 0, buffer, idx, len);
        sendSize = head.tlen;

        return buffer;
        
    }
}
