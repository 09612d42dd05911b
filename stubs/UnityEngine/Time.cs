// Stand-in for the game engine's Time and Debug: game time advanced by EngineLoop, log lines printed to stdout.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime => time;
        public static float unscaledDeltaTime => deltaTime;
        public static float realtimeSinceStartup => time;
        public static float timeSinceLevelLoad => time;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float step) { deltaTime = step * timeScale; time += deltaTime; frameCount++; }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; the Player and the tests may read them.</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) => Sink(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception e) => Log("Exception: " + e);
        public static void Assert(bool condition, object message = null) { if (!condition) LogError("Assertion failed " + message); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static bool isDebugBuild => true;
    }
}
