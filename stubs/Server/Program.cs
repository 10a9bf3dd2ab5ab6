// Stand-in for the game's three servers (account web server, login server, game server), started before the game.
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Settings settings = Settings.Parse(args);
            GameData data = GameData.Load(settings.DataDir);
            Accounts accounts = new Accounts();
            GameWorld world = new GameWorld(settings, data, accounts);

            new WebServer(settings, accounts).Start();
            new LoginServer(settings).Start();
            new GameServer(settings, world).Start();

            Log.Info("web http://127.0.0.1:{0}/  login 127.0.0.1:{1}  game 127.0.0.1:{2} (handed out as {3}:{2})  data {4}",
                settings.WebPort, settings.LoginPort, settings.GamePort, settings.Host, settings.DataDir);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    public static class Log
    {
        static readonly object _lock = new object();

        public static void Info(string format, params object[] args)
        {
            lock (_lock)
            {
                Console.WriteLine("[{0:HH:mm:ss.fff}] {1}", DateTime.Now, string.Format(format, args));
            }
        }
    }
}
