// Stand-in for the login server: hello frame, then 3001 (server list request) -> 4001 with the one game server.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Server
{
    public sealed class LoginServer
    {
        const short NmGameserverListReq = 3001;
        const short NmGameserverListRes = 4001;
        const int ServerFree = 1;           // eSERVER_STATUS

        readonly Settings _settings;

        public LoginServer(Settings settings)
        {
            _settings = settings;
        }

        public void Start()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, _settings.LoginPort);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    Thread session = new Thread(() => Serve(new FrameConnection(client)));
                    session.IsBackground = true;
                    session.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        void Serve(FrameConnection conn)
        {
            string peer = conn.Peer;
            try
            {
                conn.SendHello();
                short msgId;
                byte[] payload;
                while (conn.Receive(out msgId, out payload))
                {
                    if (msgId != NmGameserverListReq)
                    {
                        Log.Info("login {0}: unknown message {1}", peer, msgId);
                        continue;
                    }
                    PacketWriter w = new PacketWriter();
                    w.UShort(1);
                    w.UShort(_settings.ServerNum).UShort(ServerFree).UShort(_settings.GamePort);
                    w.Fixed(_settings.Host, 16).Fixed(_settings.ServerName, 32);
                    conn.Send(NmGameserverListRes, w.ToArray());
                    Log.Info("login {0}: 3001 -> 4001 [{1} {2}:{3}]", peer, _settings.ServerNum, _settings.Host, _settings.GamePort);
                }
            }
            catch (Exception e)
            {
                Log.Info("login {0}: {1}", peer, e.Message);
            }
            // The client closes the login connection itself.
            conn.Close();
        }
    }
}
