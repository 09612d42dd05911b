/*
 * Builds the popup from its prefab under the UI Root camera and wires both buttons in Awake. The
 * negative button calls UIPopup.Pop, and the positive one asks LevelManager to change to pilot
 * training.
 */
using System;
using DRADELOR.UI;
using UniRx;

namespace DRADELOR.Common.UI
{
    /// <summary>
    /// 限界突破パイロットをパイプトレーニング送りにするポップアップ
    /// </summary>
	public class PilotOverlimitPopup : UIPopup {
        [UnityEngine.SerializeField] UIButton negative;
        [UnityEngine.SerializeField] UIButton positive;

        public static PilotOverlimitPopup Create()
        {
            var prefab = Assets.Load<UnityEngine.GameObject>("Prefabs/UI/Popups/PilotOverlimitPopup");
            var instance = UnityEngine.Object.Instantiate(prefab);
            // SetParent with false keeps the prefab's local values, so the scale is set back to
            // one just after.
            instance.transform.SetParent(UnityEngine.GameObject.Find("UI Root/Camera").transform, false);
            instance.transform.localScale = UnityEngine.Vector3.one;
            return instance.GetComponent<PilotOverlimitPopup>();
        }
        
        void Awake()
        {
            negative.OnClickAsObservable()
            .Subscribe(_ => UIPopup.Pop());

            positive.OnClickAsObservable()
			.Subscribe(_ => LevelManager.Instance.ChangeToPilotTraining());
        }
    }
}
