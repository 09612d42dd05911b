using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// A clear cover over the whole screen that takes touches while an effect plays. It lives
    /// across scenes.
    /// </summary>
    public class TouchGuard : MonoBehaviour {
        static TouchGuard instance;

        public static TouchGuard Instance {
            get {
                if (instance == null) {
                    var go = new GameObject("TouchGuard");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<TouchGuard>();
                    go.SetActive(false);
                }
                return instance;
            }
        }

        public void Show() {
            gameObject.SetActive(true);
        }

        public void Hide() {
            gameObject.SetActive(false);
        }
    }
}
