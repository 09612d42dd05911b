/*
 * Static helpers for hashing, components, chance rolls, averaging and timing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace DRADELOR {
    public static class Util {
        /// <summary>Lower-case hex MD5 of a file; safe off the main thread.</summary>
        public static string MD5(string path) {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(path)) {
                // Each of the 16 hash bytes becomes two lowercase hex digits, giving 32
                // characters.
                return string.Concat(md5.ComputeHash(stream).Select(b => b.ToString("x2")));
            }
        }

        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component {
            var component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }

        /// <summary>Runs action with a chance of permillage in 1000.</summary>
        public static void DoAtPermillage(int permillage, Action action) {
            // Range over ints excludes 1000, so rolls run from 0 to 999. A permillage of 250 runs
            // the action one time in four, 0 or less never, and 1000 or more always.
            if (UnityEngine.Random.Range(0, 1000) < permillage) action();
        }

        public static float Average(params int[] values) {
            // An empty call gives 0 instead of the exception Enumerable.Average throws on no
            // elements.
            return values.Length == 0 ? 0f : (float)values.Average();
        }

        /// <summary>Logs how long the block it wraps took.</summary>
        public class Stopwatch : IDisposable {
            readonly string label;
            readonly System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();

            public Stopwatch(string label) {
                this.label = label;
            }

            public void Dispose() {
                // The watch is not stopped; it reports the time since construction, so wrap the
                // block as using (new Util.Stopwatch(label)).
                Debug.Log(label + ": " + watch.ElapsedMilliseconds + " ms");
            }
        }
    }
}
