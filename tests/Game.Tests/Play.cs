// What the tests share: one Player host for the whole run (the engine is one static world), driven by its commands.
using System.Linq;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Play
    {
        static Player.Host host;

        /// <summary>Loads a scene afresh, the server answering the given calls ("Shop_Top", json) with other JSON for this
        /// run; returns what loading printed.</summary>
        public static string Scene(string name, params (string call, string json)[] replies)
        {
            GameServerStandIn.ClearOverrides();
            foreach (var (call, json) in replies) GameServerStandIn.Override(call, json);
            if (host != null) return host.Execute("scene " + name);
            host = new Player.Host();
            return host.Start(name);
        }

        /// <summary>Runs commands as typed into the Player; returns all they printed.</summary>
        public static string Run(params string[] commands) => string.Concat(commands.Select(c => host.Execute(c)));

        /// <summary>Replies for Scene: the CDN's master data with one text replaced, and the asset index with its MD5.</summary>
        public static (string, string)[] Master(string text, string replacement)
        {
            var file = System.IO.Path.Combine(GameServerStandIn.CdnFolder, "Assets", "master.json");
            static string Md5(byte[] bytes) => System.Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(bytes));
            var master = System.IO.File.ReadAllText(file).Replace(text, replacement);
            var index = System.IO.File.ReadAllText(System.IO.Path.Combine(GameServerStandIn.CdnFolder, "meta", "info.txt")).Replace(Md5(System.IO.File.ReadAllBytes(file)), Md5(System.Text.Encoding.UTF8.GetBytes(master)));
            return new[] { ("Assets/master.json", master), ("meta/info.txt", index) };
        }
    }
}
