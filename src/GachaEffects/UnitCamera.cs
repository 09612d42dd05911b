using DRADELOR.UI;
using UnityEngine;

namespace DRADELOR.GachaEffects {
    /// <summary>
    /// A camera that films one unit's model alone into its own render texture (rt), through the
    /// ChangeColor effect on the same object: a silhouette in the given colour, or the bloom layer
    /// in the colour its caller gives that effect. The model strikes its win pose when asked.
    /// </summary>
    public class UnitCamera : MonoBehaviour {
        public RenderTexture rt { get; private set; }

        public static UnitCamera CreateWithColor(int msId, int width, int height, Vector4 color, int winType, bool inverse, bool playWin) {
            var camera = Create("UnitColor", msId, width, height, winType, inverse, playWin);
            camera.GetComponent<ChangeColor>().color = color;
            return camera;
        }

        public static UnitCamera CreateWithBloom(int msId, int width, int height, int winType, bool inverse, bool playWin) {
            return Create("UnitBloom", msId, width, height, winType, inverse, playWin);
        }

        static UnitCamera Create(string name, int msId, int width, int height, int winType, bool inverse, bool playWin) {
            var go = new GameObject(name + msId, typeof(Camera), typeof(ChangeColor));
            var unitCamera = go.AddComponent<UnitCamera>();
            unitCamera.rt = new RenderTexture(width, height, 24) { name = name + msId };
            go.GetComponent<Camera>().targetTexture = unitCamera.rt;
            var unit = UIUtils.MakePrefab(Assets.LoadFromAssetBundle<GameObject>(Path.ToUnit(msId), null), go.transform);
            if (inverse) unit.transform.localScale = new Vector3(-1, 1, 1);
            if (playWin) unit.GetComponent<MSAnimator>().Win(winType);
            return unitCamera;
        }
    }
}
