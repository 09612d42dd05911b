// Stand-in for the game engine's Time and Debug: game time advanced by EngineLoop, log lines printed to stdout.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Advance(float step) { deltaTime = step; time += deltaTime; frameCount++; }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the Player and the tests may read them.</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) => Sink(message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Log("Exception: " + e);
    }
}
