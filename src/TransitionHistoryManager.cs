using System.Collections.Generic;

namespace DRADELOR {
    /// <summary>
    /// The scenes the player came through, newest last, each with optional meta information for
    /// the return (what to reopen). LevelManager pushes the scene it leaves and pops on the way back.
    /// </summary>
    public class TransitionHistoryManager {
        public static TransitionHistoryManager Instance { get; } = new TransitionHistoryManager();

        readonly List<KeyValuePair<Scene, Dictionary<string, object>>> history = new List<KeyValuePair<Scene, Dictionary<string, object>>>();

        /// <summary>A push of the scene already on top replaces its meta information.</summary>
        public void Push(Scene scene, Dictionary<string, object> meta = null) {
            if (history.Count > 0 && history[history.Count - 1].Key == scene) {
                if (meta == null) return;
                history.RemoveAt(history.Count - 1);
            }
            history.Add(new KeyValuePair<Scene, Dictionary<string, object>>(scene, meta));
        }

        /// <summary>Removes the newest count entries and returns the last one removed; false when fewer are kept.</summary>
        public bool TryPop(int count, out Scene scene) {
            scene = default(Scene);
            if (count < 1 || history.Count < count) {
                history.Clear();
                return false;
            }
            scene = history[history.Count - count].Key;
            history.RemoveRange(history.Count - count, count);
            return true;
        }

        public void Clear() {
            history.Clear();
        }
    }
}
