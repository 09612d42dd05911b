using UnityEngine;

namespace DRADELOR.UI {
    public static class UIUtils {
        /// <summary>An instance of prefab under parent, at scale one.</summary>
        public static GameObject MakePrefab(GameObject prefab, Transform parent) {
            var go = Object.Instantiate(prefab, parent);
            go.transform.localScale = Vector3.one;
            return go;
        }

        /// <summary>The screen in NGUI units; the UI root is pixel perfect, so these are pixels.</summary>
        public static Vector2 GetNGUIScreen() {
            return new Vector2(Screen.width, Screen.height);
        }

        /// <summary>Where the object is on the NGUI screen, from its lower left corner.</summary>
        public static Vector2 UnityPositionToNGUI(GameObject gameObject) {
            var position = gameObject.transform.position;
            return new Vector2(position.x + Screen.width / 2f, position.y + Screen.height / 2f);
        }
    }
}
