/*
 * Each LateUpdate while playing, keeps a UI effect over the target's pivot point through
 * SetWorldPosition.
 */
using UnityEngine;
using UniRx;

namespace DRADELOR.Battle {
public class TrackingUIBattleEffect : UIBattleEffect {

  [SerializeField]
  private TrackingPivot pivot;
  [SerializeField]
  public Vector3 position;

  public ITrackableTarget target {
    get;
    set;
  }

  void LateUpdate() {
    if (!playing || target == null) {
      return;
    }

    SetWorldPosition(target.GetPosition(pivot));
  }
}
}
