using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// Plays music and sound effects by id; here each is logged. The same music asked again
    /// goes on playing.
    /// </summary>
    public class SoundManager {
        public static SoundManager Instance { get; } = new SoundManager();

        string bgm;

        public void PlayBGM(string id) {
            if (bgm == id) return;
            bgm = id;
            Debug.Log("SoundManager: BGM " + id);
        }

        public void PlaySE(string id) {
            Debug.Log("SoundManager: SE " + id);
        }
    }
}
