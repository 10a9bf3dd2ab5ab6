// Stand-in for the game server's per-connection session: hello frame, then each request dispatched by message id to a [Handles] method.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Server
{
    // Marks a GameSession method `void X(PacketReader r)` as the handler of a client message id.
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class HandlesAttribute : Attribute
    {
        public readonly short Id;
        public HandlesAttribute(short id) { Id = id; }
    }

    public sealed partial class GameSession
    {
        static readonly Dictionary<short, Action<GameSession, PacketReader>> Handlers = BuildHandlers();

        public readonly GameWorld World;
        readonly FrameConnection _conn;

        public Account Account { get; private set; }    // after auth (2)
        public RoleState Role { get; private set; }      // after select (5)

        public GameSession(GameWorld world, FrameConnection conn)
        {
            World = world;
            _conn = conn;
        }

        // The handlers of every partial file of this class, found once by their [Handles] attribute.
        static Dictionary<short, Action<GameSession, PacketReader>> BuildHandlers()
        {
            Dictionary<short, Action<GameSession, PacketReader>> handlers = new Dictionary<short, Action<GameSession, PacketReader>>();
            foreach (MethodInfo method in typeof(GameSession).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (HandlesAttribute a in method.GetCustomAttributes<HandlesAttribute>())
                {
                    handlers.Add(a.Id, (Action<GameSession, PacketReader>)Delegate.CreateDelegate(typeof(Action<GameSession, PacketReader>), method));
                }
            }
            return handlers;
        }

        public void Run()
        {
            string peer = _conn.Peer;
            try
            {
                lock (World.Lock)
                {
                    World.Sessions.Add(this);
                }
                _conn.SendHello();
                short msgId;
                byte[] payload;
                while (_conn.Receive(out msgId, out payload))
                {
                    Action<GameSession, PacketReader> handler;
                    if (!Handlers.TryGetValue(msgId, out handler))
                    {
                        Log.Info("game {0}: no handler for {1} ({2} bytes)", peer, msgId, payload.Length);
                        continue;
                    }
                    if (msgId != 1)
                    {
                        Log.Info("game {0}: <- {1} ({2} bytes)", peer, msgId, payload.Length);
                    }
                    lock (World.Lock)
                    {
                        try
                        {
                            handler(this, new PacketReader(payload));
                        }
                        catch (Exception e)
                        {
                            Log.Info("game {0}: {1} failed: {2}", peer, msgId, e);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Info("game {0}: {1}", peer, e.Message);
            }
            lock (World.Lock)
            {
                World.Sessions.Remove(this);
                OnClosed();
            }
            _conn.Close();
            Log.Info("game {0}: closed", peer);
        }

        // Called (under the world lock) when the connection ends; an area file may implement it.
        partial void OnClosed();

        public void Send(short msgId, PacketWriter w)
        {
            byte[] payload = w == null ? new byte[0] : w.ToArray();
            try
            {
                _conn.Send(msgId, payload);
                Log.Info("game {0}: -> {1} ({2} bytes)", _conn.Peer, msgId, payload.Length);
            }
            catch (Exception e) when (e is System.IO.IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Log.Info("game: -> {0} not sent: {1}", msgId, e.Message);
            }
        }

        // A reply that is only an i32 error code.
        public void SendErr(short msgId, int err)
        {
            Send(msgId, new PacketWriter().Int(err));
        }

        [Handles(1)]    // NmHeartbeatReq: no reply expected
        void Heartbeat(PacketReader r)
        {
        }
    }
}
