using UnityEngine;

namespace DRADELOR {
    /// <summary>
    /// A colour an animation or code can set; it is given to the widget on the same object each
    /// frame.
    /// </summary>
    public class UIAnimatableColor : MonoBehaviour {
        public Color color = Color.white;

        void LateUpdate() {
            foreach (var widget in GetComponents<UIWidget>()) widget.color = color;
        }
    }
}
