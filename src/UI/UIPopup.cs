using System.Collections.Generic;
using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// A popup: hidden until pushed on the popup stack, hidden again when popped. The newest popup
    /// is on top; popups of a scene left behind drop out of the stack.
    /// </summary>
    public class UIPopup : MonoBehaviour {
        static readonly List<UIPopup> stack = new List<UIPopup>();

        protected virtual void OnEnable() {
            if (!stack.Contains(this)) gameObject.SetActive(false);
        }

        /// <summary>Shows the popup on top; one already stacked moves to the top.</summary>
        public static void Push(UIPopup popup) {
            stack.RemoveAll(p => p == null || p == popup);
            stack.Add(popup);
            popup.gameObject.SetActive(true);
            popup.OnStacked();
        }

        /// <summary>Hides the count newest popups.</summary>
        public static void Pop(int count = 1) {
            stack.RemoveAll(p => p == null);
            for (; count > 0 && stack.Count > 0; count--) {
                var popup = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                popup.OnUnstacked();
                popup.gameObject.SetActive(false);
            }
        }

        public static void PopAll() {
            Pop(stack.Count);
        }

        protected virtual void OnStacked() { }

        protected virtual void OnUnstacked() { }
    }
}
