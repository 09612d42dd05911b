using UnityEngine;

namespace DRADELOR.Mixin {
    public static class InjectSetParentExtensions {
        /// <summary>Puts self under parent, keeping its local place, at scale one.</summary>
        public static void SetParentObject(this InjectSetParent part, Transform parent, Transform self) {
            self.SetParent(parent, false);
            self.localScale = Vector3.one;
        }
    }
}
