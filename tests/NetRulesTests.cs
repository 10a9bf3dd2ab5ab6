using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The wire rules every server message rests on: ReadData's little-endian numbers and strings, and the
// framing that NetworkManager/AsySocket cut from the socket and that SendPackageProcessor writes, run
// against a listener on 127.0.0.1 that writes frames as the game servers do.
[Collection("Engine")]
public class NetRulesTests
{
    [Fact]
    public void ReadDataTakesLittleEndianNumbersAndBothStringFormsAndAdvancesPastEach()
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter w = new BinaryWriter(stream);
        w.Write(-2);                                                // int
        w.Write(0x0102030405060708UL);                              // ulong
        byte[] name = new byte[StringLeng.NAME_LEN];                // fixed-length name, NUL-padded
        Encoding.UTF8.GetBytes("张飞").CopyTo(name, 0);
        w.Write(name);
        w.Write((ushort)0xFFFE);
        w.Write((short)-3);
        w.Write((byte)1);                                           // bool
        w.Write(2.5f);
        byte[] title = Encoding.UTF8.GetBytes("战报 1");           // length-prefixed string
        w.Write((ushort)title.Length);
        w.Write(title);
        w.Write(Encoding.ASCII.GetBytes("abcd"));                   // fixed length filled to the end, no NUL
        w.Write(-7L);
        w.Write(uint.MaxValue);
        byte[] bytes = stream.ToArray();

        int offset = 0;
        Assert.Equal(-2, ReadData.ReadInt(bytes, ref offset));
        Assert.Equal(0x0102030405060708UL, ReadData.ReadUlong(bytes, ref offset));
        Assert.Equal("张飞", ReadData.ReadString(bytes, ref offset, StringLeng.NAME_LEN));
        Assert.Equal(12 + StringLeng.NAME_LEN, offset);
        Assert.Equal((ushort)0xFFFE, ReadData.ReadUshort(bytes, ref offset));
        Assert.Equal((short)-3, ReadData.ReadShort(bytes, ref offset));
        Assert.True(ReadData.ReadBool(bytes, ref offset));
        Assert.Equal(2.5f, ReadData.ReadFloat(bytes, ref offset));
        Assert.Equal("战报 1", ReadData.ReadString(bytes, ref offset));
        Assert.Equal("abcd", ReadData.ReadString(bytes, ref offset, 4));
        Assert.Equal(-7L, ReadData.ReadLong(bytes, ref offset));
        Assert.Equal(uint.MaxValue, ReadData.ReadUint(bytes, ref offset));
        Assert.Equal(bytes.Length, offset);
    }

    // A server frame: hlen 8, tos, tlen (header + id + payload, little-endian), seq, then the id and payload.
    static byte[] Frame(short msgId, byte[] payload)
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter w = new BinaryWriter(stream);
        bool empty = payload == null;
        w.Write((byte)8);
        w.Write((byte)0);
        w.Write((short)(8 + (empty ? 0 : 2 + payload.Length)));
        w.Write(7u);
        if (!empty)
        {
            w.Write(msgId);
            w.Write(payload);
        }
        return stream.ToArray();
    }

    static byte[] Concat(params byte[][] parts)
    {
        MemoryStream stream = new MemoryStream();
        foreach (byte[] part in parts) stream.Write(part, 0, part.Length);
        return stream.ToArray();
    }

    static void ReadExactly(NetworkStream stream, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            int n = stream.Read(buffer, read, buffer.Length - read);
            Assert.True(n > 0, "the client closed the connection");
            read += n;
        }
    }

    [Fact]
    public void FramesAreCutByTheirHeaderWhateverTheReadsAndRequestsGoOutFramed()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        BlockingCollection<string> connects = new BlockingCollection<string>();
        BlockingCollection<string> received = new BlockingCollection<string>();
        NetworkManager net = new KernelManager().AddKernel<NetworkManager>();
        try
        {
            net.ConnectTo("127.0.0.1", port,
                (error, type) => connects.Add(type + ":" + error),
                (error, type) => { },
                (id, content, len) => received.Add(id + ":" + (content == null ? "" : Encoding.UTF8.GetString(content, 0, len))));
            using (TcpClient server = listener.AcceptTcpClient())
            {
                NetworkStream stream = server.GetStream();
                // Nothing counts as connected, and nothing is sent, before the server's empty frame.
                PackageBody.Reset();
                PackageBody.WriteInt(1);
                net.SendToGame(1001);
                Thread.Sleep(100);
                stream.Write(Frame(0, null));
                Assert.True(connects.TryTake(out string connect, 5000));
                Assert.Equal("0:", connect);

                // Two frames in one write, the second with no payload.
                stream.Write(Concat(Frame(2013, Encoding.UTF8.GetBytes("ab")), Frame(2067, new byte[0])));
                // A frame split inside its header, then inside its body, then one that arrives whole.
                byte[] split = Frame(2064, Encoding.UTF8.GetBytes("任务完成"));
                byte[] whole = Frame(1010, Encoding.UTF8.GetBytes("z"));
                stream.Write(split, 0, 3);
                stream.Flush();
                Thread.Sleep(100);
                stream.Write(split, 3, 9);
                stream.Flush();
                Thread.Sleep(100);
                stream.Write(Concat(split[12..], whole));

                string[] expected = { "2013:ab", "2067:", "2064:任务完成", "1010:z" };
                foreach (string frame in expected)
                {
                    Assert.True(received.TryTake(out string got, 5000), "missing " + frame);
                    Assert.Equal(frame, got);
                }
                // An empty frame once connected (a heartbeat) in one write with a message: the message still comes.
                stream.Write(Concat(Frame(0, null), Frame(1010, Encoding.UTF8.GetBytes("y"))));
                Assert.True(received.TryTake(out string afterEmpty, 5000), "missing 1010:y");
                Assert.Equal("1010:y", afterEmpty);

                // A request: an 8-byte header (hlen 8, tos 1, tlen, seq) before the id and the body.
                PackageBody.Reset();
                PackageBody.WriteInt(0x11223344);
                PackageBody.WriteByte(9);
                net.SendToGame(1029);
                server.ReceiveTimeout = 5000;
                byte[] request = new byte[8 + 2 + 5];
                ReadExactly(stream, request);
                Assert.Equal(8, request[0]);
                Assert.Equal(1, request[1]);
                Assert.Equal(15, BitConverter.ToInt16(request, 2));
                Assert.Equal(1029, BitConverter.ToInt16(request, 8));
                Assert.Equal(0x11223344, BitConverter.ToInt32(request, 10));
                Assert.Equal(9, request[14]);
                Assert.False(stream.DataAvailable);
            }
        }
        finally
        {
            UnityEngine.Object.DestroyImmediate(net.gameObject);
            listener.Stop();
        }
    }
}
