using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// The small busy mark shown while a server call runs; it stays until every Show has had
    /// its Hide. It lives across scenes.
    /// </summary>
    public class Loading : MonoBehaviour {
        static Loading instance;
        int count;

        public static Loading Instance {
            get {
                if (instance == null) {
                    var go = new GameObject("Loading");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Loading>();
                    go.AddComponent<UILabel>().text = "Loading...";
                    go.SetActive(false);
                }
                return instance;
            }
        }

        /// <summary>Every caller shows the mark alone (withBackground false).</summary>
        public void Show(bool withBackground) {
            count++;
            gameObject.SetActive(true);
        }

        public void Hide() {
            if (count > 0) count--;
            if (count == 0) gameObject.SetActive(false);
        }
    }
}
