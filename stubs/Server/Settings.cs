// Stand-in for the game servers' deployment settings: ports, the game-server address handed out, the config data folder.
using System;
using System.IO;

namespace Server
{
    public sealed class Settings
    {
        public string Host = "127.0.0.1";          // game-server address handed out in the 4001 list
        public int WebPort = 8700;                 // account web server
        public int LoginPort = 8701;               // login server
        public int GamePort = 8702;                // game server
        public int ServerNum = 1;                  // number of the one game server in the list
        public string ServerName = "Stand-in";
        public string DataDir;                     // folder holding CFG_<Table>.bytes

        // Command line (--web-port 8700 ...) wins over the environment (SERVER_WEB_PORT=8700 ...).
        public static Settings Parse(string[] args)
        {
            Settings s = new Settings();
            s.Host = Get(args, "--host", "SERVER_HOST", s.Host);
            s.WebPort = int.Parse(Get(args, "--web-port", "SERVER_WEB_PORT", s.WebPort.ToString()));
            s.LoginPort = int.Parse(Get(args, "--login-port", "SERVER_LOGIN_PORT", s.LoginPort.ToString()));
            s.GamePort = int.Parse(Get(args, "--game-port", "SERVER_GAME_PORT", s.GamePort.ToString()));
            s.ServerNum = int.Parse(Get(args, "--server-num", "SERVER_NUM", s.ServerNum.ToString()));
            s.ServerName = Get(args, "--server-name", "SERVER_NAME", s.ServerName);
            string defaultData = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "AssetBundles", "Windows", "config");
            s.DataDir = Get(args, "--data", "SERVER_DATA", defaultData);
            return s;
        }

        static string Get(string[] args, string name, string env, string fallback)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                {
                    return args[i + 1];
                }
            }
            string value = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
