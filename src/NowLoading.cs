/*
 * Provides one full-screen loading label, created on first access, kept across scene loads and
 * hidden until Show. Setting Progress clamps the value and rewrites the label, so callers may pass
 * any float.
 */
using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// The full-screen loading view shown while a scene gets ready, with the share loaded.
    /// It lives across scenes.
    /// </summary>
    public class NowLoading : MonoBehaviour {
        static NowLoading instance;
        UILabel label;
        float progress;

        public static NowLoading Instance {
            get {
                // Also true after the object is destroyed, since Unity's null check covers
                // destroyed objects, so a new one is built.
                if (instance == null) {
                    var go = new GameObject("NowLoading");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<NowLoading>();
                    instance.label = go.AddComponent<UILabel>();
                    // Starts hidden; only Show makes it visible.
                    go.SetActive(false);
                }
                return instance;
            }
        }

        public float Progress {
            get { return progress; }
            set {
                // For example, 0.456 shows "Now Loading 46%", and 1.3 is clamped to 1 and shows
                // 100%.
                progress = Mathf.Clamp01(value);
                label.text = "Now Loading " + Mathf.RoundToInt(progress * 100) + "%";
            }
        }

        public void Show() {
            // Re-applies the stored value so the label is current when it appears.
            Progress = progress;
            gameObject.SetActive(true);
        }

        public void Hide() {
            gameObject.SetActive(false);
        }
    }
}
