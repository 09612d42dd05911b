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
    }
}
