// Stand-in for the server and sign-in configuration: settings read from the environment, the port of the server
// stand-in on this machine (STANDIN_PORT, default 18765) and the sign-in login type (STANDIN_LOGIN=LINE, else GUEST).
using System;

namespace Server
{
    public static class StandInSettings
    {
        public static int Port = int.TryParse(Environment.GetEnvironmentVariable("STANDIN_PORT"), out var p) ? p : 18765;
        public static string Login = Environment.GetEnvironmentVariable("STANDIN_LOGIN") ?? "GUEST";
        public static string GameServer => $"http://127.0.0.1:{Port}/api/";
        public static string CDNServer => $"http://127.0.0.1:{Port}/cdn/";
    }
}
