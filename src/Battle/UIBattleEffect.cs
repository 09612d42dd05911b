/*
 * Moves the effect under the UI effect root on Awake when that root exists, and places it by
 * mapping a world point through main-camera screen space into UI camera space.
 */
using UnityEngine;

namespace DRADELOR.Battle {
public class UIBattleEffect : BattleEffect {

  private Transform myTransform;

  protected override void Awake() {
    base.Awake();
    myTransform = transform;
    var effectRoot = GameObject.Find("UI Root/Camera/UIEffect");
    if (effectRoot != null) {
      myTransform.SetParent(effectRoot.transform, false);
    }
  }

  public void SetWorldPosition(Vector3 position) {
    var screenPoint = Camera.main.WorldToScreenPoint(position);
    screenPoint.z = 0;
    myTransform.position = UICamera.mainCamera.ScreenToWorldPoint(screenPoint);
  }
}
}
