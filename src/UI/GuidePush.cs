using UnityEngine;

namespace DRADELOR.UI {
    /// <summary>
    /// Announces a guide post the player has just cleared, as a banner for three seconds.
    /// </summary>
    public static class GuidePush {
        /// <summary>0 means none was cleared.</summary>
        public static void ShowGuidePush(int guidepostId) {
            if (guidepostId == 0) return;
            Debug.Log("GuidePush: guide post " + guidepostId + " cleared");
            var banner = new GameObject("GuidePush");
            var camera = GameObject.Find("UI Root/Camera");
            if (camera != null) banner.transform.SetParent(camera.transform, false);
            banner.AddComponent<UILabel>().text = string.Format(Localization.Get("lbl_guidepost_clear"), guidepostId);
            Object.Destroy(banner, 3f);
        }
    }
}
