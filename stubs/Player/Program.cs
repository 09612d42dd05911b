// The player's entry: dotnet run --project stubs/Player [-- <Scene>] loads the scene (Title by default) and reads commands from stdin.
using System;

namespace Player
{
    static class Program
    {
        static int Main(string[] args)
        {
            var host = new Host(Console.WriteLine);
            host.Start(args.Length > 0 ? args[0] : "Title");
            for (string line; !host.Quit && (line = Console.ReadLine()) != null;) host.Execute(line);
            return 0;
        }
    }
}
