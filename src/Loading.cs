using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// The small busy mark shown while a server call runs; it stays until every Show has had
    /// its Hide. It lives across scenes.
    /// </summary>
    public class Loading : MonoBehaviour {
        static Loading instance;
        GameObject background;
        int count;

        public static Loading Instance {
            get {
                if (instance == null) {
                    var go = new GameObject("Loading");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Loading>();
                    go.AddComponent<UILabel>().text = "Loading...";
                    instance.background = new GameObject("Background");
                    instance.background.transform.SetParent(go.transform, false);
                    go.SetActive(false);
                }
                return instance;
            }
        }

        /// <summary>withBackground also darkens the screen behind the mark.</summary>
        public void Show(bool withBackground) {
            count++;
            background.SetActive(withBackground);
            gameObject.SetActive(true);
        }

        public void Hide() {
            if (count > 0) count--;
            if (count == 0) gameObject.SetActive(false);
        }
    }
}
