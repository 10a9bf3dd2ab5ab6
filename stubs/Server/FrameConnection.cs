// Stand-in for the servers' socket framing: 8-byte header (hlen 8, tos, i16 total length, u32 seq), i16 message id, payload; all little-endian.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;

namespace Server
{
    public sealed class FrameConnection
    {
        public const int HeaderLength = 8;
        public const int MaxFrame = 30000;      // the client's receive buffer is 30 KB; tlen is a signed int16

        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly object _sendLock = new object();
        byte[] _buffer = new byte[16384];
        int _count;
        uint _seq;

        public FrameConnection(TcpClient client)
        {
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
        }

        public string Peer { get { return _client.Client.RemoteEndPoint.ToString(); } }

        // The empty frame that completes the client's connect. It goes alone: the client's parser stops after it.
        public void SendHello()
        {
            Write(new byte[] { HeaderLength, 0, HeaderLength, 0, 0, 0, 0, 0 });
        }

        public void Send(short msgId, byte[] payload)
        {
            int n = payload == null ? 0 : payload.Length;
            int tlen = HeaderLength + 2 + n;
            if (tlen > MaxFrame)
            {
                throw new InvalidOperationException(string.Format("frame {0} too long: {1} bytes", msgId, tlen));
            }
            byte[] frame = new byte[tlen];
            frame[0] = HeaderLength;
            frame[1] = 0;
            BinaryPrimitives.WriteInt16LittleEndian(new Span<byte>(frame, 2, 2), (short)tlen);
            lock (_sendLock)
            {
                BinaryPrimitives.WriteUInt32LittleEndian(new Span<byte>(frame, 4, 4), ++_seq);
                BinaryPrimitives.WriteInt16LittleEndian(new Span<byte>(frame, 8, 2), msgId);
                if (n > 0)
                {
                    Buffer.BlockCopy(payload, 0, frame, 10, n);
                }
                Write(frame);
            }
        }

        void Write(byte[] bytes)
        {
            lock (_sendLock)
            {
                _stream.Write(bytes, 0, bytes.Length);
            }
        }

        // Next whole frame (frames may arrive split over reads or several in one read). False when the peer closed.
        public bool Receive(out short msgId, out byte[] payload)
        {
            while (true)
            {
                if (_count >= HeaderLength)
                {
                    int hlen = _buffer[0];
                    int tlen = BinaryPrimitives.ReadInt16LittleEndian(new ReadOnlySpan<byte>(_buffer, 2, 2));
                    if (hlen < HeaderLength || tlen < hlen)
                    {
                        throw new InvalidDataException(string.Format("bad frame header hlen={0} tlen={1}", hlen, tlen));
                    }
                    if (_count >= tlen)
                    {
                        msgId = 0;
                        payload = null;
                        bool hasId = tlen >= hlen + 2;
                        if (hasId)
                        {
                            msgId = BinaryPrimitives.ReadInt16LittleEndian(new ReadOnlySpan<byte>(_buffer, hlen, 2));
                            payload = new byte[tlen - hlen - 2];
                            Buffer.BlockCopy(_buffer, hlen + 2, payload, 0, payload.Length);
                        }
                        Buffer.BlockCopy(_buffer, tlen, _buffer, 0, _count - tlen);
                        _count -= tlen;
                        if (hasId)
                        {
                            return true;
                        }
                        continue;   // an empty frame carries nothing
                    }
                    if (tlen > _buffer.Length)
                    {
                        Array.Resize(ref _buffer, tlen);
                    }
                }
                int read = _stream.Read(_buffer, _count, _buffer.Length - _count);
                if (read <= 0)
                {
                    msgId = 0;
                    payload = null;
                    return false;
                }
                _count += read;
            }
        }

        public void Close()
        {
            _client.Close();
        }
    }
}
