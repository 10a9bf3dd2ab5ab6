// Stand-in for the game server's listener: one GameSession per client connection.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Server
{
    public sealed class GameServer
    {
        readonly Settings _settings;
        readonly GameWorld _world;

        public GameServer(Settings settings, GameWorld world)
        {
            _settings = settings;
            _world = world;
        }

        public void Start()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, _settings.GamePort);
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (true)
                {
                    GameSession session = new GameSession(_world, new FrameConnection(listener.AcceptTcpClient()));
                    Thread t = new Thread(session.Run);
                    t.IsBackground = true;
                    t.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
